/*
 * Synchronises blinking by copying the source TweenAlpha's settings onto each target and then
 * restarting all of them together.
 */
using UnityEngine;

/// <summary>
/// 複数のTweenAlphaの動きを元のTweenAlphaにそろえる (点滅を同期させる).
/// </summary>
public class TweenSharingController : MonoBehaviour
{
	// 元になるTween.
	public TweenAlpha sourceTween;

	// そろえるTween.
	public TweenAlpha[] targetTweens;

	/// <summary>
	/// 元のTweenの設定を写し、元と一緒に最初から動かし直す.
	/// </summary>
	public void CopyTweenAlpha()
	{
		if (sourceTween == null || targetTweens == null)
		{
			return;
		}

		for (int i = 0; i < targetTweens.Length; ++i)
		{
			TweenAlpha target = targetTweens[i];
			// The source is skipped if it is listed among the targets, so it is never copied onto
			// itself, and it is restarted once after the loop.
			if (target == null || target == sourceTween)
			{
				continue;
			}
			TweenCopyComponent.CopyAlpha(sourceTween.gameObject, target.gameObject);
			target.Play(true);
		}
		sourceTween.Play(true);
	}
}
