/*
 * Turns enum ids into resource paths under per-category folders, loads clips through
 * ResourceLoader and hands them to SoundPlayer.Instance to play, stop, pause or change volume.
 * Callers give volume as an integer percentage, which is divided by 100 before it is forwarded, so
 * 80 becomes 0.8. Each enum value indexes a name list on the singleton instance. The SE and voice
 * play calls cache the loaded clip under its id so that later stop calls can find that same clip.
 * Most calls catch exceptions from loading or indexing and log a warning. SetDisable and SetEnable
 * share static mute state.
 */
using UnityEngine;
using System;

public class GRSPSoundPlayer : SingletonMonoBehaviour<GRSPSoundPlayer>
{
	// BGM
	// defines
	private const string BGM_ROOT = "SoundBGM/";
	/// <summary>
	/// Holds the BGM volume saved by SetDisable while sound is muted; SetEnable writes it back.
	/// </summary>
	private static float BGMBackupVolume = (float)1.0f;

	/// <summary>
	/// Each value is an index into BGMNameList and BGMClipList, and MAX sizes both arrays, so new
	/// entries must go before MAX.
	/// </summary>
	public enum BGM
	{
		START,
		GSP_HOME,
		GSP_DREAMRACE,
		GSP_HORSE_EVOLUTION1,
		GSP_RACE01,
		GSP_RACE02,
		GSP_RACE03,
		GSP_RACE04,
		GSP_RACE05,
		GSP_RACE06,
		GSP_RACE07,
		GSP_RACE08,
		GSP_RACE09,
		GSP_RACE10,
		GSP_RACE11,
		GSP_RACE12,
		GSP_RACE13,
		GSP_REVOLUTION,
		GSP_GOAL01,
		GSP_GOAL02,
		GSP_GOAL03,
		GSP_GOAL04,
		GSP_HORSE_EVOLUTION2,
		MAX,
	};
	
	protected AudioClip[] BGMClipList = new AudioClip[(int)BGM.MAX];
	/// <summary>
	/// Indexed by BGM value; each entry is the file name appended to BGM_ROOT when that id is
	/// played.
	/// </summary>
	public string[] BGMNameList = new string[(int)BGM.MAX];

