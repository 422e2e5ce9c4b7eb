/*
 * Shows reward cards one at a time in a dialog window. The static opener creates the window from a
 * prefab, copies the card list, stores the close callback and shows the first card. Each
 * OnClickNext call moves to the next card until the last one; the call after that destroys the
 * window and calls the callback once. A null or empty list, or a window that cannot be created,
 * calls the callback at once and opens nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// レースの報酬で獲得したカードを一枚ずつ見せるウィンドウ.
/// タップで次のカードへ進み、最後のカードのあとで閉じて登録した関数を呼ぶ.
/// </summary>
public class GetCardWindowController : MonoBehaviour
{
	public delegate void OnNotifyClose();

	private static string PREFAB_PATH = "Prefab/GameUI/Dialog/GetCardWindow";

	// カード画像
	public UITexture CardTexture;

	// 馬の名前
	public UILabel HorseNameLabel;

	// 何枚目か (1/3 など)
	public UILabel CountLabel;

	protected List<UserHorseCard> cardList;
	protected int cardIndex;
	protected OnNotifyClose notifyClose;

	/// <summary>
	/// ウィンドウを開く. 見せるカードが無い、またはウィンドウが作れなければすぐに閉じたことにする
	/// </summary>
	public static void OpenGetCardWindow(List<UserHorseCard> list, OnNotifyClose notifyClose)
	{
		GetCardWindowController window = null;
		if (list != null && list.Count > 0)
		{
			window = GameObjectUtility.InstantiateWithComponent<GetCardWindowController>(PREFAB_PATH);
		}
		if (window == null)
		{
			if (notifyClose != null)
			{
				notifyClose();
			}
			return;
		}

		GameObject parent = GameObject.Find("Anchor");
		if (parent != null)
		{
			window.transform.parent = parent.transform;
		}
		window.transform.localPosition = new Vector3(0.0f, 0.0f, CommonObject.ZPOS_COMMONDIALOG);
		window.transform.localScale = Vector3.one;

		// The list is copied, so later changes to the caller's list do not change what the window
		// shows.
		window.cardList = new List<UserHorseCard>(list);
		window.notifyClose = notifyClose;
		window.ShowCard(0);
	}

	// ウィンドウのタップ: 次のカードへ、最後なら閉じる
	public void OnClickNext()
	{
		if (cardList == null)
		{
			return;
		}
		if (cardIndex + 1 < cardList.Count)
		{
			ShowCard(cardIndex + 1);
			return;
		}

		// The callback is taken and both fields are cleared before Destroy, so a second tap before
		// the object is gone returns early instead of calling the callback again.
		OnNotifyClose callback = notifyClose;
		cardList = null;
		notifyClose = null;
		Destroy(gameObject);
		if (callback != null)
		{
			callback();
		}
	}

	private void ShowCard(int index)
	{
		cardIndex = index;
		UserHorseCard card = cardList[index];

		if (CardTexture != null)
		{
			CardTexture = HorceCardTexture.SetSpriteCardImage(CardTexture, card.ImageFileNo);
		}
		if (HorseNameLabel != null)
		{
			HorseNameLabel.text = HorseTable.GetHorseName(card.HorseDataTableID);
		}
		if (CountLabel != null)
		{
			// For example, index 0 of three cards shows "1/3".
			CountLabel.text = (index + 1) + "/" + cardList.Count;
		}
	}
}
