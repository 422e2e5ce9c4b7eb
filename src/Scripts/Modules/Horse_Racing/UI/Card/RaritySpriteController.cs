/*
 * Turns a row of star sprites into a rarity display: the sprite at index i is shown only when i is
 * below maxRarity and lit only when i is below rarity.
 */
using UnityEngine;

/// <summary>
/// レアリティの星の表示. 現在のレアリティまでを点け、最大レアリティまでを枠だけ表示する.
/// </summary>
public class RaritySpriteController : MonoBehaviour
{
	/// <summary>
	/// 星のスプライト(RARITY_MAX個).
	/// </summary>
	public UISprite[] RaritySprites;

	public const string SPRITE_ON = "rarity_on";
	public const string SPRITE_OFF = "rarity_off";

	/// <summary>
	/// レアリティをセットする.
	/// </summary>
	/// <param name="rarity">現在のレアリティ.</param>
	/// <param name="maxRarity">最大レアリティ.</param>
	public void SetRarity(int rarity, int maxRarity)
	{
		if (RaritySprites == null)
		{
			return;
		}
		for (int i = 0; i < RaritySprites.Length; i++)
		{
			UISprite sprite = RaritySprites[i];
			if (sprite == null)
			{
				continue;
			}
			// Example: rarity 2, maxRarity 4 and six sprites give two lit stars, two unlit stars
			// and two hidden ones.
			sprite.enabled = (i < maxRarity);
			sprite.spriteName = (i < rarity) ? SPRITE_ON : SPRITE_OFF;
		}
	}

	/// <summary>
	/// 表示を切り替える.
	/// </summary>
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
