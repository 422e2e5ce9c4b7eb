/*
 * Runs the steps after a race is won: crediting the win to an entered card, showing the reward
 * window, moving rewards into the card list, checking card capacity, granting title, team or
 * dream-medal flags and history steps, and changing scene. Control passes through dialog close
 * callbacks. Win_Init opens the reward window, Set_Nexr_Dialog stores the cards,
 * afterCardListNumCheck sets index to 4, and CardListNumCheck chooses the next step, reaching
 * SetendData and in most modes AfterSceneChanger. GameData.GetSceneCheck() selects the race mode
 * at each step, and the index field carries the chosen step between calls.
 */
using UnityEngine;

public class RaceVictoryNext : MonoBehaviour {
	private GameInfo GameData;
	private UserInfo UserData;

	public const int WINNER_REMUNERATION = 0;      /** settei */
	public const int WINNER_UNLOKING_NEXTRACE = 1; 	/** Ⅱからの開放*/
	public const int WINNER_CARD_LOTTERY = 2;	   	/** カードの抽選*/
	public const int WINNER_CLEAR = 3;		   		/** 目標クリア*/
	public const int WINNER_CARD_GET = 4;			/** 確定獲得のカード*/
	public const int WINNER_GET_OVER_CARD = 5;	   	/** カードが一杯*/
	public const int WINNER_UNLOKING_NEWRACE = 6;	/** Ⅱからの開放*/

	public const int WINNER_UNLOKING_DREAN = 7;	   	/** ウメムの開放*/
	public const int WINNER_ONPUSH = 10;	   		/** 何もしてないよ*/

	/// <summary>
	/// Step read by CardListNumCheck: 4 after rewards are stored, 5 when the card list is over its
	/// size, 6 to go on to clear handling.
	/// </summary>
	private int index = 0;
	private bool DreamStepUpCheck;
	private bool Dreamcheck;
	/// <summary>
	/// Raised by Set_PartNexr once partial history rewards are stored within capacity. Cleared by
	/// Init_Data and ResetPartFlag.
	/// </summary>
	public bool PartFlag = false;

	void Start () {
	}

	//レースの勝利数とルレットで移動してきた距離による
	public void Init_Data(){

		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		UserData = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;
		
		DreamStepUpCheck = false;
		PartFlag = false;

		if (UserData.CardList.Count < UserData.CardListSize)
		{
			GameData.CardSizeOver = 0;
		}

		index = 0;

		//勝利
		//新しく取得したカードの勝利数登録
		if( UserData.RemunerationStorage.Count > GameData.Racenum ){

			// In modes 0, 1, 5 and 6, and in win-five races, the first entry gets the win.
			// Otherwise the entry at Racenum gets it, unless that slot is the friend's horse.
			if( GameData.GetSceneCheck() == 0 || GameData.GetSceneCheck() == 1 || GameData.IsWinFiveRace() || GameData.GetSceneCheck() == 5 || GameData.GetSceneCheck() == 6 ){
				GameData.EntryHorseCard[0].Victory++;
				// The card is written back only when the list entry at that position carries the
				// same CardListID.
				if(UserData.CardList[ GameData.EntryHorseCard[0].CardListID ].CardListID == GameData.EntryHorseCard[0].CardListID ){
					UserData.CardList[ GameData.EntryHorseCard[0].CardListID ] = GameData.EntryHorseCard[0];
				}
			}else if ( GameData.FrendInRace != GameData.Racenum){
				Debug.Log( GameData.FrendInRace+"/"+GameData.Racenum );
				GameData.EntryHorseCard[ GameData.Racenum ].Victory++;
				UserData.CardList[ GameData.EntryHorseCard[ GameData.Racenum ].CardListID ] = GameData.EntryHorseCard[ GameData.Racenum ];
			}
			GameData.Racenum++;
		}
	}

	public void Non_RESULT() {
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		UserData = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;
		// More cards than the list size leads to the over-card dialog (index 5). Otherwise
		// LastUnLockCheck chooses between finishing now and the index 6 handling.
		if(UserData.CardList.Count > UserData.CardListSize){
			index = 5;
			CardListNumCheck();
		}else{
			if( LastUnLockCheck() == true ){
				RaceEndMoveScene();
			}else{
				index = 6;
				GameData.CardSizeOver = 0;
				CardListNumCheck();
			}
		}
	}

