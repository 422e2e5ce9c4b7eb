// Stand-in for NGUI's UITweener, written for this project from what the game calls (not NGUI's code).
using UnityEngine;

/// <summary>
/// Base of the tweens. While enabled, each Update (after `delay` seconds) moves the factor from 0 to 1
/// (or back, when played in reverse) over `duration` seconds of Time.deltaTime, or of real time when
/// ignoreTimeScale, and applies it through OnUpdate. A Once tween then disables itself and sends
/// callWhenFinished to eventReceiver; Loop starts over, PingPong turns around.
/// </summary>
public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	/// <summary>Reshapes the eased factor (linear 0..1 by default).</summary>
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	/// <summary>Run on real time (Time.realtimeSinceStartup) instead of Time.deltaTime.</summary>
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	/// <summary>Makes the EaseIn / EaseOut / EaseInOut curves steeper.</summary>
	public bool steeperCurves;
	public int tweenGroup;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	int mDirection = 1;
	bool mStarted;
	float mDelayLeft;

	void OnEnable()
	{
		RestartRealTime();
	}

	void Update()
	{
		float dt = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = Mathf.Max(0f, 2f - mFactor); mDirection = -1; }
			else if (mFactor < 0f) { mFactor = Mathf.Min(1f, -mFactor); mDirection = 1; }
		}
		else if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
			{
				Sample(mFactor, true);
				enabled = false;
				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
					eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
		Sample(mFactor, false);
	}

	/// <summary>Starts over in the given direction (forward: from -> to) and enables the tween.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		Reset();
		enabled = true;
	}

	/// <summary>Puts the factor back at the start of the current direction; the delay runs again.</summary>
	public void Reset()
	{
		mFactor = mDirection > 0 ? 0f : 1f;
		mStarted = false;
	}

	/// <summary>
	/// Plays back the way it came: from the start it goes forward, from the end backward, and midway it
	/// turns around. Enables the tween; from either end the delay runs again.
	/// </summary>
	public void Toggle()
	{
		if (mFactor <= 0f || mFactor >= 1f) mStarted = false;
		if (mFactor <= 0f) mDirection = 1;
		else if (mFactor >= 1f) mDirection = -1;
		else mDirection = -mDirection;
		enabled = true;
	}

	void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			// EaseIn is f² and EaseInOut is smoothstep here. NGUI's ease curves are sine-based, so
			// midway values differ: EaseIn at 0.5 gives 0.25 here and about 0.29 in NGUI.
			case Method.EaseIn: f = EaseIn(f); if (steeperCurves) f = EaseIn(f); break;
			case Method.EaseOut: f = 1f - EaseIn(1f - f); if (steeperCurves) f = 1f - EaseIn(1f - f); break;
			case Method.EaseInOut: f = Smooth(f); if (steeperCurves) f = Smooth(f); break;
			case Method.BounceIn: f = 1f - Bounce(1f - f); break;
			case Method.BounceOut: f = Bounce(f); break;
		}
		if (animationCurve != null && animationCurve.keys != null && animationCurve.keys.Length >= 2)
			f = animationCurve.Evaluate(f);
		OnUpdate(f, isFinished);
	}

	static float EaseIn(float f) { return f * f; }
	static float Smooth(float f) { return f * f * (3f - 2f * f); }

	// Rises to 1, then drops back in three shrinking hops that each land on 1.
	static float Bounce(float f)
	{
		// Here the first rise ends at 0.5 and the hops dip to 0.8 and 0.95. NGUI's first rise ends
		// near 0.36, with dips to 0.75, 0.94 and 0.98.
		if (f < 0.5f) { float a = f / 0.5f; return a * a; }
		if (f < 0.8f) { float a = (f - 0.65f) / 0.15f; return 1f - 0.2f * (1f - a * a); }
		if (f < 0.95f) { float a = (f - 0.875f) / 0.075f; return 1f - 0.05f * (1f - a * a); }
		return 1f;
	}

	/// <summary>Applies the eased factor (0 = from, 1 = to) to the target.</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Gets (or adds) a T on go, sets it to run once forward over duration, and enables it.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.style = Style.Once;
		comp.duration = duration;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.mDirection = 1;
		comp.Reset();
		comp.enabled = true;
		return comp;
	}

	/// <summary>For a Begin with no duration: jump to the end and stop.</summary>
	protected void FinishNowIfInstant()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f, true);
		enabled = false;
	}
}
