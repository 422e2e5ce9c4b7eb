using UnityEngine;

/// <summary>
/// 勝つ５の対戦馬一覧. 選んだレースの出走馬から乗る馬を選び、確認画面 (EvHorseConfirmation) へ進む.
/// 勝つ５では自分のカードではなく、レースの馬に乗る.
/// </summary>
public class EvHorseList : MonoBehaviour
{
	// Inspectorの部品
	public TweenPosition[] tweenPos;
	public UILabel raceNameLabel;
	public WinFiveHorsePlate[] plateArray;

	bool bSlide = true;

	void Start()
	{
		if (CommonObject.Instance == null || CommonObject.Instance.GameInformation == null || CommonObject.Instance.TargetUserInfo == null)
		{
			Assertion.Assert(false);
			return;
		}
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		WinFiveSettingsTable winFiveSettings = gameInfo.WinFiveData.WinFiveSettings;
		WinFiveRecord.WeekRecord weekRecord = CommonObject.Instance.TargetUserInfo.Record.weekRecord;
		int dataId = gameInfo.GetDataID();
		if (dataId < 0 || winFiveSettings.GetLength() <= dataId || gameInfo.Racenum < 0 || weekRecord.raceRecords.Length <= gameInfo.Racenum)
		{
			Assertion.AssertMessage(false, "EvHorseList.cs Start Error!!");
			return;
		}

		// 自分のカードは出走させない
		gameInfo.EntryHorseCard.Clear();

		PlayTweenPos(true);
		SetCallFinish("SlideinFinish");

		if (raceNameLabel != null)
		{
			raceNameLabel.text = winFiveSettings.GetRaceName(dataId);
		}

		// 出走馬をプレートに当てはめる
		WinFiveRecord.WeekRecord.RaceRecord raceRecord = weekRecord.raceRecords[gameInfo.Racenum];
		int maxEntry = winFiveSettings.GetMaxEntry(dataId);
		for (int i = 0; i < plateArray.Length; i++)
		{
			if (plateArray[i] == null)
			{
				continue;
			}
			if (maxEntry <= i)
			{
				plateArray[i].gameObject.SetActive(false);
				continue;
			}
			int umaban = i + 1;
			WinFiveRecord.WeekRecord.RaceRecord.HorseRecord horseRecord = raceRecord.horseRecords[i];
			plateArray[i].umabanLabel.text = umaban.ToString() + "番";
			plateArray[i].horseName.text = HorseTable.GetHorseName((uint)winFiveSettings.GetHorseID(dataId, umaban));
			plateArray[i].odds.text = winFiveSettings.GetOdds(dataId, i).ToString("0.0") + "倍";
			plateArray[i].bestRank.text = (horseRecord.BestRank <= 0) ? "-" : horseRecord.BestRank.ToString() + "着";
			plateArray[i].point.text = horseRecord.Point.ToString() + "P";
			plateArray[i].Initialize(new WinFiveHorsePlate.SelectCallback(OnSelectHorse), umaban);
			plateArray[i].gameObject.SetActive(true);
		}

		if (CommonObject.IsOpenFade())
		{
			CommonObject.BlackIn();
		}
	}

	/// <summary>
	/// 馬が選ばれたとき: 馬番と馬IDを覚えて確認画面へ
	/// </summary>
	void OnSelectHorse(int umaban)
	{
		if (bSlide)
		{
			return;
		}
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		gameInfo.SetSelectUmaban(umaban);
		gameInfo.SetSelectRaceUmaban(-1);
		gameInfo.SetSelectHorseID(gameInfo.WinFiveData.WinFiveSettings.GetHorseID(gameInfo.GetDataID(), umaban));
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);

		PlayTweenPos(false);
		SetCallFinish("SelectFinish");
	}

	void SelectFinish()
	{
		SceneChanger.ChangeScene("EvHorseConfirmation");
	}

	/// <summary>
	/// ボタンが押されたとき(戻るボタン): レース一覧へ
	/// </summary>
	void PushBackButton()
	{
		if (bSlide)
		{
			return;
		}
		PlayTweenPos(false);
		SetCallFinish("SlideoutFinish");
	}

	void SlideoutFinish()
	{
		SceneChanger.ChangeScene("EvRaceList");
	}

	void SlideinFinish()
	{
		bSlide = false;
	}

	void PlayTweenPos(bool bForward)
	{
		if (tweenPos != null)
		{
			for (int i = 0; i < tweenPos.Length; i++)
			{
				if (tweenPos[i] != null)
				{
					tweenPos[i].Play(bForward);
				}
			}
		}
		bSlide = true;
	}

	void SetCallFinish(string funcName)
	{
		if (tweenPos != null)
		{
			for (int i = 0; i < tweenPos.Length; i++)
			{
				if (tweenPos[i] == null)
				{
					continue;
				}
				tweenPos[i].callWhenFinished = funcName;
				break;
			}
		}
	}
}
