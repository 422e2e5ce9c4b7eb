/*
 * A debug panel that adds to or subtracts from the target user's experience, card slots, stamina,
 * stamina stock, friend points and GR coins. OnGUI only stores one pending amount per stat. Update
 * applies each non-zero amount through CommonObject.Instance.TargetUserInfo and resets it to 0.
 * The amounts are assigned, not summed, so if two buttons for the same stat are pressed before an
 * Update, only the later one applies.
 */
using UnityEngine;
public class DebugMenuItemForUserInfo : DebugWindow.DebugMenuItem
{
	protected Rect rect;
	protected Vector2 size;
	/// <summary>
	/// Pending amounts for each stat; 0 means nothing is pending.
	/// </summary>
	protected int addExp;
	protected int addCardSlot;
	protected int addStamina;
	protected int addStaminaStock;
	protected int addFriendPT;
	protected int addGRCoin;
	protected bool bAllCardGet;		// カードを全部入手したかどうか
	protected bool bSpCardGet;		// 限定カードを全部入手したかどうか

	public DebugMenuItemForUserInfo ()
	{

	}

	public override string GetCategoryName ()
	{
		return "UserInfo";
	}

	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public override void Update()
	{
		// Each stat is applied and cleared on its own, so the same stat is never applied twice.
		if( addExp != 0 ) {
			CommonObject.Instance.TargetUserInfo.AddCurrentExp( addExp );
			addExp = 0;
		}
		if( addCardSlot != 0 ) {
			CommonObject.Instance.TargetUserInfo.AddCardListSize( addCardSlot );
			addCardSlot = 0;
		}
		if( addStamina != 0 ) {
			// RaceEntryStamina receives the negated button value (see OnGUI), so the button
			// labelled 10 passes -10.
			CommonObject.Instance.TargetUserInfo.RaceEntryStamina( addStamina );
			addStamina = 0;
		}
		if( addStaminaStock != 0 ) {
			CommonObject.Instance.TargetUserInfo.StaminaMedicineAdd( addStaminaStock );
			addStaminaStock = 0;
		}
		if( addFriendPT != 0 ) {
			CommonObject.Instance.TargetUserInfo.AddFriendPoint( addFriendPT );
			addFriendPT = 0;
		}
		if( addGRCoin != 0 ) {
			CommonObject.Instance.TargetUserInfo.AddGRCoin( addGRCoin );
			addGRCoin = 0;
		}
	}

	public override Vector2 OnGUI( float posX, float posY )
	{
		float width = 100;
		float height = 30;
		int num = 3;
		int importantNum = 4;
		float interval = 10;
		int add = 0;

		// 始点
		float y = posY;
		// Experience buttons start at +100 and multiply by 10: +100, +1000, +10000, +100000.
		add = 100;
		// Exp -> 最大レベルが決まっていないことも否定にできないのでバーにはしない
		rect.Set( posX, y, width, height );
		GUI.Box( rect, "Exp:" );
		for( int i = 0 ; i < importantNum ; i++ ) {
			rect.Set( posX + width + ( 60 * i ), y, 60, height );
			if( GUI.Button( rect, "+" + add ) == true ) {
				addExp = add;
			}
			add *= 10;
		}
		y += interval + height;

		// CardSlot
		add = 1;
		rect.Set( posX, y, width, height );
		GUI.Box( rect, "CardSlot:" );
		for( int i = 0 ; i < num ; i++ ) {
			rect.Set( posX + width + ( 40 * i ), y, 40, height );
			if( GUI.Button( rect, "+" + add ) == true ) {
				addCardSlot = add;
			}
			add *= 10;
		}
		
		y += interval + height;
		
		// Stamina
		int[] staminaAdd = new int[]{ -10, -1, 1, 10 };
		rect.Set( posX, y, width, height );
		GUI.Box( rect, "Stamina:" );
		for( int i = 0 ; i < importantNum ; i++ ) {
			rect.Set( posX + width + ( 40 * i ), y, 40, height );
			if( GUI.Button( rect, string.Empty + staminaAdd[i] ) == true ) {
				// Stamina is negated before storing, unlike stamina stock below, which keeps the
				// button's sign.
				addStamina = -staminaAdd[i];
			}
		}
		y += interval + height;

		// Stamina Stock
		int[] medAdd = new int[]{ -10, -1, 1, 10 };
		rect.Set( posX, y, width, height );
		GUI.Box( rect, "Stamina_Stock:" );
		for( int i = 0 ; i < importantNum ; i++ ) {
			rect.Set( posX + width + ( 40 * i ), y, 40, height );
			if( GUI.Button( rect, string.Empty + medAdd[i] ) == true ) {
				addStaminaStock = medAdd[i];
			}
		}
		y += interval + height;
		
		// Friend point buttons: +100, +1000, +10000.
		add = 100;
		for( int i = 0 ; i < num ; i++ ) {
			rect.Set( posX + ( width * i ), y, width, height );
			if( GUI.Button( rect, "FP +" + add ) == true ) {
				addFriendPT = add;
			}
			add *= 10;
		}
		y += interval + height;
		// GR coin buttons subtract 1, 10, 100 and 1000; the next row adds the same amounts.
		add = 1;
		for( int i = 0 ; i < importantNum ; i++ ) {
			rect.Set( posX + ( width * i ), y, width, height );
			if( GUI.Button( rect, "GR -" + add ) == true ) {
				addGRCoin = -add;
			}
			add *= 10;
		}
		y += interval + height;
		add = 1;
		for( int i = 0 ; i < importantNum ; i++ ) {
			rect.Set( posX + ( width * i ), y, width, height );
			if( GUI.Button( rect, "GR +" + add ) == true ) {
				addGRCoin = add;
			}
			add *= 10;
		}
		
		// Width is 400 (four 100-wide columns); the height ends after the last GR row.
		size.Set( width * importantNum, y - posY + height );
		
		return size;
	}
}
