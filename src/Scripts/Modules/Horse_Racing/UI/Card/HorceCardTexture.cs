using UnityEngine;

/// <summary>
/// 馬カードの画像をテクスチャにセットする.
/// </summary>
public class HorceCardTexture : MonoBehaviour
{
	/// <summary>
	/// 画像の大きさ.
	/// </summary>
	public static class SPRITE_SIZE
	{
		public const int NONE = -1;		// 表示しない
		public const int SMALL = 0;		// 小
		public const int LARGE = 1;		// 大
	}

	/// <summary>
	/// カード画像のパス.
	/// </summary>
	public const string CARD_TEXTURE_PATH = "Texture/HorseCard/";

	protected static readonly Color GRAY = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>
	/// カード画像をセットする(大).
	/// </summary>
	public static UITexture SetSpriteCardImage(UITexture texture, string imageNo)
	{
		return SetSpriteCardImage(texture, imageNo, SPRITE_SIZE.LARGE, -1f, -1f, false);
	}

	/// <summary>
	/// カード画像をセットする.
	/// </summary>
	public static UITexture SetSpriteCardImage(UITexture texture, string imageNo, int size)
	{
		return SetSpriteCardImage(texture, imageNo, size, -1f, -1f, false);
	}

	/// <summary>
	/// カード画像をセットする.
	/// </summary>
	/// <param name="texture">セットするテクスチャ.</param>
	/// <param name="imageNo">カード画像の番号.</param>
	/// <param name="size">SPRITE_SIZE. NONEならテクスチャを隠す.</param>
	/// <param name="width">幅. 0以下なら変えない.</param>
	/// <param name="height">高さ. 0以下なら変えない.</param>
	/// <param name="isGray">暗く表示するかどうか.</param>
	/// <returns>セットしたテクスチャ.</returns>
	public static UITexture SetSpriteCardImage(UITexture texture, string imageNo, int size, float width, float height, bool isGray)
	{
		if (texture == null)
		{
			return null;
		}
		if (size == SPRITE_SIZE.NONE || string.IsNullOrEmpty(imageNo))
		{
			texture.enabled = false;
			return texture;
		}
		string path = CARD_TEXTURE_PATH + (size == SPRITE_SIZE.SMALL ? "S/" : "L/") + imageNo;
		Texture image = ResourceLoader.Load(path) as Texture;
		if (image != null)
		{
			texture.mainTexture = image;
		}
		texture.enabled = true;
		texture.color = isGray ? GRAY : Color.white;
		if (0f < width && 0f < height)
		{
			texture.transform.localScale = new Vector3(width, height, 1f);
		}
		return texture;
	}
}
