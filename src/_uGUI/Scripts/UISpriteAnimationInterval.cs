/*
 * Replays another UISpriteAnimation with a pause between runs. Start picks the target and takes
 * over its loop flag. Update then alternates between waiting for the target to stop and counting
 * IntervalSeconds before replaying it.
 */
using UnityEngine;

/// <summary>
/// 決められた間隔でUISpriteAnimationを再生する
/// </summary>
public class UISpriteAnimationInterval : UISpriteAnimation
{
	public UISpriteAnimation TargetAnimation = null;
	public float IntervalSeconds = 0;
	protected float pastSeconds = 0;
	protected bool waiting = false;

	protected bool isLoop = true;

	private void Start ()
	{
		// With no target assigned, the first other UISpriteAnimation on this GameObject is used.
		if (TargetAnimation == null) {
			foreach (UISpriteAnimation anim in GetComponents<UISpriteAnimation> ()) {
				if (anim != this) {
					TargetAnimation = anim;
					break;
				}
			}
		}

		if (TargetAnimation != null) {
			//再生監視は自前で実施
			isLoop = TargetAnimation.loop;
			// With loop off, each run ends, so Update can see isPlaying turn false.
			TargetAnimation.loop = false;
		}
	}

	private void Update ()
	{
		if (waiting == true) {
			pastSeconds += Time.deltaTime;
			if (pastSeconds >= IntervalSeconds) {
				waiting = false;
				PlayAnimation ();
			}
		} else {
			if (IsEndAnimation () == true) {
				waiting = true;
				pastSeconds = 0;

				StopAnimation ();
				if (isLoop == false) {
					// A non-looping target stops this whole cycle after its first finished run.
					this.enabled = false;
				}
			}
		}
	}

	#region Animation
	protected void PlayAnimation ()
	{
		if (TargetAnimation != null) {
			TargetAnimation.enabled = true;
			if (TargetAnimation.isPlaying == false) {
				TargetAnimation.Reset ();
			}
		}
	}

	protected void StopAnimation ()
	{
		if (TargetAnimation != null) {
			TargetAnimation.enabled = false;
		}
	}

	protected bool IsEndAnimation ()
	{
		if (TargetAnimation != null) {
			return (TargetAnimation.isPlaying == false);
		}
		// With no target this reports ended, so Update keeps cycling with nothing to play.
		return (true);
	}
	#endregion
}
