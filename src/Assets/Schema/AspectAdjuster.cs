/*
 * Letterboxes or pillarboxes the attached camera's viewport so that it keeps the
 * VirtualHeight/VirtualWidth ratio on any screen. The component removes itself once Awake has run.
 */
using UnityEngine;

public class AspectAdjuster : MonoBehaviour {

	public float VirtualWidth = 640;
	public float VirtualHeight = 960;

	void Awake () {
		// ターゲットResolution
		Camera camera = gameObject.GetComponent<Camera>(); // カメラ情報
		float targetRatio = VirtualHeight / VirtualWidth; // カメラのRatio
		// 端末情報
		float deviceRatio = (float)Screen.height / (float)Screen.width;

		// A taller target than the device narrows the viewport and centers it horizontally;
		// otherwise it is shortened and centered vertically.
		if(targetRatio > deviceRatio){
			float deviceorg = deviceRatio / targetRatio;
			camera.rect = new Rect((1.0f - deviceorg) * 0.5f, 0.0f, deviceorg, 1.0f); // 単位は0～1.0
		} else {
			float deviceorg = targetRatio / deviceRatio;
			camera.rect = new Rect(0.0f, (1.0f - deviceorg) * 0.5f, 1.0f, deviceorg);
		}
		Destroy(this);
	}
}
