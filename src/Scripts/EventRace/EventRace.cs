/*
 * Drives the WinFive event menu screen. Start fades the screen in, slides its panels in and clears
 * the horse selections. Depending on one-shot flags in the shared GameInfo, it also spawns a
 * trophy performance and asks the server for results. The reply arrives in ConnectionCallback,
 * which rebuilds the target user's WinFiveRecord from keyed strings and refreshes WinFiveResult.
 * Button handlers do nothing while bSlide is set by a panel slide. The back and riding buttons
 * slide the panels out and change scene from the tween finish method named through SetCallFinish.
 */
using System;
using UnityEngine;


public class EventRace :
	MonoBehaviour
{
	/// <summary>
	/// Panels that slide together; null slots are skipped by both PlayTweenPos and SetCallFinish.
	/// </summary>
	public TweenPosition[] tweenPos;
	public WinFiveResult winFiveResult;
	public GameObject trophyParent;
	public UIDraggablePanel dragPanel;

	private TrophyPerformanceController trophyPerformance;

	protected static float _TROPHY_PERFORMANCE_POSZ = -20.0f;

	/// <summary>
	/// Plays every non-null tween forward to slide in or backward to slide out, and raises bSlide.
	/// Only SlideinFinish clears bSlide; the scene-changing finish methods leave it set.
	/// </summary>
	void PlayTweenPos(bool bForward)
	{
		for (int i = 0; i < tweenPos.Length; ++i)
		{
			if (tweenPos[i] == null) continue;
			tweenPos[i].Play(bForward);
		}
		bSlide = true;
	}

	/// <summary>
	/// Sets the finish method only on the first non-null tween, so one callback fires per slide. A
	/// later call replaces the name set by Start.
	/// </summary>
	void SetCallFinish(string funcName)
	{
		if (tweenPos != null)
		{
			for (int i = 0; i < tweenPos.Length; ++i)
			{
				if (tweenPos[i] == null) continue;
				tweenPos[i].callWhenFinished = funcName;
				break;
			}
		}
	}

	/// <summary>
	/// Clears the user's record, then fills it from server keys in three passes: the week's races,
	/// up to twelve months, and an open-ended run of years. Any exception, such as a
	/// FormatException from a bad base64 header, stops parsing there and is reported through
	/// Assertion, leaving the record partly filled.
	/// </summary>
	void ReadDataAccesser(DataAccesser accesser)
	{
		if (accesser == null ||
			CommonObject.Instance == null || CommonObject.Instance.GameInformation == null || CommonObject.Instance.TargetUserInfo == null)
		{
			Assertion.Assert(false);
			return;
		}

		UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		WinFiveRecord record = userInfo.Record;

		System.DateTime nowTime = gameInfo.BaseTime.ServerNow;

		string strKey = string.Empty;
		string dataString = string.Empty;

		record.ResetRecord();

		WinFiveRecord.WeekRecord weekRecord = record.weekRecord;
		try
		{
			// The week header arrives base64-encoded, and its bytes are decoded as UTF-8 text.
			string strHeader = accesser.GetString("d1_h", string.Empty);
			if(false == string.IsNullOrEmpty(strHeader))
			{
				byte[] bytes = Convert.FromBase64String(strHeader);
				weekRecord.header = System.Text.Encoding.UTF8.GetString(bytes);
			}
			int point = accesser.GetInt("d1", 0);
			weekRecord.SetPoint(point);

			int raceIndex = 1;
			int rIndex = 0;
			WinFiveRecord.WeekRecord.RaceRecord raceRecord = null;
			bool bTrophyPerformance = false;
			// Start clears gameInfo.bTrophyPerformance right after creating the controller, so the
			// live-instance check keeps this true while that performance still exists.
			if(gameInfo.bTrophyPerformance || TrophyPerformanceController.GetInstance() != null) bTrophyPerformance = true;
			// Races use 1-based keys; race 2 reads r2, d1_2r, r2g and r2p. The loop stops at the
			// first missing key or when raceRecords runs out. A race missing a later key keeps the
			// fields already set but skips its Calculation.
			do
			{
				rIndex = raceIndex - 1;
				if(weekRecord.raceRecords.Length <= rIndex) break;

				raceRecord = weekRecord.raceRecords[rIndex];

				strKey = "r" + raceIndex.ToString();
				dataString = accesser.GetString(strKey, string.Empty);
				if(string.IsNullOrEmpty(dataString)) break;
				raceRecord.SetUmaban(dataString);

				strKey = "d1_" + raceIndex.ToString() + "r";
				dataString = accesser.GetString(strKey, string.Empty);
				if(string.IsNullOrEmpty(dataString)) break;
				raceRecord.SetInfomation(dataString, bTrophyPerformance);
				
				strKey = "r" + raceIndex.ToString() + "g";
				dataString = accesser.GetString(strKey, string.Empty);
				if(string.IsNullOrEmpty(dataString)) break;
				raceRecord.SetRank(dataString);

				strKey = "r" + raceIndex.ToString() + "p";
				dataString = accesser.GetString(strKey, string.Empty);
				if(string.IsNullOrEmpty(dataString)) break;
				raceRecord.SetPoint(dataString);

				raceRecord.Calculation(rIndex);

				raceIndex++;
			}while(!string.IsNullOrEmpty(dataString));

			// Week totals are computed only after every complete race has run its own Calculation.
			weekRecord.Calculation();

			int mindex;
			WinFiveRecord.MonthRecord monthRecord = null;
			string[] strMonth = new string[12];
			// Keys m1 to m12 map to monthList slots 0 to 11. A missing month is skipped and keeps
			// its reset state, and each filled month is stamped with the current server year.
			for(mindex=0;mindex<12;mindex++){
				strKey = "m"+( mindex+1 ).ToString();
				strMonth[mindex] = accesser.GetString(strKey, string.Empty);
				if(true==string.IsNullOrEmpty(strMonth[mindex])) continue;
				monthRecord = record.monthList[mindex];
				monthRecord.SetInfomation(strMonth[mindex]);
				monthRecord.SetYear(nowTime.Year);
				monthRecord.SetMonth(mindex + 1);
				monthRecord.SetTitle( nowTime.Year.ToString() + "年" + (mindex+1).ToString() + "月度" );
			}

			// Years start at key y14, read as 2014 with title "2014年度", and count upward until a
			// key is missing. Existing yearList entries are overwritten in order and new ones are
			// appended; entries past the last key are not removed here.
			int yearIndex = 14;
			int yearListCnt = 0;
			WinFiveRecord.YearRecord yearRecord = null;
			do
			{
				strKey = "y" + yearIndex.ToString();
				dataString = accesser.GetString(strKey, string.Empty);
				if(string.IsNullOrEmpty(dataString)) break;

				if(record.yearList.Count <= yearListCnt)
				{
					yearRecord = new WinFiveRecord.YearRecord();
					yearRecord.SetInfomation(dataString);
					yearRecord.SetTitle("20" + yearIndex.ToString() + "年度");
					yearRecord.SetYear(2000 + yearIndex);
					record.yearList.Add(yearRecord);
				}
				else
				{
					yearRecord = record.yearList[yearListCnt];
					yearRecord.SetInfomation(dataString);
					yearRecord.SetTitle("20" + yearIndex.ToString() + "年度");
					yearRecord.SetYear(2000 + yearIndex);
				}

				yearListCnt++;
				yearIndex++;
			}while(true);
		}
		catch (Exception e)
		{
			Assertion.AssertMessage(false, "e:" + e.Message);
		}
	}

	/// <summary>
	/// Result callback passed to WinFiveResultConnector by Start. It parses the reply and enables
	/// the race list only when the record reports the service as within its period, then resyncs
	/// the result view.
	/// </summary>
	public void ConnectionCallback(DataAccesser accesser)
	{
		if (CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
		{
			if (CommonObject.Instance.TargetUserInfo.Record != null)
			{
				ReadDataAccesser(accesser);
				bEnableRaceList = CommonObject.Instance.TargetUserInfo.Record.IsServiceWithIn();
				if(winFiveResult != null)	{
					winFiveResult.UpdateSync();
				}
			}
			else Assertion.Assert(false);
		}
		else Assertion.Assert(false);
	}

	/// <summary>
	/// Start sets this false before a results request and true when no request is needed;
	/// ConnectionCallback sets it after parsing. PushRidingButton reads it to decide whether to
	/// check the service period.
	/// </summary>
	public volatile bool bEnableRaceList;

	/// <summary>
	/// Registered as the trophy performance's close callback; it swaps the week record's trophy and
	/// refreshes the result view.
	/// </summary>
	private void CloseCallback()
	{
		UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
		if(userInfo.Record != null && userInfo.Record.weekRecord != null){
			userInfo.Record.weekRecord.SwapTrophy();
		}
		if(winFiveResult != null)	{
			winFiveResult.UpdateSync();
		}
	}

	/// <summary>
	/// The slide-in starts and its finish method is named before any early return, so the panels
	/// still arrive and buttons unlock even if GameInfo is missing.
	/// </summary>
	private void Start()
	{
		if (CommonObject.IsOpenFade())
		{
			CommonObject.BlackIn();
		}
		CommonObject.CloseRaceConnectingScreen();

		PlayTweenPos(true);
		SetCallFinish("SlideinFinish");

		if (CommonObject.Instance == null || CommonObject.Instance.GameInformation == null)
		{
			Assertion.Assert(false);
			return;
		}
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		if(gameInfo != null){
			// -1 clears any horse, umaban and race-umaban selection left from an earlier visit.
			gameInfo.SetSelectHorseID((int)(-1));
			gameInfo.SetSelectUmaban((int)(-1));
			gameInfo.SetSelectRaceUmaban((int)(-1));
			
			if(gameInfo.bTrophyPerformance){
				// The performance is parented under trophyParent at unit scale, and any pending
				// reward (item id other than -1) is requested. The one-shot flag is then cleared
				// so a later visit does not replay it.
				TrophyPerformanceController.TrophyPerformanceType type = (TrophyPerformanceController.TrophyPerformanceType)gameInfo.nTrophyPerformanceType;
				trophyPerformance = TrophyPerformanceController.CreateInstance(type);
				if(trophyPerformance != null){
					trophyPerformance.transform.parent = trophyParent.transform;
					trophyPerformance.transform.localPosition = new Vector3(0,0,_TROPHY_PERFORMANCE_POSZ);
					trophyPerformance.transform.localScale = Vector3.one;
					trophyPerformance.SetCallback(CloseCallback);
				}
				if(gameInfo.TrophyRewardItemId != -1){
					gameInfo.RequestTrophyReward();
				}
				gameInfo.SetTrophyPerformance(false);
			}
			
			bEnableRaceList = false;
			// The connection flag is also one-shot and is cleared before the request. Without a
			// request, the race list is enabled at once.
			if(gameInfo.bWinFiveConnection){
				gameInfo.SetWinFiveConnection(false);
				WinFiveResultConnector conn = WinFiveResultConnector.CreateInstance();
				if(conn != null){
					conn.SendRequestResult(ConnectionCallback);
				}
			}else{
				bEnableRaceList = true;
			}
			
		}
		if(dragPanel != null){
			dragPanel.repositionClipping = true;
		}
	}

	private bool bSlide = false;
		
	private void SlideinFinish()
	{
		bSlide = false;
	}

	/// <summary>
	/// While no fade is changing, the trophy root is activated each frame. Once the controller's
	/// static instance is gone, the reference is dropped so these calls stop.
	/// </summary>
	private void Update()
	{
		if (CommonObject.IsChangingFadeAlpha() == false)
		{
			if (trophyPerformance != null)
			{
				trophyPerformance.rootObject.gameObject.SetActive(true);
			}
			
		}
		if(trophyPerformance != null){
			if(TrophyPerformanceController.GetInstance() == null){
				trophyPerformance = null;
			}
		}
	}
	

	private static CommonDialogController.DialogButtonOption.NotifyPushButton closeDialogHandler = delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt)
	{
		target.Close();
		return true;
	};
	
	/// <summary>
	/// The yes button closes the dialog and opens WINFIVE_LINK_URL through Application.OpenURL.
	/// </summary>
	private static CommonDialogController.DialogButtonOption.NotifyPushButton openLinkHandler = delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt)
	{
			target.Close();
			Application.OpenURL(UserInfo.WINFIVE_LINK_URL);
			return true;
	};
	
	private void PushNetkeibaButton()
	{
		if (IsSlide())	return;
		string str = string.Empty;
		// The confirmation dialog opens only when a link URL is set; otherwise the press does
		// nothing.
		if (!string.IsNullOrEmpty(UserInfo.WINFIVE_LINK_URL))
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);
			CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
			CommonDialogController.DialogButtonOption dialogButtonOption = new CommonDialogController.DialogButtonOption();
			dialogButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
			dialogButtonOption.Text = "はい";
			dialogButtonOption.OnPushButton = openLinkHandler;
			dialogOption.ButtonOptionList.Add(dialogButtonOption);
			CommonDialogController.DialogButtonOption dialogButtonOption2 = new CommonDialogController.DialogButtonOption();
			dialogButtonOption2.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
			dialogButtonOption2.Text = "いいえ";
			dialogButtonOption2.OnPushButton = closeDialogHandler;
			dialogOption.ButtonOptionList.Add(dialogButtonOption2);
			CommonObject.OpenCommonDialog("確認", "アプリを中断して\n外部サイトに接続します。\nよろしいですか？", dialogOption);
		}
	}



	private void PushBackFinish()
	{
		SceneChanger.ChangeScene("RaceMenu");
	}

	/// <summary>
	/// Slides out, then PushBackFinish changes to RaceMenu when the tween ends.
	/// </summary>
	private void PushBackButtom()
	{
		if (IsSlide())
		{
			return;
		}
		PlayTweenPos(false);
		SetCallFinish("PushBackFinish");
	}

	
	private void PushRuleButton()
	{
		if (IsSlide())
		{
			return;
		}
		if (CommonObject.Instance == null ||
			CommonObject.Instance.GameInformation == null ||
			CommonObject.Instance.GameInformation.WinFiveData == null ||
			CommonObject.Instance.GameInformation.WinFiveData.WinFiveMessage == null)
		{
			Assertion.Assert(false);
			return;
		}
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		WinFiveMessageTable wfmt = gameInfo.WinFiveData.WinFiveMessage;
		string text = wfmt.GetRuleText();
		// Rule text is shown in a titleless dialog at font size 22.
		float contextTextFontSize = 22f;
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
		dialogOption.contextTextFontSize = contextTextFontSize;
		CommonObject.OpenCommonDialog(string.Empty, text, dialogOption);
	}

	/// <summary>
	/// Runs after the riding slide-out; it clears the selections again so EvRaceList starts without
	/// one.
	/// </summary>
	private void PushRidingFinish()
	{
		if (CommonObject.Instance == null || CommonObject.Instance.GameInformation == null)
		{
			Assertion.Assert(false);
			return;
		}
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		gameInfo.SetSelectHorseID((int)(-1));
		gameInfo.SetSelectUmaban((int)(-1));
		gameInfo.SetSelectRaceUmaban((int)(-1));
		SceneChanger.ChangeScene("EvRaceList");
	}
	

	private void PushRidingButton()
	{
		if (IsSlide())
		{
			return;
		}

		// Before results are in, or when they disabled the list, this asks the record whether the
		// service is within its period. If not, the record's dialog is shown and the slide-out is
		// skipped.
		if(!bEnableRaceList && CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
		{
			UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
			if(!userInfo.Record.IsServiceWithIn()){
				userInfo.Record.OpenDialog();
				return;
			}
		}

		PlayTweenPos(false);
		SetCallFinish("PushRidingFinish");
	}

	public bool IsSlide()
	{
		return bSlide;
	}
}
