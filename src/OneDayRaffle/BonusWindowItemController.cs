/*
 * Shows one bonus row: an icon, a name label, a status label and a rank label. The window
 * controller calls SetMessage first and then SetInformation. SetInformation picks the icon sprite
 * and scale by type and formats the name from the stored type string. It also runs a TweenAlpha
 * only on time-sale rows and writes the rank mark. Update rewrites the status label every frame,
 * and it is always set to empty text.
 */
using UnityEngine;

public class BonusWindowItemController : MonoBehaviour {
    public UISprite		MarkObject;
    public UILabel		ItemNameObject;
	public UILabel		StatusObject;
    public UILabel		RankObject;

	public Bonus		targetBonus;
	protected bool		nextRank;
	
	//------------------------
	// 表示メッセージ
	//
	protected string	statusEndString;
	protected string	statusTypeString;
	//
	//------------------------

	void Update()
	{
		SetStatusText(targetBonus);
	}
	
	public void SetMessage(string endString, string typeString)
	{
		statusEndString = endString;
		statusTypeString = typeString;
	}
	
	public void SetColor(Color targetColor)
	{
		if (MarkObject != null) {
			MarkObject.color = targetColor;
		}
		
		if (ItemNameObject != null) {
			ItemNameObject.color = targetColor;
		}
		
		if (RankObject != null) {
			RankObject.color = targetColor;
		}
	}
	
	public void SetInformation(Bonus bonus, bool showNextRank, bool isTimeSale)
	{
		if (MarkObject != null) {
			string spriteName = string.Empty;
			
			Vector3 scale = MarkObject.transform.localScale;
			
			// FriendPoint and any unlisted type share the time-sale sprite through the default
			// case.
			switch (bonus.CurrentType) {
			case Bonus.BonusType.TicketRareGatsha:
				spriteName = "130080002";
				
				scale.Set(37, 36, scale.z);
				break;
				
			case Bonus.BonusType.UpExp:
			case Bonus.BonusType.GetHeart:
			case Bonus.BonusType.UpCardDrop:
			case Bonus.BonusType.UpStrengthening:
				spriteName = "130080004";
				
				scale.Set(45, 45, scale.z);
				break;
			
			case Bonus.BonusType.TimeSaleRareGatsha:
				spriteName = "130080003";
				
				scale.Set(45, 45, scale.z);
				break;
			
			default:
				spriteName = "130080003";

				scale.Set(45, 45, scale.z);
				break;
			}
			
			if (!string.IsNullOrEmpty(spriteName)) {
				MarkObject.spriteName = spriteName;
				
				MarkObject.transform.localScale = scale;
			}
		}
		
		if (ItemNameObject != null) {
			// 現在のランク＋段階をする場合はnextRankを使う
            ItemNameObject.text = bonus == null ? string.Empty : showNextRank ? bonus.GetNextTypeString(statusTypeString) : bonus.GetTypeString(statusTypeString);
			
			
			TweenAlpha alpha = ItemNameObject.gameObject.GetComponent<TweenAlpha>();
			if (alpha != null) {
				if (isTimeSale) {
					alpha.enabled = true;
				}
				else {
					alpha.enabled = false;
				}
			}
		}
		
		SetStatusText(bonus);
		// Time-sale rows never show a rank mark.
		SetRankText(bonus, showNextRank && !isTimeSale);
		
		targetBonus = bonus;
	}
	
	protected void SetStatusText(Bonus bonus)
	{
		string statusString = string.Empty;

		if (StatusObject != null) {
			StatusObject.text = statusString;
		}
	}
	
	protected void SetRankText(Bonus bonus, bool isShow)
	{
		string rankString = string.Empty;
		if (bonus != null && isShow) {
			// Ticket rows get no mark, single-level types get "●" once ranked, and the others
			// index by rank: rank 1 shows "②", ranks 3 to 5 show "●", and any other rank shows
			// nothing.
			switch (bonus.CurrentType) {
			case Bonus.BonusType.TicketRareGatsha:
				break;
			
			case Bonus.BonusType.GetHeart:
			case Bonus.BonusType.FriendPoint:
			case Bonus.BonusType.TimeSaleRareGatsha:
				if (0 < bonus.EffectRank) {
					rankString = "●";
				}
				break;
			
			default:
				string[] rankArray = new string[] { "①", "②", "③", "●", "●", "●" };
				if (0 <= bonus.EffectRank && bonus.EffectRank < rankArray.Length) {
					rankString = rankArray[bonus.EffectRank];
				}
				break;
			}
		}
		
		if (RankObject != null) {
			RankObject.text = rankString;
		}
	}
}
