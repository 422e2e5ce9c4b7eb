/*
 * Builds the race result screen: on start it creates a fixed column of result cards, then, if game
 * information exists, fills one card per finishing place and hides the cards left over. Each entry
 * first gets a FreeHandy built from the race data, with the player's chosen horse built from its
 * entry card unless the race is WinFive or debug, and these supply each card's strength. Each card
 * then shows rank, name, popularity, number, checkpoint rank, final 3F time, and either the
 * winning time or the margin. Start disables the component after this single pass, and
 * SwitchDispText later toggles each filled card's display.
 */
using UnityEngine;

public class ResultCardManager : MonoBehaviour
{
	private const float ResultCard_Height = 75;
	/// <summary>
	/// The fill loop indexes this array by the race's entry count, so the maximum entry must not
	/// exceed this number.
	/// </summary>
	private const int ResultCard_Count = 18;

	/// <summary>
	/// First card's local position; each later card sits ResultCard_Height lower, so index 2 lands
	/// at y = 455 - 150 = 305.
	/// </summary>
	private static readonly Vector3 ResultCard_StartPosition = new Vector3(-5, 455, 0);

	/**< スタート時に呼ばれる関数 */
	void Start()
	{
		GameInfo gameInformation = null;
		if ((CommonObject.Instance != null) &&
			(CommonObject.Instance.GameInformation != null))
		{
			gameInformation = CommonObject.Instance.GameInformation;
		}

		CRaceCore race = CRaceCore.GetInstance();

		// Runs even without game information, so the empty cards always exist; it must come before
		// the fill loop, which reads resultCardArray.
		SetupResultControllers();

		if (gameInformation != null)
		{
			CRsBelnelinData belnelin = CRsBelnelinData.Instance();
			CProcessUnit process = CProcessUnit.Instance();
			float time = 0.0f;

			int raceId = gameInformation.GetRaceID();
			FreeHandy.InitData data = new FreeHandy.InitData();
			FreeHandy[] handyArray = new FreeHandy[race.GetMaxEntry()];
			data.raceID = raceId;
			int selectHorseNo = 0;
			int selectHorseID = 0;
			// The data object is reused, and each FreeHandy is built from its fields at that
			// moment. The player's horse is matched by 1-based gate number and horse ID together,
			// and then gets the entry card with umaID -1.
			for (; selectHorseNo < race.GetMaxEntry(); ++selectHorseNo)
			{
				selectHorseID = race.GetUmaID(selectHorseNo);
				if ((selectHorseNo + 1 == gameInformation.GetSelectUmaban()) &&
					(selectHorseID == gameInformation.GetSelectHorseID()) &&
					!gameInformation.IsWinFiveRace() &&
					!gameInformation.IsDebugRace())
				{
					data.userHorseCard = gameInformation.GetEntryHorseCard();
					data.umaID = -1;
					data.horseNo = gameInformation.GetSelectUmaban() - 1;
					handyArray[selectHorseNo] = new FreeHandy(data);
				}
				else
				{
					data.userHorseCard = null;
					data.umaID = selectHorseID;
					data.horseNo = selectHorseNo;
					handyArray[selectHorseNo] = new FreeHandy(data);
				}
			}
			// Called only once every entry has its FreeHandy, since it takes the whole array.
			FreeHandy.UpdateComCorrection(handyArray);

			int cardNo = 0;
			int resultRank = 0;
			int umaID = 0;
			for (; cardNo < race.GetMaxEntry(); ++cardNo)
			{
				ResultCardController resultCard = resultCardArray[cardNo];
				if (resultCard == null)
				{
					continue;
				}

				resultRank = 0;
				// Searches for the entry index whose finishing rank equals cardNo, so resultRank
				// ends as an entry index, not a place. Every place from 0 up to the entry count
				// minus 1 must belong to some entry.
				for (; cardNo != race.GetResult(resultRank).iRank; ++resultRank)
				{
					// NO_OP
				}
				umaID = race.GetUmaID(resultRank);

				resultCard.SetRank(cardNo + 1);
				resultCard.SetHorseName(HorseTable.GetHorseName((uint)umaID));
				int popularity = CRaceCore.GetPopularity(resultRank);
				if (popularity != -1)
				{
					resultCard.SetPopularity(COdds.GetPopularityText(popularity));
				}
				resultCard.SetNumber(race.GetMaxEntry(), resultRank);
				resultCard.SetThrowRank(race.GetResult(resultRank).iCheckPointRank);
				resultCard.SetThreeFTime(process.Get3F_Time(resultRank));

				if (cardNo == 0)
				{
					// Minutes and seconds are split from the goal time: 95.3 gives "1.35.3", and
					// 68.4 gives min 1 and time 8.4, which the second branch pads to "1.08.4".
					time = race.GetResult(resultRank).fGoalTime;
					string timeStr = string.Empty;
					int min = (int)(time / 60.0f);
					time -= min * 60;
					if (10.0f <= time)
					{
						timeStr = string.Empty + min + "." + time.ToString("F1");
					}
					else
					{
						timeStr = string.Empty + min + ".0" + time.ToString("F1");
					}

					resultCard.SetTime(timeStr);
				}
				else
				{
					// Cards after the first show the margin as text instead of a time. _TIME and
					// any unlisted value reach only an assertion and leave the text unset.
					RaceEnum.GOAL_READ goalRead = belnelin.GetGoalRead(resultRank);
					switch (goalRead)
					{
						case RaceEnum.GOAL_READ._NOSE:
						resultCard.SetTime("ハナ");
						break;
						case RaceEnum.GOAL_READ._HEAD:
						resultCard.SetTime("アタマ");
						break;
						case RaceEnum.GOAL_READ._NECK:
						resultCard.SetTime("クビ");
						break;
						case RaceEnum.GOAL_READ._1_2:
						resultCard.SetTime("1/2");
						break;
						case RaceEnum.GOAL_READ._3_4:
						resultCard.SetTime("3/4");
						break;
						case RaceEnum.GOAL_READ._1:
						resultCard.SetTime("1");
						break;
						case RaceEnum.GOAL_READ._1and1_4:
						resultCard.SetTime("1 1/4");
						break;
						case RaceEnum.GOAL_READ._1and1_2:
						resultCard.SetTime("1 1/2");
						break;
						case RaceEnum.GOAL_READ._1and3_4:
						resultCard.SetTime("1 3/4");
						break;
						case RaceEnum.GOAL_READ._2:
						resultCard.SetTime("2");
						break;
						case RaceEnum.GOAL_READ._2and1_2:
						resultCard.SetTime("2 1/2");
						break;
						case RaceEnum.GOAL_READ._3:
						resultCard.SetTime("3");
						break;
						case RaceEnum.GOAL_READ._3and1_2:
						resultCard.SetTime("3 1/2");
						break;
						case RaceEnum.GOAL_READ._4:
						resultCard.SetTime("4");
						break;
						case RaceEnum.GOAL_READ._5:
						resultCard.SetTime("5");
						break;
						case RaceEnum.GOAL_READ._6:
						resultCard.SetTime("6");
						break;
						case RaceEnum.GOAL_READ._7:
						resultCard.SetTime("7");
						break;
						case RaceEnum.GOAL_READ._8:
						resultCard.SetTime("8");
						break;
						case RaceEnum.GOAL_READ._9:
						resultCard.SetTime("9");
						break;
						case RaceEnum.GOAL_READ._10:
						resultCard.SetTime("10");
						break;
						case RaceEnum.GOAL_READ._BIG_DIFF:
						resultCard.SetTime("大");
						break;
						case RaceEnum.GOAL_READ._TIME:
						Assertion.Assert(false);
						break;
						default:
						Assertion.Assert(false);
						break;
					}
				}

				// Uses the same player-horse test that built handyArray, so a player-built
				// FreeHandy is read with the retry-based powerup strength.
				if ((resultRank + 1 == gameInformation.GetSelectUmaban()) &&
					(umaID == gameInformation.GetSelectHorseID()) &&
					!gameInformation.IsWinFiveRace() &&
					!gameInformation.IsDebugRace())
				{
					resultCard.SetStrength(handyArray[resultRank].getRacePowerupStrength(gameInformation.RetryCounter));
				}
				else
				{
					resultCard.SetStrength(handyArray[resultRank].getRaceStrength());
				}

				// The marked horse's colour takes precedence; the player colour applies only when
				// the gate is not marked.
				if (resultRank + 1 == gameInformation.GetMarkUmaban())
				{
					resultCard.SetMarkTextColor();
				}
				else if ((resultRank + 1 == gameInformation.GetSelectUmaban()) && (umaID == gameInformation.GetSelectHorseID()))
				{
					resultCard.SetPlayerTextColor();
				}
			}

			// Hides the cards past the entry count; with 16 entries, indices 16 and 17 are turned
			// off.
			for(int i=0; i<ResultCard_Count - race.GetMaxEntry(); i++)
			{
				resultCardArray[race.GetMaxEntry() + i].gameObject.SetActive(false);
			}

			// The panel is optional and is flagged only after the visible set of cards is final.
			if (dragPanel != null)
			{
				dragPanel.repositionClipping = true;
			}
		}

		// Turns the component off after the screen is filled; SwitchDispText still works because
		// it is a plain method call.
		enabled = false;
	}

