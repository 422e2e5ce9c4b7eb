/*
 * A race text element that runs a destroy callback after a millisecond wait set by SetWaitTime, or
 * when the object is destroyed, whichever comes first. Its setup methods hand the inspector arrays
 * to caller callbacks, and the pause helpers use the CRaceCore captured in Start.
 */
using UnityEngine;

public class RaceText : MonoBehaviour
{
	public delegate void DestroyCallback();

	public delegate void SetupSpriteFunc(UISprite[] spriteArray);

	public delegate void SetupTextureFunc(UITexture[] textureArray);

	public delegate void SetupLabelFunc(UILabel[] labelArray);

	public UISprite[] spriteArray;

	public UITexture[] textureArray;

	public UILabel[] labelArray;

	public RaceTextManager.TextType textType;

	private float waitTime;

	private DestroyCallback destroyCallback;

	private bool time;

	private CRaceCore raceCore;

	protected void Start()
	{
		if (!(CRaceCore.GetInstance() == null))
		{
			raceCore = CRaceCore.GetInstance();
		}
	}

	protected void Update()
	{
		if (time)
		{
			if (0f < waitTime)
			{
				// deltaTime is in seconds, so waitTime counts down in milliseconds; e.g. 1500
				// fires after about 1.5 seconds.
				waitTime -= Time.deltaTime * 1000f;
				return;
			}
			// Clearing the callback after it runs keeps OnDestroy from calling it a second time.
			if (destroyCallback != null)
			{
				destroyCallback();
				destroyCallback = null;
			}
			waitTime = 0f;
		}
	}

	public void OnDestroy()
	{
		if (destroyCallback != null)
		{
			destroyCallback();
			destroyCallback = null;
		}
	}

	/// <summary>
	/// Replaces any earlier callback.
	/// </summary>
	public void SetDestroyCallback(DestroyCallback func)
	{
		destroyCallback = func;
	}

	public void SetWaitTime(float fWaitTime)
	{
		waitTime = fWaitTime;
		time = true;
	}

	/// <summary>
	/// Does nothing until Start has found a CRaceCore.
	/// </summary>
	public void SetPauseCallback()
	{
		if (raceCore != null)
		{
			raceCore.SetPause(true);
		}
	}

	public void ResetPauseCallback()
	{
		if (raceCore != null)
		{
			raceCore.SetPause(false);
		}
	}

	public void SetupSpriteArray(SetupSpriteFunc callback)
	{
		if (callback != null)
		{
			callback(spriteArray);
		}
	}

	public void SetupTextureArray(SetupTextureFunc callback)
	{
		if (callback != null)
		{
			callback(textureArray);
		}
	}

	public void SetupLabelArray(SetupLabelFunc callback)
	{
		if (callback != null)
		{
			callback(labelArray);
		}
	}
}
