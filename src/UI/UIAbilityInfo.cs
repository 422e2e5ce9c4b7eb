/*
 * Loads the dialog prefab, instantiates it under a named scene object and remembers the ability
 * id. OnClose runs the registered callback, then destroys the dialog.
 */
using UnityEngine;

/// <summary>
/// アビリティの説明ダイアログ (チュートリアルで出す)。閉じると登録した関数を呼ぶ。
/// </summary>
public class UIAbilityInfo : MonoBehaviour
{
	public delegate void CloseCallback();

	public const string PREFAB_PATH = "Prefab/UI/UIAbilityInfo";

	protected int abilityID = -1;
	protected CloseCallback closeCallback = null;

	/// <summary>
	/// ダイアログを作り、parentName という名前のオブジェクトの下に置く (プレハブが無ければ null)
	/// </summary>
	public static UIAbilityInfo CreateAbilityInfo(int abilityID, string parentName)
	{
		GameObject prefab = ResourceLoader.Load(PREFAB_PATH) as GameObject;
		if (prefab == null)
		{
			return null;
		}
		UIAbilityInfo info = GameObjectUtility.InstantiateWithComponent<UIAbilityInfo>(prefab);
		if (info == null)
		{
			return null;
		}
		// If no object has parentName, the dialog keeps the position and scale it was instantiated
		// with.
		GameObject parent = GameObject.Find(parentName);
		if (parent != null)
		{
			info.transform.parent = parent.transform;
			info.transform.localPosition = Vector3.zero;
			info.transform.localScale = Vector3.one;
		}
		info.abilityID = abilityID;
		return info;
	}

	public void SetCloseCallback(CloseCallback callback)
	{
		closeCallback = callback;
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void OnClose()
	{
		// The callback runs before Destroy, and Unity destroys the object only at the end of the
		// frame.
		if (closeCallback != null)
		{
			closeCallback();
		}
		Destroy(gameObject);
	}
}
