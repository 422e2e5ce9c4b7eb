using UnityEngine;

/// <summary>
/// 勝つ５の乗る馬の確認. 決定で出走表 (Candidacy) へ、戻るで対戦馬一覧 (EvHorseList) へ.
/// 出走表から戻るとここに来る.
/// </summary>
public class EvHorseConfirmation : MonoBehaviour
{
	// Inspectorの部品
	public TweenPosition[] tweenPos;
	public UILabel raceNameLabel;
	public UILabel umabanLabel;
	public UILabel horseNameLabel;
	public UILabel recordLabel;		// 今週のこの馬のベスト着順と獲得P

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
		int umaban = gameInfo.GetSelectUmaban(false);
		int dataId = gameInfo.GetDataID();
		if (umaban <= 0 || dataId < 0 || winFiveSettings.GetLength() <= dataId)
		{
			Assertion.AssertMessage(false, "EvHorseConfirmation.cs Start Error!!");
			return;
		}

		PlayTweenPos(true);
		SetCallFinish("SlideinFinish");

		WinFiveRecord.WeekRecord.RaceRecord.HorseRecord horseRecord = CommonObject.Instance.TargetUserInfo.Record.weekRecord.raceRecords[gameInfo.Racenum].horseRecords[umaban - 1];
		raceNameLabel.text = winFiveSettings.GetRaceName(dataId);
		umabanLabel.text = umaban.ToString() + "番";
		horseNameLabel.text = HorseTable.GetHorseName((uint)winFiveSettings.GetHorseID(dataId, umaban));
		recordLabel.text = "ベスト " + ((horseRecord.BestRank <= 0) ? "-" : horseRecord.BestRank.ToString() + "着") + " / " + horseRecord.Point.ToString() + "P";

		if (CommonObject.IsOpenFade())
		{
			CommonObject.BlackIn();
		}
	}

	/// <summary>
	/// ボタンが押されたとき(決定ボタン): この馬で出走表へ
	/// </summary>
	void PushDecideButton()
	{
		if (bSlide)
		{
			return;
		}
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);
		PlayTweenPos(false);
		SetCallFinish("DecideFinish");
	}

	void DecideFinish()
	{
		Candidacy.bSlideIn = true;
		SceneChanger.ChangeScene("Candidacy");
	}

	/// <summary>
	/// ボタンが押されたとき(戻るボタン): 対戦馬一覧へ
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
		SceneChanger.ChangeScene("EvHorseList");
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
