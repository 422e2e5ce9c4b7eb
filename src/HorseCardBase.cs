/*
 * Holds one horse card's identity, collection state and ability list, filled either from a card
 * profile table row or from saved data. TableDataSet reads the horse data number, the image name
 * and the ability keys from Ability01 through Ability15, keeping only positive IDs. Serialize and
 * Deserialize use the same keys, with abilities nested as a list of per-ability dictionaries, so
 * both must change together. Both are virtual so subclasses can add their own fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 馬カードの基本情報. カード図鑑(UserInfo.CardDirectory)の一枚でもあり、UserHorseCardの基底.
/// CardIDはカードプロフィールテーブルの行番号.
/// </summary>
public class HorseCardBase
{
	public const int LEVEL_MIN = 1;
	public const int RARITY_MIN = 1;
	public const int RARITY_MAX = 5;

	// 図鑑の取得状態
	public const int CHECK_NONE = 0;	// 未入手
	public const int CHECK_GET = 1;		// 入手済み
	public const int CHECK_NEW = 2;		// 新しく入手

	// セーブキー
	protected const string keyCardID			= "CardID";
	protected const string keyHorseDataTableID	= "HorseDataTableID";
	protected const string keyImageFileNo		= "ImageFileNo";
	protected const string keyCheckGetCard		= "CheckGetCard";
	protected const string keyAbilityList		= "AbilityList";

	/// <summary>
	/// カードID(カードプロフィールテーブルの行番号).
	/// </summary>
	public int CardID { get; set; }

	/// <summary>
	/// 馬データテーブルのID.
	/// </summary>
	public uint HorseDataTableID { get; set; }

	/// <summary>
	/// カード画像の番号.
	/// </summary>
	public string ImageFileNo { get; set; }

	/// <summary>
	/// 図鑑の取得状態.
	/// </summary>
	public int CheckGetCard { get; set; }

	/// <summary>
	/// アビリティ.
	/// </summary>
	public List<HorseAbility> AbilityList = new List<HorseAbility>();

	public HorseCardBase()
	{
		ImageFileNo = string.Empty;
	}

	/// <summary>
	/// アビリティを追加する.
	/// </summary>
	public void AddAbility(int id)
	{
		AbilityList.Add(new HorseAbility(id));
	}

	/// <summary>
	/// カードプロフィールテーブルからカードの情報をセットする.
	/// </summary>
	/// <param name="cardId">カードID(テーブルの行番号).</param>
	public void TableDataSet(int cardId)
	{
		CardProfileTable table = new CardProfileTable();
		CardID = cardId;
		// CardID is assigned before the range check, so an out-of-range ID stays on the card while
		// every other field is left unchanged.
		if (cardId < 0 || table.GetLength() <= cardId)
		{
			Assertion.AssertMessage(false, "card id out of table: " + cardId);
			return;
		}
		HorseDataTableID = (uint)table.GetInt(cardId, CardProfileTable.ValueIntKey.HorseDataNo);
		ImageFileNo = table.GetString(cardId);
		// The list is cleared so that loading a row twice does not duplicate abilities.
		AbilityList.Clear();
		// Steps through the enum by incrementing, so every value between Ability01 and Ability15
		// is read. A slot of zero or less means no ability and is skipped.
		for (CardProfileTable.ValueIntKey key = CardProfileTable.ValueIntKey.Ability01; key <= CardProfileTable.ValueIntKey.Ability15; key++)
		{
			int abilityId = table.GetInt(cardId, key);
			if (0 < abilityId)
			{
				AddAbility(abilityId);
			}
		}
	}

	/// <summary>
	/// セーブ用の辞書にする.
	/// </summary>
	public virtual Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add(keyCardID, CardID);
		// Stored as long so a uint above int.MaxValue still fits. Deserialize reads it back with
		// GetLong and casts it to uint.
		dic.Add(keyHorseDataTableID, (long)HorseDataTableID);
		dic.Add(keyImageFileNo, ImageFileNo ?? string.Empty);
		dic.Add(keyCheckGetCard, CheckGetCard);
		List<object> abilities = new List<object>();
		foreach (HorseAbility ability in AbilityList)
		{
			abilities.Add(ability.Serialize());
		}
		dic.Add(keyAbilityList, abilities);
		return dic;
	}

	/// <summary>
	/// セーブデータから読み込む.
	/// </summary>
	public virtual void Deserialize(DataAccesser accesser)
	{
		CardID = accesser.GetInt(keyCardID, 0);
		HorseDataTableID = (uint)accesser.GetLong(keyHorseDataTableID, 0);
		ImageFileNo = accesser.GetString(keyImageFileNo, string.Empty);
		// A missing state falls back to CHECK_NONE, the not-yet-obtained state.
		CheckGetCard = accesser.GetInt(keyCheckGetCard, CHECK_NONE);
		AbilityList.Clear();
		DataAccesser abilities = accesser.GetAccesser(keyAbilityList);
		if (abilities != null)
		{
			int count = abilities.GetChildCount();
			for (int i = 0; i < count; i++)
			{
				// Each ability starts with -1 and is then overwritten from child i. A missing Id
				// stays -1 and a missing Exp becomes 0.
				HorseAbility ability = new HorseAbility(-1);
				ability.Deserialize(abilities, i);
				AbilityList.Add(ability);
			}
		}
	}

	public override string ToString()
	{
		string abilities = string.Empty;
		foreach (HorseAbility ability in AbilityList)
		{
			// Each ability is written as id:exp with a trailing comma, e.g. "3:40,7:0,".
			abilities += ability.Id + ":" + ability.Exp + ",";
		}
		return string.Format("[HorseCardBase: CardID={0}, HorseDataTableID={1}, ImageFileNo={2}, CheckGetCard={3}, AbilityList={4}]", CardID, HorseDataTableID, ImageFileNo, CheckGetCard, abilities);
	}
}
