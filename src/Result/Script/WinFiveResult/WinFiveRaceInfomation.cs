/*
 * Shows one race from the week's WIN5 record and forwards blink synchronisation to a
 * TweenSharingController. The race number comes from the caller rather than the record, so 3 is
 * shown as 3R. Point values get a P suffix, and a negative next-trophy value is shown as a dash.
 */
using UnityEngine;

/// <summary>
/// 勝つ５の今週のレース一つ分の戦歴.
/// レース番号、獲得P、次のトロフィーまでのPを表示する.
/// </summary>
public class WinFiveRaceInfomation : MonoBehaviour
{
	// レース番号 (1R～5R).
	public UILabel raceNumberLabel;

	// 獲得P.
	public UILabel pointLabel;

	// 次のトロフィーまでのP.
	public UILabel nextTrophyPointLabel;

	// 点滅の同期.
	public TweenSharingController tweenSharing;

	/**
	 * レースの戦歴をセットする.
	 */
	public void SetRaceRecord(WinFiveRecord.WeekRecord.RaceRecord raceRecord, int raceNumber)
	{
		if (raceRecord == null)
		{
			Assertion.Assert(false);
			return;
		}

		if (raceNumberLabel != null)
		{
			raceNumberLabel.text = raceNumber + "R";
		}
		if (pointLabel != null)
		{
			pointLabel.text = raceRecord.Point + "P";
		}
		if (nextTrophyPointLabel != null)
		{
			// すでに最上位のトロフィーを持っていれば -1
			nextTrophyPointLabel.text = raceRecord.NextTrophyPoint < 0 ? "-" : raceRecord.NextTrophyPoint + "P";
		}
	}

	/**
	 * 点滅のTweenを元のTweenにそろえる.
	 */
	public void CopyTweenAlpha()
	{
		if (tweenSharing != null)
		{
			tweenSharing.CopyTweenAlpha();
		}
	}
}
