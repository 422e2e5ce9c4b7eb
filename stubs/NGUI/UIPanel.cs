// Stand-in for NGUI's panels and root, written for this project from what the game calls (not NGUI's code).
using UnityEngine;

/// <summary>A group of widgets with a clipping rectangle and an overall alpha.</summary>
public class UIPanel : MonoBehaviour
{
	/// <summary>Clip area: x, y = centre, z, w = width and height.</summary>
	public Vector4 clipRange;
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

/// <summary>A scrollable panel. The stand-in keeps the scroll position that was set.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public bool repositionClipping;
	public Vector2 relativePositionOnReset = Vector2.zero;
	Vector2 mDragAmount;

	/// <summary>Scrolls to a relative position (0..1 on each axis).</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		mDragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
	}
}

/// <summary>Marks an object whose drags scroll a UIDraggablePanel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
}

/// <summary>The root of a UI hierarchy: its scaling mode and target height.</summary>
public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 1280;
}
