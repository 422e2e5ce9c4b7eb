/*
 * Fades a black sprite's alpha from one value to another over a duration, then calls a callback.
 * Initialize activates the object so it covers the screen and Update runs. At the end of the fade
 * the object stays active only if the final alpha is above 0.
 */
using UnityEngine;

public class FadeScreenController : MonoBehaviour
{
    public delegate void OnNotify();

	public UISprite blackSprite;

	protected OnNotify NotifyMethod;

	protected float fromValue;
	protected float toValue;
	protected float pastTime;
	protected float totalDuration;
	protected bool isProcessing;

	public void Initialize(float fromV, float to, float duration, OnNotify onNotify)
	{
		fromValue = fromV;
		toValue = to;

		pastTime = 0.0f;
		totalDuration = duration;
		NotifyMethod = onNotify;

		if(blackSprite != null)
		{//開始時のアルファ値を設定
			blackSprite.alpha = fromValue;
		}

		SetEnabledCollider(true);

		isProcessing = true;
	}

	void Update()
	{
		if(isProcessing)
		{
			// A zero duration gives ratio 1 at once, so the fade finishes on its first Update.
			float ratio = (totalDuration == 0.0f || pastTime > totalDuration) ? 1.0f : Mathf.Clamp01(pastTime / totalDuration);
			float alpha = Mathf.Lerp(fromValue, toValue, ratio);

			if(blackSprite != null)
			{
				blackSprite.alpha = alpha;
			}

			pastTime += Time.deltaTime;

			if(pastTime >= totalDuration)
			{//演出終了処理
				// A fade to 0 deactivates the object, which also stops its Update.
				SetEnabledCollider(toValue > 0.0f);

				if(NotifyMethod != null)
				{
					NotifyMethod();
				}

				isProcessing = false;
			}
		}
	}

	public bool IsChangingAlpha()
	{
		return isProcessing;
	}

	//タッチできるかどうかを設定
	protected void SetEnabledCollider(bool on)
	{
		this.gameObject.SetActive(on);
	}
}
