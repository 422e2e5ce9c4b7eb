/*
 * Confirmation dialog that lists the cards to be lost. Callers fill the list with ClearDropCard
 * and AddDropCard, then SetupDropCards rebuilds one prefab per card under the grid. Each button
 * handler records its ButtonID and raises its own event, and Show(false) hides the object and
 * reports the last recorded button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// リトライしないと手に入れたカードを失うときの確認ダイアログ。失うカードを並べて見せる。
/// ボタンで登録した関数を呼び、閉じ終わると押されたボタンを知らせる。
/// </summary>
public class RetryReconfirmationDropDialog : MonoBehaviour
{
	public enum ButtonID
	{
		Retry,
		ComeAgain,
		Retire,
	}

	public UIGrid cardGrid;			// 失うカードを並べる所
	public GameObject cardPrefab;	// カード 1 枚の表示

	public event Action onClickRetryButtonDelegate;
	public event Action onClickComeAgainButtonDelegate;
	public event Action onClickRetireButtonDelegate;
	public event Action<ButtonID> onFinishCloseDialogDelegate;

	protected List<UserHorseCard> dropCards = new List<UserHorseCard>();
	/// <summary>
	/// Closing with no button pressed reports Retire, and the value is not reset between openings.
	/// </summary>
	protected ButtonID pushedButton = ButtonID.Retire;

	public void ClearDropCard()
	{
		dropCards.Clear();
	}

	public void AddDropCard(UserHorseCard card)
	{
		dropCards.Add(card);
	}

	/// <summary>
	/// 失うカードの数だけ表示を並べる
	/// </summary>
	public void SetupDropCards()
	{
		if (cardGrid == null || cardPrefab == null)
		{
			return;
		}
		// The children are copied to a list before being destroyed, and the grid's own transform,
		// which GetComponentsInChildren also returns, is skipped.
		foreach (Transform child in new List<Transform>(cardGrid.transform.GetComponentsInChildren<Transform>()))
		{
			if (child != cardGrid.transform) Destroy(child.gameObject);
		}
		foreach (UserHorseCard card in dropCards)
		{
			GameObject obj = Instantiate(cardPrefab) as GameObject;
			obj.transform.parent = cardGrid.transform;
			obj.transform.localScale = Vector3.one;
			// The prefab must carry CardDataReference; otherwise this line throws.
			obj.GetComponent<CardDataReference>().Set_HorseCardData(card);
		}
		cardGrid.Reposition();
	}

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
