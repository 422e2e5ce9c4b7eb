/*
 * Builds the all-horses result screen and drives its tutorial flow. Start fills the header from
 * the race singletons: the pace sprite, the selected horse's lap times, title, weather, difficulty
 * sprite and ground state. While the tutorial is unfinished, Start also rates the selected horse's
 * result and opens a tutorial dialog for the current race. Update then cycles the text panels on
 * each mouse release unless IsSwitchTextCancel is set. The dialog's close button clears that flag
 * through RequestSwitchText. SetRaceRideGrade slides the result cards off to the left, then
 * GoRideGrade hands control to the race UI.
 */
using UnityEngine;
using SysMath = System.Math;

public class ResultRankAll : MonoBehaviour
{
	// レース順位
	private class RaceParam
	{
		public int Rank { get; set; }
		public float GoalTime { get; set; }
		public RaceEnum.GOAL_READ GoalRead { get; set; }
	}

	void Start()
	{
		GameInfo gameInformation = null;
		if ((CommonObject.Instance != null) &&
			(CommonObject.Instance.GameInformation != null))
		{
			gameInformation = CommonObject.Instance.GameInformation;
		}

		if (gameInformation != null)
		{
			if (paceSprite != null)
			{
				CPace pace = CPace.Instance();
				if (pace != null)
				{
					var paceNumber = (int)pace.GetPace();
					// Replaces only the last character of the sprite name with the pace number, so
					// a name ending in "0" with pace 3 ends in "3".
					string paceSpriteName = paceSprite.spriteName.Substring(0, paceSprite.spriteName.Length - 1);
					paceSpriteName += string.Empty + paceNumber;
					paceSprite.spriteName = paceSpriteName;
				}
			}

			if (lapTimeLabel != null)
			{
				CProcessUnit process = CProcessUnit.Instance();
				if (process != null)
				{
					// Horse numbers are 1-based, so subtract one for the index, clamped so a value
					// of 0 still gives index 0.
					int selectUmaNo = SysMath.Max(gameInformation.GetSelectUmaban() - 1, 0);
					int length = 0;
					// Counts the leading laps with a positive time, up to 20; the first zero or
					// negative lap ends the list.
					for (int i = 0; i < 20; i++)
					{
						if (process.GetLapTime(selectUmaNo, i) <= 0.0f)
						{
							break;
						}
						++length;
					}
					float[] lapTimes = new float[length];
					int[] colorTypes = new int[length];
					string lapTimeStr = string.Empty;
					// Fills the array back to front, so lap j goes to index length-1-j. Laps 12.3,
					// 11.5, 10.8 give lapTimes [10.8, 11.5, 12.3].
					for (int i = lapTimes.Length-1, j=0; i >= 0; i--, j++)
					{
						lapTimes[i] = process.GetLapTime(selectUmaNo, j);
						lapTimeStr += lapTimes[i].ToString("F1");
						if (i+1 < lapTimes.Length)
						{
							lapTimeStr += "-";
						}
						// Colour type by lap speed: under 11.0 s gives 3, under 12.0 s gives 2,
						// otherwise 1. For example, 11.5 gives 2.
						if (lapTimes[i] < 11.0f)
						{
							colorTypes[i] = 3;
						}
						else if (lapTimes[i] < 12.0f)
						{
							colorTypes[i] = 2;
						}
						else
						{
							colorTypes[i] = 1;
						}
					}

					// ラップ設定
					RaceUtil.SetLapTime(lapTimeLabel, lapTimes, colorTypes);
					var unitScale = lapTimeLabel.transform.localScale.x;
					var realScale = lapTimeLabel.relativeSize.x;
					TweenPosition tween = lapTimeLabel.GetComponent<TweenPosition>() as TweenPosition;
					if (tween != null)
					{
						// Moves the tween's end point left by the label's drawn width (scale times
						// relativeSize), so the slide distance follows the lap text length.
						tween.to.x = tween.to.x - unitScale * realScale;
					}
				}
			}

			if (headerParent != null)
			{
				RaceCardTitleController titleController = headerParent.GetComponentInChildren<RaceCardTitleController>() as RaceCardTitleController;
				if (titleController != null)
				{
					CRaceCore race = CRaceCore.GetInstance();
					CSendToBelnelin.RaceInitData raceInitData = race.GetSystem().GetRaceInitData();

					int raceID = gameInformation.GetRaceID();

					// Title text is the grade text, a space, then the race name.
					string gradeName = RaceTable.GetGradeText((uint)RaceTable.GET_RD_GRADE(raceID));
					gradeName += " ";
					gradeName += RaceTable.GetRaceTitleName12((uint)raceID);

					titleController.SetGradeRaceNameText(gradeName);
					titleController.SetCourseText(RaceTable.GetHoldingConditionText((uint)raceID));
					if (gameInformation != null) {
						RaceSettingsTable tbl = gameInformation.GetRaceSettingsTable();
						int DataID = gameInformation.GetDataID();
						if (tbl != null) {
							int	eKind = tbl.GetCurrentWeather(DataID);		//  天気
							titleController.SetWeatherText(RaceTable.GetWeatherText((byte)eKind));
						}
						// -1 marks a missing settings table, which skips the sprite swap below.
						int tempDiff = (tbl != null) ? (int)tbl.GetDifficulty(DataID) : -1;
						UISprite[] tmpSprArray = headerParent.GetComponentsInChildren<UISprite>();
						if (tmpSprArray != null && tempDiff >= 0) {
							for (int i = 0;i<tmpSprArray.Length;++i) {
								Debug.Log ("tmpSprArray Equals = " + tmpSprArray[i].spriteName.Equals ("090030001"));
								// Renames the first header sprite with this fixed name so its last
								// digit is difficulty plus one; difficulty 2 gives a final digit
								// of 3.
								if (tmpSprArray[i].spriteName.Equals ("090030001")) {
									tmpSprArray[i].spriteName = "09011000" + (1+tempDiff);
									break;
								}
							}
						}
					}

					titleController.SetBabaStateText(RaceTable.GetBabaStateText(raceInitData.stRaceInfo.eRaceCourseState));
				}
			}
		}

		if (!TutorialController.CheckTutorialComplete())
		{
			CRaceCore race = CRaceCore.GetInstance();
			if ((race != null) && (race.GetRaceUI().IsFinishRideGradeEffect))
			{
				// ライド・グレードエフェクト表示後なら即リターン
				return;
			}

			// Sets player and next, which the rank check below reads.
			SetupRaceParam();

			// judge becomes the tutorial progression value. It is 1 when the player won by 4
			// lengths or less and 0 when the player won by 5 or more or by a big margin. It is 2
			// when the player did not win.
			int judge = 0;
			if (player.Rank == 1)
			{
				switch (next.GoalRead)
				{
					case RaceEnum.GOAL_READ._NOSE:			// ハナ
					case RaceEnum.GOAL_READ._HEAD:			// アタマ
					case RaceEnum.GOAL_READ._NECK:			// クビ
					case RaceEnum.GOAL_READ._1_2:			// 1/2
					case RaceEnum.GOAL_READ._3_4:			// 3/4
					case RaceEnum.GOAL_READ._1:				// 1
					case RaceEnum.GOAL_READ._1and1_4:		// 1 1/4
					case RaceEnum.GOAL_READ._1and1_2:		// 1 1/2
					case RaceEnum.GOAL_READ._1and3_4:		// 1 3/4
					case RaceEnum.GOAL_READ._2:				// 2
					case RaceEnum.GOAL_READ._2and1_2:		// 2 1/2
					case RaceEnum.GOAL_READ._3:				// 3
					case RaceEnum.GOAL_READ._3and1_2:		// 3 1/2
					case RaceEnum.GOAL_READ._4:				// 4
					judge = 1;
					break;

					case RaceEnum.GOAL_READ._5:				// 5
					case RaceEnum.GOAL_READ._6:				// 6
					case RaceEnum.GOAL_READ._7:				// 7
					case RaceEnum.GOAL_READ._8:				// 8
					case RaceEnum.GOAL_READ._9:				// 9
					case RaceEnum.GOAL_READ._10:			// 10
					case RaceEnum.GOAL_READ._BIG_DIFF:		// 大
					judge = 0;
					break;

					default:
					Assertion.Assert(false);
					break;
				}
			}
			else
			{
				judge = 2;
			}
			
			if (gameInformation != null)
			{
				switch (gameInformation.Racenum)		// 現在何レース目か
				{
					case 0:		// 1レース目
						if(TutorialController.CheckTutorialProgression(TutorialController.RACE_RESULT_0))
						{
							TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.RACE_WHIP_2);
							TutorialAnnounce(TutorialController.RACE_RESULT_0, judge);
							// Blocks SwitchText until the dialog's close handler sets
							// RequestSwitchText.
							IsSwitchTextCancel = true;
							if (race != null)
							{
								race.IsRunningTutorialNo16 = true;
							}
						}
						break;

					case 1:		// 2レース目
						TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.RACE_ABILITY_1);
						if (race != null)
						{
							race.IsRunningTutorialNo29 = true;
						}
						break;

					case 2:		// 3レース目
						if (TutorialController.CheckTutorialProgression(TutorialController.RACE_RESULT_1))
						{
							TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.HISTORY_CANDIDACY_2);
							TutorialAnnounce(TutorialController.RACE_RESULT_1, judge);
							IsSwitchTextCancel = true;
						}
						break;
				}
			}
		}
	}

	// スイッチテキストキャンセル
	private bool IsSwitchTextCancel { get; set; }

	// トランジション
	private bool IsTransition { get; set; }

	void Update()
	{
		//　バトラーの演出が終わった時点で画面タッチ有効にする
		if (!CommonObject.IsChangingFadeAlpha())
		{
			// Consuming the request clears the cancel flag. A click in this frame is not handled,
			// so the same tap that closed the dialog does not also switch text.
			if (RequestSwitchText)
			{
				IsSwitchTextCancel = false;
				RequestSwitchText = false;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				SwitchText();
			}
		}
	}

	/// <summary>
    /// ライド評価・グレード評価演出を開始する
    /// </summary>
    private void SetRaceRideGrade()
    {
		// Keeps a second call from restarting the card tweens.
		if (IsAnimation)
		{
			return;
		}
		GameInfo gameInformation = null;
		if ((CommonObject.Instance != null) &&
			(CommonObject.Instance.GameInformation != null))
		{
			gameInformation = CommonObject.Instance.GameInformation;
		}

		if ((gameInformation != null) &&
			(TransitionObject != null))
		{
			// Stops taps from switching text while the cards move out.
			IsSwitchTextCancel = true;
			IsTransition = true;

			RaceSettingsTable tbl = gameInformation.GetRaceSettingsTable();
			int DataID = gameInformation.GetDataID();
			int maxEntry = tbl.GetMaxEntry(DataID);
			for (int cardNo = 0; cardNo < maxEntry; ++cardNo)
			{
				GameObject resultCardObj = null;
				// Finds the card object named by its 1-based slot; a slot with no matching child
				// is skipped.
				for (int i = 0; i < TransitionObject.transform.childCount; i++)
				{
					GameObject obj = TransitionObject.transform.GetChild(i).gameObject;
					if (obj.name.Equals("ResultCardController" + (cardNo + 1)))
					{
						resultCardObj = obj;
						break;
					}
				}
				if (resultCardObj == null)
				{
					continue;
				}

				TweenPosition tween = TweenPosition.Begin(resultCardObj, 0.15f, new Vector3(-800, resultCardObj.transform.localPosition.y, resultCardObj.transform.localPosition.z));
				if (tween != null)
				{
					// Staggers the starts across 0.5 s: with 10 entries, card 3 waits 0.15 s. Only
					// the last slot's tween calls GoRideGrade when it finishes.
					tween.delay = 0.5f / maxEntry * cardNo;
					if (cardNo == maxEntry - 1)
					{
						tween.eventReceiver = this.gameObject;
						tween.callWhenFinished = "GoRideGrade";
					}
				}
			}
			IsAnimation = true;
		}
		else
		{
			// Without game info or a transition root, there is no animation and the hand-over is
			// immediate.
			GoRideGrade();
		}
    }

	/// <summary>
    /// ライド評価・グレード評価の画面に移行する
    /// </summary>
    private void GoRideGrade()
    {
		CRaceCore race = CRaceCore.GetInstance();
		if ((race != null) && (race.GetRaceUI() != null))
		{
			race.GetRaceUI().SetRaceRideGrade();
		}
    }

	/**  テキストスイッチ        */
	private void SwitchText()
	{
		if (IsSwitchTextCancel)
		{
			return;
		}

		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CHANGE, 100, false);

		if (resultManager != null)
		{
			resultManager.SwitchDispText();
		}

		if (textRoot != null)
		{
			// Hides the current panel and shows the next one, wrapping around: with 3 panels,
			// index 2 goes to 0.
			textRoot[dispLabel].SetActive(false);

			dispLabel = (dispLabel + 1) % textRoot.Length;

			textRoot[dispLabel].SetActive(true);
		}
	}

	private void TutorialAnnounce(int tutorial_key, int progression)
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
		buttonOption.Text = "閉じる";
		buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		// Closes the dialog, marks the tutorial step complete and asks Update to lift the
		// text-switch cancel on its next non-fading frame.
		buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) => 
		{
			target.Close();
			TutorialController.SetTutorialCompletion(tutorial_key);			// チュートリアルクリア
			RequestSwitchText = true;
			return true;
		};
		option.ButtonOptionList.Add(buttonOption);
		// Puts the dialog on the 2D object layer, in front of the result cards by z.
		option.Layer = LayerMask.NameToLayer("Object2D");
		option.zPosition = -45.0f;

		CommonObject.OpenTutorialDialog(tutorial_key, progression, false, option);
	}

	/// <summary>
	/// 馬の情報をセットアップする
	/// </summary>
	private void SetupRaceParam()
	{
		CRaceCore race = CRaceCore.GetInstance();
		if (race == null)
		{
			return;
		}

		// One slot per entry, indexed by 0-based finishing position.
		RaceParam[] paramArray = new RaceParam[race.GetMaxEntry()];

		GameInfo gameInformation = null;
		if ((CommonObject.Instance != null) &&
			(CommonObject.Instance.GameInformation != null))
		{
			gameInformation = CommonObject.Instance.GameInformation;
		}
		if (gameInformation != null)
		{
			CRsBelnelinData belnelin = CRsBelnelinData.Instance();
			int cardNo = 0;
			int resultRank = 0;
			int umaID = 0;

			// cardNo is a 0-based finishing position. The inner loop scans the result index until
			// its iRank equals cardNo, so every position up to the player's must appear in the
			// results.
			for (; cardNo < race.GetMaxEntry(); cardNo++)
			{
				resultRank = 0;
				for (; cardNo != race.GetResult(resultRank).iRank; ++resultRank)
				{
					// NO_OP
				}
				// resultRank is now the result index, which also serves as the 0-based horse
				// number.
				umaID = race.GetUmaID(resultRank);

				paramArray[cardNo] = new RaceParam();
				paramArray[cardNo].Rank = cardNo + 1;
				paramArray[cardNo].GoalTime = race.GetResult(resultRank).fGoalTime;
				// The winner has no horse ahead, so only later rows read a margin.
				if (cardNo != 0)
				{
					paramArray[cardNo].GoalRead = belnelin.GetGoalRead(resultRank);
				}

				// The player's horse must match both its 1-based horse number and its horse ID.
				if ((resultRank + 1 == gameInformation.GetSelectUmaban()) && (umaID == gameInformation.GetSelectHorseID()))
				{
					player = paramArray[cardNo];
				}
				else if (player != null)
				{	// 自分で最も上に来ている子が見つかった状態でここにくるとスキップされる
					// Once the player is found, the next row is the horse directly behind it, and
					// the scan stops there.
					next = paramArray[cardNo];
					break;
				}
			}

		}

	}

	/// <summary>
	/// Scene references set in the inspector. Each use in this class checks for null first.
	/// </summary>
	public ResultCardManager resultManager;
	public GameObject headerParent;
	public GameObject[] textRoot;
	public UISprite paceSprite;
	public UILabel lapTimeLabel;
	public GameObject TransitionObject;
	/// <summary>
	/// Set by the tutorial dialog's close button and consumed by Update.
	/// </summary>
	private bool RequestSwitchText = false;
	private bool IsAnimation;
	/// <summary>
	/// player and next are filled by SetupRaceParam and stay null until a match is found.
	/// </summary>
	private RaceParam player;
	private RaceParam next;

	/// <summary>
	/// Index of the textRoot panel now shown; starts at 0.
	/// </summary>
	private int dispLabel;
}