	private void Set_Nexr_Dialog() {
		Rase_Card_Get();

		if( !TutorialController.CheckTutorialComplete() ) {
			TutorialController.SetTutorialSectionProgress( TutorialController.HOME_0, TutorialController.HISTORY_RACE_LIST_3 );
		}
		
		// afterCardListNumCheck runs only when the collection dialog closes, so cards and tutorial
		// progress are stored before the capacity check.
		GiftItem.HorseCollectionRequirement( new GiftItem.OnNotifyClose( afterCardListNumCheck ) );
	}
	private void afterCardListNumCheck()
	{
		GameData.SetRaceResult(0);
		index = 4;
		CardListNumCheck();
	}

	//アドバ出走でのレース終了からのモードセレクト戻り時のダイアログ表示用
	//早送りモードでの戻り開始
	public void BackOneDayRoulette() {
		int raceAdvNum = 0;
		int SetMaxCount = 0;
		
		if( GameData == null )
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		
		SetMaxCount = GameData.GetRaceMaxCount();
		
		// A result of 1 is kept only once Racenum has reached the race count; otherwise it is
		// reset to 0, the value Win_Init tests before opening the reward window.
		if ( GameData.RaceResult == 1 ) {
			raceAdvNum = GameData.Racenum;
			if (raceAdvNum < SetMaxCount) {
				//早送りが完了してねぇよ！！
				GameData.SetRaceResult(0);
			}
		}
	}

	public void Win_Init(){
		if(GameData == null)
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		if(UserData == null)
			UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;


		int raceAdvNum = 0;
		int SetMaxCount = 0;
		System.Collections.Generic.List<UserHorseCard> List = new System.Collections.Generic.List<UserHorseCard>();
		
		SetMaxCount = GameData.GetRaceMaxCount();
		
		//早送り後のダイアログ表示
		for(int i = 0;i < UserData.RemunerationStorage.Count;i++){
			List.Add( UserData.RemunerationStorage[i] );
		}
		
		//獲得ダイアログ
		if ( GameData.RaceResult == 1 || GameData.Racenum == UserData.RemunerationStorage.Count ) {
			GetCardWindowController.OpenGetCardWindow( List, new GetCardWindowController.OnNotifyClose( Set_Nexr_Dialog ) );
		}
	}

	//歴史レースの報酬獲得用
	public void His_Win_Init(){
		if(GameData == null)
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		if(UserData == null)
			UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

		System.Collections.Generic.List<UserHorseCard> List = new System.Collections.Generic.List<UserHorseCard>();
		
		//今回獲得したものだけ表示
		for(int i = UserData.HistoryGet_Remuneration_Point;i < UserData.RemunerationStorage.Count;i++){
			List.Add( UserData.RemunerationStorage[i] );
		}
		
		//獲得ダイアログ
		if ( GameData.RaceResult == 1 || GameData.Racenum == UserData.RemunerationStorage.Count ) {
			GetCardWindowController.OpenGetCardWindow( List, new GetCardWindowController.OnNotifyClose( Set_HistoryNexr_Dialog ) );
		}
	}

	private void Set_HistoryNexr_Dialog() {
		HistoryRace_Card_Get();

		if( !TutorialController.CheckTutorialComplete() ) {
			TutorialController.SetTutorialSectionProgress( TutorialController.HOME_0, TutorialController.HISTORY_RACE_LIST_3 );
		}
		
		GiftItem.HorseCollectionRequirement( new GiftItem.OnNotifyClose( afterCardListNumCheck ) );
	}

