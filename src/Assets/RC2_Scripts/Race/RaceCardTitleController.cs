/*
 * Writes the race name, course, weather and going texts into four NGUI labels. A label not
 * assigned in the inspector is simply skipped.
 */
using UnityEngine;

/// <summary>
/// 出走表の見出し (レース名・コース・天候・馬場状態)。
/// </summary>
public class RaceCardTitleController : MonoBehaviour
{
	public UILabel GradeRaceNameLabel;
	public UILabel CourseLabel;
	public UILabel WeatherLabel;
	public UILabel BabaStateLabel;

	public void SetGradeRaceNameText(string text)
	{
		SetText(GradeRaceNameLabel, text);
	}

	public void SetCourseText(string text)
	{
		SetText(CourseLabel, text);
	}

	public void SetWeatherText(string text)
	{
		SetText(WeatherLabel, text);
	}

	public void SetBabaStateText(string text)
	{
		SetText(BabaStateLabel, text);
	}

	private static void SetText(UILabel label, string text)
	{
		if (null != label)
		{
			label.text = text;
		}
	}
}
