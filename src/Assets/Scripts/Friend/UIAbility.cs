/*
 * Shows one ability. SetAbilityNumber picks the icon sprite from the prefix plus the number, and
 * SetExp fills the gauge. The other methods show, tint, move or flash the parts, and every method
 * skips a part that is not assigned.
 */
using UnityEngine;

/// <summary>
/// アビリティ 1 つの表示 (アイコン・経験値ゲージ・レベルアップの光)。
/// </summary>
public class UIAbility : MonoBehaviour
{
	public const string ICON_SPRITE_PREFIX = "ability_";

	public UISprite		iconSprite;		// アビリティのアイコン
	public GameObject	expRoot;		// 経験値ゲージの親
	public UISprite		expGauge;		// 経験値ゲージ (fillAmount)
	public GameObject	infoRoot;		// アビリティ情報の親
	public TweenAlpha	levelupFlash;	// レベルアップの光

	/// <summary>
	/// Stays -1 until SetAbilityNumber is called.
	/// </summary>
	protected int abilityNumber = -1;

	/// <summary>
	/// アビリティ番号に合わせてアイコンを変える
	/// </summary>
	public void SetAbilityNumber(int number)
	{
		abilityNumber = number;
		if (iconSprite != null)
		{
			iconSprite.spriteName = ICON_SPRITE_PREFIX + number;
		}
	}

	public void SetExp(int exp, int expMax)
	{
		if (expGauge != null)
		{
			// The ratio is clamped to 0..1: 30 of 120 gives 0.25, and 150 of 120 gives 1. An
			// expMax of zero or less empties the gauge instead of dividing.
			expGauge.fillAmount = (0 < expMax) ? Mathf.Clamp01((float)exp / expMax) : 0f;
		}
	}

	public void VisibleExp(bool visible)
	{
		if (expRoot != null)
		{
			expRoot.SetActive(visible);
		}
	}

	public void SetColor(Color color)
	{
		if (iconSprite != null)
		{
			iconSprite.color = color;
		}
	}

	/// <summary>
	/// アビリティ情報の奥行き (他のカードと重ならないように)
	/// </summary>
	public void SetAbilityInfoZ(float z)
	{
		if (infoRoot != null)
		{
			Vector3 pos = infoRoot.transform.localPosition;
			pos.z = z;
			infoRoot.transform.localPosition = pos;
		}
	}

	public void LaunchLevelupFlash()
	{
		if (levelupFlash != null)
		{
			// Reset comes before Play so that each call starts the tween over.
			levelupFlash.Reset();
			levelupFlash.Play(true);
		}
	}
}
