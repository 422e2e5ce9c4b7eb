/*
 * Fills one monthly or yearly WIN5 record row. Each Set method builds its own heading from the
 * year, or from the year and month, and then both share SetAccumulationRecord. That method reuses
 * the base class for race count, wins and points, then adds the rank and the count of each trophy
 * type.
 */
using UnityEngine;

/// <summary>
/// 勝つ５の月間・年間の戦歴一行.
/// 見出し (年月・年) と数値に加えて、順位と獲得トロフィーの数を表示する.
/// </summary>
public class WinFiveAccumulationController : WinFiveCommonController
{
	// 順位.
	public UILabel rankLabel;

	// トロフィーの獲得数 (TrophyTextureController.TrophyType の順).
	public UILabel[] trophyLabelArray;

	/**
	 * 月間の戦歴をセットする.
	 */
	public void SetMonthRecord(WinFiveRecord.MonthRecord monthRecord)
	{
		if (monthRecord == null)
		{
			Assertion.Assert(false);
			return;
		}

		SetHeader(monthRecord.Year + "年" + monthRecord.Month + "月");
		SetAccumulationRecord(monthRecord);
	}

	/**
	 * 年間の戦歴をセットする.
	 */
	public void SetYearRecord(WinFiveRecord.YearRecord yearRecord)
	{
		if (yearRecord == null)
		{
			Assertion.Assert(false);
			return;
		}

		SetHeader(yearRecord.Year + "年");
		SetAccumulationRecord(yearRecord);
	}

	/**
	 * 月間・年間で共通の数値、順位、トロフィー数をセットする.
	 */
	protected void SetAccumulationRecord(WinFiveRecord.AccumulationRecord record)
	{
		SetRecord(record);

		if (rankLabel != null)
		{
			// 順位がまだ無いときは -1
			rankLabel.text = record.Rank < 0 ? "-" : record.Rank + "位";
		}

		if (trophyLabelArray != null)
		{
			int[] holdNumber = record.GetHoldNumber();
			// Stops at the shorter of the label array and the count array, so any extra labels
			// keep their old text.
			for (int i = 0; i < trophyLabelArray.Length && i < holdNumber.Length; i++)
			{
				if (trophyLabelArray[i] == null)
				{
					continue;
				}
				trophyLabelArray[i].text = holdNumber[i].ToString();
			}
		}
	}
}
