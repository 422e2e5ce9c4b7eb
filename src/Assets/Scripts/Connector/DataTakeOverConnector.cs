/*
 * Uploads the player's game state to the server and stores the returned key code as the output
 * password, and separately fetches saved state using an input password and writes it into the
 * shared game and user objects before saving. SendDataTakeOver and SendLoadData each build a form,
 * post it to dataTakeOver.php, and name ReceiveDataTakeOver or ReceiveLoadData as the reply
 * handler. The NotifyEnd and NotifyError properties carry the caller's callbacks between a send
 * and its reply. The send method must store them before calling SendHttp, and the reply handler
 * clears NotifyEnd once it is used.
 */
using UnityEngine;

/// <summary>
/// データ引き継ぎ用コネクタ
/// </summary>
public class DataTakeOverConnector : ConnectorBase {
	#region メンバ変数
	/// <summary>呼び出し元の終了通知先(成功時)呼び出し後にnullにする</summary>
	public Notify NotifyEnd { get; protected set; }
	/// <summary>呼び出し元の終了通知先(失敗時)</summary>
	public Notify NotifyError { get; protected set; }
	#endregion
	
	#region public メソッド
	
	#region データ作成
	
	/// <summary>
	/// データの受信
	/// </summary>
	/// <returns>クライアント側で行う処理の種類</returns>
	/// <param name="result">結果</param>	
	protected ConnectInformation.ConnectResultType ReceiveDataTakeOver(ConnectResult result) {
		// A reply counts as successful only when it is OK and has non-empty text. Any other reply
		// shows the error dialog, and NotifyEnd is still called afterwards, because this handler
		// never uses NotifyError.
		Debug.Log("resultType:" + result.ResultType);
		
		// 通信結果
		if (result.ResultType == ConnectResult.Results.OK && !string.IsNullOrEmpty(result.ResultText)) {
			// バイト配列でデータアクセッサを作る
			var resultType = ConnectInformation.ConnectResultType.NOTHING;
			var accesser = MakeAccesserByte(result);
			// When CommonResultCheck returns true, its result type is returned at once. NotifyEnd
			// is dropped without being called, so the caller gets no callback on this path.
			if (CommonResultCheck(accesser, out resultType)) {
				if(NotifyEnd != null)
					NotifyEnd = null;
				
				return resultType;
			}
			
			// With a valid reply but no shared user object, the handler asserts and returns
			// NOTHING, stores nothing and calls no callback.
			if ( CommonObject.Instance == null || CommonObject.Instance.TargetUserInfo == null )
			{
				Assertion.Assert(false);
				return ConnectInformation.ConnectResultType.NOTHING;
			}
			
			// A missing keyCode field gives an empty string, which still overwrites the output
			// password.
			string keyCode = accesser.GetString("keyCode", string.Empty);
			CommonObject.Instance.TargetUserInfo.SetOutputPassword(keyCode);
		} 
		else {
			// 通信エラー
			ShowErrorDialog(result);
		}
		
		// NotifyEnd is cleared after it runs, so a later reply cannot call the same callback
		// again.
		if(NotifyEnd != null) {
			NotifyEnd();
			NotifyEnd = null;
		}
		
		return ConnectInformation.ConnectResultType.END;
	}
	
	
	/// <summary>
	/// ゲームデータの送信
	/// </summary>
	/// <param name="notify"></param>
	public void SendDataTakeOver(Notify notify) {
		// If the shared instance, its game information or its target user is missing, the method
		// asserts and returns before storing notify, so no request is sent and no callback ever
		// runs.
		GameInfo gameInfo = null;
		UserInfo	userInfo = null;
		if ( CommonObject.Instance == null || CommonObject.Instance.GameInformation == null || CommonObject.Instance.TargetUserInfo == null )
		{
			Assertion.AssertMessage(false, "DataTakeOverConnector.cs SendDataTakeOver Error!!");
			return;
		}
		gameInfo = CommonObject.Instance.GameInformation;
		userInfo = CommonObject.Instance.TargetUserInfo;
		// The callback is stored before SendHttp so that ReceiveDataTakeOver can find it when the
		// reply arrives.
		NotifyEnd = notify;
		
		WWWFormWrapper postData = new WWWFormWrapper();
		
		// 基本情報
		postData.Add("e", "m");
		
		string sessionKey = string.Empty;
		if( CommonObject.Instance != null && CommonObject.Instance.GameInformation != null && !string.IsNullOrEmpty(CommonObject.Instance.GameInformation.SessionKey)){
			sessionKey = CommonObject.Instance.GameInformation.SessionKey;
		}
		postData.Add("s", sessionKey);
		
		// The "m" field is "1" here and "2" in SendLoadData, although both requests post to the
		// same script.
		postData.Add("m", "1");
		
		// 招待コード
		string getInviteCode = string.Empty;
		// These null checks repeat the guard at the top, which already returned if the target user
		// was missing, so in practice the codes always come from the user object.
		if( CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null ){
			getInviteCode = CommonObject.Instance.TargetUserInfo.GetInviteCodeFromPlayerPrefs();
		}
		postData.Add("InviteCode", getInviteCode);
		
		// 秘密コード
		string secretCode = string.Empty;
		if( CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null ){
			secretCode = CommonObject.Instance.TargetUserInfo.GetSecretCodeFromPlayerPrefs();
		}
		postData.Add("secret", secretCode);
		
		// GameInfoのデータ
		postData.Add( "TutorialProgression", gameInfo.TutorialProgression );
		// UserInfoのデータ
		postData.Add( "MissionFlag", BitArrayUtility.ToString(userInfo.MissionFlag) );
		// Form keys do not always match the property names: "JockeyTitleNo" carries DreamUserLevel
		// and "AppGRCoin" carries GRCoin. Any change has to keep the key the receiving side
		// expects.
		postData.Add( "JockeyTitleNo", userInfo.DreamUserLevel ); 
		postData.Add( "Level", userInfo.Level ); 
		postData.Add( "RareGatshaTicket", userInfo.RareGatshaTicket );
		postData.Add( "AppGRCoin", userInfo.GRCoin ); 
		postData.Add( "FriendPoint", userInfo.FriendPoint ); 
		postData.Add( "Stamina", userInfo.Stamina ); 
		postData.Add( "CurrentExp", userInfo.CurrentExp ); 
		postData.Add( "CardListSize", userInfo.CardListSize ); 
		postData.Add( "Item_Stamina", userInfo.Item_Stamina );
		// 馬用の鞭の所持本数
		string[] whipKey = { "WhipFriend", "WhipLove" };
		// whipKey holds two names, so WhipHolding must have at most two entries, or indexing
		// whipKey throws. Index 0 is posted as WhipFriend and index 1 as WhipLove.
		for (int iWhip = 0; iWhip < userInfo.WhipHolding.Length; iWhip++) {
			postData.Add( whipKey[iWhip], userInfo.GetWhip(iWhip) );
		}
		postData.Add( "DreamStepCategory", userInfo.DreamStepCategory );
		postData.Add( "DreamRaceStep", userInfo.DreamRaceStep );
		postData.Add( "DreamClearCategory", userInfo.DreamClearCategory );
		postData.Add( "UnderAdvanceRace", userInfo.UnderAdvanceRace );
		postData.Add( "TitleRaceScheduleID", userInfo.TitleRaceScheduleID );
		postData.Add( "TeamRaceScheduleID", userInfo.TeamRaceScheduleID );
		postData.Add( "RaceManagerID", userInfo.RaceManagerID );
		postData.Add( "HistryStepOpening", userInfo.HistryStepOpening );
		postData.Add( "OneDayRace", userInfo.OneDayRace );
		// These three counts are read from the UserInfo type itself, not from the userInfo
		// instance.
		postData.Add( "RaceTitleClearFlagNum", UserInfo.RaceTitleClearFlagNum );
		postData.Add( "RaceTeamClearFlagNum", UserInfo.RaceTeamClearFlagNum );
		postData.Add( "DreamMedalClearFlagNum", UserInfo.DreamMedalClearFlagNum );
		postData.Add( "RaceTitleClearFlag", BitArrayUtility.ToString(userInfo.RaceTitleClearFlag) );
		postData.Add( "RaceTeamClearFlag", BitArrayUtility.ToString(userInfo.RaceTeamClearFlag) );
		postData.Add( "RaceOneDayClearFlag", BitArrayUtility.ToString(userInfo.RaceOneDayClearFlag) );
		// GameInfoのデータ
		postData.Add( "RetryCounter", gameInfo.RetryCounter );
		postData.Add( "Racenum", gameInfo.Racenum );
		postData.Add( "RaceMaxCount", gameInfo.GetRaceMaxCount() );
		postData.Add( "raceID", gameInfo.GetRaceID() );
		postData.Add( "RaceResult", gameInfo.RaceResult );
		postData.Add( "HisRace_Step", gameInfo.HisRace_Step );
		postData.Add( "HisRace_Part", gameInfo.HisRace_Part );
		postData.Add( "HisRace_Part_Step", gameInfo.HisRace_Part_Step );
		// UserInfoのデータ
		if( userInfo.Get_Remuneration_check == true ) {
			postData.Add( "Get_Remuneration_check", "1" );
		}else{
			postData.Add( "Get_Remuneration_check", "0" );
		}
		postData.Add( "HistoryGet_Remuneration_Point", userInfo.HistoryGet_Remuneration_Point );
		// GameInfoのデータ
		postData.Add( "SceneCheck", gameInfo.GetSceneCheck() );
		// UserInfoのデータ
		postData.Add( "AddExp", userInfo.AddExp );
		// GameInfoのデータ
		postData.Add( "GradePoint", gameInfo.GradePoint );
		// UserInfoのデータ
		if( userInfo.Orientation == ScreenOrientation.Portrait ) {
			postData.Add( "Orientation", "1" );
		}else{
			postData.Add( "Orientation", "0" );
		}
		if( userInfo.IsPerformanceFlag() ) {
			postData.Add( "PerformanceFlag", "1" );
		}
		else {
			postData.Add( "PerformanceFlag", "0" );
		}
		postData.Add( "CardListSizeMax", userInfo.CardListSizeMax );
		postData.Add( "CardDirectory", userInfo.CardDirectory.ToString() );
		if( userInfo.RemunerationStorage != null ) {
			string remunerationStorage = string.Empty;
			// Card IDs are joined with a comma after each one, so IDs 3 and 7 give "3,7,". Null
			// entries are skipped, and a null list and an empty list both post an empty string.
			for (int i = 0; i < userInfo.RemunerationStorage.Count; i++) {
				if( userInfo.RemunerationStorage[i] != null ) {
					remunerationStorage = remunerationStorage + userInfo.RemunerationStorage[i].CardID.ToString() + ",";
				}
			}
			postData.Add( "RemunerationStorage", remunerationStorage );
		}
		else {
			postData.Add( "RemunerationStorage", string.Empty );
		}
		if( userInfo.BestCardList != null ) {
			string bestCardList = string.Empty;
			// Serialised the same way as RemunerationStorage: each CardID followed by a comma,
			// with null entries skipped.
			for (int i = 0; i < userInfo.BestCardList.Count; i++) {
				if( userInfo.BestCardList[i] != null ) {
					bestCardList = bestCardList + userInfo.BestCardList[i].CardID.ToString() + ",";
				}
			}
			postData.Add( "BestCardList", bestCardList );
		}
		else {
			postData.Add( "BestCardList", string.Empty );
		}

		// GameInfoのデータ
		if( gameInfo.FocusHorseCard != null ) {
			// This posts CardListID rather than CardID, and "-1" when no card is focused.
			// TutorialHorseCard below uses "0" when it is absent.
			postData.Add("FocusHorseCard", gameInfo.FocusHorseCard.CardListID);
		}
		else {
			postData.Add("FocusHorseCard", "-1");
		}
		if( gameInfo.SelectingHorseCard != null ) {
			string selectingHorseCard = string.Empty;
			// Same comma-terminated CardID format as the user's card lists.
			for (int i = 0; i < gameInfo.SelectingHorseCard.Count; i++) {
				if( gameInfo.SelectingHorseCard[i] != null ) {
					selectingHorseCard = selectingHorseCard + gameInfo.SelectingHorseCard[i].CardID.ToString() + ",";
				}
			}
			postData.Add("SelectingHorseCard", selectingHorseCard);
		}
		else {
			postData.Add("SelectingHorseCard", string.Empty);
		}
		if( gameInfo.EntryHorseCard != null ) {
			string entryHorseCard = string.Empty;
			// Same comma-terminated CardID format. A null entry is skipped, not posted as an empty
			// slot.
			for (int i = 0; i < gameInfo.EntryHorseCard.Count; i++) {
				if( gameInfo.EntryHorseCard[i] != null ) {
					entryHorseCard = entryHorseCard + gameInfo.EntryHorseCard[i].CardID.ToString() + ",";
				}
			}
			postData.Add("EntryHorseCard", entryHorseCard);
		}
		else {
			postData.Add("EntryHorseCard", string.Empty);
		}
		postData.Add("DropCardId", gameInfo.DropCardId);
		if( gameInfo.TutorialHorseCard != null ) {
			postData.Add("TutorialHorseCard", gameInfo.TutorialHorseCard.CardListID);
		}
		else {
			postData.Add("TutorialHorseCard", "0");
		}
		if( gameInfo.HorseRentalUser != null ) {
			postData.Add("HorseRentalUser", gameInfo.HorseRentalUser.ToString());
		}
		else {
			postData.Add("HorseRentalUser", string.Empty);
		}
		if( gameInfo.friendHorseCheck ) {
			postData.Add("friendHorseCheck", "1");
		}
		else {
			postData.Add("friendHorseCheck", "0");
		}
		postData.Add("FrendInRace", gameInfo.FrendInRace );
		// UserInfoのデータ
		postData.Add("FriendUpdateNum", userInfo.FriendUpdateNum );
		// Unlike the card lists, RouletteBonusList has no null check, so it must be non-null when
		// this runs.
		postData.Add("RouletteBonusList", userInfo.RouletteBonusList.ToString() );
		if( gameInfo.GoToOneDayRoulette ) {
			postData.Add("GoToOneDayRoulette", "1");
		}
		else {
			postData.Add("GoToOneDayRoulette", "0");
		}
		if( gameInfo.OneDayRaceOpen ) {
			postData.Add("OneDayRaceOpen", "1");
		}
		else {
			postData.Add("OneDayRaceOpen", "0");
		}
		postData.Add("OneDayRouletteHitType", gameInfo.OneDayRouletteHitType );
		postData.Add("OneDayRouletteBanMen", gameInfo.OneDayRouletteBanMen );
		// UserInfoのデータ
		postData.Add("TargetInviteCode", userInfo.TargetInviteCode );
		postData.Add("SecretCode", userInfo.SecretCode );
		// GameInfoのデータ
		postData.Add("TutorialHelp", gameInfo.TutorialHelp );
		postData.Add("PresentData", gameInfo.PresentData );
		// UserInfoのデータ
		postData.Add("ItemBoxCheckNum", userInfo.ItemBoxCheckNum );
		postData.Add("ItemBoxUpdateNum", userInfo.ItemBoxUpdateNum );
		postData.Add("SerialCampain", userInfo.SerialCampain );
		postData.Add("SendNo", userInfo.SendNo );
		postData.Add("Birthday", userInfo.Birthday );
		if( userInfo.IsPushInfo() ) {
			postData.Add("PushInfo", "1");
		}
		else {
			postData.Add("PushInfo", "0");
		}
		if( userInfo.IsSoundVolume() ) {
			postData.Add("SoundVolume", "1");
		}
		else {
			postData.Add("SoundVolume", "0");
		}

		// Both times are posted using their default ToString output, with no format argument.
		postData.Add("NextStaminaRecoverDateTime", userInfo.NextStaminaRecoverDateTime.ToString());
		postData.Add("LastCheckTime", userInfo.LastCheckTime.ToString());
		if(gameInfo.MedalConnectFlag) {
			postData.Add("MedalConnectFlag", "1");
		}
		else {
			postData.Add("MedalConnectFlag", "0");
		}
		if(gameInfo.MyBestConnectFlag) {
			postData.Add("MyBestConnectFlag", "1");
		}
		else {
			postData.Add("MyBestConnectFlag", "0");
		}
		
		// 送信
		SendHttp("dataTakeOver.php", postData, ReceiveDataTakeOver, true, true, true);
	}