	private ResultCardController[] resultCardArray;

	/// <summary>
	/// Prefabs alternate by index parity (suffix 1 for even indices, 2 for odd). Names are 1-based,
	/// and draw priority rises by 100 per card.
	/// </summary>
	private void SetupResultControllers()
	{
		resultCardArray = new ResultCardController[ResultCard_Count];

		for (int i = 0; i < ResultCard_Count; ++i)
		{
			string prefabPath = "Prefab/RaceUI/ResultCardController"+((i%2)+1);
			resultCardArray[i] = GameObjectUtility.InstantiateWithComponent<ResultCardController>(prefabPath);
			resultCardArray[i].name = "ResultCardController" + (i + 1);
			resultCardArray[i].transform.parent = this.transform;
			resultCardArray[i].transform.localPosition = new Vector3(ResultCard_StartPosition.x,
					ResultCard_StartPosition.y - (ResultCard_Height * i),
					ResultCard_StartPosition.z);
			resultCardArray[i].transform.localScale = Vector3.one;
			resultCardArray[i].SetupPriority(i * 100);
			resultCardArray[i].gameObject.SetActive(true);
		}
	}

	/**  スイッチテキスト        */
	public void SwitchDispText()
	{
		// Needs Start to have run, since resultCardArray is created there. Only the entry-count
		// cards are toggled, and null slots are skipped.
		CRaceCore race = CRaceCore.GetInstance();
		if (race != null)
		{
			for (int i = 0; i < race.GetMaxEntry(); ++i)
			{
				ResultCardController resultCard = resultCardArray[i];
				if (resultCard != null)
				{
					resultCard.SetDispSwitch();
				}
			}
		}
	}

	public UIDraggablePanel dragPanel;

	private const int DISP_TIME = 0;
	private const int DISP_THREEF_TIME = 1;
	private const int DISP_TYPE_MAX = 2;
}
