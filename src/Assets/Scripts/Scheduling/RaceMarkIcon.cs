/*
 * Static holder of a target object and a parent object. Create discards any previous icon and
 * places a new empty GameObject named OBJECT_NAME under the parent at the target's world position.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの騎手の上に出すマークアイコン。
/// 目印にする騎手と置き場所 (親) を覚えておき、Create で作り直す (カメラ切り替えやワープの後)。
/// </summary>
public static class RaceMarkIcon
{
	public const string OBJECT_NAME = "RaceMarkIcon";

	private static GameObject targetObject = null;	// 目印にする騎手
	private static GameObject parentObject = null;	// アイコンを置く親
	private static GameObject iconObject = null;	// 今のアイコン

	public static void SetTargetObject(GameObject target)
	{
		targetObject = target;
	}

	public static void SetParentObject(GameObject parent)
	{
		parentObject = parent;
	}

	/// <summary>
	/// アイコンを作り直し、目印の騎手の位置に置く (目印か親が無ければ何もしない)
	/// </summary>
	public static void Create()
	{
		if (iconObject != null)
		{
			// The old icon is destroyed even when the target or parent is missing, so Create then
			// leaves no icon at all.
			Object.Destroy(iconObject);
			iconObject = null;
		}
		if (targetObject == null || parentObject == null)
		{
			return;
		}
		iconObject = new GameObject(OBJECT_NAME);
		iconObject.transform.parent = parentObject.transform;
		iconObject.transform.position = targetObject.transform.position;
	}
}
