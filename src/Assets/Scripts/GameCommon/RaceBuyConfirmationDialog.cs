/*
 * Yes/No confirmation that stays hidden until Show(true), accepts only the first button press of
 * each opening, and reports the pressed button through onFinishCloseDialogDelegate when
 * Show(false) closes it. pushedButton is reset to No on every opening, so closing without a press
 * reports No.
 */
using UnityEngine;
using System;

/// <summary>
/// ハートが足りないときの回復品購入確認ダイアログ (ショップで買うか)。
/// はい・いいえで登録した関数を呼び、閉じ終わると押されたボタンを知らせる。
/// </summary>
public class RaceBuyConfirmationDialog : MonoBehaviour
{
	public enum ButtonID
	{
		Yes,
		No,
	}

	public event Action onClickYesButtonDelegate;
	public event Action onClickNoButtonDelegate;
	public event Action<ButtonID> onFinishCloseDialogDelegate;

	protected ButtonID pushedButton = ButtonID.No;
	protected bool allowPushButton = false;		// ボタンを受け付けるか (押した後は閉じるまで受け付けない)
	protected bool isOpened = false;			// 一度でも開いたか

	void Awake()
	{
		// Show(true) されるまでは出さない
		if (!isOpened)
		{
			// Awake runs on first activation, and Show sets isOpened before SetActive(true), so a
			// dialog opened through Show is not hidden again.
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 開く・閉じる。閉じ終わりを知らせ、押されたボタンを渡す
	/// </summary>
	public void Show(bool isShow)
	{
		if (isShow)
		{
			pushedButton = ButtonID.No;
			allowPushButton = true;
			isOpened = true;
			gameObject.SetActive(true);
		}
		else if (gameObject.activeSelf)
		{
			// Closing an inactive dialog does nothing, so the close event fires once per close.
			allowPushButton = false;
			gameObject.SetActive(false);
			if (onFinishCloseDialogDelegate != null)
			{
				onFinishCloseDialogDelegate(pushedButton);
			}
		}
	}

	// はいボタン
	public void OnClickYes()
	{
		if (!allowPushButton) return;
		allowPushButton = false;
		pushedButton = ButtonID.Yes;
		if (onClickYesButtonDelegate != null) onClickYesButtonDelegate();
	}

	// いいえボタン
	public void OnClickNo()
	{
		if (!allowPushButton) return;
		allowPushButton = false;
		pushedButton = ButtonID.No;
		if (onClickNoButtonDelegate != null) onClickNoButtonDelegate();
	}
}
