/*
 * Keeps the state of the current BGM and of each SE as Playing entries and moves their volumes
 * toward a target every frame. Create and FadeOut set a speed in volume per second, and Update
 * advances every entry through UpdateFade. When an entry with stopAfterFade set finishes its fade,
 * it is dropped: the BGM becomes null and an SE is removed from SEList. Instance creates the
 * component lazily on an object kept across scenes, and OnDestroy clears the static reference so
 * the next access builds a new one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BGMとSEの再生. 再生中の音とその音量を持ち、フェードは時間に合わせて音量を変える.
/// 初めて使うときにシーンをまたいで残るオブジェクトとして作られる.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	/// <summary>
	/// 再生中の音.
	/// </summary>
	public class Playing
	{
		public AudioClip clip;
		public float volume;		// 今の音量(0..1)
		public float targetVolume;	// フェードの目標の音量
		public float fadeSpeed;		// 一秒あたりの音量の変化. 0ならフェードしない
		public bool loop;
		public bool paused;
		/// <summary>
		/// Set only by FadeOut. It tells UpdateFade to drop the entry once its fade reaches the
		/// target.
		/// </summary>
		public bool stopAfterFade;
		public bool ignoreTimeScale;
	}

	static SoundPlayer instance;

	/// <summary>
	/// 唯一のインスタンス. 無ければ作る.
	/// </summary>
	public static SoundPlayer Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = new GameObject("SoundPlayer");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<SoundPlayer>();
				// Seeds the real-time clock so the first Update gets a small delta instead of the
				// whole time since startup.
				instance.lastRealtime = Time.realtimeSinceStartup;
			}
			return instance;
		}
	}

	/// <summary>
	/// BGM全体の音量.
	/// </summary>
	public float BGMVolume = 1f;
	/// <summary>
	/// SE全体の音量.
	/// </summary>
	public float SEVolume = 1f;

	/// <summary>
	/// 再生中のBGM. 無ければnull.
	/// </summary>
	public Playing BGM { get; protected set; }
	/// <summary>
	/// 再生中のSE.
	/// </summary>
	public List<Playing> SEList = new List<Playing>();

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	// 前のフレームの実時間
	protected float lastRealtime;

	void Update()
	{
		// Measured with realtimeSinceStartup, so fades with ignoreTimeScale keep moving while
		// Time.timeScale is 0.
		float realDelta = Time.realtimeSinceStartup - lastRealtime;
		lastRealtime = Time.realtimeSinceStartup;
		if (BGM != null && UpdateFade(BGM, realDelta))
		{
			BGM = null;
		}
		// RemoveAll calls UpdateFade once per SE, which both advances each one and removes those
		// that finished fading out.
		SEList.RemoveAll(playing => UpdateFade(playing, realDelta));
	}

	// フェードを進める. 止めるならtrue.
	protected static bool UpdateFade(Playing playing, float realDelta)
	{
		// Paused entries, and entries with no fade in progress, keep their volume.
		if (playing.paused || playing.fadeSpeed <= 0f)
		{
			return false;
		}
		float delta = (playing.ignoreTimeScale ? realDelta : Time.deltaTime) * playing.fadeSpeed;
		playing.volume = Mathf.MoveTowards(playing.volume, playing.targetVolume, delta);
		// Once the target is reached the speed goes back to 0, so later frames skip the entry
		// until a new fade is set.
		if (Mathf.Approximately(playing.volume, playing.targetVolume))
		{
			playing.fadeSpeed = 0f;
			return playing.stopAfterFade;
		}
		return false;
	}

	protected static Playing Create(AudioClip clip, float volume, float fadeSecond, bool loop)
	{
		Playing playing = new Playing();
		playing.clip = clip;
		playing.loop = loop;
		playing.targetVolume = volume;
		if (0f < fadeSecond)
		{
			playing.volume = 0f;
			// Fades in from 0: a volume of 0.8 over 2 seconds gives 0.4 per second.
			// ignoreTimeScale stays false, so a fade-in follows Time.deltaTime.
			playing.fadeSpeed = volume / fadeSecond;
		}
		else
		{
			playing.volume = volume;
		}
		return playing;
	}

	protected static void FadeOut(Playing playing, float second, bool ignoreTimeScale)
	{
		playing.stopAfterFade = true;
		playing.targetVolume = 0f;
		playing.ignoreTimeScale = ignoreTimeScale;
		// The speed brings the current volume to 0 in the given seconds, so 0.6 over 3 seconds is
		// 0.2 per second. The 0.0001 floor keeps a silent entry fading so that it still stops. A
		// time of zero or less uses float.MaxValue, which ends the fade on the next Update.
		playing.fadeSpeed = (0f < second) ? Mathf.Max(playing.volume, 0.0001f) / second : float.MaxValue;
	}

	public void PlayBGM(AudioClip clip)
	{
		PlayBGM(clip, 1f, 0f, true);
	}

	public void PlayBGM(AudioClip clip, float volume, float fadeSecond)
	{
		PlayBGM(clip, volume, fadeSecond, true);
	}

	/// <summary>
	/// BGMを再生する. 同じBGMを再生中なら音量だけ変える.
	/// </summary>
	public void PlayBGM(AudioClip clip, float volume, float fadeSecond, bool loop)
	{
		// An entry that is fading out is not reused, so the same clip starts again as a new entry.
		// Otherwise the volume jumps straight to the new value with no fade.
		if (BGM != null && BGM.clip == clip && !BGM.stopAfterFade)
		{
			BGM.targetVolume = volume;
			BGM.volume = volume;
			BGM.loop = loop;
			return;
		}
		BGM = Create(clip, volume, fadeSecond, loop);
	}

	public void StopBGM()
	{
		// Drops the entry at once, cutting off any fade-out in progress.
		BGM = null;
	}

	public void StopBGM(float fadeSecond)
	{
		StopBGM(fadeSecond, false);
	}

	/// <summary>
	/// BGMをフェードアウトして止める.
	/// </summary>
	public void StopBGM(float fadeSecond, bool ignoreTimeScale)
	{
		if (BGM == null)
		{
			return;
		}
		if (fadeSecond <= 0f)
		{
			BGM = null;
			return;
		}
		FadeOut(BGM, fadeSecond, ignoreTimeScale);
	}

	public void PauseBGM(bool isPause)
	{
		if (BGM != null)
		{
			BGM.paused = isPause;
		}
	}

	public void PlaySE(AudioClip clip)
	{
		PlaySE(clip, 1f, false, 0f);
	}

	/// <summary>
	/// SEを再生する.
	/// </summary>
	public void PlaySE(AudioClip clip, float volume, bool loop, float fadeSecond)
	{
		SEList.Add(Create(clip, volume, fadeSecond, loop));
	}

	/// <summary>
	/// そのSEを止める.
	/// </summary>
	public void StopSE(AudioClip clip, float second)
	{
		// Loops over a copy because matching entries may be removed from SEList inside the loop.
		// Every SE with this clip is affected.
		foreach (Playing playing in SEList.ToArray())
		{
			if (playing.clip != clip)
			{
				continue;
			}
			if (second <= 0f)
			{
				SEList.Remove(playing);
			}
			else
			{
				FadeOut(playing, second, false);
			}
		}
	}

	public void StopSEAll()
	{
		SEList.Clear();
	}

	/// <summary>
	/// すべてのSEを止める.
	/// </summary>
	public void StopSEAll(float second)
	{
		if (second <= 0f)
		{
			SEList.Clear();
			return;
		}
		foreach (Playing playing in SEList)
		{
			FadeOut(playing, second, false);
		}
	}

	public void PauseSEAll(bool isPause)
	{
		foreach (Playing playing in SEList)
		{
			playing.paused = isPause;
		}
	}

	/// <summary>
	/// そのSEの音量を変える.
	/// </summary>
	public void SetVolumeSE(AudioClip clip, float volume)
	{
		foreach (Playing playing in SEList)
		{
			if (playing.clip == clip)
			{
				playing.volume = volume;
				// With target and volume equal, any fade in progress ends on the next Update: a
				// fading-in SE stays at this volume, and a fading-out one is removed at that
				// point.
				playing.targetVolume = volume;
			}
		}
	}
}
