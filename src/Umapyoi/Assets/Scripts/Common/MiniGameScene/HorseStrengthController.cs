/*
 * Writes turf and dirt strength values and their colours into two labels, skipping any label that
 * is not assigned.
 */
using UnityEngine;

/// <summary>
/// 馬の強さ (芝・ダート) の数値表示.
/// </summary>
public class HorseStrengthController : MonoBehaviour
{
	public UILabel TurfValueLabel;	// 芝
	public UILabel DartValueLabel;	// ダート

	public void SetTurfValue(int value)
	{
		if (TurfValueLabel != null)
		{
			TurfValueLabel.text = value.ToString();
		}
	}

	public void SetDartValue(int value)
	{
		if (DartValueLabel != null)
		{
			DartValueLabel.text = value.ToString();
		}
	}

	public void SetTurfValueColor(Color color)
	{
		if (TurfValueLabel != null)
		{
			TurfValueLabel.color = color;
		}
	}

	public void SetDartValueColor(Color color)
	{
		if (DartValueLabel != null)
		{
			DartValueLabel.color = color;
		}
	}
}
