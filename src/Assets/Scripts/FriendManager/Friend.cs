/*
 * Runs the friend screen, whose three tabbed lists (friends, pending requests, unapproved
 * requests) come from the server and show as rows cloned from a template bar. Start asks for the
 * server time; its callback sets the static ListUpdate flag, the next Update requests the whole
 * catalog, and NotifyFriendCatalog stores the three lists and redraws the tab that DrawListName
 * names. Setting InfoDataUpdate makes the next Update redraw the user info panel and the count
 * labels. The sort handlers reorder dataList, the list on screen, and SortDraw redraws it. A
 * nested debug menu switches the static PresentLimit flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class Friend : MonoBehaviour
{
    /// <summary>
    /// Static, so its value outlasts this component; the debug menu below shows it and sets it with
    /// its ON and OFF buttons.
    /// </summary>
    public static bool PresentLimit = true;

	/// <summary>シーン</summary>
    public enum FRIEND_SCENE
    {
        FRIEND_MAIN = 0, // メイン
		FRIEND_PENDING, // 申請中
		FRIEND_UNAPPROVED, // 未承認
        FRIEND_DATA, // 友達データ
        FRIEND_RACE_ABILITY, // レース
        FRIEND_RACE,
    }

	// シーン遷移
	public string[] SceneName = new string[]{ "フレンドリスト", "検索", "申請中", "未承認" ,"招待ID"};
	/// <summary>
	/// Parallel to SceneName: the same index pairs a label with a scene name, e.g. index 1 pairs
	/// "検索" with "FriendSearch".
	/// </summary>
	public string[] MoveScene = new string[]{ "FriendList", "FriendSearch", "ApplicationFriend", "Unrecognized" ,"Invitation"};

	// UI
	// リスト名
	public UILabel FriendListLabel;
	public UILabel PendingLabel;
	public UILabel UnapprovedLabel;

	public UIPanel ScrollPanel;

	// ロードヒエラルキー
	public GameObject FriendList;
	public GameObject PendingList;
	public GameObject UnapprovedList;

	// ロードバー
	public GameObject FriendListBar;
	public GameObject PendingListBar;
	public GameObject UnapprovedListBar;

	// ユーザー情報
	public FriendInfoPanel InfoPanel;

	// リストタブ
	public UISprite FriendListTabSprite; 
	public UISprite PendingListTabSprite; 
	public UISprite UnapprovedListTabSprite;

	public TweenScale PopScale;

	// 表示中のリスト名
	private string DrawListName = string.Empty;

	/// <summary>
	/// The list on screen; UserListUpdate stores the very reference it is given, so sorting
	/// dataList also reorders the matching stored list below.
	/// </summary>
	private List<FriendUserData> dataList;

	private List<FriendUserData> friendDataList;
	private List<FriendUserData> pendingDataList;
	private List<FriendUserData> unapprovedDataList;
	
	// データをロードする数
	private List<DuplicateFriendData> FriendDataBar;
	private List<DuplicateFriendData> PendingDataBar;
	private List<DuplicateFriendData> UnapprovedDataBar;
	
	// 表示位置
	private Vector3 ScrollPos;
	
	// クリップレンジ
	private Vector4 ScrollClipRange;

	public const int FRIEND_MAX = 50 ;

	public const int FRIEND_EXTENSION_POINT = 500 ;
	public const int FRIEND_EXTENSION_NUM = 20 ;

	public const int FRIEND_STICK_PRESENT_POINT = 5 ;
	public const int FRIEND_WHIPE_PRESENT_POINT = 10 ;
	public const int FRIEND_WHIPE_PRESENT_COUNT = 3 ;

	// サーバー時間
	private DateTime ServerTime = new DateTime();
	private DateTime GetServerTime = new DateTime();

	// リスト更新
	public static bool ListUpdate;
	/// <summary>
	/// When true, the next Update redraws the info panel from TargetUserInfo and clears the flag.
	/// </summary>
	public static bool InfoDataUpdate;

	public static bool PresentCP;

	// デバッグメニュー
	private DebugMenuForFriend debugMenuItem;

	/// <summary>
	/// Order matters: the pools must exist before DrawFriendList, whose UserListHide walks them;
	/// the scroll values must be captured before any redraw; and the data lists must exist because
	/// DrawFriendList reads their Count, which is 0 here, so the first draw only hides the template
	/// bar.
	/// </summary>
	void Start ()
	{		
		// 友達リストデータバー初期化
		if(FriendDataBar == null)
		{
			FriendDataBar = new List<DuplicateFriendData>();
		}

		// 友達申請中リストデータバー初期化
		if(PendingDataBar == null)
		{
			PendingDataBar = new List<DuplicateFriendData>();
		}

		// 友達未承認リストデータバー初期化
		if(UnapprovedDataBar == null)
		{
			UnapprovedDataBar = new List<DuplicateFriendData>();
		}
		
		// スクロールポジションは初期位置にする
		ScrollPos = ScrollPanel.gameObject.transform.localPosition;
		ScrollClipRange = ScrollPanel.clipRange;

		InfoDataUpdate = true;
		
		// リスト名
		DrawListName = "FriendList";
		
		// データリスト
		dataList = new List<FriendUserData>();
		friendDataList = new List<FriendUserData>();
		pendingDataList = new List<FriendUserData>();
		unapprovedDataList = new List<FriendUserData>();

		// フレンドリストを描画
		DrawFriendList ();

		// デバッグメニュー
		if(Debug.isDebugBuild && debugMenuItem == null) 
		{
			// Debug builds only; removing items under the same category first keeps a reload of
			// this scene from adding a second copy of the menu.
			debugMenuItem = new DebugMenuForFriend();
			debugMenuItem.userInfo = CommonObject.Instance.TargetUserInfo;
			CommonObject.Instance.DebugWindow.RemoveItemByCategory(debugMenuItem.GetCategoryName());
			CommonObject.Instance.DebugWindow.AddMenuItem(debugMenuItem);
		}

		// 通信開始
		FriendConnector FriendInfoSend = new FriendConnector ();
		if (FriendInfoSend != null) {

			// サーバー時間
			FriendInfoSend.SendServerTime(NotifyServerTime);
		}
	}

	void Update(){
	
		// The flag is cleared even when GameInformation is null, so a missing game info skips the
		// request instead of retrying every frame.
		if (ListUpdate == true) {

			// ゲーム情報
			GameInfo gameInfo = CommonObject.Instance.GameInformation;

			if ( gameInfo != null) {

				FriendConnector FriendInfoSend = new FriendConnector () ;
				if ( FriendInfoSend != null ) {
					
					Debug.Log ("リスト一括取得通信開始") ;
					// Old rows are hidden before sending so nothing stale stays on screen while
					// the reply is pending.
					UserListHide();
					FriendInfoSend.SendFriendCatalogStart (gameInfo,NotifyFriendCatalog) ;
				}
			}
			ListUpdate = false;
		}
		if (InfoDataUpdate == true) {

			UserInfo temp = CommonObject.Instance.TargetUserInfo;
			// A null TargetUserInfo is fine here: DrawFriendInfoPanel returns without changing
			// anything.
			DrawFriendInfoPanel (temp);
			InfoDataUpdate = false;
		}
	}

	/// <summary>ボタンを押した処理</summary>
	private void InvitationButton()
	{
		// 招待ID画面へ遷移
		SceneChanger.ChangeScene("Invitation");
	}

	/// <summary>ボタンを押した処理</summary>
	private void FriendSearchButton()
	{
		//  フレンド検索画面へ遷移
		SceneChanger.ChangeScene("FriendSearch");
	}
	
	/// <summary>ボタンを押した処理</summary>
	private void FriendListButton()
	{
		//フレンド一覧を描画
		DrawFriendList();
	}

	/// <summary>ボタンを押した処理</summary>
	private void PendingButton()
	{
		//申請中を描画
		DrawPendingList();
	}

	/// <summary>ボタンを押した処理</summary>
	private void UnapprovedButton()
	{
		//未承認を描画
		DrawUnapprovedList();
	}

	// ポップアップ非表示
	private void PopupUnDraw()
	{
		// Enables the scale tween and toggles it so the popup's scale animation plays in the other
		// direction.
		this.PopScale.enabled = true;
		this.PopScale.Toggle();
	}

	/// <summary>挨拶ボタンを押した処理</summary>
	private void OnPushGreeting()
	{
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();

		// OKボタン
		CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
		buttonOption.Text = "OK";
		buttonOption.OnPushButton += delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
			target.Close();
			return true;
		};
		dialogOption.ButtonOptionList.Add(buttonOption);
		
		// ダイアログ表示
		CommonObject.OpenCommonDialog("仮設定" , "挨拶", dialogOption);

	}

	/// <summary>友達データボタンを押した処理</summary>
	private void FriendData()
	{
		//友達データシーンへ遷移
		SceneChanger.ChangeSceneAdditive("FriendData");
	}

	/// <summary>
	/// フレンドリストの描画
	/// </summary>
	void DrawFriendList()
	{
		// Shows this list's root and hides the other two before the rows are refilled.
		this.FriendList.SetActive(true);
		PendingList.SetActive(false);
		UnapprovedList.SetActive(false);
		
		// リストタブ選択状態変化
		this.FriendListTabSprite.spriteName = "030010021";
		this.PendingListTabSprite.spriteName = "030010022";
		this.UnapprovedListTabSprite.spriteName = "030010022";
		
		// リスト名カラー変化
		this.FriendListLabel.color = new Color(1.0f,1.0f,1.0f);
		this.PendingLabel.color = new Color(0.37f,0.37f,0.37f);
		this.UnapprovedLabel.color = new Color(0.37f,0.37f,0.37f);

		UserInfo tempSelectUserInfo = CommonObject.Instance.TargetUserInfo;
		DrawFriendInfoPanel (tempSelectUserInfo);
		
		// 更新開始位置を変更する
		if(friendDataList.Count > 0)
		{
			UserListUpdate (friendDataList,this.FriendDataBar,FriendListBar , this.FriendList);
		}
		else
		{
			FriendListBar.gameObject.SetActive(false);
		}
		
		// リスト名
		DrawListName = "FriendList";

		InfoDataUpdate = true;
	}
	
	// 申請中リスト
	void DrawPendingList()
	{
		// Same steps as DrawFriendList, with the pending list, its tab and its pool selected.
		this.FriendList.SetActive(false);
		this.PendingList.SetActive(true);
		UnapprovedList.SetActive(false);
		
		// リストタブ選択状態変化
		this.FriendListTabSprite.spriteName = "030010022";
		this.PendingListTabSprite.spriteName = "030010021";
		this.UnapprovedListTabSprite.spriteName = "030010022";
		
		// リスト名カラー変化
		this.FriendListLabel.color = new Color(0.37f,0.37f,0.37f);
		this.PendingLabel.color = new Color(1.0f,1.0f,1.0f);
		this.UnapprovedLabel.color = new Color(0.37f,0.37f,0.37f);

		UserInfo tempSelectUserInfo = CommonObject.Instance.TargetUserInfo;
		DrawFriendInfoPanel (tempSelectUserInfo);
		
		// 更新開始位置を変更する
		if(pendingDataList.Count > 0)
		{
			UserListUpdate (pendingDataList,this.PendingDataBar,PendingListBar , this.PendingList);
		}
		else
		{
			PendingListBar.gameObject.SetActive(false);
		}
		// リスト名
		DrawListName = "PendingList";

		InfoDataUpdate = true;
	}

	// 未承認リスト
	void DrawUnapprovedList()
	{
		// Same steps as DrawFriendList, with the unapproved list, its tab and its pool selected.
		this.FriendList.SetActive(false);
		this.PendingList.SetActive(false);
		this.UnapprovedList.SetActive(true);

		// リストタブ選択状態変化
		this.FriendListTabSprite.spriteName = "030010022";
		this.PendingListTabSprite.spriteName = "030010022";
		this.UnapprovedListTabSprite.spriteName = "030010021";

		// リスト名カラー変化
		this.FriendListLabel.color = new Color(0.37f,0.37f,0.37f);
		this.PendingLabel.color = new Color(0.37f,0.37f,0.37f);
		this.UnapprovedLabel.color = new Color(1.0f,1.0f,1.0f);

		UserInfo tempSelectUserInfo = CommonObject.Instance.TargetUserInfo;
		DrawFriendInfoPanel (tempSelectUserInfo);
		
		// 更新開始位置を変更する
		if(unapprovedDataList.Count > 0)
		{
			UserListUpdate (unapprovedDataList,this.UnapprovedDataBar,UnapprovedListBar , this.UnapprovedList);
		}
		else
		{
			UnapprovedListBar.gameObject.SetActive(false);
		}
		// リスト名
		DrawListName = "UnapprovedList";

		InfoDataUpdate = true;
	}

	/// <summary>
	/// Fills the info panel and writes the two counts into the tab labels, e.g. 3 pending entries
	/// give "申請中(3)"; with null userData neither changes.
	/// </summary>
	void DrawFriendInfoPanel(UserInfo userData)
	{
		if (userData == null) {
			return;
		}

		InfoPanel.SetInfoPanel (userData);

		// フレンド数通知
		PendingLabel.text = "申請中(" + pendingDataList.Count + ")" ;
		UnapprovedLabel.text = "未承認(" + unapprovedDataList.Count + ")" ;

	}

	// リストの表示
	void UserListHide()
	{
		// Hides the three template bars and every pooled clone of all three lists, so a tab switch
		// leaves no row from another tab visible.
		FriendListBar.gameObject.SetActive(false);
		PendingListBar.gameObject.SetActive(false);
		UnapprovedListBar.gameObject.SetActive(false);

		// FriendListで1つ以上決まった数以上表示してるところは非表示にする
		for (int Hide = 0; Hide < FriendDataBar.Count; Hide ++) {
			
			FriendDataBar[Hide].DuplicateFriend.SetActive(false);
			
		}
		
		for (int Hide = 0; Hide < PendingDataBar.Count; Hide ++) {
			
			PendingDataBar[Hide].DuplicateFriend.SetActive(false);
			
		}
		
		for (int Hide = 0; Hide < UnapprovedDataBar.Count; Hide ++) {
			
			UnapprovedDataBar[Hide].DuplicateFriend.SetActive(false);
			
		}
	}

	/// <summary>リストの更新</summary>
	private void UserListUpdate(List<FriendUserData> list, List<DuplicateFriendData> dataBar, GameObject copyBar, GameObject parentList)
	{
		// null
		if(list == null || dataBar == null || copyBar == null || parentList == null)
		{
			// Any null argument leaves the screen as it is; NotifyFriendCatalog passes the
			// server's lists directly, and they may be null.
			return;
		}

		// データリスト代入
		dataList = list;

		// ロードバーを非表示にする
		UserListHide();

		// スクロールポジションは初期位置にする
		Vector3 temp = this.ScrollPanel.gameObject.transform.localPosition;
		// Only y is reset, for both position and clip range, so each redraw starts at the top of
		// the list while x stays put.
		temp.y = ScrollPos.y;
		this.ScrollPanel.gameObject.transform.localPosition = temp;
		
		Vector4 tempClip = this.ScrollPanel.clipRange;
		tempClip.y = ScrollClipRange.y;
		this.ScrollPanel.clipRange = tempClip;

		// リスト表示位置
		parentList.SetActive(true);
		// 描画場所生成
		for (int MakeScrollData = 1; MakeScrollData < dataList.Count; MakeScrollData ++) {
			
			// Row 0 uses copyBar itself, so clones are needed only for rows 1 to Count-1: clone k
			// goes in dataBar[k-1] at copyBar's y minus 140*k, e.g. 3 entries give clones 140 and
			// 280 below the template, and a clone is made only when the pool holds fewer than k.
			Debug.Log ("dataBar = " + dataBar.Count) ;
			
			// 場所が足りない時
			if (dataBar.Count < MakeScrollData) {
				
				// 初期化
				dataBar.Add (new DuplicateFriendData ());
				
				if(dataBar[(MakeScrollData - 1)] == null) {
					
					return;
				}
				
				// 指定のオブジェクトを複製
				dataBar[(MakeScrollData - 1)].DuplicateFriend = (GameObject)Instantiate (copyBar, Vector3.right, Quaternion.identity) ;
				// ペアレントにしたいオブジェクトに生成したオブジェクトを格納
				dataBar[(MakeScrollData - 1)].DuplicateFriend.transform.parent = parentList.transform ;
				// スケールの初期化
				dataBar[(MakeScrollData - 1)].DuplicateFriend.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				// 表示位置変更
				dataBar[(MakeScrollData - 1)].DuplicateFriend.transform.localPosition = new Vector3 (-10, copyBar.transform.localPosition.y - (140 * MakeScrollData), 0);
				
			}

		}		
		
		// 表示
		for (int Num = 0; Num < dataList.Count; Num ++) {
			
			Debug.Log ("dataList[i].FriendId = " + dataList[Num].FriendId) ;
			
			// Row 0 is drawn on the template bar; row n after it uses the pooled clone
			// dataBar[n-1].
			if (Num == 0) {
				
				// 変更
				FriendDataBar ChangeBar = copyBar.gameObject.GetComponent<FriendDataBar> ();
				ChangeBar.SetFriendUserData(dataList[Num], FRIEND_SCENE.FRIEND_MAIN, ServerTime, GetServerTime);
				// Needed because UserListHide has just deactivated every bar.
				ChangeBar.gameObject.SetActive (true);
				ChangeBar.SetFriendBarPanel(Num);
			}
			else {
				
				// 変更
				FriendDataBar ChangeBar = dataBar[(Num - 1)].DuplicateFriend.gameObject.GetComponent<FriendDataBar> ();
				ChangeBar.SetFriendUserData(dataList[Num], FRIEND_SCENE.FRIEND_MAIN, ServerTime, GetServerTime);
				ChangeBar.gameObject.SetActive (true);
				// Rows after the first get panel Num % 2, so rows 1, 2, 3 get 1, 0, 1; row 0 gets
				// 0 directly.
				ChangeBar.SetFriendBarPanel(Num % 2);
			}
		}
	}

	// 生成と再表示
	private void SortDraw(UserInfo userData)
	{

		// フレンドリスト
		if (DrawListName == "FriendList") {
			
			// Redraws from the stored list, which the sort handlers have just reordered through
			// dataList because both hold the same reference.
			UserListUpdate (friendDataList, this.FriendDataBar, FriendListBar , this.FriendList);
		}
		// 申請中リスト
		else if (DrawListName == "PendingList") {

			UserListUpdate (pendingDataList, this.PendingDataBar, PendingListBar , this.PendingList);
		}

		// 未承認リスト
		else if (DrawListName == "UnapprovedList") {

			UserListUpdate (unapprovedDataList, this.UnapprovedDataBar, UnapprovedListBar , this.UnapprovedList);
		}

		// ポップアップを非表示にする
		PopupUnDraw();
	}

	/// <summary>変化</summary>
	private void OnChangeCardData1()
	{
		// 状態取得
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		
		// 昇順にソート
		// 名前
		dataList.Sort(
			(FriendUserData mca1, FriendUserData mca2) =>
				string.Compare(mca1.UserName, mca2.UserName)
			);

		// string.Compare puts a null name before any other; List.Sort is not stable, so entries
		// with equal names may swap places.
		SortDraw(userData);
	}

	/// <summary>変化</summary>
	private void OnChangeCardData2()
	{
		// 状態取得
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		
		// 降順にソート
		// 名前
		dataList.Sort(
			(FriendUserData mca1, FriendUserData mca2) =>
				string.Compare(mca2.UserName, mca1.UserName)
			);


		SortDraw(userData);
	}

	/// <summary>変化</summary>
	private void OnChangeCardData3()
	{
		// 状態取得
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		
		// 昇順にソート
		// レベル
		dataList.Sort(
			(FriendUserData mca1, FriendUserData mca2) =>
				mca1.Level - mca2.Level
			);

		// Level differences give ascending order, e.g. levels 5 and 2 return 3, so 2 comes first;
		// OnChangeCardData4 swaps the operands for descending.
		SortDraw(userData);
	}

	/// <summary>変化</summary>
	private void OnChangeCardData4()
	{
		// 状態取得
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		
		// 降順にソート
		// レベル
		dataList.Sort(
			(FriendUserData mca1, FriendUserData mca2) =>
				mca2.Level - mca1.Level
			);

		SortDraw(userData);
	}

	/// <summary>変化</summary>
	private void OnChangeCardData5()
	{
		// 状態取得
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		
		// 降順にソート
		// 最終ログイン
		dataList.Sort(
			(FriendUserData mca1, FriendUserData mca2) =>
				string.Compare(mca2.LastLogin, mca1.LastLogin)
			);

		// LastLogin is compared as text, not as a parsed date, so the order follows the string's
		// characters.
		SortDraw(userData);
	}

	/// <summary>変化</summary>
	private void OnChangeCardData6()
	{
		// 状態取得
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		
		// 昇順にソート
		// 最終ログイン
		dataList.Sort(
			(FriendUserData mca1, FriendUserData mca2) =>
				string.Compare(mca1.LastLogin, mca2.LastLogin)
			);

		SortDraw(userData);
	}
	
	// フレンドを説明する解説メソッド
	private void FriendTutorialHelpAnnounce(){
		
		// When closed while the tutorial check is true, marks the FRIEND_0 help as done before
		// closing.
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
		buttonOption.Text = "閉じる";
		buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		buttonOption.OnPushButton += delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
			//"チュートリアル中"ならば、
			//完了IDをセットする
			if (CommonObject.GetTutorialCheck()){
				TutorialController.SetTutorialHelpCompletion( TutorialController.FRIEND_0 );
			}
			target.Close();
			return true;
		};
		option.ButtonOptionList.Add(buttonOption);
		CommonObject.OpenTutorialDialog(TutorialController.FRIEND_0, 0, true, option);
	}

	// サーバー時間
	void NotifyServerTime(int result , string time)
	{
		
		// 取得できているか判定
		if (result == 0 && time != string.Empty) {

			string time01 = time;
			string patan1 = "yyyy/MM/dd HH:mm:ss";
		
			// ParseExact throws FormatException unless time matches the pattern exactly, with the
			// invariant culture making the separators literal.
			DateTime Istime = DateTime.ParseExact(time01, patan1, CultureInfo.InvariantCulture);

			ServerTime = Istime;
			// Stores the local receipt time next to the parsed server time, then ListUpdate starts
			// the list fetch on the next Update.
			GetServerTime = DateTime.Now;

			// リスト
			ListUpdate = true;

		} else {

			// 通信失敗
			NetWorkErrorDialog () ;
		}
	}

	// フレンド用リスト用情報取得
	void NotifyFriendCatalog(int result , List<FriendUserData> friendList , List<FriendUserData> prendingList ,List<FriendUserData> unapprovedList)
	{

		// 取得できているか判定
		if (result == 0) {
			
			// A null list keeps the data stored before; a non-null friend list also sets the
			// friend count on TargetUserInfo.
			if(friendList != null) {
				CommonObject.Instance.TargetUserInfo.SetFriendNum (friendList.Count);
				friendDataList = friendList;
			}
			
			if(prendingList != null) {
				pendingDataList = prendingList;
			}
			
			if(unapprovedList != null){
				unapprovedDataList = unapprovedList;
			}
			
			// フレンドリスト
			if (DrawListName == "FriendList") {
				
				// Redraws from the raw parameter; if it is null, UserListUpdate returns and the
				// tab keeps its old rows.
				UserListUpdate (friendList, this.FriendDataBar, FriendListBar , this.FriendList);
				
			}
			// 申請中リスト
			else if (DrawListName == "PendingList") {
				
				UserListUpdate (prendingList, this.PendingDataBar, PendingListBar , this.PendingList);
				
			}
			
			// 未承認リスト
			else if (DrawListName == "UnapprovedList") {
				
				UserListUpdate (unapprovedList, this.UnapprovedDataBar, UnapprovedListBar , this.UnapprovedList);
			}
			

			// ユーザー情報を更新
			InfoDataUpdate = true;

			// チュートリアルヘルプチェック
			if ( TutorialController.CheckTutorialHelp ( TutorialController.FRIEND_0 ) ) {
				
				// ヘルプを起動させる
				FriendTutorialHelpAnnounce();
			}

		} else if (result == 4) {

			// フレンドが０人
			UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
			// Result 4 is handled as having no friends: both counts are set to 0, but the stored
			// lists are not cleared.
			if(userInfo != null)
			{
				userInfo.SetFriendNum (0);
				userInfo.SetFriendUpdateNum (0);

				// ユーザー情報を更新
				InfoDataUpdate = true;
			}

			// チュートリアルヘルプチェック
			if ( TutorialController.CheckTutorialHelp ( TutorialController.FRIEND_0 ) ) {
				
				// ヘルプを起動させる
				FriendTutorialHelpAnnounce();
			}

		} else {
			
			// 通信失敗
			NetWorkErrorDialog () ;

		}
	}

	// 通信エラーダイアログ
	private void NetWorkErrorDialog(){
		
		// 通信失敗
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
		buttonOption.Text = "OK";
		buttonOption.OnPushButton += delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt) {

			// The tutorial help is still offered after a failed fetch, once this error dialog is
			// closed.
			target.Close();

			// チュートリアルヘルプチェック
			if ( TutorialController.CheckTutorialHelp ( TutorialController.FRIEND_0 ) ) {
				
				// ヘルプを起動させる
				FriendTutorialHelpAnnounce();
			}

			return true;
		};
		dialogOption.ButtonOptionList.Add(buttonOption);
		CommonObject.OpenCommonDialog("通信エラー" , "通信に失敗しました。\n通信環境の良い場所で再度お試しください。", dialogOption);
	}

	protected class DebugMenuForFriend : DebugWindow.DebugMenuItem
	{
		public UserInfo userInfo;

		public override string GetCategoryName()
		{
			return "Friend";
		}

		public override void Update()
		{
		}


		/// <summary>
		/// Returns the area the controls used so the debug window can place the next item; it is
		/// zero when userInfo is null.
		/// </summary>
		public override UnityEngine.Vector2 OnGUI(float posX, float posY)
		{
			UnityEngine.Vector2 size = UnityEngine.Vector2.zero;

			if (userInfo != null)
			{
				string onText = " OFF";
				if( Friend.PresentLimit )
				{
					onText = " ON";
				}
				GUI.Button(new Rect(posX, posY, 150, 50), "Frined Present"+onText);
				if(GUI.Button(new Rect(posX+158, posY, 50, 50), "ON"))
				{
					Friend.PresentLimit=true;
				}
				else if(GUI.Button(new Rect(posX+208, posY, 50, 50), "OFF"))
				{
					Friend.PresentLimit=false;
				}
				// 258 is the right edge of the OFF button (offset 208 plus width 50) and 50 is the
				// button height.
				size.x += 258;
				size.y += 50;
				
			}
			return size;
		}
	}
}
