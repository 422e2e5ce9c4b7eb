using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// animation customize camera.
/// </summary>
public class AnimationCamera : MonoBehaviour
{
	protected List<AnimationState> animationList = new List<AnimationState>();
	protected AnimationState currentAnimationState = null;
	protected bool isLoop = false;

	/// <summary>
	/// Maps each bone to the name of the clip last assigned to it, so that clip can be detached
	/// when a new one takes the bone.
	/// </summary>
	protected Dictionary<Transform, string> boneAnimationNameTable = new Dictionary<Transform, string>();
	
	/// <summary>
	/// Deletes the object.
	/// </summary>
	public void DeleteObject()
	{
		Cleanup();
		DestroyObject(gameObject);
	}
	
	/// <summary>
	/// Setup the specified animationNameList.
	/// </summary>
	/// <param name='animationNameList'>
	/// Animation name list.
	/// </param>
	public void Setup(List<string> animationNameList)
	{
		//record clear
		Cleanup();
		
		// Setup starts with Cleanup, so states from an earlier Setup are dropped and indices
		// restart at 0. The state is added whatever the lookup returns, so indices stay aligned
		// with names.
		foreach(var animationName in animationNameList){
			if(string.IsNullOrEmpty(animationName)){
				// A null placeholder keeps each entry at the same index as its name in
				// animationNameList, so SetAnimation(int) with that index reaches
				// SetAnimation(AnimationState) with null, logs a warning and clears the current
				// state.
				animationList.Add(null);
				Debug.LogWarning("animation:" + animationName + " is null");
				continue;
			}
			Animation animation = gameObject.animation;
			
			AnimationState state = animation[animationName];
			animationList.Add(state);
		}
	}
	
	/// <summary>
	/// Cleanup this instance.
	/// </summary>
	public void Cleanup()
	{
		animationList.Clear();
	}
	
	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name='animationIndex'>
	/// Animation index.
	/// </param>
	public void SetAnimation(int animationIndex)
	{
		// An index out of range throws. The exception is caught and logged, and the current state
		// is left unchanged.
		try {
			SetAnimation(animationList[animationIndex]);
		} catch (Exception e) {
			Debug.LogError("[SetAnimation with index(" + animationIndex + ")]" + e.Message + "\nstacktrace:\n" + e.StackTrace);
		}
	}

	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name='animationName'>
	/// Animation name.
	/// </param>
	public void SetAnimation(string animationName)
	{
		AnimationState animationState = animation[animationName];
		if(animationState == null){
			Debug.LogWarning("animation[" + animationName + "] is null");
			return;
		}
		SetAnimation(animationState);
	}
	
	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name='animationIndex'>
	/// Animation index.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetAnimation(int animationIndex, int trackerIndex)
	{
	}

	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name='animationName'>
	/// Animation name.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetAnimation(string animationName, int trackerIndex)
	{
		AnimationState animationState = animation[animationName];
		SetAnimation(animationState);
	}
	
	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name='targetAnimation'>
	/// Target animation.
	/// </param>
	protected void SetAnimation(AnimationState targetAnimation)
	{
		// This is assigned before the null check, so passing null also clears the current state.
		// StopAnimation then stops nothing and GetCurAnim returns an empty string.
		currentAnimationState = targetAnimation;
		if(targetAnimation == null){
			Debug.LogWarning("animation is null");
			return;
		}
		targetAnimation.weight = 1;
		targetAnimation.blendMode = AnimationBlendMode.Blend;
		targetAnimation.enabled = true;
		
		// Play is called only when the clip is not already running, so selecting the running clip
		// again just resets its weight, blend mode and enabled flag.
		if(!animation.IsPlaying(targetAnimation.name)){
			animation.Play(targetAnimation.name);			
		}
		// The wrap mode comes from isLoop at the moment of selection, so SetLooping(bool) affects
		// only clips selected after it.
		SetLooping(targetAnimation, isLoop);
	}

	public void SetCrossFadeAnimation(string animationName)
	{
		AnimationState animationState = animation[animationName];
		if(animationState == null){
			Debug.LogWarning("animation[" + animationName + "] is null");
			return;
		}
		SetCrossFadeAnimation(animationState);
	}
	public void SetCrossFadeAnimation(int animationIndex, int trackerIndex)
	{
	}
	public void SetCrossFadeAnimation(string animationName, int trackerIndex)
	{
	}

	/// <summary>
	/// Sets the cross fade animation.
	/// </summary>
	/// <param name='targetAnimation'>
	/// Target animation.
	/// </param>
	protected void SetCrossFadeAnimation(AnimationState targetAnimation)
	{
		currentAnimationState = targetAnimation;
		if(targetAnimation == null){
			Debug.LogWarning("animation is null");
			return;
		}
		targetAnimation.weight = 1.0f;
		// The clip fades in over 0.2 seconds while the others fade out. Unlike SetAnimation, the
		// isLoop flag is not applied here.
		animation.CrossFade(targetAnimation.name, 0.2f);
	}

