/*
 * Drives a model prefab's legacy Animation component, which is looked up among the children on
 * every call. It records, per track, the clip last requested, so queries about time, length, wrap
 * mode or stopping go from track to clip name to AnimationState. All tracks play on the same
 * Animation component, so the track number only selects a stored name. `looping` applies to every
 * clip started later and, through SetLooping, to the clips already recorded.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 3D モデル (馬・騎手・ゲートなどのプレハブ) の表示とアニメーションをまとめて扱うコンポーネント。
/// アニメーションはトラック (骨のまとまり) ごとに再生中のモーション名を持つ。
/// </summary>
public class ModelObject : MonoBehaviour
{
	/// <summary>
	/// テクスチャを貼るレンダラーの種類 (マテリアル番号)
	/// </summary>
	public enum ModelRendererType
	{
		SPINE = 0,	// 体
	}

	/// <summary>
	/// Blend time in seconds used when cross-fading.
	/// </summary>
	private const float CROSS_FADE_TIME = 0.3f;

	/// <summary>
	/// Track number mapped to the clip name last played on it.
	/// </summary>
	protected Dictionary<int, string> trackAnimName = new Dictionary<int, string>();	// トラックごとの再生中モーション
	protected bool looping = false;

	/// <summary>
	/// プレハブを parent の子に複製し、その ModelObject を返す
	/// </summary>
	public static ModelObject CreateObject(Object prefab, GameObject parent)
	{
		// The cast gives null when the prefab is not a GameObject, and the method then returns
		// null.
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		if (obj == null)
		{
			return null;
		}
		if (parent != null)
		{
			// Only the parent is set; the copy's position, rotation and scale are not reset.
			obj.transform.parent = parent.transform;
		}
		ModelObject model = obj.GetComponent<ModelObject>();
		if (model == null)
		{
			// Adds a ModelObject when the prefab has none, so the method returns one whenever the
			// copy is a GameObject.
			model = obj.AddComponent<ModelObject>();
		}
		return model;
	}

	// モーション再生 (全体)
	public void SetModelAnimation(string animName)
	{
		SetModelAnimation(animName, 0);
	}

	// モーション再生 (トラック指定)
	public void SetModelAnimation(string animName, int track)
	{
		Play(animName, track, false);
	}

	public void SetCrossFadeAnimation(string animName)
	{
		SetCrossFadeAnimation(animName, 0);
	}

	public void SetCrossFadeAnimation(string animName, int track)
	{
		Play(animName, track, true);
	}

	public void SetCurAnim(string animName, byte track)
	{
		Play(animName, track, false);
	}

	public void SetCurAnimInterpolation(string animName, byte track)
	{
		Play(animName, track, true);
	}

	/// <summary>
	/// 再生位置を割合 (0～1) で合わせる
	/// </summary>
	public void SetCurAnimTime(float percent, byte track)
	{
		AnimationState state = GetState(track);
		if (state != null)
		{
			// For example, percent 0.5 on a 2-second clip gives time 1.0. The value is not
			// clamped, so 1.5 gives 3.0.
			state.time = state.length * percent;
		}
	}

	public void SetLooping(bool loop)
	{
		looping = loop;
		// Updates only the clips recorded per track; clips started later get the mode from Play.
		foreach (int track in trackAnimName.Keys)
		{
			AnimationState state = GetState(track);
			if (state != null)
			{
				state.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
			}
		}
	}

	/// <summary>
	/// トラックで再生中のモーションの長さ (秒)
	/// </summary>
	public float GetAnimLength(int track)
	{
		AnimationState state = GetState(track);
		// Returns 0 when the track has no recorded clip, when there is no Animation, or when the
		// clip is missing.
		return (state != null) ? state.length : 0f;
	}

	public void StopModelAnimation()
	{
		// Works on a copy of the keys, because StopModelAnimation(int) removes entries while the
		// loop runs.
		foreach (int track in new List<int>(trackAnimName.Keys))
		{
			StopModelAnimation(track);
		}
	}

	public void StopModelAnimation(int track)
	{
		string animName;
		Animation anim = GetComponentInChildren<Animation>();
		if (anim != null && trackAnimName.TryGetValue(track, out animName))
		{
			// Stops the clip by name, so another track recorded with the same clip stops as well.
			anim.Stop(animName);
		}
		// The track is forgotten even when there is no Animation component.
		trackAnimName.Remove(track);
	}

	public void SetVisible(bool visible)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.enabled = visible;
		}
	}

	/// <summary>
	/// materialNo 番目のマテリアルにテクスチャを貼る
	/// </summary>
	public void SetMainTexture(int materialNo, Texture texture)
	{
		// `no` counts materials across all child renderers in order. For example, if renderer A
		// has 2 materials and B has 3, materialNo 3 is B's second material. An index past the end
		// changes nothing.
		int no = 0;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			Material[] mats = r.materials;
			for (int i = 0; i < mats.Length; i++, no++)
			{
				if (no == materialNo)
				{
					mats[i].mainTexture = texture;
					// The edited array is assigned back so the renderer receives the change.
					r.materials = mats;
					return;
				}
			}
		}
	}

	public void SetMainTexture(ModelRendererType type, Texture texture)
	{
		SetMainTexture((int)type, texture);
	}

	/// <summary>
	/// 位置 (xyz) と回転を合わせる
	/// </summary>
	public void SetObjectPosAndRotationize(Vector4 pos, Quaternion rot)
	{
		// The w component of pos is ignored.
		transform.position = new Vector3(pos.x, pos.y, pos.z);
		transform.rotation = rot;
	}

	//------------------------------------------------------------------------
	private void Play(string animName, int track, bool crossFade)
	{
		Animation anim = GetComponentInChildren<Animation>();
		// The name is recorded before the Animation check, so a track is remembered even when
		// there is no component.
		trackAnimName[track] = animName;
		if (anim == null)
		{
			return;
		}
		if (crossFade)
		{
			anim.CrossFade(animName, CROSS_FADE_TIME);
		}
		else
		{
			anim.Play(animName);
		}
		AnimationState state = anim[animName];
		if (state != null)
		{
			// Each newly started clip takes the current looping setting.
			state.wrapMode = looping ? WrapMode.Loop : WrapMode.Once;
		}
	}

	private AnimationState GetState(int track)
	{
		string animName;
		Animation anim = GetComponentInChildren<Animation>();
		if (anim == null || !trackAnimName.TryGetValue(track, out animName))
		{
			return null;
		}
		// Returns null if the Animation has no clip with that name.
		return anim[animName];
	}
}
