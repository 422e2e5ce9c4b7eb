/*
 * Provides null-tolerant helpers for finding, cloning and relayering GameObjects. Each
 * InstantiateWithComponent loads or takes a prefab, clones it through Instantiate and then reads
 * the component through GetComponent. As a result, a null anywhere in that chain ends as a null
 * result instead of an exception. The path overloads read straight from Resources and do not
 * search asset bundles.
 */
using UnityEngine;

/// <summary>
/// GameObject操作の共通処理.
/// </summary>
public static class GameObjectUtility
{
	/// <summary>
	/// 子孫から名前でGameObjectを探す. 見つからなければnull.
	/// </summary>
	public static GameObject Find(GameObject parent, string name)
	{
		if (parent == null)
		{
			return null;
		}
		// Searches depth first: each child is compared and then its whole subtree is searched
		// before the next sibling, so the first match in that order wins. The parent itself is
		// never compared.
		foreach (Transform child in parent.transform)
		{
			if (child.name == name)
			{
				return child.gameObject;
			}
			GameObject found = Find(child.gameObject, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// コンポーネントを取得する. objがnullならnull.
	/// </summary>
	public static T GetComponent<T>(GameObject obj) where T : Component
	{
		if (obj == null)
		{
			return null;
		}
		return obj.GetComponent<T>();
	}

	/// <summary>
	/// プレハブを複製する.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab)
	{
		if (prefab == null)
		{
			Assertion.AssertMessage(false, "prefab is null");
			return null;
		}
		return (GameObject)Object.Instantiate(prefab);
	}

	/// <summary>
	/// Resourcesのパスからプレハブを読み込み複製する.
	/// </summary>
	public static GameObject Instantiate(string path)
	{
		GameObject prefab = Resources.Load(path) as GameObject;
		// A missing path logs an assertion but still returns null rather than throwing.
		Assertion.AssertMessage(prefab != null, "prefab not found: " + path);
		return prefab == null ? null : Instantiate(prefab);
	}

	/// <summary>
	/// プレハブを複製し、指定コンポーネントを返す.
	/// </summary>
	public static T InstantiateWithComponent<T>(GameObject prefab) where T : Component
	{
		return GetComponent<T>(Instantiate(prefab));
	}

	/// <summary>
	/// Resourcesのパスからプレハブを複製し、指定コンポーネントを返す.
	/// </summary>
	public static T InstantiateWithComponent<T>(string path) where T : Component
	{
		return GetComponent<T>(Instantiate(path));
	}

	/// <summary>
	/// 自身と子孫のレイヤーを設定する.
	/// </summary>
	public static void SetLayer(GameObject obj, string layerName)
	{
		SetLayer(obj, LayerMask.NameToLayer(layerName));
	}

	/// <summary>
	/// 自身と子孫のレイヤーを設定する.
	/// </summary>
	public static void SetLayer(GameObject obj, int layer)
	{
		if (obj == null)
		{
			return;
		}
		obj.layer = layer;
		foreach (Transform child in obj.transform)
		{
			SetLayer(child.gameObject, layer);
		}
	}
}