	//歴史レースの途中までのチェック報酬獲得用
	public void His_PartInit(){
		if(GameData == null)
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		if(UserData == null)
			UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		
		System.Collections.Generic.List<UserHorseCard> List = new System.Collections.Generic.List<UserHorseCard>();
		
		//今回獲得したものだけ表示
		for(int i = UserData.HistoryGet_Remuneration_Point;i < UserData.RemunerationStorage.Count;i++){
			List.Add( UserData.RemunerationStorage[i] );
		}
		
		//獲得ダイアログ
		if ( List.Count > 0 ) {
			GetCardWindowController.OpenGetCardWindow( List, new GetCardWindowController.OnNotifyClose( Set_PartNexr ) );
		}
	}
	private void Set_PartNexr() {
		HistoryRace_Card_Get();
		GiftItem.HorseCollectionRequirement( null );
		GameData.SetRaceResult(0);
		
		if (UserData.CardList.Count > UserData.CardListSize){
			GameUtility.OpenCardOverDialog(null, true);
		}else{
			PartFlag = true;
		}
	}
	public void ResetPartFlag() {
		PartFlag = false;
	}

	//歴史レース用
	private void HistoryRace_Card_Get() {
		if(UserData == null)
			UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

		// Runs once until AfterSceneChanger clears the check flag. Each reward from the point
		// onward is added through SetCardData, and its directory entry's CheckGetCard is set to 2
		// when both are found.
		if(UserData.Get_Remuneration_check == false){
			//今回獲得したものだけ
			for(int i = UserData.HistoryGet_Remuneration_Point;i < UserData.RemunerationStorage.Count;i++){
				UserHorseCard GetCardData = new UserHorseCard();
				GetCardData = UserData.RemunerationStorage[i];
				GetCardData = UserData.SetCardData( GetCardData );
				if(GetCardData != null)
				{
					HorseCardBase GetCardID = UserData.GetDirectoryCard(GetCardData.CardID);
					if (GetCardID != null)
					{
						GetCardID.CheckGetCard = 2;
					}
					
				}
			}
			UserData.SaveCardList();
			UserData.Set_Get_Remuneration_check_Data( true );
			// Moving the point to the storage count makes the next partial check show only rewards
			// added after this one.
			UserData.Set_HistoryGet_Remuneration_Point_Data( UserData.RemunerationStorage.Count );
		}
	}
	
	// Update is called once per frame
	void Update () {
	}


	public void CardListNumCheck() {
		//クリア系の処理
		int nIndex = 0;
		CommonDialogController.DialogOption op = new CommonDialogController.DialogOption();

		// With index 4 and CardSizeOver not 0, index stays 4 and only the final else runs. Index
		// also stays 4 after RaceEndMoveScene here, so the final else runs too and resets the race
		// result.
		if (index == 4 &&  GameData.CardSizeOver == 0)
		{
			if (UserData.CardList.Count <= UserData.CardListSize)
			{
				if(LastUnLockCheck() == true){
					RaceEndMoveScene();
				}else{
					index = 6;
					GameData.CardSizeOver = 0;
					
				}
			}
			else
			{
				index = 5;
			}
		}

		if ( index == 5 )
		{	//オーバーカード
			GameUtility.OpenCardOverDialog(null, true);
		}
		else if  ( index == 6 ){
			// Mode 1: if the first entry lacks the title flag for the race manager ID, an OK
			// dialog announces the title and its button runs RaceEndMoveScene. Otherwise
			// RaceEndMoveScene runs at once.
			if( GameData.GetSceneCheck() == 1 ){
				//エラー系なので通常ではここにはこない
				nIndex = UserData.GetRaceManagerID();
				//チェックいれる
				if (!UserData.GetTitleFlag(GameData.EntryHorseCard[0].CardListID, nIndex ) )
				{
					//開放ダイアログ
					CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
					btn.Text = "OK";
					btn.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
					{
						target.Close();
						RaceEndMoveScene();

						return true;
					};

					op.ButtonOptionList.Add(btn);
					string unlock = "「" + GameData.TitleData.TitleManager.GetString( nIndex - 1)+ "」を獲得しました！";

					CommonObject.OpenCommonDialog(unlock, op);
				}
				else
				{
					RaceEndMoveScene();
				}	
				//ウメムです

			}
			else if ( GameData.GetSceneCheck() == 5 ){
				//もちぅやです
				RaceEndMoveScene();
			}
			else if ( GameData.GetSceneCheck() == 3 ){
				// When the dream step has reached the user level and the category is not yet
				// cleared, the end data is set, the result set to 1, the roulette keep info reset
				// and the game saved before loading DreamRace. Other cases go through
				// RaceEndDreamMoveScene.
				if(UserData.DreamUserLevel <= UserData.DreamRaceStep){
					if( UserData.GetDreamClearCategoryFlag(UserData.DreamStepCategory) == false ){
						//最終ステップクリア
						SetendData();	
						GameData.SetRaceResult(1);

						//worldmap用の復活エリア削除
						GameData.ResetOneDayRouletteKeepInfo();

						GameData.Save();
						SceneChanger.ChangeScene("DreamRace");	
					}else{
						RaceEndDreamMoveScene();
					}
				}else{
					RaceEndDreamMoveScene();
				}
				//ドリームレースです
			}
		}else{
			//基本通らないよ
			Debug.Log("ここはどこですか？" + GameData.GetSceneCheck());
			GameData.SetRaceResult(0);
		}
	}

