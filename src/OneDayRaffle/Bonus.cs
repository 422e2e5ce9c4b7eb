/*
 * Holds one roulette bonus's type, rank and accumulated total, and turns them into display values.
 * Effect values are looked up in the rank table by group ID and type. UpdateRank clamps the rank
 * to EffectRankMax and refreshes EffectValue. The sale rank is read once from group 0 when the
 * bonus is built. The string methods feed current or next-rank values into a format string the
 * caller supplies. IsStopRank returns false, so the sale and friend-point checks depend only on
 * rank.
 */
using UnityEngine;

public class Bonus {
	public enum BonusGroup
	{
		Ticket = 0,
		Bonus,
		TimeSale,
		Blank,
	}
	
	public enum BonusType
	{
		TicketRareGatsha	= 1,
		UpExp				= 2,
		GetHeart			= 3,
		UpCardDrop			= 4,
		UpStrengthening		= 5,
		FriendPoint			= 6,
		TimeSaleRareGatsha	= 7,
		
		BonusMax			= 8,
	}
	
	protected const int StopRank = 4;
	
	protected OneDayRouletteBonusRankTable rankTable;
	/// <summary>
	/// Rank at which this bonus counts as a sale; stays 0, meaning no sale rank, when the table or
	/// its group-0 row is missing.
	/// </summary>
	protected int SaleRank;


	public Bonus(OneDayRouletteBonusRankTable rankTableValue, BonusType currentType, int effectRank) {
		rankTable = rankTableValue;
		CurrentType = currentType;
		CurrentGroupID = 0;
		// Must be set before UpdateRank, which clamps against it; an effectRank of 7 is stored as
		// 5.
		EffectRankMax = 5;
		UpdateRank(CurrentGroupID, effectRank);
		TotalValue = 0;
		
		// Only the time-sale bonus costs coins; the cost is format argument {1} for heart and
		// friend point strings and {2} for the others.
		ConsumeCoin = currentType == BonusType.TimeSaleRareGatsha ? 5 : 0;
		
		if (rankTable != null) {
			OneDayRouletteBonusRankTable.BonusRankInfo info = rankTable.GetRankInfo(0, (int)CurrentType);
			if (info != null) {
				SaleRank = info.saleRank;
			}
		}
	}
	
    public BonusType	CurrentType { get; protected set; }
	public int			CurrentGroupID { get; protected set; }
	public int			EffectRank { get; protected set; }
	public int			EffectRankMax { get; protected set; }
	public float		EffectValue { get; protected set; }
	public int			TotalValue { get; protected set; }
	public int			ConsumeCoin { get; protected set; }

	/// <summary>
	/// FriendPoint and any type not listed fall through to Blank.
	/// </summary>
	public BonusGroup GetGroup()
	{
		switch (CurrentType) {
		case BonusType.TicketRareGatsha: 	return BonusGroup.Ticket;
		case BonusType.UpExp: 				return BonusGroup.Bonus;
		case BonusType.GetHeart: 			return BonusGroup.Bonus;
		case BonusType.UpCardDrop:			return BonusGroup.Bonus;
		case BonusType.UpStrengthening:		return BonusGroup.Bonus;
		case BonusType.TimeSaleRareGatsha:	return BonusGroup.TimeSale;
		}
		
		return BonusGroup.Blank;
	}
	
	/// <summary>
	/// Returns a message ID for OneDayRouletteMessageTable; FriendPoint and any unlisted type get
	/// 6.
	/// </summary>
	public int GetTypeStringID()
	{
		switch (CurrentType) {
		case BonusType.TicketRareGatsha: 	return 1;
		case BonusType.UpExp: 				return 4;
		case BonusType.UpStrengthening:		return 5;
		case BonusType.TimeSaleRareGatsha:	return 7;
		case BonusType.GetHeart: 			return 3;
		case BonusType.UpCardDrop:			return 2;
		}
		
		return 6;
	}
	
	/// <summary>
	/// Heart and friend point show the accumulated TotalValue; the other types show the effect
	/// value of the current rank.
	/// </summary>
	public string GetTypeString(string formatString)
	{
		switch (CurrentType) {
		case BonusType.GetHeart:
		case BonusType.FriendPoint:
			return string.Format(formatString, TotalValue, ConsumeCoin);
		}
		
		return string.Format(formatString, GetEffectValue(EffectRank), 0, ConsumeCoin);
	}
	
