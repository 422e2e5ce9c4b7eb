/*
 * Moves one white frame by interpolation driven from Update. Initialize stores the start and end
 * values, takes the current scale as the start scale and applies the start pose. After delayTime,
 * the fraction of moveTime that has passed sets position, scale and alpha each frame. When the
 * fraction reaches 1, IsEnd turns true.
 */
using UnityEngine;

/// <summary>
/// 進化演出の白い枠一枚の動き.
/// 待ち時間のあと、開始位置から終了位置へ動きながら大きさ (localScale) と透明度を変える.
/// </summary>
public class EvolutionWhiteFrameMoveController : MonoBehaviour
{
	// 動かす枠
	public UISprite TargetSprite;

	protected Vector3	startPosition;
	protected Vector3	endPosition;
	protected Vector3	startScale;
	protected Vector3	endScale;
	protected float		moveTime;		// 動く時間 (秒)
	protected float		startAlpha;
	protected float		endAlpha;
	protected float		alphaTimeRate;	// 動く時間のうち、透明度を変える割合 (0～1)
	protected float		delayTime;		// 動き出すまでの待ち時間 (秒)
	protected float		elapsedTime;
	protected bool		isMoving;

	/// <summary>
	/// 動きを設定して動き出す. 今の大きさから endScale へ変わる
	/// </summary>
	public void Initialize(Vector3 startPos, Vector3 endPos, Vector3 endScale, float moveTime, float startAlpha, float endAlpha, float alphaTimeRate, float delayTime)
	{
		this.startPosition	= startPos;
		this.endPosition	= endPos;
		this.startScale		= transform.localScale;
		this.endScale		= endScale;
		this.moveTime		= moveTime;
		this.startAlpha		= startAlpha;
		this.endAlpha		= endAlpha;
		this.alphaTimeRate	= alphaTimeRate;
		this.delayTime		= delayTime;
		this.elapsedTime	= 0f;
		this.isMoving		= true;

		Apply(0f);
	}

	/// <summary>
	/// 動き終わったか
	/// </summary>
	public bool IsEnd()
	{
		return !isMoving;
	}

	void Update()
	{
		if (!isMoving)
		{
			return;
		}

		elapsedTime += Time.deltaTime;
		float time = elapsedTime - delayTime;
		if (time < 0f)
		{
			return;
		}

		// A moveTime of zero or less jumps straight to the end on the first frame after the delay.
		float rate = moveTime > 0f ? Mathf.Clamp01(time / moveTime) : 1f;
		Apply(rate);
		if (rate >= 1f)
		{
			isMoving = false;
		}
	}

	private void Apply(float rate)
	{
		transform.localPosition = Vector3.Lerp(startPosition, endPosition, rate);
		transform.localScale = Vector3.Lerp(startScale, endScale, rate);

		if (TargetSprite != null)
		{
			// Alpha can finish early: with alphaTimeRate 0.5 and rate 0.25, alphaRate is 0.5, and
			// alpha holds its end value for the second half of the move.
			float alphaRate = alphaTimeRate > 0f ? Mathf.Clamp01(rate / alphaTimeRate) : 1f;
			TargetSprite.alpha = Mathf.Lerp(startAlpha, endAlpha, alphaRate);
		}
	}
}
