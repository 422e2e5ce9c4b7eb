/*
 * Looks up assets in each registered asset bundle first and falls back to Resources when none of
 * them returns the path. Bundles enter the static table in two ways: a coroutine reads a file
 * under persistentDataPath on a singleton component that is created on demand, or AddAssetBundle
 * registers one directly. Either way, any bundle already stored under the same file name is
 * unloaded and replaced. Removal unloads with false, so objects already loaded from a bundle stay
 * alive.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// リソース読み込み
/// 読み込み済みのアセットバンドルを先に探し、無ければ Resources から読む
/// アセットバンドルのファイルは Application.persistentDataPath の下に置かれたものを読む
/// </summary>
public class ResourceLoader : MonoBehaviour
{
	/// <summary>
	/// アセットバンドル読み込み終了通知
	/// </summary>
	public delegate void NotifyAssetBundleLoadEnd(bool result, string bundleName);

	protected static ResourceLoader instance;

	// ファイル名（拡張子付き） -> 読み込み済みのアセットバンドル
	protected static Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Clears the static reference only if it still points here, so destroying a second loader does
	/// not drop the current one.
	/// </summary>
	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	//------------------------------------------------------------------------------

	public static TextAsset LoadText(string path)
	{
		return LoadText(path, false);
	}

	public static TextAsset LoadText(string path, bool ignoreNotFound)
	{
		// ignoreNotFound only silences the warning; the result is null either way.
		TextAsset textAsset = Load(path) as TextAsset;
		if (textAsset == null && !ignoreNotFound)
		{
			Debug.LogWarning("[ResourceLoader] not found:" + path);
		}
		return textAsset;
	}

	public static byte[] LoadByte(string path)
	{
		// Goes through LoadText, so the bytes come from a TextAsset, and a missing path logs a
		// warning and yields null.
		TextAsset textAsset = LoadText(path);
		if (textAsset == null)
		{
			return null;
		}
		return textAsset.bytes;
	}

	public static Object Load(string path)
	{
		foreach (AssetBundle bundle in assetBundles.Values)
		{
			// A bundle that contains the path but returns null is passed over, so later bundles
			// and then Resources still get a chance.
			if (bundle != null && bundle.Contains(path))
			{
				Object asset = bundle.Load(path);
				if (asset != null)
				{
					return asset;
				}
			}
		}
		return Resources.Load(path);
	}

	//------------------------------------------------------------------------------

	/// <summary>
	/// ローカルのアセットバンドルを読み込む。ファイルが無いときは false（通知はしない）
	/// </summary>
	public static bool LoadAssetFileAsync(string filename, NotifyAssetBundleLoadEnd notify)
	{
		string localPath = GetLocalPath(filename);
		if (!File.Exists(localPath))
		{
			return false;
		}
		if (instance == null)
		{
			// AddComponent runs Awake at once on this new active object, which sets instance
			// before StartCoroutine uses it.
			new GameObject("ResourceLoader").AddComponent<ResourceLoader>();
		}
		instance.StartCoroutine(LoadAssetFile(filename, localPath, notify));
		return true;
	}

	protected static IEnumerator LoadAssetFile(string filename, string localPath, NotifyAssetBundleLoadEnd notify)
	{
		AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(File.ReadAllBytes(localPath));
		yield return request;

		// The callback gets the name without its extension, so "race.unity3d" is reported as
		// "race".
		string bundleName = Path.GetFileNameWithoutExtension(filename);
		AssetBundle bundle = request.assetBundle;
		if (bundle != null)
		{
			// The old bundle is unloaded only after the new one has loaded, so a failed read keeps
			// the previous bundle registered.
			RemoveAssetFile(filename);
			assetBundles[filename] = bundle;
		}
		if (notify != null)
		{
			notify(bundle != null, bundleName);
		}
	}

	/// <summary>
	/// ダウンロードしたアセットバンドルをファイル名（拡張子付き）で登録する
	/// </summary>
	public static void AddAssetBundle(string filename, AssetBundle bundle)
	{
		RemoveAssetFile(filename);
		if (bundle != null)
		{
			assetBundles[filename] = bundle;
		}
	}

	/// <summary>
	/// 読み込み済みのアセットバンドルをすべて外す
	/// </summary>
	public static void ClearAllAssetBundle()
	{
		foreach (AssetBundle bundle in assetBundles.Values)
		{
			if (bundle != null)
			{
				bundle.Unload(false);
			}
		}
		assetBundles.Clear();
	}

	/// <summary>
	/// 名前（拡張子なしでも可）のアセットバンドルを外す
	/// </summary>
	public static void ClearAssetBundle(string bundleName)
	{
		// Matching keys are collected first because RemoveAssetFile changes the dictionary, which
		// cannot happen while its keys are being enumerated.
		List<string> targets = new List<string>();
		foreach (string filename in assetBundles.Keys)
		{
			if (filename == bundleName || Path.GetFileNameWithoutExtension(filename) == bundleName)
			{
				targets.Add(filename);
			}
		}
		foreach (string filename in targets)
		{
			RemoveAssetFile(filename);
		}
	}

	/// <summary>
	/// ファイルから読み込んだアセットバンドルを外す（ファイルはそのまま）
	/// </summary>
	public static void RemoveAssetFile(string filename)
	{
		AssetBundle bundle;
		if (assetBundles.TryGetValue(filename, out bundle))
		{
			if (bundle != null)
			{
				bundle.Unload(false);
			}
			assetBundles.Remove(filename);
		}
	}

	protected static string GetLocalPath(string filename)
	{
		return Path.Combine(Application.persistentDataPath, filename);
	}
}
