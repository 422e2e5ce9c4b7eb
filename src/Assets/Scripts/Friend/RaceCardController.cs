/*
 * Fills one entry card of the race card. Each setter writes one value to its own label or child
 * component and does nothing when that reference is not assigned, so a card can be built from only
 * some of the parts.
 */
using UnityEngine;

/// <summary>
/// 出走馬のカード (馬名・性別・人気・強さ・斤量・馬番・脚質)。
/// </summary>
public class RaceCardController : MonoBehaviour
{
	public UILabel		HorseNameLabel;
	public UILabel		SexLabel;
	public UILabel		PopularityLabel;
	public UILabel		StrengthLabel;
	public UILabel		WeightLabel;
	public Umaban		umaban;
	public LegQuality	legQuality;
	public BoxCollider	cardCollider;

	public void SetHorseName(string name)
	{
		if (null != HorseNameLabel)
		{
			HorseNameLabel.text = name;
		}
	}

	public void SetSex(int sex)
	{
		if (null != SexLabel)
		{
			SexLabel.text = HorseTable.GetSexText(sex);
		}
	}

	public void SetPopularity(string text)
	{
		if (null != PopularityLabel)
		{
			PopularityLabel.text = text;
		}
	}

	public void SetStrength(int strength)
	{
		// Zero or negative strength leaves the label's previous text unchanged.
		if (null != StrengthLabel && 0 < strength)
		{
			StrengthLabel.text = strength.ToString();
		}
	}

	/// <summary>
	/// 斤量 (kg)
	/// </summary>
	public void SetWeight(float weight)
	{
		if (null != WeightLabel)
		{
			// Always shows one decimal place, so 55 becomes "55.0kg".
			WeightLabel.text = weight.ToString("0.0") + "kg";
		}
	}

	public void SetNumber(int maxEntry, int number)
	{
		if (null != umaban)
		{
			umaban.SetUmaban(maxEntry, number);
		}
	}

	public void SetLegQuality(int horseId)
	{
		if (null != legQuality)
		{
			legQuality.SetLegQuality(horseId);
		}
	}

	public void SetCollision(bool enable)
	{
		if (null != cardCollider)
		{
			cardCollider.enabled = enable;
		}
	}

	/// <summary>
	/// プレイヤーの馬の文字色にする
	/// </summary>
	public void SetPlayerTextColor()
	{
		// Only these five labels are recoloured; umaban and legQuality keep their own colours.
		Color color = CRaceUI.TEXT_COLOR_AQUA;
		foreach (UILabel label in new UILabel[] { HorseNameLabel, SexLabel, PopularityLabel, StrengthLabel, WeightLabel })
		{
			if (null != label)
			{
				label.color = color;
			}
		}
	}
}
