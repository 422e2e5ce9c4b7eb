/*
 * Destroys its GameObject once the fDestroyTime countdown runs out. Start runs the countdown only
 * when the inspector value is positive, and SetDestroyTime restarts it with a new time.
 */
using UnityEngine;

public class AutoKiller : MonoBehaviour
{
	public float fDestroyTime;
	private bool bKillTimerStart;

	void Start()
	{
		this.enabled = (false);
		if (0.0f < fDestroyTime)
		{
			this.bKillTimerStart = (true);
			this.enabled = (true);
		}
	}
	void Destroy()
	{
		if (this != null)
		{
			Object.Destroy(this.gameObject);
		}
	}

	void Update()
	{
		if (bKillTimerStart && 0.0f <= fDestroyTime)
		{
			fDestroyTime -= Time.deltaTime;
			if (fDestroyTime <= 0.0f)
			{
				Destroy();
				fDestroyTime = 0.0f;
			}
		}
	}

	//自動破棄時間のセット
	public void SetDestroyTime(float fTime)
	{
		fDestroyTime = fTime;
		this.bKillTimerStart = (true);
		this.enabled = (true);
	}
}
