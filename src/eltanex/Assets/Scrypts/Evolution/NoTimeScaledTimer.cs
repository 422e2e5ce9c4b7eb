/*
 * Measures the real seconds between update calls from realtimeSinceStartup, so the value ignores
 * timeScale. delta is zero until the first update.
 */
using UnityEngine;

/// <summary>
/// Time.timeScaleの影響を受けない経過時間を測る.
/// </summary>
public class NoTimeScaledTimer
{
	protected float lastTime;
	protected float deltaSecond;

	public NoTimeScaledTimer()
	{
		lastTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// 前回のupdateからの実時間(秒).
	/// </summary>
	public float delta
	{
		get { return deltaSecond; }
	}

	public void update()
	{
		float now = Time.realtimeSinceStartup;
		deltaSecond = now - lastTime;
		lastTime = now;
	}
}
