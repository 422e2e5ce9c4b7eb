/*
 * Static race display helpers: choose a cloth colour index for the current race, map a 0-based
 * entry number to a 1-based group of at most eight, and write lap times into a UILabel with colour
 * markup.
 */
using UnityEngine;

public class RaceUtil
{
	public const int TEXT_COLOR_WHITE = 0;
	public const int TEXT_COLOR_BLUE = 1;
	public const int TEXT_COLOR_GREEN = 2;
	public const int TEXT_COLOR_RED = 3;
	

	public static int GetClothAndFontColor(GameInfo gameInfo)
	{
		int clothcolor = -1;
		int nRaceID = gameInfo.GetRaceID();
		int nGrade = RaceTable.GET_RD_GRADE(nRaceID);
		int nCategory = RaceTable.GET_RD_CATEGORY(nRaceID);

		// Specific race IDs are tested first, then category, then grade, so a category 1, 4 or 5
		// race never reaches the grade checks; results range from 0 to 7.
		if (nRaceID == 334) clothcolor = 7;      // 秋華賞
		else if (nRaceID == 261) clothcolor = 6; // JCダート
		else if (nRaceID == 102) clothcolor = 4; // 宝塚記念
		else if (nCategory == 1 || nCategory == 4 || nCategory == 5) clothcolor = 3;   // G1以上（& 大門）
		else if (nGrade == 3) clothcolor = 5;     // Jpn
		else if (nGrade == 2) clothcolor = 2;     // G3
		else if (nGrade == 1) clothcolor = 1;     // G2
		else clothcolor = 0;     // クラス

		return clothcolor;
	}

	public static int GetWakuban(int maxEntry, int number)
	{
		int wakuban = 0;
		// With maxEntry 12, row is 4: numbers 0–3 keep their own slot, while 4,5→4 and 6,7→5,
		// which return 5 and 6. Above 18 entries the result is 1.
		if (maxEntry <= 8)
		{
			wakuban = number;
		}
		else if (maxEntry <= 16)
		{
			int row = maxEntry - 8;
			if (number < 8 - row)
			{
				wakuban = number;
			}
			else
			{
				int low = 8 - row;
				int high = (number - low) / 2;
				wakuban = low + high;
			}
		}
		else if (maxEntry == 17)
		{
			if (number < 14)
			{
				wakuban = number / 2;
			}
			else
			{
				wakuban = 7;
			}
		}
		else if (maxEntry == 18)
		{
			if (number < 12)
			{
				wakuban = number / 2;
			}
			else if (12 <= number && number <= 14)
			{
				wakuban = 6;
			}
			else if (15 <= number && number <= 17)
			{
				wakuban = 7;
			}
		}
		return wakuban + 1;
	}

	public static void SetLapTime(UILabel label, float[] timeArray, int[] color)
	{
		if (label != null)
		{
			string[] colorStr = { "[FFFFFF]", "[465BF5]", "[2F901C]", "[FF4040]" }; // 0=WHITE 1=BLUE 2=GREEN 3=RED
			string retTime = string.Empty;

			label.text = string.Empty;
			// The loop runs backwards, so the last lap comes first: times {12.3, 11.8} with
			// colours {0, 3} give "[FF4040]11.8[-]-12.3". color must be as long as timeArray and
			// hold only 0–3.
			for (int i = timeArray.Length - 1; 0 <= i; --i)
			{
				retTime = timeArray[i].ToString("F1");
				if (color[i] != TEXT_COLOR_WHITE)
				{	
					label.text = label.text + colorStr[color[i]] + retTime + "[-]";
				}
				else
				{
					label.text += retTime;
				}
				if (0 < i)
				{
					label.text += "-";
				}
			}
		}
	}
}
