/*
 * Race radar. Horse dots in circleArray are placed by index, the whole radar is mirrored for
 * course direction, and a static flag shared by every instance decides whether the position-taking
 * display shows. Update applies that flag.
 */
using UnityEngine;

/// <summary>
/// レース画面のレーダー (全馬の位置を点で表す)。
/// 点は馬番順に並んだ子、位置取りの表示はまとめて出し入れする。
/// </summary>
public class RaceRader : MonoBehaviour
{
	public UISprite			raderSprite;		// レーダーの枠
	public GameObject		HilightObject;		// チュートリアルで光らせる所
	public GameObject[]		circleArray;		// 馬の点 (馬番順)
	public GameObject		itidoriObject;		// 位置取りの表示
	public TweenPosition	scrollTween;		// レーダーのスクロール

	private static bool visibleItidori = true;	// 位置取りを出すか

	void Update()
	{
		// visibleItidori is static, so SetVisibleItidori reaches every radar at its next Update,
		// and SetActive is called only when the state differs.
		if (itidoriObject != null && itidoriObject.activeSelf != visibleItidori)
		{
			itidoriObject.SetActive(visibleItidori);
		}
	}

	public static void ResetVisible()
	{
		visibleItidori = true;
	}

	public static void SetVisibleItidori(bool visible)
	{
		visibleItidori = visible;
	}

	public UISprite GetRaderSprite()
	{
		return raderSprite;
	}

	/// <summary>
	/// 回り (RaceEnum.RotateInfo) に合わせて左右を反転する
	/// </summary>
	public void SetRotate(int rotateInfo)
	{
		Vector3 scale = transform.localScale;
		// Abs stops the flip from toggling: scale.x 1 becomes -1 for LEFT, and a second LEFT call
		// keeps -1.
		scale.x = Mathf.Abs(scale.x) * (RaceEnum.RotateInfo.LEFT == rotateInfo ? -1f : 1f);
		transform.localScale = scale;
	}

	public void SetCircleArrayActive(bool active)
	{
		if (circleArray == null) return;
		foreach (GameObject circle in circleArray)
		{
			if (circle != null) circle.SetActive(active);
		}
	}

	public void ScrollRader()
	{
		if (scrollTween != null)
		{
			scrollTween.Reset();
			scrollTween.Play(true);
		}
	}

	/// <summary>
	/// index 番の馬の点を置く
	/// </summary>
	public void SetPos(int index, float x, float y, float z)
	{
		if (circleArray == null || index < 0 || circleArray.Length <= index || circleArray[index] == null) return;
		circleArray[index].transform.localPosition = new Vector3(x, y, z);
	}

	public void OnDestroy()
	{
		circleArray = null;
		HilightObject = null;
	}
}