	/// <summary>
	/// リカバリーデータの割り当て
	/// </summary>
	protected void LoadDataTakeOver(DataAccesser accesser)
	{
		// If any shared object is missing, nothing is applied and nothing is saved. The assertion
		// message reuses the text from SendDataTakeOver.
		GameInfo gameInfo = null;
		UserInfo	userInfo = null;
		if ( CommonObject.Instance == null || CommonObject.Instance.GameInformation == null || CommonObject.Instance.TargetUserInfo == null )
		{
			Assertion.AssertMessage(false, "DataTakeOverConnector.cs SendDataTakeOver Error!!");
			return;
		}
		gameInfo = CommonObject.Instance.GameInformation;
		userInfo = CommonObject.Instance.TargetUserInfo;
		
		// 引継ぎしたい項目
		// GameInfoのデータ
		gameInfo.LoadDataTakeOver(accesser);
		
		// UserInfoのデータ
		userInfo.LoadDataTakeOver(accesser);
		
		// 引き継ぎ処理
		RecoveryConnector.RecoveryInfomation recovInfo = new RecoveryConnector.RecoveryInfomation();
		// Recovery info is read from the same accessor only after both objects have loaded their
		// fields, and it is then applied to each.
		recovInfo.LoadRecoveryInfo(accesser);
		gameInfo.CalcRecoveryInheriting(recovInfo);
		userInfo.CalcRecoveryInheriting(recovInfo);
		
		// The tutorial and mission flags are loaded last, so the CommonObject.Save call that
		// follows stores all of the loaded state together.
		RecoveryConnector.LoadTutorialFlag(accesser);
		RecoveryConnector.LoadMissionFlag(accesser);
		
		// 保存
		CommonObject.Save();
	}

