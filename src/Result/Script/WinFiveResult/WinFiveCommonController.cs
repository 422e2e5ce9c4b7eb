/*
 * Acts as the shared base for WIN5 record displays. SetHeader and SetRecord write text only into
 * assigned labels, and a null record logs an assertion and changes nothing. Points get a P suffix,
 * so 120 is shown as 120P.
 */
using UnityEngine;

/// <summary>
/// 勝つ５の戦歴 (今週・月間・年間) の表示の共通部分.
/// 見出しと、参加レース数・当選数・獲得Pを表示する.
/// </summary>
public class WinFiveCommonController : MonoBehaviour
{
	// 見出し.
	public UILabel headerLabel;

	// 参加レース数.
	public UILabel raceNumberLabel;

	// WIN5当選数.
	public UILabel winNumberLabel;

	// 獲得P.
	public UILabel pointLabel;

	/**
	 * 見出しをセットする.
	 */
	public void SetHeader(string header)
	{
		if (headerLabel != null)
		{
			headerLabel.text = header;
		}
	}

	/**
	 * 戦歴の数値をセットする.
	 */
	public void SetRecord(WinFiveRecord.Record record)
	{
		if (record == null)
		{
			Assertion.Assert(false);
			return;
		}

		if (raceNumberLabel != null)
		{
			raceNumberLabel.text = record.RaceNumber.ToString();
		}
		if (winNumberLabel != null)
		{
			winNumberLabel.text = record.WinNumber.ToString();
		}
		if (pointLabel != null)
		{
			pointLabel.text = record.Point.ToString() + "P";
		}
	}
}
