/*
 * Lays out the bonus window. It clears earlier rows, then creates one row per bonus with a
 * separator line between rows. Each row gets a message from OneDayRouletteMessageTable, its
 * information and a color. The background is stretched to the stacked height, and the total height
 * is returned to the caller. The message table can be supplied through SetMessageTable; otherwise
 * it is loaded on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusWindowController : MonoBehaviour {
	/// <summary>
	/// Message ID of the end string passed to every row.
	/// </summary>
	protected const int		ID_ENDSTRING		= 11;
	protected const int		ID_OVERHOURSTRING	= 12;
	protected const int		ID_MINITESTRING		= 13;
	
    public GameObject BonusItemPrefab;
    public GameObject LinePrefab;
	
	public GameObject ItemRoot;
	
	public UISprite	Background;
	
	protected float windowHeight;
	
	protected OneDayRouletteMessageTable messageTable;
	
	//------------------------
	//ボーナスの色
	//
    protected Color[] bonusColor = new Color[]{
		new Color(243.0f / 255.0f, 143.0f / 255.0f, 127.0f / 255.0f),
		new Color(252.0f / 255.0f, 238.0f / 255.0f, 113.0f / 255.0f),
		new Color(221.0f / 255.0f, 132.0f / 255.0f, 240.0f / 255.0f),
		new Color(111.0f / 255.0f, 238.0f / 255.0f, 107.0f / 255.0f),
	};
	//
	//------------------------
	
	
	public void SetMessageTable(OneDayRouletteMessageTable table)
	{
		messageTable = table;
	}
	
	/// <summary>
	/// Rows stack downward from y = -24, each item taking 30 and each separator 32; three bonuses
	/// end at -24-90-64 = -178, the background becomes 208 and the result 268.
	/// </summary>
	public float SetBonusList(BonusList sourceList, List<Bonus> bonusList, bool showNextRank)
    {
        // Only logs; building continues with the missing prefab.
        if (BonusItemPrefab == null || LinePrefab == null) {
            Debug.LogError("prefab is null");
        }
		
        Vector3 position = Vector3.zero;
		
        float localPosY = -24.0f;
		
		Transform parent = GetParentTransform();
		int bonusCount = 0;
		
		float itemHeight = 30.0f;
		float lineHeight = 32.0f;
		float marginHeight = 30.0f;
		
		// Removes the rows of an earlier call before new ones are parented.
		ClearChild();
		
		if (messageTable == null) {
			messageTable = new OneDayRouletteMessageTable();
			messageTable.Load("Table/Download/OneDayRouletteMessage", true);
		}
		
		string endString = messageTable == null ? null : messageTable.GetMessage(ID_ENDSTRING);
		
        for (int i = 0; i < bonusList.Count; i++) {
			BonusWindowItemController itemController = GameObjectUtility.InstantiateWithComponent<BonusWindowItemController>(BonusItemPrefab);
			if (itemController != null) {
				itemController.transform.parent = parent;
				
				bool isTimeSale = false;
				bool isSaleRank = bonusList[i].IsSaleRankNext();
				
				// The next rank is a sale rank but the time sale is not active yet, so the row
				// shows the time-sale message built from that bonus's values and flags itself as a
				// time-sale row. The list must contain a TimeSaleRareGatsha bonus.
				if (showNextRank && isSaleRank && sourceList.GetValidBonus(Bonus.BonusType.TimeSaleRareGatsha) == null) {
					// 次のランクがセールランクであり、かつタイムセールが有効化されていない場合は
					// ●タイムセールのレア以上確定を有効にするには、のメッセージを表示
					Bonus saleBonus = sourceList.GetBonus(Bonus.BonusType.TimeSaleRareGatsha);
					string format = messageTable.GetMessage(saleBonus.GetTypeStringID());
					
					itemController.SetMessage(endString,
											  string.Format(format, saleBonus.EffectValue, 0, saleBonus.ConsumeCoin));
											
					isTimeSale = true;
				}
				else if (showNextRank && (bonusList[i].IsFriendPointRankNext() || (isSaleRank && sourceList.GetValidBonus(Bonus.BonusType.TimeSaleRareGatsha) != null))) {
					// ●アップの次のランクが友情ランクであり、FPmaxの表示が行えない場合
					Bonus fpBonus = sourceList.GetBonus(Bonus.BonusType.FriendPoint);
					// Reached when the next rank is the friend-point rank, or a sale rank with the
					// time sale already active; the row shows the friend-point message with this
					// bonus's rank-max friend points.
					string format = messageTable.GetMessage(fpBonus.GetTypeStringID());
					
					itemController.SetMessage(endString,
											  string.Format(format, bonusList[i].GetFriendPointForRankMax(), 0, bonusList[i].ConsumeCoin));
				}
				else {
					// ボーナスの種類ごとのメッセージを表示する
					itemController.SetMessage(endString,
											  messageTable == null ? string.Empty : messageTable.GetMessage(bonusList[i].GetTypeStringID()));
				}
				
				// Must come after SetMessage, because SetInformation formats the name from the
				// stored type string.
				itemController.SetInformation(bonusList[i], showNextRank, isTimeSale);
				
				// bonusCount is passed by reference, so successive Bonus-group rows take
				// successive colors.
				SetColor(bonusList[i], itemController, ref bonusCount, showNextRank);
				
                itemController.transform.localScale = Vector3.one;
                position.Set(0.0f, localPosY, 0.0f);
                itemController.transform.localPosition = position;
				
                localPosY -= itemHeight;
            }
			
			// No separator is placed after the last row.
			if (i < bonusList.Count - 1) {
				// 最後の線を非表示するように変更
				GameObject lineItem = GameObjectUtility.Instantiate(LinePrefab);
				if (lineItem != null ) {
					lineItem.transform.parent = parent;
					
					lineItem.transform.localScale = Vector3.one;
					position.Set(0.0f, localPosY, 0.0f);
					
					lineItem.transform.localPosition = position;
					
					localPosY -= lineHeight;
				}
			}
        }
		
		// Uses the final y position plus one item height; -178 gives 208.
		float backgroundHeight = -localPosY + itemHeight;
		
		
		if (Background != null) {
			Vector3 backgroundScale = Background.transform.localScale;
			
			backgroundScale.Set(backgroundScale.x, backgroundHeight, backgroundScale.z);
			Background.transform.localScale = backgroundScale;
		}
		
		float returnHeight = backgroundHeight + itemHeight + marginHeight;
		
		return returnHeight;
	}
	
	protected Transform GetParentTransform()
	{
		// Without an ItemRoot, rows are parented to this object itself.
		if (ItemRoot == null) {
			return gameObject.transform;
		}
		
		return ItemRoot.transform;
	}
	
	protected void ClearChild()
	{
		Transform parent = GetParentTransform();
		
		int childCount = parent.childCount;
		// Unity defers destruction to the end of the frame, so childCount and the indexes stay
		// valid during this loop.
		for (int i = 0; i < childCount; i++) {
			Transform child = parent.GetChild(i);
			DestroyObject(child.gameObject);
		}
	}
	
	
	protected void SetColor(Bonus bonus, BonusWindowItemController controller, ref int bonusCount, bool showNextRank)
	{
		if (showNextRank) {
			Bonus.BonusGroup group = bonus.GetGroup();
			switch (group) {
			case Bonus.BonusGroup.Ticket:
				// チケットの色
				controller.SetColor(new Color(242.0f / 255.0f, 229.0f / 255.0f, 161.0f / 255.0f));
				break;
			case Bonus.BonusGroup.Bonus:
				// ボーナスの色
				controller.SetColor(bonusColor[Mathf.Max(0, Mathf.Min(bonusCount, bonusColor.Length - 1))]);
				bonusCount++;
				break;
			case Bonus.BonusGroup.TimeSale:
				// タイムセールの色
				controller.SetColor(new Color(251.0f / 255.0f, 237.0f / 255.0f, 114.0f / 255.0f));
				break;
			default:
				// 省略系の色
				controller.SetColor(new Color(158.0f / 255.0f, 186.0f / 255.0f, 249.0f / 255.0f));
				break;
			}
		}
		else {
			// ボーナスすべて獲得
			controller.SetColor(Color.white);
		}
	}
}
