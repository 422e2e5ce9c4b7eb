/*
 * Shows one friend's details from the static UserData, which has to be set before this scene
 * starts; when it is null the bar is left as is. A non-empty static BackScene selects FRIEND_DATA
 * display mode instead of FRIEND_MAIN and is also the scene backScene returns to, otherwise Friend
 * is loaded. Start then passes the data bar to the horse list and refreshes it. backScene clears
 * FriendId and UserData first so a later open does not reuse them.
 */
using UnityEngine;

public class FriendData : MonoBehaviour
{
	/// <summary>シーン</summary>
	public enum FRIEND_DATA_SCENE
	{
		FRIEND_MAIN = 0,		// メイン
		FRIEND_PENDING,			// 申請中
		FRIEND_UNAPPROVED,		// 未承認
		DREAM_RACE,				// ドリームレース
		TEAM_RACE,				// チームレース
	}

	// テキスト
	public UILabel TitleLabel;

	// フレンドデータバー
	public FriendDataBar friendData;

	// 馬リスト
	public FriendHorseList friendHorseList;

	public static string FriendId = string.Empty;
	public static FriendUserData UserData = null;

	//前にいたシーン
	public static string BackScene = string.Empty;

	void Start ()
	{

		// データがあるかチェック
		if (UserData != null) {

			// フレンド依頼か友達かで描画状態を変更する
			if ( BackScene != string.Empty ) {

				// 通信はいらない
				friendData.SetFriendUserData(UserData, Friend.FRIEND_SCENE.FRIEND_DATA);
			}
			else{

				// 通信はいらない
				friendData.SetFriendUserData(UserData, Friend.FRIEND_SCENE.FRIEND_MAIN);
			}
		}

		// フレンド馬リストがある場合
		if (friendHorseList != null && friendData != null) {
		
			// 必要なデータを渡す
			friendHorseList.friendData = friendData;
			
			// シーン
			friendHorseList.sceneType = FRIEND_DATA_SCENE.FRIEND_MAIN;
			
			// 表示更新
			friendHorseList.BestHorseListUpdate();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>アクション用 フレンドリストに戻る</summary>
	public void backScene()
	{
		FriendId = string.Empty;
		UserData = null;

		if ( BackScene != string.Empty ) {

			string tempScene = BackScene;

			BackScene = string.Empty;
			
			//元の場所に戻る
			SceneChanger.ChangeScene( tempScene );
			return;
		}

		//フレンドリストに戻る
		SceneChanger.ChangeScene( "Friend" );
	}
}