	/// <summary>
	/// Plays by raw file name, bypassing the enum and name list. A clip that fails to load is
	/// skipped here, and second is forwarded unchanged to SoundPlayer.
	/// </summary>
	public static void PlayBGMFade(String bgmFilename, int volume, float second, bool bLoop)
	{
		try
		{
			Debug.Log("PlayBGM bgmFilename : " + bgmFilename);
			AudioClip clip = (AudioClip)ResourceLoader.Load(BGM_ROOT + bgmFilename);
			if (clip != null)
			{
				SoundPlayer.Instance.PlayBGM(clip, volume / 100.0f, second, bLoop);
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlayBGMFade exception " + e.Message);
		}
	}

	/// <summary>
	/// Uses full volume (100), zero seconds and looping, by way of the two-argument overload.
	/// </summary>
	public static void PlayBGM(BGM bgmId)
	{
		PlayBGM(bgmId, 100);
	}

	public static void PlayBGM(BGM bgmId, int volume)
	{
		PlayBGM(bgmId, volume, 0, true);
	}
	
	public static void PlayBGMFade(BGM bgmId, int volume, float second)
	{
		PlayBGM(bgmId, volume, second, true);
	}
	
	/// <summary>
	/// Loads the clip again on every call. An id outside the name list throws inside the try and
	/// only logs a warning.
	/// </summary>
	public static void PlayBGM(BGM bgmId, int volume, float second, bool isLoop)
	{
		try
		{
			AudioClip clip = (AudioClip)ResourceLoader.Load(BGM_ROOT + Instance.BGMNameList[(int)bgmId]);
			SoundPlayer.Instance.PlayBGM(clip, volume / 100.0f, second, isLoop);
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlayBGMFade exception " + e.Message);
		}
	}

	public static void StopBGM()
	{
		SoundPlayer.Instance.StopBGM();
	}
	/// <summary>
	/// Same as the three-argument form with ignoreTimeScale set to false.
	/// </summary>
	public static void StopBGM(float fadeSecond)
	{
		SoundPlayer.Instance.StopBGM(fadeSecond, false);
	}
    public static void StopBGM(float fadeSecond, bool ignoreTimeScale)
    {
        SoundPlayer.Instance.StopBGM(fadeSecond, ignoreTimeScale);
    }


	public static void PauseBGM(bool isPause){
		SoundPlayer.Instance.PauseBGM(isPause);
	}

	// SE
	// defines
	private const string SE_ROOT = "SoundSE/";
	/// <summary>
	/// Holds the SE volume saved by SetDisable; SetEnable restores it.
	/// </summary>
	private static float SEBackupVolume = (float)1.0f;
	
	/// <summary>
	/// Values index SENameList and SEClipList, and MAX sets their length, so new entries belong
	/// before MAX.
	/// </summary>
	public enum SE
	{
		START,
		GSP_GACHA_GREEN_START,
		GSP_GACHA_GREEN_TAP,
        GSP_GACHA_GREEN_END,
        GSP_GACHA_BLUE_START,
        GSP_GACHA_BLUE_TAP,
		GSP_GACHA_BLUE_END,
		GSP_GACHA_CARD_APPEAR,
		NOTHING1,
		NOTHING2,
		GSP_CARD_DROP_NORMAL,
		GSP_CARD_DROP_RARE,
		GSP_COUNT_UP,
		GSP_LEVELUP_HORSE01,
		GSP_LEVELUP_PLAYER,
		GSP_DREAMRACE_UNLOCK,
		GSP_RACE_CLEAR,
		GSP_RACE_FAIL,
		GSP_ROULETTE_RESULT,
		ROULETTE,
		INFORMATION,
		DECIDE,
		CHANGE,
		CANCEL,
		BEEP,
		RC_START_COUNT,					// リアルレース：スタート秒読み
		RC_START,						// リアルレース：スタート
		RC_START_STOP_1,				// リアルレース：スタート時の手前の馬の躓き
		RC_START_STOP_2,				// リアルレース：スタート時の後方の馬の躓き
		RC_IN_GATE,						// リアルレース：入場時馬蹄
		RC_BUMP_GATE,					// リアルレース：入場時に壁にぶつかる
		RC_OPEN_GATE,					// リアルレース：ゲートが開く音
		RC_ABI_SPEED,					// リアルレース：アビリティ発動速度
		RC_ABI_FIRE,					// リアルレース：アビリティ発動炎
		RC_ABI_BOMB,					// リアルレース：アビリティ発動爆弾
		RC_ABI_SMILE,					// リアルレース：アビリティ発動観客幸せ
		RC_ABI_BAD,						// リアルレース：アビリティ発動観客！
		RC_ABI_RARE,					// リアルレース：OWNトキメキ
		RC_WHIP,						// リアルレース：ムチ
		RC_WINDMILL,					// リアルレース：風車
		RC_BUMP_HRS,					// リアルレース：馬同士ぶつかる
		RC_FOOTSTEPS,					// リアルレース：パドック
		RC_CHEER_1,						// リアルレース：歓声1周
		RC_CHEER_2,						// リアルレース：歓声2周
		RC_HOOF_5,						// リアルレース：終盤馬蹄
		RC_HOOF_6,						// リアルレース：終盤馬蹄
		RC_CHEER_7,						// リアルレース：終盤歓声
		RC_CHEER_10,					// リアルレース：ゴール歓声
		GSP_AFTER_RACE_CLEAR_A,			// ドリームレース：クリア！
		GSP_AFTER_RACE_CLEAR_B,			// ドリームレース：クリア時シャボン玉（クリア時のみ使用
		GSP_AFTER_RACE_CLEAR_C,			// ドリームレース：クリア時キラキラ	（クリア時のみ使用
		GSP_GET_CARD_A,
		GSP_GET_CARD_B_NORMAL,
		GSP_GET_CARD_B_RARE,
		GSP_GET_CARD_B_VERYRARE,
		GSP_HEART_USE01,
		GSP_HEART_USE02,
		GSP_LEVELUP_HORSE02,
		GSP_HORSE_EVOLUTION01,
		GSP_HORSE_EVOLUTION02,
		GSP_LEVELUP_HORSE,
		GSP_LEVELUP_PLAYER_JIN,
		GSP_ROULETTE_START,
		GSP_RAITING,
		GSP_WHIP_LOVE,
		GSP_WHIP_FRIENDSHIP,
		GSP_GACHA_RED_START,
		GSP_GACHA_RED_TAP,
		GSP_GACHA_RED_END,
		GSP_WIN5_GET_TROPHY,
		MAX,			
	};

	/// <summary>
	/// Starts true. It lets SetDisable save volumes once and SetEnable restore once, so repeated
	/// calls cannot overwrite the backup with 0.
	/// </summary>
	private static bool SoundEnabled = true;
	
	/// <summary>
	/// Caches the clip from the latest play of each SE id. A stop for an id that was never played
	/// reads null and does nothing.
	/// </summary>
	protected AudioClip[] SEClipList = new AudioClip[(int)SE.MAX];
	public string[] SENameList = new string[(int)SE.MAX];
	
	public static void PlaySE(SE seId)
	{
		PlaySE(seId, 100, false);
	}

	public static void PlaySE(SE seId, int volume, bool loopFlag)
	{
		PlaySEFade(seId, volume, loopFlag, 0.0f);
	}
	
	/// <summary>
	/// Loads on every call and replaces the cached entry for this id, so a later StopSE targets the
	/// clip from the most recent play.
	/// </summary>
	public static void PlaySEFade(SE seId, int volume, bool loopFlag, float second)
	{
		try
		{
			AudioClip clip = (AudioClip)ResourceLoader.Load(SE_ROOT + Instance.SENameList[(int)seId]);
			Instance.SEClipList[(int)seId] = clip;
			SoundPlayer.Instance.PlaySE(clip, volume / 100.0f, loopFlag, second);
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlaySEFade exception " + e.Message);
		}
	}

	/// <summary>
	/// The race enum value is cast to int and indexes the same SEClipList, so its numbers must line
	/// up with the matching SE values for the right clip to be stopped.
	/// </summary>
	public static void StopSE(RaceEnum.eSoundEffectFileIndex seId)
	{
		StopSE(seId, 0.0f);
	}
	
	/// <summary>
	/// A null cache entry is skipped, and an out-of-range index is caught and logged.
	/// </summary>
	public static void StopSE(RaceEnum.eSoundEffectFileIndex seId, float second)
	{
		try
		{
			AudioClip clip = Instance.SEClipList[(int)seId];
			if(clip != null)
			{
				SoundPlayer.Instance.StopSE(clip, second);
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlaySEFade exception " + e.Message);
		}
	}
	
	// 停止しきれないSEがある時はこっちを使う
	public static void StopSE(SE seId)
	{
		StopSE(seId, 0.0f);
	}
	
	public static void StopSE(SE seId, float second)
	{
		try
		{
			AudioClip clip = Instance.SEClipList[(int)seId];
			if(clip != null)
			{
				SoundPlayer.Instance.StopSE(clip, second);
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlaySEFade exception " + e.Message);
		}
	}
	
	/// <summary>
	/// second is passed through to SoundPlayer; the parameterless overload calls SoundPlayer's own
	/// parameterless StopSEAll.
	/// </summary>
	public static void StopSEAll(float second)
	{
		SoundPlayer.Instance.StopSEAll(second);
	}

	public static void StopSEAll()
	{
		SoundPlayer.Instance.StopSEAll();
	}

	public static void PauseSEAll(bool isPause)
	{
		SoundPlayer.Instance.PauseSEAll(isPause);
	}

	/// <summary>
	/// Uses the cached SE clip without a null check, so the clip must have been played through
	/// PlaySE for that index to have an entry.
	/// </summary>
	public static void SetVolumeSE(RaceEnum.eSoundEffectFileIndex seId, int volume)
	{
		try
		{
			AudioClip clip = Instance.SEClipList[(int)seId];
			SoundPlayer.Instance.SetVolumeSE(clip, volume / 100.0f);
		}
		catch (Exception e)
		{
			Debug.LogWarning("SetVolumeSE exception " + e.Message);
		}
	}

	// VOICE
	// defines
	private const string VOICE_ROOT = "SoundVOICE/";
	
	/// <summary>
	/// Values index VoiceNameList and VoiceClipList, and MAX sizes both.
	/// </summary>
	public enum VOICE
	{
		START,
		GSP_01,
		GSP_02,
		GSP_03,
		GSP_04,
		GSP_05,
		GSP_06,
		GSP_07,
		GSP_08,
		GSP_09,
		GSP_10,
		GSP_11,
		GSP_12,
		GSP_13,
		GSP_14,
		GSP_15,
		GSP_16,
		GSP_17,
		GSP_18,
		GSP_19,
		GSP_20,
		GSP_21,
		GSP_22,
		GSP_23,
		GSP_24,
		GSP_25,
		GSP_26,
		GSP_27,
		GSP_28,
		GSP_29,
		GSP_30,
		GSP_31,
		GSP_32,
		GSP_33,
		MAX,
	};
	
	protected AudioClip[] VoiceClipList = new AudioClip[(int)VOICE.MAX];
	public string[] VoiceNameList = new string[(int)VOICE.MAX];

	/// <summary>
	/// The race enum is cast to int and used against the voice lists, so its values must fall
	/// inside the VOICE range; otherwise the indexing throws and only a warning is logged.
	/// </summary>
	public static void PlayVoice(RaceEnum.eSoundEffectFileIndex seId, int volume, bool loopFlag)
	{
		PlayVoiceFade(seId, volume, loopFlag, 0.0f);
	}
	
	public static void PlayVoiceFade(RaceEnum.eSoundEffectFileIndex seId, int volume, bool loopFlag, float second)
	{
		try
		{
			AudioClip clip = (AudioClip)ResourceLoader.Load(VOICE_ROOT + Instance.VoiceNameList[(int)seId]);
			Instance.VoiceClipList[(int)seId] = clip;
			// Voices go through SoundPlayer's SE path, so the SE stop and pause calls reach them
			// as well.
			SoundPlayer.Instance.PlaySE(clip, volume / 100.0f, loopFlag, second);
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlayVoiceFade exception " + e.Message);
		}
	}
	

	public static void PlayVoice(VOICE voiceId, int volume, bool loopFlag)
	{
		PlayVoiceFade(voiceId, volume, loopFlag, 0.0f);
	}
	
	public static void PlayVoiceFade(VOICE voiceId, int volume, bool loopFlag, float second)
	{
		try
		{
			AudioClip clip = (AudioClip)ResourceLoader.Load(VOICE_ROOT + Instance.VoiceNameList[(int)voiceId]);
			Instance.VoiceClipList[(int)voiceId] = clip;
			SoundPlayer.Instance.PlaySE(clip, volume / 100.0f, loopFlag, second);
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlayVoiceFade exception " + e.Message);
		}
	}


	public static void StopVoice(RaceEnum.eSoundEffectFileIndex seId)
	{
		StopVoice(seId, 0.0f);
	}
	
	/// <summary>
	/// Reads the voice cache filled by PlayVoiceFade and passes the clip to SoundPlayer.StopSE,
	/// even when it is null.
	/// </summary>
	public static void StopVoice(RaceEnum.eSoundEffectFileIndex seId, float second)
	{
		try
		{
			AudioClip clip = Instance.VoiceClipList[(int)seId];
			SoundPlayer.Instance.StopSE(clip, second);
		}
		catch (Exception e)
		{
			Debug.LogWarning("PlayVoiceFade exception " + e.Message);
		}
	}

	/// <summary>
	/// Voices share the SE channel, so this makes the same SoundPlayer call as StopSEAll and also
	/// stops sound effects.
	/// </summary>
	public static void StopVoiceAll()
	{
		SoundPlayer.Instance.StopSEAll();
	}
	
	/// <summary>
	/// Makes the same SoundPlayer call as PauseSEAll, so the pause reaches sound effects as well as
	/// voices.
	/// </summary>
	public static void PauseVoiceAll(bool isPause)
	{
		SoundPlayer.Instance.PauseSEAll(isPause);
	}
	
	
	public static void SetVolumeVoice(RaceEnum.eSoundEffectFileIndex seId, int volume)
	{
		try
		{
		}
		catch (Exception e)
		{
			Debug.LogWarning("SetVolumeVoice exception " + e.Message);
		}
	}

	/// <summary>
	/// Restores the volumes saved by SetDisable. It acts only while muted, so calling it twice does
	/// not reapply stale values.
	/// </summary>
	public static void SetEnable()
	{
		if(SoundEnabled == false)
		{
			SoundPlayer.Instance.BGMVolume = BGMBackupVolume;
			SoundPlayer.Instance.SEVolume = SEBackupVolume;
			SoundEnabled = true;
		}
	}

	/// <summary>
	/// Saves the current volumes before zeroing them. Zeroing first would save 0.0, and SetEnable
	/// would then restore silence.
	/// </summary>
	public static void SetDisable()
	{
		if(SoundEnabled == true)
		{
			BGMBackupVolume = SoundPlayer.Instance.BGMVolume;
			SEBackupVolume = SoundPlayer.Instance.SEVolume;
			SoundPlayer.Instance.BGMVolume = 0.0f;
			SoundPlayer.Instance.SEVolume = 0.0f;
			SoundEnabled = false;
		}
	}
};