	//ウメム以外の処理
	private void RaceEndMoveScene() {
		SetendData();
	}
		
	//こっから新規画面移動処置
	private void AfterSceneChanger() {
		// All per-race state is cleared before the scene change. This includes the reward check
		// flag, so the next race's rewards can be stored again.
		GameData.CleanRaceData();
		UserData.ClearCardListRaceData();
		UserData.SetUnderAdvanceRace(-1);
		UserData.RemunerationStorage.Clear();
		UserData.Set_Get_Remuneration_check_Data( false );

		SceneChanger.ChangeScene ("RaceMenu");
	}

	//ウメム用
	private void RaceEndDreamMoveScene() {
		SetendData();
		SceneChanger.ChangeScene ("DreamRace");
	}
	
	//何回起動しても気持ちわるし＞＜
	private bool LastUnLockCheck(){
		//check
		bool CheckFlag = true;
		int nIndex = 0;

		// Dream mode gives false. In mode 1 the result is false when any entry except the friend's
		// slot lacks its title flag at ID - 1. Other modes, or an empty entry list, give true.
		if( GameData.GetSceneCheck() == 3 ){
			CheckFlag = false;
		}else{
			for (int i = 0; i < GameData.EntryHorseCard.Count; i++)
			{
				if( GameData.GetSceneCheck() == 1 ){
					//アトランダムの末尾+1なので
					if( GameData.FrendInRace == i ){
						continue;
					}
					nIndex = UserData.GetRaceManagerID();
					if (!UserData.GetTitleFlag(GameData.EntryHorseCard[i].CardListID, nIndex - 1 ) )
					{
						CheckFlag = false;
						break;
					}
				}
			}
		}
			return CheckFlag;
	}

	
	private void SetendData()
	{	//シーンに必要な変動
		int nIndex = 0;
		bool CheckFlag = false;


		if ( GameData == null )
			GameData = SingletonMonoBehaviour< CommonObject >.Instance.GameInformation;
		GameData.SetRaceResult(0);
		
		GameData.CardSizeOver = 0;
		
		if ( GameData.GetSceneCheck() == 0 )
		{	// 歴史レース	
			GameData.EntryHorseCard[0].HistoryLv = 0;		//歴史を1つ終えたので
			
			//既に最終ステップに到達しているか確認する
			int historyMasterID = GameData.CardProfileData.GetInt( GameData.EntryHorseCard[0].CardID, CardProfileTable.ValueIntKey.HistoryMasterID ) ;
			
			//このレースの歴史のステップ最大値を取得
			int historyMax = 1;
			// A master ID of 0 or less keeps the step maximum at 1.
			if( 0 <= historyMasterID - 1 ) {
				historyMax = GameData.HistoryData.HistoryManager.GetStepMax( historyMasterID -1 );
			}

			int oldHStep = GameData.EntryHorseCard[0].HistoryStep;
			//ユーザー歴史ステップが、そのレースの歴史ステップマックスより小さいかイコールか
			if( historyMax > GameData.HisRace_Step ){
				if( GameData.HisRace_Step == GameData.EntryHorseCard[0].HistoryStep ){
					
					GameData.EntryHorseCard[0].HistoryStep++;	//履歴ステップを１増やす
					GiftItem.HistoryClearStep2( oldHStep, historyMax, new GiftItem.OnNotifyClose( HistoryStepTwoResult ) );

				}else{
					HistoryStepTwoResult();
				}
			}else if( historyMax >= GameData.EntryHorseCard[0].HistoryStep ){
				GameData.EntryHorseCard[0].HistoryStep++;	//履歴ステップを１増やす
				GiftItem.HistoryClearStep2( oldHStep, historyMax, new GiftItem.OnNotifyClose( HistoryStepTwoResult ) );
			}else{
				HistoryStepTwoResult();
			}
		}
		else if ( GameData.GetSceneCheck() == 6 )
		{	// 現役レースの歴史
			GameData.EntryHorseCard[0].HistoryLv = 0;		//歴史を1つ終えたので
			// The step grows only while it is 3 or less, so it stops at 4.
			if( GameData.EntryHorseCard[0].HistoryStep <= 3 ){
				GameData.EntryHorseCard[0].HistoryStep++;	//履歴ステップを１増やす
			}

			AfterSceneChanger();
		}
		else
		{
			SetClearData();
			
			//確認済み
			if (GameData.GetSceneCheck() == 1)
			{	//ウメム
				
				nIndex = UserData.GetRaceManagerID() -1 ;


				// The flag is read before it is set, so CheckFlag passes its earlier state to
				// TitleClearRequirement.
				CheckFlag = UserData.GetTitleRaceClearFlag( nIndex );
				UserData.SetTitleRaceClearFlag( nIndex );

				//ここにミッション群設定
				if( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck( 4 ) == false ){
									//デイクトリ系はJsonで呼ぶのでここで修正
									SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet( 4 );
								}

				GiftItem.TitleClearRequirement( GameData.TitleData.TitleManager.GetDifficulty( nIndex ), CheckFlag, new GiftItem.OnNotifyClose( AfterSceneChanger ) );

			}
			
			if ( GameData.GetSceneCheck() == 5 )
			{	//もちぅや

				//新規Way
				AfterSceneChanger();
			}

			
			if(GameData.GetSceneCheck() == 2)
			{	//ドリポカ
				nIndex = UserData.GetRaceManagerID() -1 ;

				CheckFlag = UserData.GetTeamRaceClearFlag( nIndex );
				UserData.SetTeamRaceClearFlag( nIndex );

				//ここにミッション群設定
				if( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck( 5 ) == false ){
					//デイクトリ系はJsonで呼ぶのでここで修正
					SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet( 5 );
				}

				GiftItem.TeamClearRequirement(  GameData.TeamData.TeamManager.GetDifficulty( nIndex ), CheckFlag, new GiftItem.OnNotifyClose( AfterSceneChanger ) );
			}	
		}
		
		//解除が終わったので、このレースの歴史を元に戻す(ドリームは告知なし)
		if ( GameData.GetSceneCheck() != 3){
			UserData.SetUnderAdvanceRace(-1);
		}
	}
	
