using UnityEngine;

/// <summary>
/// レース中の演出 (スタートの GREAT/GOOD、ゴールの FINISH など) のプレハブ。
/// 同時に出す演出は一つで、Create で作った物を Delete で消す。演出が終わると登録した関数を呼ぶ。
/// </summary>
public class RacePerformance : MonoBehaviour
{
	public delegate void OnFinish();

	private static RacePerformance current = null;	// 出している演出

	protected OnFinish finishCallback = null;

	/// <summary>
	/// プレハブ path を複製して演出を作る (前の演出は消す)。読めなければ null
	/// </summary>
	public static RacePerformance Create(string path)
	{
		// Runs first, so even a failed load leaves no performance shown and current null.
		Delete();
		GameObject prefab = Resources.Load(path) as GameObject;
		if (prefab == null)
		{
			return null;
		}
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		current = obj.GetComponent<RacePerformance>();
		if (current == null)
		{
			// A prefab without this component gets one added, so a prefab that loads never gives
			// null.
			current = obj.AddComponent<RacePerformance>();
		}
		return current;
	}

	/// <summary>
	/// 出している演出を消す
	/// </summary>
	public static void Delete()
	{
		if (current != null)
		{
			Object.Destroy(current.gameObject);
			// Cleared at once so a second Delete does nothing; Unity removes the object only at
			// the end of the frame.
			current = null;
		}
	}

	/// <summary>
	/// 演出を UI の親の下に置く
	/// </summary>
	public static void Initialize(RacePerformance performance, GameObject parent)
	{
		if (performance == null || parent == null)
		{
			return;
		}
		performance.transform.parent = parent.transform;
		performance.transform.localPosition = Vector3.zero;
		performance.transform.localScale = Vector3.one;
	}

	public void SetCallback(OnFinish callback)
	{
		finishCallback = callback;
	}

	/// <summary>
	/// 演出の終わり (アニメーションイベントから呼ばれる)
	/// </summary>
	public void OnPerformanceEnd()
	{
		if (finishCallback != null)
		{
			finishCallback();
		}
	}
}
