/*
 * SetMessage must be called before a click, because both the Yes path and the end of the
 * heart-gain effect branch on CurrentMessageID. Show(true) arms the buttons, and the first click
 * disarms them until the next opening and records which button was pressed; Show(false) reports
 * that button. Heart effect events from the heart plate are passed straight out through this
 * class's events.
 */
using UnityEngine;
using System;

/// <summary>
/// リトライのダイアログ (ハートを使ってもう一度走るか)。
/// はい・いいえで登録した関数を呼び、閉じ終わると押されたボタンを知らせる。
/// ダイアログの中のハート表示の演出 (獲得・消費) も外へ知らせる。
/// </summary>
public class RetryDialog : MonoBehaviour
{
	public enum ButtonID
	{
		Yes,
		No,
	}

	public enum MessageID
	{
		UseHeart,		// ハートを使う
		UseHeartStock,	// ハートのストックを使う
		BuyHeartStock,	// ハートが足りない
	}

	/// <summary>
	/// Indexed by (int)MessageID, so the entries must stay in the same order as the enum.
	/// </summary>
	private static readonly string[] MESSAGE = {
		"ハートを使ってリトライしますか？",
		"ハートのストックを使ってリトライしますか？",
		"ハートが足りません。",
	};

	public UILabel messageLabel;

	/// <summary>
	/// ダイアログのハート表示. その演出の始まり・終わりを外へ知らせる.
	/// </summary>
	public HeartPlate heartPlate;

	public event Action onClickYesButtonDelegate;
	public event Action onClickNoButtonDelegate;
	public event Action<ButtonID> onFinishCloseDialogDelegate;
	public event Action OnStartHeartGetEff;
	public event Action OnFinishHeartGetEff;
	public event Action OnFinishHeartLostEff;

	public MessageID CurrentMessageID { get; private set; }
	/// <summary>
	/// Starts out false, so clicks before the first Show(true) are ignored.
	/// </summary>
	public bool AllowPushButton { get; private set; }	// ボタンを受け付けるか (押した後は閉じるまで受け付けない)

	/// <summary>
	/// Reported by Show(false). It is not reset when the dialog opens, so closing without a click
	/// reports the previous opening's button, or No the first time.
	/// </summary>
	protected ButtonID pushedButton = ButtonID.No;

	void Start()
	{
		// Subscribes to the heart plate in Start; heart effects fired before Start runs are not
		// passed on.
		if (heartPlate != null)
		{
			heartPlate.OnStartHeartGetEff += StartHeartGetEff;
			heartPlate.OnFinishHeartGetEff += FinishHeartGetEff;
			heartPlate.OnFinishHeartLostEff += FinishHeartLostEff;
		}
	}

	public void SetMessage(MessageID id)
	{
		CurrentMessageID = id;
		if (messageLabel != null)
		{
			messageLabel.text = MESSAGE[(int)id];
		}
	}

	/// <summary>
	/// 開く・閉じる。閉じたときは押されたボタンを知らせる
	/// </summary>
	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
		if (isShow)
		{
			AllowPushButton = true;
		}
		else if (onFinishCloseDialogDelegate != null)
		{
			onFinishCloseDialogDelegate(pushedButton);
		}
	}

	// はいボタン
	public void OnClickYes()
	{
		if (!AllowPushButton) return;
		AllowPushButton = false;
		pushedButton = ButtonID.Yes;
		// The Yes event is raised before the heart-loss effect starts.
		if (onClickYesButtonDelegate != null) onClickYesButtonDelegate();
		// ハートを使うなら、ハートが減る演出 (終わると閉じる)
		if (heartPlate != null && CurrentMessageID == MessageID.UseHeart)
		{
			heartPlate.GoRaceLostEffect();
		}
	}

	// いいえボタン
	public void OnClickNo()
	{
		if (!AllowPushButton) return;
		AllowPushButton = false;
		pushedButton = ButtonID.No;
		if (onClickNoButtonDelegate != null) onClickNoButtonDelegate();
	}

	// ハート表示の演出から呼ばれる
	public void StartHeartGetEff()
	{
		if (OnStartHeartGetEff != null) OnStartHeartGetEff();
	}

	public void FinishHeartGetEff()
	{
		if (OnFinishHeartGetEff != null) OnFinishHeartGetEff();
		// ストックから戻したハートを使う
		if (heartPlate != null && !AllowPushButton && CurrentMessageID == MessageID.UseHeartStock)
		{
			heartPlate.GoRaceLostEffect();
		}
	}

	public void FinishHeartLostEff()
	{
		if (OnFinishHeartLostEff != null) OnFinishHeartLostEff();
	}
}
