/*
 * Sets this object's x scale to MaxWidth times the screen's aspect ratio relative to 720x1280,
 * once at Start and again on any frame where IsNeedUpdate was set; that frame clears the flag.
 */
using UnityEngine;

public class WidthAdjuster : MonoBehaviour
{
	public float MaxWidth = 0;
	public bool IsNeedUpdate = false;

	protected Vector2 VirtualScreen = new Vector2 (720, 1280);

	// Use this for initialization
	void Start ()
	{
		ResetScale ();
	}

	// Update is called once per frame
	void Update ()
	{
		bool isScaleUpdate = false;

		if (IsNeedUpdate) {
			IsNeedUpdate = false;
			isScaleUpdate = true;
		}

		if (isScaleUpdate) {
			ResetScale ();
		}
	}

	protected void ResetScale ()
	{
		// For example, 1080x1920 gives 1.5/1.5 = 1, so the x scale equals MaxWidth, while
		// 1440x1920 gives 2/1.5 ≈ 1.33.
		float rate = (Screen.width / VirtualScreen.x) / (Screen.height / VirtualScreen.y);
		base.gameObject.transform.localScale = new Vector3 (
			MaxWidth * rate, base.gameObject.transform.localScale.y, base.gameObject.transform.localScale.z);
	}
}
