/*
 * Extends RaceText with a movable root object and a callback that runs once, after a decide sound,
 * when destroyed.
 */
using UnityEngine;

public class RaceTextGuide : RaceText
{
	public delegate void DestroyGuideCallback();

	public CheckBox checkBox;

	public GameObject rootObject;

	private DestroyGuideCallback destroyGuideCallback;

	private void Start()
	{
		base.Start();
		// Falls back to a CheckBox on this GameObject when none is assigned.
		if (checkBox == null)
		{
			checkBox = GetComponent<CheckBox>();
		}
	}

	public new void OnDestroy()
	{
		base.OnDestroy();
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);
		if (destroyGuideCallback != null)
		{
			destroyGuideCallback();
			// Cleared after calling so it fires at most once.
			destroyGuideCallback = null;
		}
	}

	public void SetDestroyCallback(DestroyGuideCallback func)
	{
		destroyGuideCallback = func;
	}

	public void SetPosition(Vector3 position)
	{
		rootObject.transform.localPosition = position;
	}
}
