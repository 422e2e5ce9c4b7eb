/*
 * Runs the race entry confirmation screen. Awake works out the stage for the current race and
 * starts its asset download early. Start handles the debug forced-win shortcut, tutorial prompts
 * and the debug menu, requests the rental guest list over the network, and plays the slide-in.
 * Update then runs a small state machine on status: it polls the start button, slides the entry
 * rows off screen, and moves to the ability friend scene. The tween callback GoAbilityFriend and
 * the network callback NotifyRaceUserList share IsRentalConnect and IsWaitRental, so the scene
 * change waits until both the animation and the list request have finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class Candidacy : MonoBehaviour {
	#region Define
	/// <summary>
	/// No state case matches this value, so Update does nothing except clipping while the exit
	/// tweens run and a callback is pending.
	/// </summary>
	private const int ST_NONE    = -1;
	private const int ST_UPDATE   = 0;
	private const int ST_FADEOUT  = 1;
	private const int ST_ORIENTATION  = 2;
	#endregion

	#region Editable member
	public RaceCardManager		cardManager;
	public CandidacyButtonMessage	candidacyButton;
	public GameObject NextButton;
	public TutorialScreen tutorialScreen;

	public GameObject	TransitionObject;
	#endregion

	#region Private member
	private GameInfo			gameInfo;			// ゲーム情報
	private UserInfo			userInfo;			// プレイヤーのステータス
	/// <summary>
	/// Starts at the default value 0, which is ST_UPDATE, so button polling begins on the first
	/// frame.
	/// </summary>
	private int					status;				// 現在の状態
	/// <summary>
	/// Set only by a slide-in and cleared by its SlideInFinish callback; while true, Update
	/// repositions card clipping every frame.
	/// </summary>
	private bool				IsAnimation;		// アニメーション中判定

	/// <summary>
	/// Static, so it can be set before this scene's instance exists; Start reads it once and resets
	/// it to false.
	/// </summary>
	public static bool bSlideIn = false;			// 遷移演出を行うか
	/// <summary>
	/// True from the moment the guest list request is sent until a successful reply arrives; it
	/// stays true after a failed reply.
	/// </summary>
	private bool IsRentalConnect;//スカウトユーザーのリスト取得 通信中
	/// <summary>
	/// Set when the exit animation ends before the guest list arrives, so the list callback knows
	/// it must advance the state itself.
	/// </summary>
	private bool IsWaitRental;//退場演出終了後 リスト取得待ち

	private DebugMenuForCandidacy	debugMenuItem;		// デバッグメニュー用
	#endregion


	#region Unity function
	private void Awake()
	{
		// レース情報を取得
		GameInfo gameInfo = null;
		if ((SingletonMonoBehaviour<CommonObject>.Instance != null)
		&&  (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)) {
			gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}

		// デバッグモードなら
		if (Debug.isDebugBuild) {
			// 強制勝利？
			if (gameInfo != null && gameInfo.IsForceVictory()) {
				// A forced win skips the stage download here, because Start sends the race start
				// and jumps straight to the Race scene.
				return;
			}
			gameInfo.bDebugRace = false;
		}

		// コースを取得
		int raceId	= -1;
		if (gameInfo != null) {
			raceId	= gameInfo.GetRaceID();
		}
		// Race id maps to course id, then course id to track id, and the track id gives the stage
		// path; raceId stays -1 when no game info exists.
		int crsId	= RaceTable.GET_RD_CRS_ID( raceId );
		int trackId	= RaceTable.GET_RD_TRACKID( crsId );
		string stage = CStage.GetPathName( trackId );

		// 取得を待たずにステージ情報スタート
		AssetDownloadController adc	= SingletonMonoBehaviour<CommonObject>.Instance.gameObject.GetComponent<AssetDownloadController>();
		if (adc == null) {
			// Adds the downloader to the shared CommonObject so it outlives this scene; the
			// tutorial branch in Update later looks it up on the same object.
			adc = SingletonMonoBehaviour<CommonObject>.Instance.gameObject.AddComponent<AssetDownloadController>();
			if (adc == null) {
				Assertion.Assert(false);
				return;
			}
		}
		// Starts without waiting, so the stage can download while the player is still on this
		// screen.
		adc.StartStageDownload(stage);
	}

	private void SlideInFinish()
	{
		IsAnimation = false;
	}

	private void Start()
	{
		if (SingletonMonoBehaviour<CommonObject>.Instance != null) {
			gameInfo	= SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			userInfo	= SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		}

		//強制勝利チェック
		if (Debug.isDebugBuild	&& (gameInfo != null) && gameInfo.IsForceVictory()) {
			// 出走パケット送信
			RaceConnector connect = RaceConnector.CreateInstance();
			if (connect != null) connect.SendRaceStart(userInfo, gameInfo);
			CommonObject.Save();

			// 演出なしでレースシーン直行
			SceneChanger.ChangeScene("Race");
			return;
		}


		// Only races 0, 1 and 2 have a tutorial prompt here, and each one shows only while its
		// tutorial step is still in progress.
		if (!TutorialController.CheckTutorialComplete() && gameInfo != null) {
			if (gameInfo.Racenum == 0) {
				if (TutorialController.CheckTutorialProgression(TutorialController.HISTORY_CANDIDACY_0)) {
					CandidacyTutorialAnnounce(TutorialController.HISTORY_CANDIDACY_0);
				}

			} else if (gameInfo.Racenum == 1) {
				if (TutorialController.CheckTutorialProgression(TutorialController.HISTORY_CANDIDACY_1)) {
					CandidacyTutorialAnnounce(TutorialController.HISTORY_CANDIDACY_1);
				}

			} else if (gameInfo.Racenum == 2) {
				if (TutorialController.CheckTutorialProgression(TutorialController.HISTORY_CANDIDACY_2)) {
					CandidacyTutorialAnnounce(TutorialController.HISTORY_CANDIDACY_2);
				}

			}
		}


		// デバッグメニュー初期化
		if (Debug.isDebugBuild
		&&  (debugMenuItem == null)) {
			// Created once per screen; Update removes it by category name before leaving the
			// scene.
			debugMenuItem	  = new DebugMenuForCandidacy();
			debugMenuItem.userInfo		  = userInfo;
			SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.AddMenuItem(debugMenuItem);
		}

		// ゲスト情報を受信
		if ((gameInfo != null) && !gameInfo.CheckRentalUserList() && !gameInfo.CheckRentalAbilityList() ) {
			IsRentalConnect = true;
			
			gameInfo.CleanRentalAbilityUser();
			
			// The category number from GetRaceCategory is sent to the server as a string, such as
			// "3".
			int whipType = GetRaceCategory();
			FriendConnector fc = new FriendConnector();
			if ((fc != null) && (userInfo != null) ) {
				fc.SendRaceUserList(gameInfo, userInfo, ""+whipType, new FriendConnector.NotifyRaceUserList(NotifyRaceUserList));
			}
		}

		// 背景に遷移
		if (bSlideIn) {
			Slide("SlideInFinish", true);

		// 戻ってきた時にFadeオープン
		}else if (CommonObject.IsOpenFade()) {
			CommonObject.BlackIn();
		}

		bSlideIn	= false;
	}

	/// <summary>
	/// A result of 0 with both lists present counts as success; anything else shows an error dialog
	/// that leads back to race selection.
	/// </summary>
	private void NotifyRaceUserList(int result, List<FriendUserData> userList, List<UserHorseCard> horseCardList, List<int> abilityList)
	{
		if ((result == 0) && (userList != null) && (abilityList != null)) {
			gameInfo.SetRentalUserList(userList);
			gameInfo.SetRentalAbilityList(abilityList);
			// If the exit animation already finished and is waiting on this reply, the state
			// machine resumes by moving straight to ST_ORIENTATION.
			IsRentalConnect = false;
			if (IsWaitRental) {
				IsWaitRental = false;
				status = ST_ORIENTATION;
			}

		} else {
			CommonDialogController.DialogOption	option = new CommonDialogController.DialogOption();

			CommonDialogController.DialogButtonOption	buttonOption;
			buttonOption				= new CommonDialogController.DialogButtonOption();
			buttonOption.Text			= "OK";
			buttonOption.OnPushButton	+= delegate(CommonDialogController target,  CommonDialogController.DialogButtonOption opt)
			{
				// ダイアログを閉じる
				target.Close();

				// The back path slides out for the win-five race type; for other races it fades to
				// black and calls BackRaceList, which changes scene.
				if (gameInfo.IsWinFiveRace()) {
					// レース選択画面へ戻る
					Slide("BackRaceList", false);
				}else {
					// フェードアウトしてから戻る
					CommonObject.BlackOut();
					BackRaceList();
				}
				return true;
			};
			option.ButtonOptionList.Add(buttonOption);

			CommonObject.OpenCommonDialog("通信エラー", "通信に失敗しました。\n通信環境の良い場所で再度お試しください。\n[Error:" + result + "(Candidacy)]", option);
		}
	}



	/// <summary>
	/// Requires the ability panel to have been opened once, plus either the whip panel opened once
	/// or the whip continue setting on.
	/// </summary>
	private bool IsRaceStart()
	{
		if (gameInfo != null && candidacyButton.IsOpenAbilityOnce()) {
			if( candidacyButton.IsOpenWhipOnce() || gameInfo.UseWhipContinue){
				return true;
			}
		}
		return false;
	}

	// Update is called once per frame
	private void Update()
	{
		// アニメーション中は毎フレーム調整
		if (IsAnimation && cardManager != null) {
			cardManager.RepositionClipping();
		}

		switch (status) {
		case ST_UPDATE:
			if (candidacyButton != null) {
				if( candidacyButton.IsPushStart() ){

					// チュートリアル終了状態じゃないかつ指定タイミングならチュートリアルに遷移
					if (!TutorialController.CheckTutorialComplete() && gameInfo != null && gameInfo.Racenum == 0) {
						CommonObject.BlackOut();
						CommonObject.OpenRaceConnectingScreen();

						status = ST_FADEOUT;

					// 背景に遷移
					}else {
						RaceSettingsTable	raceSettings = gameInfo.GetRaceSettingsTable();
						int					dataId		 = gameInfo.GetDataID();
						int					maxEntry	 = raceSettings.GetMaxEntry(dataId);
						
						// 削除アニメーション設定
						for (int i = 0; i < maxEntry; ++i) {
							GameObject obj = TransitionObject.transform.GetChild(i).gameObject;
							if (obj == null)
								continue;
							TweenPosition pos = TweenPosition.Begin(obj, 0.15f, new Vector3(-800, obj.transform.localPosition.y, obj.transform.localPosition.z));
							if (pos != null) {
								pos.delay = 0.5f / maxEntry * i;
								// Only the last row, which starts last, gets the finish callback,
								// so GoAbilityFriend runs once after the whole sequence.
								if (i == maxEntry - 1) {
									pos.eventReceiver = this.gameObject;
									pos.callWhenFinished = "GoAbilityFriend";
								}
							}
						}

						// Stops polling so a second press cannot start the animation again.
						status = ST_NONE;
					}

				}else if( candidacyButton.IsPushInfomation() ){
					// デバッグメニューの項目を削除
					if (debugMenuItem != null
					&&  SingletonMonoBehaviour<CommonObject>.Instance != null
					&&  SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow != null) {
						// The debug item is removed before leaving so the debug window does not
						// keep a menu for this scene.
						SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.RemoveItemByCategory(debugMenuItem.GetCategoryName() );
						debugMenuItem	= null;
					}

					SceneChanger.ChangeScene("RaceComment");
				}
			}
			break;
		case ST_FADEOUT:
			// Waits for the fade alpha to settle before clearing the open flags and moving on.
			if( CommonObject.IsChangingFadeAlpha() ){
				break;
			}
			if (gameInfo != null) {
				gameInfo.OpenWhip		 = false;
				gameInfo.OpenFriendAbility = false;
			}

			status	= ST_ORIENTATION;
			break;
		case ST_ORIENTATION:
			// デバッグメニューの項目を削除
			if ((debugMenuItem != null) 
			&&  (SingletonMonoBehaviour<CommonObject>.Instance != null)
			&&  (SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow != null)) {
				SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.RemoveItemByCategory(debugMenuItem.GetCategoryName() );
				debugMenuItem	= null;
			}

			// チュートリアル対応
			if (!TutorialController.CheckTutorialComplete() && gameInfo != null) {
				if (gameInfo.Racenum == 0) {
					AssetDownloadController adc	= SingletonMonoBehaviour<CommonObject>.Instance.gameObject.GetComponent<AssetDownloadController>();
					if (adc == null) {
						Assertion.Assert(false);
						return;
					}
					// The race start packet is sent only if the stage download has completed; the
					// save and the move to Race happen either way.
					if (adc.IsCompleteDownload) {
						// 出走パケット送信
						RaceConnector connect = RaceConnector.CreateInstance();
						if (connect != null) connect.SendRaceStart(userInfo, gameInfo);
					}
					CommonObject.Save();
					
					SceneChanger.ChangeScene("Race");
					return;

				} else if (gameInfo.Racenum == 1) {
					if (TutorialController.CheckTutorialProgression(TutorialController.HISTORY_CANDIDACY_1)) {
						// Race 1 marks its candidacy tutorial step done here, as the player leaves
						// for guest selection.
						TutorialController.SetTutorialCompletion(TutorialController.HISTORY_CANDIDACY_1);
					}

				}
			}

			// ゲスト選択へ遷移
			SceneChanger.ChangeScene("AbilityFriend");
			break;
		}
	}

	#endregion
		
	#region Original function
	/// <summary>
	/// Shows the tutorial dialog for the given key; closing it highlights NextButton, and the
	/// highlight's z is set to -1 in its parent.
	/// </summary>
	private void CandidacyTutorialAnnounce(int tutorial_key)
	{
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption buttonOption1 = new CommonDialogController.DialogButtonOption();
		buttonOption1.Text = "閉じる";
		buttonOption1.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		buttonOption1.OnPushButton += (target, opt) => {
			CommonObject.CreateHightlight(NextButton, "top");
			Transform hlTrans = NextButton.transform.parent.FindChild("Highlight(Clone)");
			if (hlTrans != null) {
				hlTrans.localPosition = new Vector3(hlTrans.localPosition.x, hlTrans.localPosition.y, -1.0f);
			}
			target.Close();
			return true;
		};
		dialogOption.ButtonOptionList.Add(buttonOption1);
		CommonObject.OpenTutorialDialog(tutorial_key, 0, false, dialogOption);
	}

	/// <summary>
	/// ゲスト選択遷移
	/// </summary>
	private void GoAbilityFriend()
	{
		// Runs as the exit tween's finish callback. If the guest list has not arrived yet, it sets
		// IsWaitRental and leaves status at ST_NONE until NotifyRaceUserList moves it on.
		if( !IsRentalConnect ) {
			status = ST_ORIENTATION;
		} else {
			IsWaitRental = true;
		}

	}

	/// <summary>
	/// スライドイン/スライドアウト
	/// </summary>
	/// <param name="callFuncName">完了したときによばれる関数名</param>
	/// <param name="bIn">トルエ：スライドイン／フォルス：スライドアウト</param>
	private void Slide(string callFuncName, bool bIn)
	{
		// Ignores requests while a slide-in is still running. During the tutorial it only plays a
		// beep and returns, so no tween starts and no finish callback fires.
		if (IsAnimation) {
			return;
		}

		if (!TutorialController.CheckTutorialComplete()) {
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP);
			return;

		}else {
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CANCEL);
		}

		RaceSettingsTable	raceSettings = gameInfo.GetRaceSettingsTable();
		int					dataId		 = gameInfo.GetDataID();
		int					maxEntry	 = raceSettings.GetMaxEntry(dataId);

		// 削除アニメーション設定
		for (int i = 0; i < maxEntry; ++i) {
			GameObject obj = TransitionObject.transform.GetChild(i).gameObject;
			if (obj == null)
				continue;

			TweenPosition pos = null;
			// Slide-in moves each row to x = 1280 right away and tweens it back to 0; slide-out
			// tweens it to x = -1280. Both use the same stagger as the start animation.
			if (bIn) {
				pos = UITweener.Begin<TweenPosition>(obj, 0.15f);
				pos.from = new Vector3(1280, obj.transform.localPosition.y, obj.transform.localPosition.z);
				pos.to = new Vector3(0, obj.transform.localPosition.y, obj.transform.localPosition.z);
				Vector3 vec = obj.transform.localPosition;
				vec.x = 1280;
				obj.transform.localPosition = vec;
			}else {
				pos = TweenPosition.Begin(obj, 0.15f, new Vector3(-1280, obj.transform.localPosition.y, obj.transform.localPosition.z));
			}
			if (pos != null) {
				pos.delay = 0.5f / maxEntry * i;
				if (i == maxEntry - 1) {
					pos.eventReceiver = this.gameObject;
					pos.callWhenFinished = callFuncName;
				}
			}
		}

		// Only a slide-in sets IsAnimation; the caller passes SlideInFinish as the callback to
		// clear it.
		if (bIn) {
			IsAnimation = true;
		}
	}

	/// <summary>
	/// 戻る
	/// </summary>
	private void SlideOut()
	{
		GameInfo gameInfo	= SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		if (gameInfo == null) {
			Assertion.Assert(false);
			return;
		}

		// 戻るボタンを押したら関連情報を消して戻る

		if(gameInfo.IsWinFiveRace() ) {
			// レース選択画面へ戻る
			Slide("BackRaceList", false);
		} else {
			CommonObject.BlackOut();
		
			BackRaceList();
			SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
		}
	}

	/// <summary>
	/// レース選択画面へ戻る
	/// </summary>
	private void BackRaceList()
	{
		// 出走馬をリストから外す
		GameInfo gameInfo	= SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		if (!gameInfo.IsWinFiveRace() && !gameInfo.IsDebugRace() ) {
			RaceUserInfo raceUserInfo	= RaceUserInfo.GetInstance();
			if (raceUserInfo != null) {
				UserInfo targetUser	= null;
				if (SingletonMonoBehaviour<CommonObject>.Instance != null
					&& SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null)
				{
					targetUser	= SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
				}
				if (targetUser != null) {
					targetUser.RestoreRace(raceUserInfo);
				}
				if (gameInfo != null) {
					gameInfo.RestoreRace(raceUserInfo);
				}
			}

			// 出走選択情報を初期化
			RaceUserInfo.DeleteInstance();
			if (gameInfo != null) {
				gameInfo.SetRaceResult(0);
			}

		} else {
			gameInfo.SetSelectRaceUmaban( -1 );
		}

		// Clears the rental lists so that Start sends a fresh guest request the next time this
		// screen opens.
		if (gameInfo != null) {
			gameInfo.CleanRentalUserList();
			gameInfo.CleanRentalHorseList();
			gameInfo.CleanRentalAbilityList();
		}

		// 友情タッグ入力情報を初期化
		gameInfo.InitializeFriendAbility();
		gameInfo.AbilityRentalUser = null;

		// レース選択画面に戻る
		if(gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace() ) {
			SceneChanger.ChangeScene("EvHorseConfirmation");
		}else{
			SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
		}
	}

	/// <summary>
	/// The horse's sex is looked up from a table picked by GetSceneCheck(): 0 history, 1 title, 2
	/// team, 3 dream. When no branch matches, sex stays -1.
	/// </summary>
	private int GetRaceCategory()
	{
		// Starts at 1, but the final if-chain always overwrites it.
		int			result	  = 1;

		int raceId = gameInfo.GetRaceID();
		int crsId = RaceTable.GET_RD_CRS_ID(raceId);

		int sex = -1;
		int grade = (int)RaceTable.GET_RD_CATEGORY(raceId);
		int distance = RaceTable.GET_RD_DIST(crsId);
		int Racenum = gameInfo.Racenum;

		if (gameInfo.GetSceneCheck() == 0) {
			if (gameInfo.EntryHorseCard.Count > 0) {
				int master_id = gameInfo.CardProfileData.GetInt(gameInfo.EntryHorseCard[0].CardID, CardProfileTable.ValueIntKey.HistoryMasterID);
				// The row is the card's master id minus one, and the column jumps ValueColumnMax
				// columns for each race number.
				int history_id = gameInfo.HistoryData.HistoryManager.GetInt(master_id - 1, (HistoryManagerTable.ValueKey)(HistoryManagerTable.ValueKey.HorseId1 + (int)HistoryManagerTable.ValueKey.ValueColumnMax * Racenum));
				sex = gameInfo.HistoryData.HistorySettings.GetInt(history_id, HistorySettingsTable.ValueIntKey.Sex);
			}
		} else if (gameInfo.GetSceneCheck() == 1) {

			TitleManagerLimitedTimeTable TMLT = new TitleManagerLimitedTimeTable();
			// When OneDayRace is 1, a downloaded limited-time table is loaded and indexed by
			// manager id without the minus one used for the regular table.
			if (userInfo.OneDayRace == 1) {
				TMLT.Load("Table/Download/TitleManagerLimitedTime", true);
			}

			int titleId = -1;
			if (userInfo.OneDayRace == 1) {
				titleId = TMLT.GetInt(userInfo.GetRaceManagerID(), (TitleManagerLimitedTimeTable.ValueKey)(TitleManagerLimitedTimeTable.ValueKey.TitleId + Racenum));
			} else {
				titleId = gameInfo.TitleData.TitleManager.GetInt(userInfo.GetRaceManagerID() - 1, (TitleManagerTable.ValueKey)(TitleManagerTable.ValueKey.HorseId01 + Racenum));
			}

			sex = gameInfo.TitleData.TitleSettings.GetInt(titleId, TitleSettingsTable.ValueIntKey.Sex);


		} else if (gameInfo.GetSceneCheck() == 2) {

			int teamId = -1;

			TeamManagerLimitedTimeTable TMLT = new TeamManagerLimitedTimeTable();
			if (userInfo.OneDayRace == 1) {
				TMLT.Load("Table/Download/TeamManagerLimitedTime", true);
			}
			if (userInfo.OneDayRace == 1) {
				teamId = TMLT.GetInt(userInfo.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey)(TeamManagerLimitedTimeTable.ValueKey.TeamId + Racenum));
			}else {
				teamId = gameInfo.TeamData.TeamManager.GetInt(userInfo.GetRaceManagerID() - 1, (TeamManagerTable.ValueKey)(TeamManagerTable.ValueKey.HorseId01 + Racenum));
			}


			sex = gameInfo.TeamData.TeamSettings.GetInt(teamId, TeamSettingsTable.ValueIntKey.Sex);

		} else if (gameInfo.GetSceneCheck() == 3) {

			// Seven dream categories per race step; for example, category 2 at step 3 gives row 2
			// + 3 * 7 = 23.
			int dreamId = userInfo.DreamStepCategory + userInfo.DreamRaceStep * 7;
			int horseId = gameInfo.DreamData.DreamManager.GetInt(dreamId, (DreamManagerTable.ValueKey)(DreamManagerTable.ValueKey.HorseId1 + Racenum));
			sex = gameInfo.DreamData.DreamSettings.GetInt(horseId, DreamSettingsTable.ValueIntKey.Sex);
		}


		// The checks run in order of priority: non-turf 5, sex 1 gives 6, grade 1 gives 7, then
		// distance bands. For example, a turf 2000 m race with other values gives 3, because 2000
		// is below 2400 but not below 1800.
		if (CourseTable.IS_CD_TURF(crsId) != true) {
			result = 5;
		} else if (sex == 1) {
			result = 6;
		} else if (grade == 1) {
			result = 7;
		} else if (distance < 1400) {
			result = 1;
		} else if (distance < 1800) {
			result = 2;
		} else if (distance < 2400) {
			result = 3;
		} else {
			result = 4;
		}

		return result;
	}
	#endregion

	#region Debug function
	/// <summary>
	/// デバッグ用メニュー情報
	/// </summary>
	protected class DebugMenuForCandidacy : DebugWindow.DebugMenuItem
	{
		public UserInfo	userInfo;

		public override string GetCategoryName()
		{
			return "Candidacy";
		}

		public override void Update()
		{}

		public override Vector2 OnGUI(float posX, float posY)
		{
			Vector2	result	= Vector2.zero;

			if (userInfo != null) {
				// 鞭情報
				GUI.Button(new Rect(posX, posY, 150, 50), "Frined Cane " + userInfo.GetWhip(0));
				// Clicking + or - reads the count, changes it by one and writes it back; only one
				// of them is handled per GUI event.
				if (GUI.Button(new Rect(posX + 158, posY, 50, 50), "+")) {
					int work	= userInfo.GetWhip(0);
					++work;
					userInfo.SetWhip(0, work);
				}else if (GUI.Button(new Rect(posX + 208, posY, 50, 50), "-")) {
					int work	= userInfo.GetWhip(0);
					--work;
					userInfo.SetWhip(0, work);
				}
				// The returned size tells the debug window how much space the item used: 258 wide
				// and 50 high for each row drawn.
				result.x	+= 258;
				result.y	+= 50;
				posY		+= 50;

				GUI.Button(new Rect(posX, posY, 150, 50), "Love Of Whip " + userInfo.GetWhip(1));
				if (GUI.Button(new Rect(posX + 158, posY, 50, 50), "+")) {
					int work	= userInfo.GetWhip(1);
					++work;
					userInfo.SetWhip(1, work);
				}else if (GUI.Button(new Rect(posX + 208, posY, 50, 50), "-")) {
					int work	= userInfo.GetWhip(1);
					--work;
					userInfo.SetWhip(1, work);
				}
				result.y	+= 50;
				posY		+= 50;
			}
			return result;
		}
	}
	#endregion
}
