/*
 * Plays the trophy award effect and keeps at most one live instance in a static field.
 * CreateInstance destroys any previous effect, clones the prefab through ResourceLoader, hides
 * rootObject and shows only the trophy that matches the type. OnClickClose calls the registered
 * callback, then clears the field and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 勝つ５でトロフィーを獲得したときの演出.
/// 一度に一つだけ作られ、タップで閉じると登録した関数を呼んで消える.
/// </summary>
public class TrophyPerformanceController : MonoBehaviour
{
	/// <summary>
	/// 演出するトロフィーの種類 (TrophyTextureController.TrophyType の BRONZE～PLATINUM から 1 引いた値).
	/// </summary>
	public enum TrophyPerformanceType
	{
		/// <summary>
		/// Values start at 0 so they index trophyArray directly, and each is one below the matching
		/// TrophyType value: BRONZE is 1 there and 0 here.
		/// </summary>
		BRONZE = 0,
		SILVER,
		GOLD,
		PLATINUM,
	}

	public delegate void CloseCallback();

	private static string PREFAB_PATH = "Prefab/WinFive/TrophyPerformance";

	private static TrophyPerformanceController instance = null;

	// 演出の表示の親 (画面のフェードが終わってから出す)
	public GameObject rootObject;

	// 種類ごとのトロフィー (TrophyPerformanceType の順)
	public GameObject[] trophyArray;

	protected CloseCallback closeCallback;

	/// <summary>
	/// 演出を作る. 作れなければ null
	/// </summary>
	public static TrophyPerformanceController CreateInstance(TrophyPerformanceType type)
	{
		if (instance != null)
		{
			Destroy(instance.gameObject);
			instance = null;
		}

		// A missing prefab logs an assertion and returns null, after the previous effect has
		// already been queued for destruction.
		GameObject pref = (GameObject)ResourceLoader.Load(PREFAB_PATH);
		if (pref == null)
		{
			Assertion.AssertMessage(false, "prefab not found: " + PREFAB_PATH);
			return null;
		}
		instance = GameObjectUtility.InstantiateWithComponent<TrophyPerformanceController>(pref);
		if (instance != null)
		{
			instance.SetType(type);
		}
		return instance;
	}

	/// <summary>
	/// 出している演出. 無ければ null
	/// </summary>
	public static TrophyPerformanceController GetInstance()
	{
		return instance;
	}

	public void SetCallback(CloseCallback callback)
	{
		closeCallback = callback;
	}

	// 閉じるタップ
	public void OnClickClose()
	{
		if (closeCallback != null)
		{
			closeCallback();
		}
		if (instance == this)
		{
			instance = null;
		}
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void SetType(TrophyPerformanceType type)
	{
		if (rootObject != null)
		{
			rootObject.SetActive(false);
		}
		if (trophyArray != null)
		{
			for (int i = 0; i < trophyArray.Length; i++)
			{
				if (trophyArray[i] != null)
				{
					trophyArray[i].SetActive(i == (int)type);
				}
			}
		}
	}
}