	/// <summary>
	/// データの受信
	/// </summary>
	/// <returns>クライアント側で行う処理の種類</returns>
	/// <param name="result">結果</param>
	protected ConnectInformation.ConnectResultType ReceiveLoadData(ConnectResult result) {
		// Unlike ReceiveDataTakeOver, any OK reply is parsed, even one with empty text. On a
		// communication error only NotifyError runs, and on success only NotifyEnd runs.
		Debug.Log("resultType:" + result.ResultType);
		
		// 通信結果
		if (result.ResultType == ConnectResult.Results.OK) {
			// バイト配列でデータアクセッサを作る
			var resultType = ConnectInformation.ConnectResultType.NOTHING;
			var accesser = MakeAccesserByte(result);
			// When CommonResultCheck returns true, its result type is returned without calling
			// either callback.
			if (CommonResultCheck(accesser, out resultType)) {
				if(NotifyEnd != null)
					NotifyEnd = null;
				
				return resultType;
			}
			
			LoadDataTakeOver(accesser);
		} 
		else {
			// 通信エラー
			ShowErrorDialog(result);
			// NotifyEnd is cleared before the error callback runs, so the check below skips the
			// success callback.
			NotifyEnd = null;
			if(NotifyError != null) {
				NotifyError();
			}
		}
		
		if(NotifyEnd != null) {
			NotifyEnd();
			NotifyEnd = null;
		}
		
		return ConnectInformation.ConnectResultType.END;
	}

