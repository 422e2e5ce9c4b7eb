/*
 * Fills one card cell of a list from an owned card or, when there is none, from its directory
 * entry, and reacts to taps according to the ActionType set by the screen. On the horse list, a
 * tap picks a race horse, sets a my-best horse, or opens the enclosing DrawHorseCard popup. On
 * strengthening screens it toggles the card in the shared GameInfo.SelectingHorseCard list. There
 * the first MATERIAL_CARD_MAX slots hold materials, with null for an empty slot, and the slot
 * after them holds the strengthening-only card.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カード一覧の一枚の表示. カードの情報をラベルやスプライトにセットする.
/// </summary>
public class CardDataReference : MonoBehaviour
{
	/// <summary>
	/// カードを使う画面の種類.
	/// </summary>
	public enum CardActionType
	{
		DrawHorse,			// 馬一覧
		Strengthening,		// 強化
		StrengtheningExtra,	// 強化(強化専用カード)
	}

	public UILabel labelLv;
	public UISprite spriteRarity;
	public UILabel number;
	public UILabel ExpData;
	public UISprite Candidacy;
	public UITexture cardTexture;

	/// <summary>
	/// 所持カード(図鑑のみのときはnull).
	/// </summary>
	public UserHorseCard Card { get; protected set; }
	/// <summary>
	/// 図鑑のカード.
	/// </summary>
	public HorseCardBase Directory { get; protected set; }
	/// <summary>
	/// カードを使う画面の種類.
	/// </summary>
	public CardActionType ActionType { get; protected set; }

	/// <summary>
	/// 所持カードをセットする.
	/// </summary>
	public void Set_HorseCardData(UserHorseCard card)
	{
		Set_HorseCardData(card, null, false, 0);
	}

	/// <summary>
	/// カードをセットする.
	/// </summary>
	/// <param name="card">所持カード. 図鑑のみのときはnull.</param>
	/// <param name="directory">図鑑のカード.</param>
	/// <param name="check">出走中の印を出すかどうか.</param>
	/// <param name="categoryCount">一覧での番号.</param>
	public void Set_HorseCardData(UserHorseCard card, HorseCardBase directory, bool check, int categoryCount)
	{
		Card = card;
		Directory = directory;

		HorseCardBase shown = (card != null) ? card : directory;
		if (labelLv != null)
		{
			labelLv.text = (card != null) ? "Lv." + card.Level : string.Empty;
		}
		if (spriteRarity != null)
		{
			spriteRarity.enabled = (card != null);
			if (card != null)
			{
				spriteRarity.spriteName = "04003000" + card.Rera;
			}
		}
		if (number != null)
		{
			// A zero or negative number leaves the label empty.
			number.text = (categoryCount > 0) ? categoryCount.ToString() : string.Empty;
		}
		if (ExpData != null)
		{
			ExpData.text = (card != null) ? card.CurrentExp + "/" + card.NextLevelPoint : string.Empty;
		}
		if (Candidacy != null)
		{
			Candidacy.enabled = check;
		}
		if (cardTexture != null && shown != null)
		{
			// 図鑑で未入手のカードは暗くする
			bool isGray = (card == null && directory != null && directory.CheckGetCard == HorseCardBase.CHECK_NONE);
			cardTexture = HorceCardTexture.SetSpriteCardImage(cardTexture, shown.ImageFileNo, HorceCardTexture.SPRITE_SIZE.SMALL, -1f, -1f, isGray);
		}
	}

	/// <summary>
	/// カードを使う画面の種類をセットする.
	/// </summary>
	public void SetCardActionType(CardActionType type)
	{
		ActionType = type;
	}

	/// <summary>
	/// カードがタップされたとき. 画面の種類に応じてカードを選ぶ.
	/// </summary>
	protected void OnClick()
	{
		GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		// Cells showing only a directory entry cannot be chosen and just beep.
		if (Card == null)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP);
			return;
		}
		switch (ActionType)
		{
		case CardActionType.DrawHorse:
			gameInfo.FocusHorseCard = Card;
			// MybestScene tells why the horse list was opened. With 0 the card becomes the focused
			// race horse; with 1 it is stored as the my-best horse for NextHorseBox.
			if (Application.loadedLevelName == "RaceHorseList" && gameInfo.MybestScene == 0)
			{
				// レースに出す馬を選んでレース一覧へ戻る
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE);
				SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
				break;
			}
			if (Application.loadedLevelName == "RaceHorseList" && gameInfo.MybestScene == 1)
			{
				// 選んだ馬をそのカテゴリのマイベストホースにしてマイベストへ戻る
				SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MyBestCardSet(Card, gameInfo.NextHorseBox);
				// 次の起動でサーバーへ送る
				gameInfo.SetMyBestConnectFlag(false);
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE);
				SceneChanger.ChangeScene("MyBestHorse");
				break;
			}
			// Otherwise walks up from this cell through its parents and opens the popup of the
			// nearest DrawHorseCard. Nothing happens if none is found.
			for (Transform t = transform; t != null; t = t.parent)
			{
				DrawHorseCard drawHorseCard = t.GetComponent<DrawHorseCard>();
				if (drawHorseCard != null)
				{
					drawHorseCard.PopupDraw();
					break;
				}
			}
			break;
		case CardActionType.Strengthening:
			// On the discard-selection scene cards are appended to and removed from a list without
			// slots. Otherwise material slots are filled and emptied in place.
			ToggleSelecting(gameInfo.SelectingHorseCard, gameInfo.CardSizeOver == (int)Strengthening2.SceneType.CardSelectForDiscard);
			break;
		case CardActionType.StrengtheningExtra:
			// 強化専用カードは素材の後ろの枠
			List<UserHorseCard> list = gameInfo.SelectingHorseCard;
			// Pads the list with nulls so the slot at index MATERIAL_CARD_MAX exists. For example,
			// if MATERIAL_CARD_MAX were 5 and the list held 2 entries, four nulls would be added.
			while (list.Count <= Strengthening1.MATERIAL_CARD_MAX)
			{
				list.Add(null);
			}
			// Tapping the card already in that slot clears it; any other card replaces whatever is
			// there.
			bool selected = (list[Strengthening1.MATERIAL_CARD_MAX] != null && list[Strengthening1.MATERIAL_CARD_MAX].CardListID == Card.CardListID);
			list[Strengthening1.MATERIAL_CARD_MAX] = selected ? null : Card;
			GRSPSoundPlayer.PlaySE(selected ? GRSPSoundPlayer.SE.CANCEL : GRSPSoundPlayer.SE.DECIDE);
			break;
		}
	}

	/// <summary>
	/// 選択中のカードに加える, または選択中なら外す.
	/// </summary>
	/// <param name="list">選択中のカード. 強化では素材の枠(空きはnull)の後ろに強化専用カードの枠.</param>
	/// <param name="discard">捨てるカードの選択かどうか(枠なし).</param>
	protected void ToggleSelecting(List<UserHorseCard> list, bool discard)
	{
		// Cards are matched by CardListID, not by reference.
		int index = list.FindIndex(c => c != null && c.CardListID == Card.CardListID);
		if (index >= 0)
		{
			// Discard mode removes the entry so the list stays packed. Material mode leaves a null
			// hole so the other slots keep their positions.
			if (discard)
			{
				list.RemoveAt(index);
			}
			else
			{
				list[index] = null;
			}
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CANCEL);
			return;
		}
		int empty = list.IndexOf(null);
		// A new material goes into the first null hole only when it lies among the material slots.
		// A null at or beyond MATERIAL_CARD_MAX, such as the strengthening-only slot, is never
		// filled here.
		if (!discard && 0 <= empty && empty < Strengthening1.MATERIAL_CARD_MAX)
		{
			list[empty] = Card;
		}
		else if (discard || list.Count < Strengthening1.MATERIAL_CARD_MAX)
		{
			// The card is appended while the list is shorter than MATERIAL_CARD_MAX; discard mode
			// appends with no limit.
			list.Add(Card);
		}
		else
		{
			// 素材の枠がいっぱい
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP);
			return;
		}
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE);
	}

	/// <summary>
	/// 得意距離を返す. type 0:最小 1:最大.
	/// </summary>
	public int GetBestDist(UserHorseCard card, int type)
	{
		// A null card gives 0. Otherwise type 0 returns the table's minimum and any other type the
		// maximum.
		if (card == null)
		{
			return 0;
		}
		int horseId = (int)card.HorseDataTableID;
		return (type == 0) ? HorseTable.GET_DIST_MIN(horseId) : HorseTable.GET_DIST_MAX(horseId);
	}

	/// <summary>
	/// 馬場の適性を返す. type 0:芝 1:ダート.
	/// </summary>
	public int GetFHdata(UserHorseCard card, int type)
	{
		// A null card gives 0. Otherwise type 0 returns turf and any other type dirt.
		if (card == null)
		{
			return 0;
		}
		int horseId = (int)card.HorseDataTableID;
		return (type == 0) ? HorseTable.GET_TURF(horseId) : HorseTable.GET_DIRT(horseId);
	}
}
