/*
 * Works out the from and to scales of a TweenScale from a base size: a target object's localScale
 * plus Padding, multiplied component by component by the from and to ratios. Start captures that
 * base size, sets this object's own scale to it, and then fills in the tween. SetFromRatio and
 * SetToRatio refresh the tween afterwards.
 */
using UnityEngine;

/// <summary>
/// TweenScaleとUISpriteの組み合わせで使用するスケール値（大きさ）算出用
/// </summary>
public class TweenScaleUtility : MonoBehaviour
{
	//静的な内容など指定
	public TweenScale TargetTween;
	public GameObject TargetScaleObject;
	public Vector3 ScaleFromRatio = Vector3.one;
	public Vector3 ScaleToRatio = Vector3.one;
	public Vector3 Padding = Vector3.zero;

	protected Vector3 sourceSize = Vector3.zero;

	private void Start ()
	{
		if (TargetScaleObject == null) {
			TargetScaleObject = base.gameObject;
		}

		SetTargetScaleObject (TargetScaleObject);

		// For example, a target localScale of (1,1,1) with a Padding of (0.2,0,0) starts this
		// object at (1.2,1,1).
		base.transform.localScale = sourceSize;

		if (TargetTween == null) {
			TargetTween = GetComponent<TweenScale> ();
		}
		UpdateFromTo ();
	}

	private void Update ()
	{
	}

	#region Setter
	/// <summary>
	/// A null target leaves sourceSize unchanged. A new size reaches the tween only on the next
	/// UpdateFromTo, through a ratio setter.
	/// </summary>
	public void SetTargetScaleObject (GameObject target)
	{
		if (target != null) {
			sourceSize.Set (
				target.transform.localScale.x + Padding.x,
				target.transform.localScale.y + Padding.y,
				target.transform.localScale.z + Padding.z);
		}
	}

	public void SetFromRatio (Vector3 ratio)
	{
		ScaleFromRatio = ratio;
		UpdateFromTo ();
	}

	public void SetToRatio (Vector3 ratio)
	{
		ScaleToRatio = ratio;
		UpdateFromTo ();
	}

	protected void UpdateFromTo ()
	{
		if (TargetTween != null) {
			// For example, a sourceSize of (1.2,1,1) with a ScaleFromRatio of (0.5,0.5,1) gives a
			// from value of (0.6,0.5,1).
			TargetTween.from = new Vector3 (
				sourceSize.x * ScaleFromRatio.x,
				sourceSize.y * ScaleFromRatio.y,
				sourceSize.z * ScaleFromRatio.z);
			TargetTween.to = new Vector3 (
				sourceSize.x * ScaleToRatio.x,
				sourceSize.y * ScaleToRatio.y,
				sourceSize.z * ScaleToRatio.z);
		}
	}
	#endregion
}
