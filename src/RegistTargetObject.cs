/*
 * Holds a list of GameObjects set in the inspector and hands them out by index; the component
 * disables itself at Start.
 */
using UnityEngine;

/// <summary>
/// 特定のゲームオブジェクトを登録する為のクラス
/// </summary>
public class RegistTargetObject : MonoBehaviour
{
	public GameObject[] parts;

	private void Start()
	{
		// Disabling stops any further per-frame callbacks; the parts stay readable.
		enabled = false;
	}

	public int GetPartsCount()
	{
		if (parts == null)
		{
			return 0;
		}
		return parts.Length;
	}

	public GameObject[] GetRegistObjects()
	{
		if (parts == null)
		{
			Assertion.Assert(false);
			return null;
		}
		return parts;
	}

	public GameObject GetRegistObject(int index)
	{
		if (parts == null)
		{
			Assertion.Assert(false);
			return null;
		}
		// Out-of-range indices assert and return null instead of throwing.
		if (index < 0 || parts.Length <= index)
		{
			Assertion.Assert(false);
			return null;
		}
		return parts[index];
	}
}
