/*
 * A debug panel that shows the stored save-data version and lets a new one be chosen and written.
 * The constructor raises the shared lower bound to the current version and sets the upper bound
 * one above it. The selector therefore offers only two values. OnGUI raises bPush, and Update
 * writes the version only if it differs from the stored one.
 */
using System;
using UnityEngine;
public class DebugMenuItemForSaveVersion : DebugWindow.DebugMenuItem
{
	/// <summary>
	/// Static bounds shared by all instances; the constructor overwrites them.
	/// </summary>
	static int START_INDEX = 1;
	static int MAX_INDEX = 99;

	protected Rect rect;
	protected Vector2 size;
	protected bool bPush = false;
	protected int version = START_INDEX;

	public DebugMenuItemForSaveVersion ()
	{
		// 現在のバージョンが最大セーブバージョンを超え手いたら
		if( START_INDEX < UserInfo.GetSaveDataVersion() ) {
			// For a stored version of 3, the range becomes 3 to 4 and the selection starts at 3.
			START_INDEX = UserInfo.GetSaveDataVersion();
			version = START_INDEX;
		}
		// The range is always the lower bound and the next version above it.
		MAX_INDEX = START_INDEX + 1;
	}

	public override string GetCategoryName ()
	{
		return "SaveData";
	}

	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public override void Update()
	{
		if( bPush == true ) {
			// 現在のバージョンと変わっているなら
			if( version != UserInfo.GetSaveDataVersion() ) {
				UserInfo.SetSaveDataVersion( version );
			}
			bPush = false;
		}
	}

	public override Vector2 OnGUI( float posX, float posY )
	{
		float width = 100;
		float height = 30;
		int num = 4;
		float interval = 10;

		// 始点
		float y = posY;

		// Save Version
		rect.Set( posX, y, width, height );
		GUI.Label( rect, "CurrentVer:" + UserInfo.GetSaveDataVersion() );
		y += height + interval;

		// 切り替え

		rect.Set( posX, y, width, height );
		GUI.Label( rect, "SwitchVer:" );
		y += height;
		// -データ
		rect.Set( posX + 8, y, 100, 50 );
		
		// ーボタン
		if( GUI.Button( rect, "-1 <" ) ) {
			version--;
			// Only two values exist, so both buttons flip between them; -1 at 3 gives 4.
			if( version < START_INDEX ) {
				version = MAX_INDEX;
			}
		}
		
		// ＋ボタン
		rect.Set( posX + 8 + 200, y, 100, 50 );
		if( GUI.Button( rect, "> +1" ) ) {
			version++;
			if( MAX_INDEX < version ) {
				version = START_INDEX;
			}
		}

		rect.Set( posX + 8 + 150, y, 50, 50 );
		GUI.Label( rect, version.ToString() );
		y += height + interval;

		rect.Set( posX + 8, y + 20, 100, 50 );
		if( GUI.Button( rect, "Version Set" ) ) {
			bPush = true;
		}

		y += height + interval + 20;

		// Width is 400 (100 times 4); the height ends one row below the Version Set button.
		size.Set( width * num, y - posY + height );
		
		return size;
	}
}