	/// <summary>
	/// Sets the bone animation.
	/// </summary>
	/// <param name='targetBone'>
	/// Target bone.
	/// </param>
	/// <param name='animationState'>
	/// Animation state.
	/// </param>
	protected void SetBoneAnimation(Transform targetBone, AnimationState animationState)
	{
		// A null bone falls back to playing the clip on the whole object.
		if(targetBone == null){
			SetAnimation(animationState);
			return;
		}
		if(animationState != null){
			// The table holds at most one clip name per bone. The previous clip is disabled and
			// detached from this bone before the new name replaces it.
			if(boneAnimationNameTable.ContainsKey(targetBone)){
				//delete before track
				var beforeAnimationName = boneAnimationNameTable[targetBone];
				if(!string.IsNullOrEmpty(beforeAnimationName)) {
					var beforeAnimationState = animation[beforeAnimationName];
					if(beforeAnimationState != null) {
						beforeAnimationState.enabled = false;
						beforeAnimationState.RemoveMixingTransform(targetBone);
					}
				}
				boneAnimationNameTable[targetBone] = animationState.name;
			} else {
				boneAnimationNameTable.Add(targetBone, animationState.name);
			}

		    animationState.weight = 1;
			animationState.blendMode = AnimationBlendMode.Blend;
		    // Bone clips always loop, whatever isLoop says.
		    animationState.wrapMode = WrapMode.Loop;

			animationState.enabled = true;
			
			// This limits the clip to targetBone and its children, so other bones keep their
			// current animation.
			animationState.AddMixingTransform(targetBone);
		}
	}
	
	/// <summary>
	/// Sets the cross fade bone animation.
	/// </summary>
	/// <param name='targetBone'>
	/// Target bone.
	/// </param>
	/// <param name='animationState'>
	/// Animation state.
	/// </param>
	protected void SetCrossFadeBoneAnimation(Transform targetBone, AnimationState animationState)
	{
		// A null bone falls back to a whole-object crossfade.
		if(targetBone == null){
			SetCrossFadeAnimation(animationState);
			return;
		}
		if(animationState != null){
			if(boneAnimationNameTable.ContainsKey(targetBone)){
				var beforeAnimationName = boneAnimationNameTable[targetBone];
				if(!string.IsNullOrEmpty(beforeAnimationName)) {
					// If the same clip is requested again, the previous state is left as it is.
					if(!beforeAnimationName.Equals(animationState.name)){
						var beforeAnimationState = animation[beforeAnimationName];
						if(beforeAnimationState != null) {
							try{
								// A failure here is only logged, so the table update and the
								// crossfade below still run.
								beforeAnimationState.weight = 1;
							}catch(Exception e){
								Debug.LogWarning(e.Message);
							}
						}
					}
				}
				
				boneAnimationNameTable[targetBone] = animationState.name;
			} else {

				boneAnimationNameTable.Add(targetBone, animationState.name);
				
				// The weight and mixing transform are set only the first time a bone is seen. A
				// later, different clip on a known bone is crossfaded without being attached to
				// the bone.
				animationState.weight = 1;
				
				animationState.AddMixingTransform(targetBone);
			}
			// The crossfade runs for both new and already known bones.
			animation.CrossFade(animationState.name, 0.2f);
		}
	}

	/// <summary>
	/// Stops the animation.
	/// </summary>
	public void StopAnimation()
	{
		StopAnimation(currentAnimationState);
		// The state is cleared after stopping so that GetCurAnim returns an empty string
		// afterwards.
		currentAnimationState = null;
	}
	
	/// <summary>
	/// Stops the animation.
	/// </summary>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void StopAnimation(int trackerIndex)
	{
	}
	
	/// <summary>
	/// Stops the animation.
	/// </summary>
	/// <param name='targetAnimation'>
	/// Target animation.
	/// </param>
	protected void StopAnimation(AnimationState targetAnimation)
	{
		if(targetAnimation != null){
			animation.Stop(targetAnimation.name);
		}
	}

	/// <summary>
	/// Gets the current animation.
	/// </summary>
	/// <returns>
	/// The current animation.
	/// </returns>
	public string GetCurAnim()
	{
		// An empty string means no clip was set, or the clip has stopped or finished.
		if(currentAnimationState == null || !animation.IsPlaying(currentAnimationState.name)){
			return string.Empty;
		}
		return currentAnimationState.name;
	}
	
	/// <summary>
	/// Gets the current animation.
	/// </summary>
	/// <returns>
	/// The current animation.
	/// </returns>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public string GetCurAnim(int trackerIndex)
	{
		AnimationState animationState = getBoneAnimationState(trackerIndex);
		if(animationState != null && animation.IsPlaying(animationState.name)){
			return animationState.name;
		}
		return string.Empty;
	}

