/*
 * Owns the day's bonus list and its two flags, and persists them. LoadTable must run before
 * ResetBonusForDayEnd or Deserialize, because every Bonus takes the rank table it is built with. A
 * day reset rebuilds seven bonuses at rank 0. UpdateBonusRank then applies server ranks per type.
 * Serialize and Deserialize round-trip the list through a MessagePack dictionary. Only type, rank
 * and total are stored for each bonus, so a restored bonus uses group 0 until ranks are synced
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusList
{
	protected OneDayRouletteBonusRankTable rankTable;
	
	/// <summary>
	/// Cleared by the day reset and saved as 1 or 0 under KeyIsOpenOneDayRaceValue.
	/// </summary>
	protected bool isOpenOneDayRace;


	protected List<Bonus> bonusList = new List<Bonus>();
	
	protected int OneDayRaceCount = 5;
	
	
	//------------------------
	// セーブキー
	//
	const string KeyChild = "Child";
	/// <summary>
	/// Each bonus is saved as KeyChild plus its index (Child0, Child1, …), and ChildNum says how
	/// many to read back.
	/// </summary>
	const string KeyChildNum = "ChildNum";
	const string KeyCurrentType = "Type";
	const string KeyEffectRank = "Rank";
	const string KeyTotalValue = "Total";
	const string KeyIsOpenOneDayRaceValue = "OneDayRace";
	const string KeyReservedReset = "ReservedReset";
	//
	//------------------------
	
	
	/// <summary>
	/// 使わないでください。
	/// 必服のため
	/// </summary>
	public BonusList()
	{
		
	}
	public BonusList(string bonusListText)
	{
		
	}
	
	/// <summary>
	/// Only set by SetReservedReset and cleared by the day reset; it is saved and restored with the
	/// list.
	/// </summary>
	public bool reservedReset = false;
	public void SetReservedReset()
	{
		reservedReset = true;
	}
	
	/// <summary>
	/// 日付が変わった際の処理
	/// </summary>
	public void ResetBonusForDayEnd()
	{
		// The insertion order here fixes the order of GetBonusList and of every loop below; rank 0
		// leaves each bonus invalid until ranks arrive.
		bonusList.Clear();
		bonusList.Add(new Bonus(rankTable, Bonus.BonusType.TicketRareGatsha,	0));
		bonusList.Add(new Bonus(rankTable, Bonus.BonusType.UpExp,				0));
		bonusList.Add(new Bonus(rankTable, Bonus.BonusType.GetHeart,			0));
		bonusList.Add(new Bonus(rankTable, Bonus.BonusType.UpStrengthening,		0));
		bonusList.Add(new Bonus(rankTable, Bonus.BonusType.UpCardDrop,			0));
		bonusList.Add(new Bonus(rankTable, Bonus.BonusType.FriendPoint,			0));
		bonusList.Add(new Bonus(rankTable, Bonus.BonusType.TimeSaleRareGatsha,	0));
		
		isOpenOneDayRace = false;
		reservedReset    = false;
	}
	
	/// <summary>
	/// サーバとの同期処理など
	/// </summary>
	public void UpdateBonusRank(int groupID, int[] item)
	{
		for (int i = 0; i < bonusList.Count; i++) {
			Bonus bonus = bonusList[i];
			if (bonus != null) {
				// The array is indexed by the enum value (1 to 7), so it needs at least 8 entries
				// and item[0] is never read; UpExp reads item[2].
				int rank = item[(int)bonus.CurrentType];
				bonus.UpdateRank(groupID, rank);
			}
		}
	}
	
	/// <summary>
	/// 1日レースの回数を設定する
	/// </summary>
	public void SetOneDayRaceCount(int oneDayCount)
	{
		OneDayRaceCount = oneDayCount;
	}
	
	/// <summary>
	/// 有効なボーナスが存在するかどうか
	/// </summary>
	public bool ExistValidBonus()
	{
		for (int i = 0; i < bonusList.Count; i++) {
			Bonus bonus = bonusList[i];
			if (bonus != null && bonus.IsValid()) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 有効なボーナスを列挙する
	/// </summary>
	public List<Bonus> GetValidBonus()
	{
		List<Bonus> validList = new List<Bonus>();
		for (int i = 0; i < bonusList.Count; i++) {
			Bonus bonus = bonusList[i];
			if (bonus != null && bonus.IsValid()) {
				validList.Add(bonus);
			}
		}
		return validList;
	}
	
	/// <summary>
	/// 全種類のボーナスを獲得しているかどうか
	/// </summary>
	public bool IsAllHit()
	{
		// Null entries are skipped, so an empty list counts as all hit.
		for (int i = 0; i < bonusList.Count; i++) {
			Bonus bonus = bonusList[i];
			if (bonus != null && !bonus.IsValid()) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// 終了しているかどうか
	/// </summary>
	public bool IsEnd()
	{
		// Returns false for every state, so the list never reports itself as ended.
		return false;	// 5/28リリース版ではストップしない
	}
	
	public void SetOpenOneDayRace(bool isOpen)
	{
		isOpenOneDayRace = isOpen;
	}
	
	public bool IsOpenOneDayRace()
	{
		bool isOpen = isOpenOneDayRace;
		
		return isOpen;
	}
	
	/// <summary>
	/// ボーナスの一覧
	/// </summary>
	public List<Bonus> GetBonusList()
	{
		// Returns the live list, so a caller's changes alter this object's state.
		return bonusList;
	}
	
	public Bonus GetBonus(Bonus.BonusType targetType)
	{
		// Returns the first bonus of the type, or null when none exists, for example before the
		// first reset or load.
		for (int i = 0; i < bonusList.Count; i++) {
			Bonus bonus = bonusList[i];
			if (bonus != null && bonus.CurrentType == targetType) {
				return bonus;
			}
		}
		return null;
	}
	
	public Bonus GetValidBonus(Bonus.BonusType targetType)
	{
		Bonus bonus = GetBonus(targetType);
		if (bonus != null && bonus.IsValid()) {
			return bonus;
		}
		return null;
	}
	
	/// <summary>
	/// ポイント加算
	/// </summary>
	public void AddTotalPoint(Bonus.BonusType targetType, int point)
	{
		Bonus bonus = GetBonus(targetType);
		if (bonus != null) {
			bonus.AddTotalValue(point);
		}
	}
	
	public void LoadTable()
	{
		rankTable = new OneDayRouletteBonusRankTable();
		rankTable.Load("Table/Share/OneDayRouletteBonusRank", true);
	}
	
	/// <summary>
	/// シリアライズ
	/// </summary>
	public byte[] Serialize()
	{
		// Null entries are not skipped, unlike in the queries above.
		Dictionary<string, object> rootDictionary = new Dictionary<string, object>();
		for (int i = 0; i < bonusList.Count; i++) {
			Bonus bonus = bonusList[i];
			
			Dictionary<string, object> childDictionary = new Dictionary<string, object>();
			childDictionary.Add(KeyCurrentType, (int)bonus.CurrentType);
			childDictionary.Add(KeyEffectRank,  bonus.EffectRank);
			childDictionary.Add(KeyTotalValue,  bonus.TotalValue);
			
			rootDictionary.Add(KeyChild + i, childDictionary);
		}
		
		rootDictionary.Add(KeyChildNum, bonusList.Count);
		rootDictionary.Add(KeyIsOpenOneDayRaceValue, isOpenOneDayRace ? 1 : 0);
		rootDictionary.Add(KeyReservedReset, reservedReset ? 1 : 0);
		
		MsgPackSerializer	serializer = new MsgPackSerializer();
		DeliveryData		outData		= null;
		
		serializer.Serialize(rootDictionary, out outData);
		
		// Returns the byte array from the serializer's output, ready to be passed back to
		// Deserialize.
		return outData.bytes;
	}
	
	
	public void Deserialize(byte[] data)
	{
		try {
			MsgPackDeserializer	deserializer = new MsgPackDeserializer();
			DeliveryDataForBytes	outData		= new DeliveryDataForBytes(data);
			
			System.Collections.IDictionary		rootDictionary = deserializer.Deserialize(outData);
			DataAccesser	rootAcc			= new DictionaryAccesser(rootDictionary);
			
			// The list is replaced before reading; if an exception is thrown partway, the bonuses
			// read so far remain.
			this.bonusList = new List<Bonus>();
			
			int childNum = rootAcc.GetInt(KeyChildNum, 0);
			this.isOpenOneDayRace = rootAcc.GetInt(KeyIsOpenOneDayRaceValue, 0) != 0;
			this.reservedReset = rootAcc.GetInt(KeyReservedReset, 0) != 0;
			
			for (int i = 0; i < childNum; i++) {
				DataAccesser childAcc = rootAcc.GetAccesser(KeyChild + i);
				
				// A child without a stored type becomes a FriendPoint bonus.
				Bonus.BonusType type = (Bonus.BonusType)childAcc.GetInt(KeyCurrentType, (int)Bonus.BonusType.FriendPoint);
				int		rank  = childAcc.GetInt(KeyEffectRank, 0);
				int		total = childAcc.GetInt(KeyTotalValue, 0);
				
				// The constructor uses group 0 and clamps the rank to 5, so a stored rank of 8
				// comes back as 5.
				Bonus	bonus = new Bonus(rankTable, type, rank);
				bonus.AddTotalValue(total);
				
				bonusList.Add(bonus);
			}
		} catch (System.Exception e) {
			// Any failure is reported through Assertion instead of propagating to the caller.
			Assertion.AssertMessage(false, "BonusList.cs Deserialize e:" + e);
		}
	}
}
