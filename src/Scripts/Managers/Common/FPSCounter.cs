/*
 * Counts frames over windows of at least half a second of real time and stores frames divided by
 * elapsed time. For example, 31 frames over 0.52 s gives about 59.6. GetFPS returns 0 until the
 * first window ends.
 */
using UnityEngine;

/// <summary>
/// FPS計算. 一定時間ごとにフレーム数を数えてFPSを求める.
/// </summary>
public class FPSCounter : MonoBehaviour
{
	// 計測する間隔(秒)
	protected const float INTERVAL = 0.5f;

	protected int frameCount = 0;
	protected float startTime = 0f;
	protected float fps = 0f;

	void Start()
	{
		startTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		frameCount++;
		float elapsed = Time.realtimeSinceStartup - startTime;
		if (elapsed >= INTERVAL)
		{
			fps = frameCount / elapsed;
			frameCount = 0;
			startTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// 現在のFPSを取得する.
	/// </summary>
	public float GetFPS()
	{
		return fps;
	}
}