	/// <summary>
	/// 受信信号を送信する
	/// </summary>
	/// <param name="notifyResult">終了信号を送信するデリゲートの参照.</param>
	public void SendLoadData(Notify notifyResult, Notify notifyError)
	{
		// NotifyError is stored here and never cleared. Only ReceiveLoadData reads it.
		NotifyEnd = notifyResult;
		NotifyError = notifyError;

		// 送信データの生成
		WWWFormWrapper postData = new WWWFormWrapper();

		// 基本情報
		postData.Add("e", "m");
		
		string sessionKey = string.Empty;
		if( CommonObject.Instance != null && CommonObject.Instance.GameInformation != null && !string.IsNullOrEmpty(CommonObject.Instance.GameInformation.SessionKey)){
			sessionKey = CommonObject.Instance.GameInformation.SessionKey;
		}
		postData.Add("s", sessionKey);
		
		postData.Add("m", "2");

		// There is no guard that returns early here. If the target user is missing, the request is
		// still sent with an empty password.
		string inputPassword = string.Empty;
		if (CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null) {
			inputPassword = CommonObject.Instance.TargetUserInfo.InputPassword;
		}

		postData.Add("inputPassword", inputPassword);

		// 送信
		SendHttp("dataTakeOver.php", postData, ReceiveLoadData, true);
	}
	#endregion
	#endregion
	
	#region デリゲート
	/// <summary>
	/// 終了通知
	/// </summary>
	public delegate void Notify();
	#endregion	
	
}
