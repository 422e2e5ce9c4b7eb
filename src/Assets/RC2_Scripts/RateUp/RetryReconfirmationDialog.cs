/*
 * A three-button dialog that remembers the last button clicked and reports it when Show(false)
 * closes it. Clicks are not locked, so a later click overwrites an earlier one, and pushedButton
 * keeps its value between openings; it starts as Retire.
 */
using UnityEngine;
using System;

/// <summary>
/// リトライしないときの確認ダイアログ (リトライ・また今度・リタイア)。
/// ボタンで登録した関数を呼び、閉じ終わると押されたボタンを知らせる。
/// </summary>
public class RetryReconfirmationDialog : MonoBehaviour
{
	public enum ButtonID
	{
		Retry,
		ComeAgain,
		Retire,
	}

	public event Action onClickRetryButtonDelegate;
	public event Action onClickComeAgainButtonDelegate;
	public event Action onClickRetireButtonDelegate;
	public event Action<ButtonID> onFinishCloseDialogDelegate;

	protected ButtonID pushedButton = ButtonID.Retire;

	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
		if (!isShow && onFinishCloseDialogDelegate != null)
		{
			onFinishCloseDialogDelegate(pushedButton);
		}
	}

	public void OnClickRetry()
	{
		pushedButton = ButtonID.Retry;
		if (onClickRetryButtonDelegate != null) onClickRetryButtonDelegate();
	}

	public void OnClickComeAgain()
	{
		pushedButton = ButtonID.ComeAgain;
		if (onClickComeAgainButtonDelegate != null) onClickComeAgainButtonDelegate();
	}

	public void OnClickRetire()
	{
		pushedButton = ButtonID.Retire;
		if (onClickRetireButtonDelegate != null) onClickRetireButtonDelegate();
	}
}