	public string GetNextTypeString(string formatString)
	{
		return string.Format(formatString, GetNextEffectValue(), 0, ConsumeCoin);
	}
	
	/// <summary>
	/// At the maximum rank the next rank is clamped, so the current value is returned again.
	/// </summary>
	protected float GetNextEffectValue()
	{
		int rank = Mathf.Min(EffectRank + 1, EffectRankMax);
		return GetEffectValue(rank);
	}
	
	/// <summary>
	/// Ranks are clamped only from above; a negative rank is kept, and GetEffectValue then yields 0
	/// for it.
	/// </summary>
	public void UpdateRank(int groupID, int rank)
	{
		CurrentGroupID = groupID;
		EffectRank = Mathf.Min(rank, EffectRankMax);
		SetEffectValue(EffectRank);
	}
	
	public void Rankup()
	{
		UpdateRank(CurrentGroupID, EffectRank + 1);
	}
	
	public void AddTotalValue(int point)
	{
		TotalValue += point;
	}
	
	
	public bool IsStopRank()
	{
		return IsStopRank(EffectRank);
	}
	
	/// <summary>
	/// Returns false for every rank, so each "!IsStopRank" term in the sale and friend-point checks
	/// is true.
	/// </summary>
	public bool IsStopRank(int targetRank)
	{
		return false;	// 5/28リリース版ではストップしない
	}
	
	public bool IsSaleRank()
	{
		return IsSaleRank(EffectRank);
	}
	
	public bool IsSaleRankNext()
	{
		return IsSaleRank(Mathf.Min(EffectRank + 1, EffectRankMax));
	}
	
	protected bool IsSaleRank(int targetRank)
	{
		// A SaleRank of 0 or less means this type has no sale rank.
		if (SaleRank <= 0)
			return false;
		
		return SaleRank == targetRank && !IsStopRank(targetRank);
	}
	
	public bool IsFriendPointRank()
	{
		return IsFriendPointRank(EffectRank);
	}
	
	public bool IsFriendPointRankNext()
	{
		return IsFriendPointRank(Mathf.Min(EffectRank + 1, EffectRankMax));
	}
	
	protected bool IsFriendPointRank(int targetRank)
	{
		switch (CurrentType) {
		case BonusType.UpExp:				
		case BonusType.UpCardDrop:			
		case BonusType.UpStrengthening:
			// Only the three up-type bonuses reach a friend-point rank, and only at the maximum;
			// with EffectRankMax 5, rank 5 qualifies and rank 4 does not.
			return targetRank >= EffectRankMax && !IsStopRank(targetRank);
		}
		
		return false;
	}
	
	public int GetFriendPointForRankMax()
	{
		// Always reads group 0, whatever CurrentGroupID is, and needs rankTable to be set, unlike
		// GetEffectValue, which checks it.
		OneDayRouletteBonusRankTable.BonusRankInfo info = rankTable.GetRankInfo(0, (int)CurrentType);
		if (info != null) {
			return info.rankMaxFP;
		}
		
		return 0;
	}
	
	
	public bool IsValid()
	{
		// Rank 0 means the bonus has not been obtained yet.
		return EffectRank > 0;
		
	}
	
	protected void SetEffectValue(int rank)
	{
		EffectValue = GetEffectValue(rank);
	}
	
	protected float GetEffectValue(int rank)
	{
		if (rankTable != null) {
			// Indexes the row's rank array by rank, so rank 2 returns rank[2]; an out-of-range
			// rank gives 0.
			OneDayRouletteBonusRankTable.BonusRankInfo rankInfo = rankTable.GetRankInfo(CurrentGroupID, (int)CurrentType);
			if (rankInfo != null) {
				if (rank >= 0 && rank < rankInfo.rank.Length) {
					return rankInfo.rank[rank];
				}
			} else {
				// With no row for the current group, the time-sale bonus still reports 2 even at
				// rank 0.
				if (CurrentType == BonusType.TimeSaleRareGatsha) {
					// 特例だが、タイムセールは次のランクに上がるまでは東次セール扱いなので、
					// 現在のランクが0であっても２倍の値を返す。グループIDが変わっても有効
					return 2;
				}
			}
		}
		
		return 0;
	}
}
