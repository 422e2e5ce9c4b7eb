using UnityEngine;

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
	/// 得意距離を返す. type 0:最小 1:最大.
	/// </summary>
	public int GetBestDist(UserHorseCard card, int type)
	{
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
		if (card == null)
		{
			return 0;
		}
		int horseId = (int)card.HorseDataTableID;
		return (type == 0) ? HorseTable.GET_TURF(horseId) : HorseTable.GET_DIRT(horseId);
	}
}
