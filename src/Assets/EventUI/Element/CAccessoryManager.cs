/*
 * Creates and positions accessory models for one horse. ReserveAccessories marks which of the
 * three kinds are wanted. CreateAccessories removes any existing accessories, then, for each
 * reserved kind, instantiates the prefab at the kind's prefix plus the horse number and places it
 * under the parent object. Update sets every created accessory to a given world position, rotation
 * and scale. Loaded prefabs are kept in a static cache shared by all instances until
 * DeleteCommonPalette clears it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 馬の装備品 (メンコ・SR 装備・ブリンカー)。
/// ReserveAccessories で付ける物を予約し、CreateAccessories でプレハブから作って馬の下に置き、
/// Update で顔の骨に合わせて動かす。
/// </summary>
public class CAccessoryManager
{
	public const uint TYPE_MASK		= 0;	// メンコ
	public const uint TYPE_SR		= 1;	// SR 装備
	public const uint TYPE_BLINKER	= 2;	// ブリンカー
	public const uint TYPE_NUM		= 3;

	/// <summary>
	/// Indexed by the TYPE_ constants, so its order must match theirs.
	/// </summary>
	private static readonly string[] PREFAB_PATH = { "Model/Accessory/Mask_", "Model/Accessory/SR_", "Model/Accessory/Blinker_" };

	// 馬ごとに作る色テクスチャを使い回すための置き場 (全馬を作り終えたら消す)
	private static Dictionary<string, Object> commonPalette = new Dictionary<string, Object>();

	protected GameObject parentObject;
	protected bool[] reserved = new bool[TYPE_NUM];
	protected List<GameObject> accessories = new List<GameObject>();
	protected int modelType = RaceEnum.ModelType.RACE;

	public CAccessoryManager(GameObject parent)
	{
		parentObject = parent;
	}

	/// <summary>
	/// 使い回していた色テクスチャを捨てる
	/// </summary>
	public static void DeleteCommonPalette()
	{
		commonPalette.Clear();
	}

	/// <summary>
	/// umaID is not used here; the horse number that picks the prefab is the one passed to
	/// CreateAccessories.
	/// </summary>
	public void ReserveAccessories(uint type, int umaID)
	{
		Assertion.Assert(type < TYPE_NUM);
		reserved[type] = true;
	}

	public void ReserveAccessories(int type, int umaID)
	{
		ReserveAccessories((uint)type, umaID);
	}

	/// <summary>
	/// 予約した装備品を作る (プレハブが無い物は作らない)
	/// </summary>
	public void CreateAccessories(int umaID)
	{
		DeleteAccessories();
		for (int type = 0; type < TYPE_NUM; type++)
		{
			if (!reserved[type]) continue;
			string path = PREFAB_PATH[type] + umaID;
			Object prefab;
			// A failed load is cached as null too, so a missing prefab is not looked up again
			// until the cache is cleared.
			if (!commonPalette.TryGetValue(path, out prefab))
			{
				prefab = Resources.Load(path);
				commonPalette[path] = prefab;
			}
			GameObject obj = (prefab != null) ? Object.Instantiate(prefab) as GameObject : null;
			if (obj == null) continue;
			obj.transform.parent = parentObject.transform;
			accessories.Add(obj);
		}
	}

	public void DeleteAccessories()
	{
		foreach (GameObject obj in accessories)
		{
			Object.Destroy(obj);
		}
		accessories.Clear();
	}

	public void SetModelType(int type)
	{
		modelType = type;
	}

	/// <summary>
	/// 顔の骨の位置・向きに合わせる
	/// </summary>
	public void Update(Vector3 position, Quaternion rotation)
	{
		Update(position, rotation, Vector3.one);
	}

	public void Update(Vector3 position, Quaternion rotation, Vector3 scale)
	{
		foreach (GameObject obj in accessories)
		{
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.transform.localScale = scale;
		}
	}
}
