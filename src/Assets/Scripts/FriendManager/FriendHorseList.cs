using UnityEngine;

/// <summary>
/// フレンドのマイベストホース一覧 (カテゴリーごとに一頭).
/// </summary>
public class FriendHorseList : MonoBehaviour
{
	// 表示するフレンド (このバーが持つデータの馬を出す)
	public FriendDataBar friendData;

	// 表示中のシーン
	public FriendData.FRIEND_DATA_SCENE sceneType;

	// カテゴリーごとの馬の行 (HorceConstants.CATEGORY_xxx の順)
	public MyBestHorseDataBar[] horseBarArray;

	/// <summary>
	/// フレンドのベスト馬を表示し直す
	/// </summary>
	public void BestHorseListUpdate()
	{
		if (friendData == null || friendData.UserData == null || horseBarArray == null)
		{
			Assertion.Assert(false);
			return;
		}

		FriendUserData userData = friendData.UserData;
		for (int i = 0; i < horseBarArray.Length; i++)
		{
			if (horseBarArray[i] == null)
			{
				continue;
			}
			UserHorseCard card = null;
			if (userData.BestCardList != null && i < userData.BestCardList.Count)
			{
				card = userData.BestCardList[i];
			}
			horseBarArray[i].SetMyBestHorseData(card, i);
		}
	}
}
