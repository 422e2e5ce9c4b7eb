/*
 * A debug panel that sends a selected gift item ID through GiftItem.SendMineGiftDebug. On its
 * first use outside the Title scene, it loads the gift item table to learn the highest usable ID.
 * The ID then steps by ±100, ±10 or ±1 and wraps between 1 and that maximum.
 */
using System;
using UnityEngine;
public class DebugMenuItemForPresentBox : DebugWindow.DebugMenuItem
{
	const int START_INDEX = 1;
	/// <summary>
	/// Static, so the table length is loaded once and shared by every instance; 0 means not loaded
	/// yet.
	/// </summary>
	static int MAX_INDEX = 0;

	bool bSendEnable = false;
	int indexID = START_INDEX;

	public override string GetCategoryName ()
	{
		return "Present";
	}

	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public override void Update()
	{
	}

	public override Vector2 OnGUI( float posX, float posY )
	{
		Vector2 size = new Vector2( 300, 256 );
		Rect rect = new Rect();
		// Outside-Title check: in the Title scene nothing is drawn and the fixed size is still
		// reported.
		if( Application.loadedLevelName.Equals( "Title" ) == true ) {
			return size;
		}

		// テーブル一回も読んでなかったら
		if( MAX_INDEX == 0 ) {
			GiftItemTable table = new GiftItemTable();
			table.Load( "Table/Share/GiftItem", true );
			// Highest selectable ID is the table length minus one; with IDs starting at 1, a table
			// of length 20 allows IDs 1 through 19.
			MAX_INDEX = table.GetTableLength() - 1;
			bSendEnable = true;
		}
		int[] indexAdd = new int[]{ 100, 10, 1 };

		for( int i = 0 ; i < indexAdd.Length; i++ ) {
			// -データ
			rect.Set( posX + 8, posY + ( i * 50 ), 100, 50 );
			
			// ーボタン
			if( GUI.Button( rect, "-" + indexAdd[i] + " <" ) ) {
				indexID -= indexAdd[i];
				if( indexID < START_INDEX ) {
					indexID = MAX_INDEX;
				}
			}
			
			// ＋ボタン
			rect.Set( posX + 8 + 200, posY + ( i * 50 ), 100, 50 );
			if( GUI.Button( rect, "> +" + indexAdd[i] ) ) {
				indexID += indexAdd[i];
				if( MAX_INDEX < indexID ) {
					indexID = START_INDEX;
				}
			}
		}

		// Three rows of 50 give 150, halved to 75, so the ID label sits halfway down the button
		// block.
		int nextPosY = ( indexAdd.Length * 50 ) >> 1;

		rect.Set( posX + 8 + 100, posY + nextPosY, 100, 50 );
		GUIStyle guiStyle = new GUIStyle();
		guiStyle.fontSize = guiStyle.fontSize << 1 ;
		guiStyle.normal.textColor = Color.red;
		GUI.Label( rect, indexID.ToString(), guiStyle );
		
		rect.Set( posX + 8, posY + ( ( indexAdd.Length + 1 ) * 50 ), 100, 50 );
		if( GUI.Button( rect, "Send" ) ) {
			// Sending is allowed only when this instance performed the table load.
			if( bSendEnable == true ) {
				GiftItem.SendMineGiftDebug( indexID );
			}
		}
		return size;
	}
}
