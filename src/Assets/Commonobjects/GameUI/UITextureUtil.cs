using UnityEngine;

/// <summary>
/// UITextureの補助.
/// </summary>
public static class UITextureUtil
{
	/// <summary>
	/// Resourcesのテクスチャを貼る.
	/// </summary>
	public static void BindTexture(UITexture texture, string path)
	{
		texture.mainTexture = Resources.Load(path) as Texture;
	}

	/// <summary>
	/// 横方向を最大スケールのrate倍にする. ゲージ表示用.
	/// </summary>
	public static void SetUVScaleX(UITexture texture, Vector3 maxScale, float rate)
	{
		texture.transform.localScale = new Vector3(maxScale.x * rate, maxScale.y, maxScale.z);
	}

	/// <summary>
	/// 縦方向を最大スケールのrate倍にする. ゲージ表示用.
	/// </summary>
	public static void SetUVScaleY(UITexture texture, Vector3 maxScale, float rate)
	{
		texture.transform.localScale = new Vector3(maxScale.x, maxScale.y * rate, maxScale.z);
	}
}
