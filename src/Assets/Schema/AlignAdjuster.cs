/*
 * Scales an object by how the current screen's aspect compares with a fixed 720x1280 reference,
 * and pins its local position to the top, bottom, left or right edge, shifted by an offset. Start
 * applies the scale and then the position once. Update applies them again only when the inspector
 * alignment or offset differs from the cached copies, or when IsNeedUpdate is set. Because of
 * ExecuteInEditMode this also runs in the editor. Position is divided by the parent's lossy scale,
 * so the object must have a parent transform.
 */
using UnityEngine;

/// <summary>
/// Align adjuster.
/// </summary>
[ExecuteInEditMode]
public class AlignAdjuster : MonoBehaviour {

	public enum Align {
		TOP,
		BOTTOM,
		LEFT,
		RIGHT,
	}
	public Align ScreenAlign = Align.TOP;
	public Vector2 PositionOffset = Vector2.zero;
	public bool IsEnabledScale = true;
	/// <summary>
	/// One-shot request flag: Update clears it as soon as it reads it, so setting it forces exactly
	/// one reapplication.
	/// </summary>
	public bool IsNeedUpdate = false;
	public bool IsEnableOffset = true;
	public bool IsZScaleFixOne = false;

	/// <summary>
	/// Reference resolution that the current screen is compared against to get the scale ratio.
	/// </summary>
	protected Vector2 VirtualScreen = new Vector2(720, 1280);
	protected bool isChanged = false;

	/// <summary>
	/// Cached copies of the inspector values; Update compares against them each frame to notice
	/// edits.
	/// </summary>
	protected Align localScreenAlign;
	protected Vector2 localPositionOffset;
	


	// Use this for initialization
	void Start () {
		localScreenAlign = ScreenAlign;
		localPositionOffset = PositionOffset;
		ResetScale();
		ResetPosition();
	}
	
	// Update is called once per frame
	void Update () {
		bool isUpdate = false;
		
		// Updateでアライメント状態が変化したかチェック
		if (ScreenAlign != localScreenAlign) {
			localScreenAlign = ScreenAlign;
			isUpdate = true;

		}

		// Updateでオフセット値が変化したかチェック
		if (!localPositionOffset.Equals(PositionOffset)) {
			localPositionOffset = PositionOffset;
			isUpdate = true;
		}
		
		// 更新要求フラグが立っているかチェック
		if(IsNeedUpdate) {
			IsNeedUpdate = false;
			isUpdate = true;
		}
		
		if (isUpdate) {
			ResetScale();
			ResetPosition();
		}
	}

	protected void ResetScale() {
		if (!IsEnabledScale) {
			return;
		}

		// Width and height are each divided by the reference before taking the ratio, e.g.
		// 1080x1620 gives (1080/720)/(1620/1280) = 1.5/1.2656 ≈ 1.185, and 1080x1920 gives exactly
		// 1.
		float aspectRatio = Screen.width / VirtualScreen.x / (Screen.height / VirtualScreen.y);
		// With IsZScaleFixOne set, depth keeps scale 1 while x and y follow the ratio.
		gameObject.transform.localScale = new Vector3(aspectRatio, aspectRatio, (IsZScaleFixOne)? 1 : aspectRatio);
	}
	
	protected void ResetPosition() {
		if (!IsEnableOffset) {
			return;
		}

		switch(localScreenAlign) {
			case Align.TOP:
			case Align.BOTTOM:
				//offset
				float presetAlign =  localScreenAlign == Align.TOP ? 1f : -1f;
				float firstPos = presetAlign / gameObject.transform.parent.lossyScale.y;
				Vector3 posAlign = new Vector3(
					gameObject.transform.localPosition.x + localPositionOffset.x,
					firstPos - localPositionOffset.y,
					gameObject.transform.localPosition.z);

				gameObject.transform.localPosition = posAlign;
				
				break;
			case Align.LEFT:
			case Align.RIGHT:
				
				//offset
				float presetAlign2 = (float)Screen.width / (float)Screen.height;
				float align = (localScreenAlign == Align.RIGHT)? presetAlign2 : -presetAlign2;
				float firstPos2 = align / gameObject.transform.parent.lossyScale.x;
				Vector3 posAlign2 = new Vector3(
					firstPos2 - localPositionOffset.x,
					gameObject.transform.localPosition.y + localPositionOffset.y,
					gameObject.transform.localPosition.z);
	
				gameObject.transform.localPosition = posAlign2;
				break;
		}
	}
	
}
