/*
 * Race-screen meter that Startup places at the slide tween's from position, PlaySlide slides in,
 * and SlideCallback snaps to the to position when the tween finishes. Condition colours come from
 * two static tables indexed by the enum values, and the whip effect follows a char flag.
 */
using UnityEngine;

/// <summary>
/// レース画面のメーター (手応え・コンディション)。
/// スタート前は画面外に置き、スタートでスライドして入ってくる。
/// </summary>
public class RaceMeter : MonoBehaviour
{
	public UISprite			meterSprite;		// メーター本体
	public UISprite			condBackSprite;		// コンディションメータの背景
	public UILabel			condLabel;			// コンディションの文字
	public GameObject		whipEffect;			// 鞭エフェクト
	public TweenPosition	slideTween;			// スライドイン

	// RaceEnum.COND_METER_BACK_COLOR の並び
	private static readonly Color[] s_BackColor = { ColorUtil.ColorBlue, ColorUtil.ColorGreen, ColorUtil.ColorYellow, ColorUtil.ColorRed, Color.black };
	// RaceEnum.COND_STRING_COLOR の並び
	private static readonly Color[] s_StringColor = { ColorUtil.ColorOrange, Color.white, Color.gray };

	public UISprite GetMeterSprite()
	{
		return meterSprite;
	}

	/// <summary>
	/// スライド前の位置に置く
	/// </summary>
	public void Startup()
	{
		if (slideTween != null)
		{
			slideTween.enabled = false;
			transform.localPosition = slideTween.from;
		}
	}

	/// <summary>
	/// スライドインを始める。終わると SlideCallback が呼ばれる
	/// </summary>
	public void PlaySlide()
	{
		if (slideTween == null)
		{
			// With no tween, SlideCallback is called directly and does nothing, so the meter stays
			// where it is.
			SlideCallback();
			return;
		}
		slideTween.eventReceiver = gameObject;
		// The tween calls this method by name on eventReceiver when it ends, so renaming
		// SlideCallback breaks the slide's end.
		slideTween.callWhenFinished = "SlideCallback";
		slideTween.Reset();
		slideTween.Play(true);
	}

	/// <summary>
	/// スライドの終わりの位置に置く
	/// </summary>
	public void SlideCallback()
	{
		if (slideTween != null)
		{
			slideTween.enabled = false;
			transform.localPosition = slideTween.to;
		}
	}

	public void SetCondMeter(CondMeterData data)
	{
		// Values at or beyond a table's length leave the previous colour unchanged, e.g. an
		// eBackColor of 5 or more.
		if (condBackSprite != null && (int)data.eBackColor < s_BackColor.Length)
		{
			condBackSprite.color = s_BackColor[(int)data.eBackColor];
		}
		if (condLabel != null)
		{
			condLabel.text = data.String;
			if ((int)data.StringColor < s_StringColor.Length)
			{
				condLabel.color = s_StringColor[(int)data.StringColor];
			}
		}
	}

	/// <summary>
	/// 鞭エフェクト (chWhip が 0 以外で表示)
	/// </summary>
	public void SetTegotae(char chWhip)
	{
		if (whipEffect != null)
		{
			whipEffect.SetActive(0 != chWhip);
		}
	}
}
