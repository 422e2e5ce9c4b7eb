/*
 * Shows one leg-style icon per horse. GetLeg buckets the horse's HorseTable foot value into one of
 * four indices, and only the LegIcon entry at that index stays enabled.
 */
using UnityEngine;

/// <summary>
/// 脚質(逃げ・先行・差し・追込)のアイコン.
/// </summary>
public class LegQuality : MonoBehaviour
{
	/// <summary>
	/// 脚質ごとのアイコン(逃げ、先行、差し、追込の順).
	/// </summary>
	public UISprite[] LegIcon;
	/// <summary>
	/// チュートリアルでハイライトするオブジェクト.
	/// </summary>
	public GameObject HilightObject;

	public const int LEG_NIGE = 0;
	public const int LEG_SENKO = 1;
	public const int LEG_SASHI = 2;
	public const int LEG_OIKOMI = 3;

	/// <summary>
	/// 表示中の脚質.
	/// </summary>
	public int Leg { get; protected set; }

	/// <summary>
	/// 馬の脚質のアイコンだけを表示する.
	/// </summary>
	/// <param name="horseId">馬データテーブルのID.</param>
	public void SetLegQuality(int horseId)
	{
		// Leg is set even when LegIcon is null.
		Leg = GetLeg(HorseTable.GET_FOOT(horseId));
		if (LegIcon == null)
		{
			return;
		}
		for (int i = 0; i < LegIcon.Length; i++)
		{
			if (LegIcon[i] != null)
			{
				LegIcon[i].enabled = (i == Leg);
			}
		}
	}

	/// <summary>
	/// 脚質の値から種類を求める.
	/// </summary>
	public static int GetLeg(int foot)
	{
		// Thresholds are tested from lowest upward, so lower foot values map toward LEG_OIKOMI,
		// and anything above UD_SENKO_1 falls through to LEG_NIGE.
		if (foot <= HorseTable.UD_OI_1)
		{
			return LEG_OIKOMI;
		}
		if (foot <= HorseTable.UD_SASHI_1)
		{
			return LEG_SASHI;
		}
		if (foot <= HorseTable.UD_SENKO_1)
		{
			return LEG_SENKO;
		}
		return LEG_NIGE;
	}
}
