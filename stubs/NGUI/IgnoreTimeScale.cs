// Stand-in for NGUI's IgnoreTimeScale, written for this project from what the game calls (not NGUI's code).
using UnityEngine;

/// <summary>A behaviour that can measure time that does not follow Time.timeScale.</summary>
public class IgnoreTimeScale : MonoBehaviour
{
	float lastRealTime;
	bool hasLastRealTime;

	/// <summary>
	/// Real seconds since the previous call. The first call (or the first after a restart) counts the
	/// current frame: the engine stand-in's real time advances by Engine.StepSeconds a frame.
	/// </summary>
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = hasLastRealTime ? Mathf.Max(0f, now - lastRealTime) : Engine.StepSeconds;
		lastRealTime = now;
		hasLastRealTime = true;
		return delta;
	}

	/// <summary>Start measuring again, so time spent disabled is not counted.</summary>
	protected void RestartRealTime()
	{
		hasLastRealTime = false;
	}
}