	private void HistoryStepTwoResult(){

		if(GameData == null) {
			Assertion.Assert(false);
			return;
		}

		UserHorseCard Data = GameData.GetEntryHorseCard();
		if(Data != null) {
			CardDataSharing( Data );
		}
		
		// 初回登録だったときは successコール
		if( TutorialController.CheckTutorialComplete() ) {
			GiftItem.HistoryClearHorseRequirement( new GiftItem.OnNotifyClose( AfterSceneChanger ) );

			if( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck( 0 ) == false ){
				//デイクトリ系はJsonで呼ぶのでここで修正
				SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet( 0 );
			}
		}else{
			AfterSceneChanger();
		}


	}
	
	private void SetClearData()
	{	//各シーンの告知系を処理
		int nIndex = 0;
		
		if(GameData == null)
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

		if( GameData.EntryHorseCard == null ){
			return;
		}

		// Mode 1 covers the friend's slot, while modes 2 and 3 skip it. Each flag is set only when
		// missing, and only then is the card shared back.
		for (int i = 0; i < GameData.EntryHorseCard.Count; i++)
		{

			//確認済み
			if (GameData.GetSceneCheck() == 1)
			{	//ウメム
				
				nIndex = UserData.GetRaceManagerID() -1;
				
				//チェックいれる
				if (!UserData.GetTitleFlag(GameData.EntryHorseCard[i].CardListID, nIndex ) )
				{
					UserData.TitleFlagSet(GameData.EntryHorseCard[i].CardListID, nIndex );
					GameData.EntryHorseCard[i].GetTitle++;
					CardDataSharing( GameData.EntryHorseCard[i] );
				}
			}

			
			if(GameData.GetSceneCheck() == 2)
			{	//ドリポカ
				if ( GameData.FrendInRace == i ) {
					continue;
				}
				nIndex = UserData.GetRaceManagerID() -1;
				
				if (!UserData.GetTeamFlag(GameData.EntryHorseCard[i].CardListID, nIndex ) )
				{
					UserData.TeamFlagSet(GameData.EntryHorseCard[i].CardListID, nIndex);
					CardDataSharing( GameData.EntryHorseCard[i] );
				}
			}
			
			if(GameData.GetSceneCheck() == 3)
			{	//ウメム
				if ( GameData.FrendInRace == i ) {
					continue;
				}

	
				if( GameData.EntryHorseCard[i] == null )
				{
					Assertion.Assert(false);
					continue;
				}
				else if (GameData.EntryHorseCard[i].CardListID > UserData.CardList.Count)
				{//ここ落ちてね？
					Assertion.Assert(false);
					continue;
				}
				
				// The medal index is category + 7 * step, so category 2 at step 1 gives 9.
				if (!UserData.GetDreamMedalFlag(GameData.EntryHorseCard[i].CardListID, UserData.DreamStepCategory + (7 * UserData.DreamRaceStep) ) )
				{
					UserData.DreamMedalFlagSet(GameData.EntryHorseCard[i].CardListID, UserData.DreamStepCategory + (7 * UserData.DreamRaceStep) );
					GameData.EntryHorseCard[i].GetMedal++;
					CardDataSharing( GameData.EntryHorseCard[i] );
				}
			}
			
		}
	}
	// 現役レースの報酬をカード獲得用に渡す
	private void Rase_Card_Get() {
		if(UserData == null)
			UserData = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;

		if( UserData.Get_Remuneration_check == false){

			// Same as HistoryRace_Card_Get, but it covers every stored reward and leaves the
			// history point unchanged.
			for(int i = 0;i < UserData.RemunerationStorage.Count;i++){
				UserHorseCard GetCardData = new UserHorseCard();
				GetCardData = UserData.RemunerationStorage[i];
				GetCardData = UserData.SetCardData( GetCardData );
				if(GetCardData != null)
				{
					HorseCardBase GetCardID = UserData.GetDirectoryCard(GetCardData.CardID);
					if (GetCardID != null)
					{
						GetCardID.CheckGetCard = 2;
					}
					
				}
			}
			UserData.SaveCardList();//ローカル保存かける
			UserData.Set_Get_Remuneration_check_Data( true );
		}
	}
	private void CardDataSharing( UserHorseCard CardData ){
		
		// IDs above the list count are ignored; an ID equal to the count still passes.
		if (CardData.CardListID > UserData.CardList.Count){
			return;
		}
		for (int i = 0; i < UserData.CardList.Count; i++)
		{
			// Cards whose profile Usefulness is not 0 are replaced whole when their CardListID
			// matches. For the rest, the horse-wide progress fields are copied to every card with
			// the same HorseDataTableID.
			if( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetCardProfileTable().GetInt( UserData.CardList[i].CardID, CardProfileTable.ValueIntKey.Usefulness ) != 0 ){
				if (UserData.CardList[i].CardListID == CardData.CardListID)
				{
					UserData.CardList[i] = CardData;
				}
			}else{
				if (CardData.HorseDataTableID == UserData.CardList[i].HorseDataTableID)
				{
					//馬全体に適応する奴
					UserData.CardList[i].DreamMedalFlag = CardData.DreamMedalFlag;
					UserData.CardList[i].GetMedal = CardData.GetMedal;
					UserData.CardList[i].RaceTitleFlag = CardData.RaceTitleFlag;
					UserData.CardList[i].GetTitle = CardData.GetTitle;
					UserData.CardList[i].HistoryLv = CardData.HistoryLv;
					UserData.CardList[i].HistoryStep = CardData.HistoryStep;
					UserData.CardList[i].RaceTeamFlag = CardData.RaceTeamFlag;
				}
			}
		}
	}
	
}
