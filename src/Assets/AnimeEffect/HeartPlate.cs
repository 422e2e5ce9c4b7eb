/*
 * Keeps a stamina label in step with the current user's stamina and plays a short timed effect
 * when hearts are gained or lost. While no effect runs, Update compares the last shown count with
 * the user's stamina each frame. A rise starts the gain effect. The first reading only records the
 * value, since shownStamina starts at -1. GoRaceLostEffect starts the loss effect, which moves the
 * flying heart from its start position toward the landing object. Each effect lasts EFFECT_SECOND,
 * then hides the heart and raises the matching finish event.
 */
using UnityEngine;

/// <summary>
/// 心(ハート = スタミナ)の表示と、心が増える・減るときのエフェクト.
/// 表示している数がユーザーのスタミナより少なくなったら増えるエフェクトを出す.
/// レースに出るときは減るエフェクトで、心が着地地点へ飛んでいく.
/// </summary>
public class HeartPlate : MonoBehaviour
{
	public delegate void OnStartHeartGetEffDelegate();
	public delegate void OnFinishHeartGetEffDelegate();
	public delegate void OnStartHeartLostEffDelegate();
	public delegate void OnFinishHeartLostEffDelegate();

	/// <summary>
	/// 心が増えるエフェクトを始める直前.
	/// </summary>
	public event OnStartHeartGetEffDelegate OnStartHeartGetEff;
	/// <summary>
	/// 心が増えるエフェクトが終わったとき.
	/// </summary>
	public event OnFinishHeartGetEffDelegate OnFinishHeartGetEff;
	/// <summary>
	/// 心が減るエフェクトを始める直前.
	/// </summary>
	public event OnStartHeartLostEffDelegate OnStartHeartLostEff;
	/// <summary>
	/// 心が減るエフェクトが終わったとき.
	/// </summary>
	public event OnFinishHeartLostEffDelegate OnFinishHeartLostEff;

	/// <summary>
	/// 心の数を表示するラベル.
	/// </summary>
	public UILabel HeartLabel;
	/// <summary>
	/// 心の枠.
	/// </summary>
	public GameObject HeartFrame;
	/// <summary>
	/// エフェクトで飛ぶ心.
	/// </summary>
	public GameObject EffHeart;

	/// <summary>
	/// 減るエフェクトの着地地点.
	/// </summary>
	public GameObject EffTargetObject { get; set; }
	/// <summary>
	/// 減るエフェクトのZ軸の移動.
	/// </summary>
	public int EffAddPosZ { get; set; }
	/// <summary>
	/// 減るエフェクトの傾き.
	/// </summary>
	public int EffAngle { get; set; }

	/// <summary>
	/// エフェクトの時間(秒).
	/// </summary>
	public const float EFFECT_SECOND = 0.5f;

	protected enum Effect
	{
		None,
		Get,
		Lost,
	}

	// 表示している心の数. -1なら未表示
	protected int shownStamina = -1;
	/// <summary>
	/// While an effect runs, neither the label nor shownStamina is updated, so a change made during
	/// the effect is picked up once it ends.
	/// </summary>
	protected Effect effect = Effect.None;
	protected float effectTime = 0f;
	protected Vector3 effStartPosition;

	/// <summary>
	/// 心の枠を表示する.
	/// </summary>
	public void ShowHeartFrame(bool show)
	{
		if (HeartFrame != null)
		{
			HeartFrame.SetActive(show);
		}
	}

	/// <summary>
	/// レースに出るときの、心が減るエフェクトを始める.
	/// </summary>
	public void GoRaceLostEffect()
	{
		if (OnStartHeartLostEff != null)
		{
			OnStartHeartLostEff();
		}
		StartEffect(Effect.Lost);
	}

	void Update()
	{
		UserInfo user = (CommonObject.Instance == null) ? null : CommonObject.Instance.TargetUserInfo;
		if (user != null && effect == Effect.None)
		{
			// With 3 shown and the user now at 4, the gain effect starts; a drop from 4 to 3 only
			// updates the label.
			if (0 <= shownStamina && shownStamina < user.Stamina)
			{
				if (OnStartHeartGetEff != null)
				{
					OnStartHeartGetEff();
				}
				StartEffect(Effect.Get);
			}
			shownStamina = user.Stamina;
			if (HeartLabel != null)
			{
				HeartLabel.text = user.Stamina + "/" + user.StaminaMax;
			}
		}

		if (effect == Effect.None)
		{
			return;
		}
		effectTime += Time.deltaTime;
		// For example, after 0.25 s rate is 0.5, so in the loss effect the heart is halfway to its
		// target and turned by half of EffAngle.
		float rate = Mathf.Clamp01(effectTime / EFFECT_SECOND);
		if (effect == Effect.Lost && EffHeart != null && EffTargetObject != null)
		{
			Vector3 target = EffTargetObject.transform.position + new Vector3(0f, 0f, EffAddPosZ);
			EffHeart.transform.position = Vector3.Lerp(effStartPosition, target, rate);
			EffHeart.transform.localRotation = Quaternion.Euler(0f, 0f, EffAngle * rate);
		}
		if (rate < 1f)
		{
			return;
		}
		// The type is saved and effect is reset before the events are raised, so a handler may
		// start a new effect without it being cleared.
		Effect finished = effect;
		effect = Effect.None;
		if (EffHeart != null)
		{
			EffHeart.SetActive(false);
		}
		if (finished == Effect.Get && OnFinishHeartGetEff != null)
		{
			OnFinishHeartGetEff();
		}
		if (finished == Effect.Lost && OnFinishHeartLostEff != null)
		{
			OnFinishHeartLostEff();
		}
	}

	protected void StartEffect(Effect type)
	{
		effect = type;
		effectTime = 0f;
		if (EffHeart != null)
		{
			EffHeart.SetActive(true);
			effStartPosition = EffHeart.transform.position;
		}
	}
}