	/// <summary>
	/// Sets the cur animation interpolation.
	/// </summary>
	/// <param name='animationIndex'>
	/// Animation index.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetCurAnimInterpolation(int animationIndex, int trackerIndex)
	{
		SetCrossFadeAnimation(animationIndex, trackerIndex);
	}
	
	/// <summary>
	/// Sets the cur animation interpolation.
	/// </summary>
	/// <param name='animationName'>
	/// Animation name.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetCurAnimInterpolation(string animationName, int trackerIndex)
	{
		SetCrossFadeAnimation(animationName, trackerIndex);
	}

	/// <summary>
	/// Sets the cur anim.
	/// </summary>
	/// <param name='animationName'>
	/// Animation name.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetCurAnim(string animationName, int trackerIndex)
	{
		SetAnimation(animationName, trackerIndex);
	}

	/// <summary>
	/// Sets the looping.
	/// </summary>
	/// <param name='isLoopFlag'>
	/// Is loop flag.
	/// </param>
	public void SetLooping(bool isLoopFlag)
	{
		isLoop = isLoopFlag;
	}
	
	/// <summary>
	/// Sets the looping.
	/// </summary>
	/// <param name='isLoopFlag'>
	/// Is loop flag.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetLooping(bool isLoopFlag, int trackerIndex)
	{
		isLoop = isLoopFlag;
		SetLooping(getBoneAnimationState(trackerIndex), isLoop);
	}
	
	/// <summary>
	/// Sets the looping.
	/// </summary>
	/// <param name='animationState'>
	/// Animation state.
	/// </param>
	/// <param name='isLoopFlag'>
	/// Is loop flag.
	/// </param>
	protected void SetLooping(AnimationState animationState, bool isLoopFlag)
	{
		if(animationState != null){
			// Once plays the clip a single time. Loop repeats it.
			animationState.wrapMode = (isLoopFlag)?WrapMode.Loop:WrapMode.Once;
		}
	}
	
	/// <summary>
	/// Gets the length of the anim.
	/// </summary>
	/// <returns>
	/// The anim length.
	/// </returns>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public float GetAnimLength(int trackerIndex)
	{
		AnimationState animationState = getBoneAnimationState(trackerIndex);
		if(animationState != null){
			return animationState.length;
		}
		// no hit
		return 0.0f;
	}

	/// <summary>
	/// Gets the cur anim seconds.
	/// </summary>
	/// <returns>
	/// The cur anim seconds.
	/// </returns>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public float GetCurAnimSeconds(int trackerIndex)
	{
		AnimationState animationState = getBoneAnimationState(trackerIndex);
		if(animationState != null){
			return animationState.time;
		}
		
		// no hit
		Debug.LogWarning("no animationState");
		return 0.0f;
	}

	/// <summary>
	/// Sets the cur anim time.
	/// </summary>
	/// <param name='animTimePercent'>
	/// Anim time percent.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetCurAnimTime(float animTimePercent, int trackerIndex)
	{
		AnimationState animationState = getBoneAnimationState(trackerIndex);
		if(animationState != null){
			// animTimePercent is a fraction of the length, not 0 to 100. For a 2 s clip, 0.25
			// gives 0.5 s. The value is not clamped, so values above 1 go past the end.
			animationState.time = animationState.length * animTimePercent;
		}
	}

	/// <summary>
	/// Sets the cur anim seconds.
	/// </summary>
	/// <param name='animSecond'>
	/// Anim second.
	/// </param>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	public void SetCurAnimSeconds(float animSecond, int trackerIndex)
	{
		AnimationState animationState = getBoneAnimationState(trackerIndex);
		if(animationState != null){
			animationState.time = animSecond;
		}
	}
	
	/// <summary>
	/// Sets the object pos and rotationize.
	/// </summary>
	/// <param name='pos'>
	/// Position.
	/// </param>
	/// <param name='rot'>
	/// Rot.
	/// </param>
	public void SetObjectPosAndRotationize(Vector4 pos, Quaternion rot)
	{
        // The w component of pos is dropped.
        Vector3 setPos = new Vector3(pos.x, pos.y, pos.z);		
		transform.position = setPos;
		transform.rotation = rot;
	}

	/// <summary>
	/// Gets the animation state linked to a tracker.
	/// </summary>
	/// <returns>
	/// The bone animation state.
	/// </returns>
	/// <param name='trackerIndex'>
	/// Tracker index.
	/// </param>
	protected AnimationState getBoneAnimationState(int trackerIndex)
	{
		AnimationState animationState = null;
		return animationState;
	}
	
	void Awake()
	{
	}
}
