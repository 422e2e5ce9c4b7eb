/*
 * Loads atlas prefabs by path through ResourceLoader, then points each sprite found under this
 * object whose current atlas has the same name at the loaded atlas. A path that loads nothing
 * leaves a null entry, which the matching loop skips.
 */
using UnityEngine;

/// <summary>
/// アトラスセッター. ダウンロードしたアセットからアトラスを読み込み、子のスプライトにセットする.
/// </summary>
public class AtlasSetter : MonoBehaviour
{
	/// <summary>
	/// 読み込むアトラスのパス.
	/// </summary>
	public string[] AtlasPaths;

	/// <summary>
	/// 読み込んだアトラス.
	/// </summary>
	public UIAtlas[] Atlases { get; protected set; }

	/// <summary>
	/// アトラスを読み込み、子のスプライトのうち同じ名前のアトラスを使うものにセットする.
	/// </summary>
	public void Load()
	{
		if (AtlasPaths == null)
		{
			return;
		}
		Atlases = new UIAtlas[AtlasPaths.Length];
		for (int i = 0; i < AtlasPaths.Length; i++)
		{
			GameObject obj = ResourceLoader.Load(AtlasPaths[i]) as GameObject;
			Atlases[i] = (obj == null) ? null : obj.GetComponent<UIAtlas>();
		}
		foreach (UISprite sprite in GetComponentsInChildren<UISprite>())
		{
			foreach (UIAtlas atlas in Atlases)
			{
				if (atlas != null && sprite.atlas != null && sprite.atlas.name == atlas.name)
				{
					sprite.atlas = atlas;
				}
			}
		}
	}
}
