/*
 * Holds inspector settings for a record-update effect: padding, interval, looping, auto-start,
 * recalculation, a receiver object and a callback name.
 */
using UnityEngine;

public class UpdateRecordEffectController : MonoBehaviour {
	public Vector3 Padding;
	public float IntervalSeconds;
	public bool Loop = true;
	public bool StartOnAwake = false;
	public bool reCalc = false;
	public GameObject eventReceiver = null;
	public string callWhenFinished;
	public bool FirstPlay;

	public void StartAnimation()
	{}
}
