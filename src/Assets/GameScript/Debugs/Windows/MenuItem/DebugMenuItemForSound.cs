/*
 * A debug panel that steps through the GRSPSoundPlayer BGM and SE enums, shows the selected
 * member's name and plays it. The indices are clamped, not wrapped, to the range from START to MAX
 * - 1. Only the Play buttons trigger sound.
 */
using System;
using UnityEngine;
public class DebugMenuItemForSound : DebugWindow.DebugMenuItem
{
	private Vector2 itemSize;

	private Rect guiRect;

	// 現在設定されている BGM の識別番号です。
	private int currentBGMIndex = (int)GRSPSoundPlayer.BGM.START;

	// 現在設定されている SE の識別番号です。
	private int currentSEIndex = (int)GRSPSoundPlayer.SE.START;

	public DebugMenuItemForSound ()
	{
		
	}
	
	
	public override string GetCategoryName ()
	{
		return "Sound";
	}
	
	public override void Update()
	{
		
	}
	
	public override Vector2 OnGUI( float posX, float posY )
	{
		itemSize.Set(438,106);
		
		guiRect.Set( posX + 8, posY, 100, 50 );
		if( GUI.Button( guiRect, "<") )
		{
			// Clamped: pressing at START leaves the index at START.
			currentBGMIndex = Mathf.Max( currentBGMIndex - 1, (int)GRSPSoundPlayer.BGM.START );
		}
		
		guiRect.Set( posX + 8 + 200, posY, 100, 50 );
		if( GUI.Button( guiRect, ">") )
		{
			// MAX is treated as an exclusive end, so the last selectable value is MAX - 1.
			currentBGMIndex = Mathf.Min( currentBGMIndex + 1, (int)GRSPSoundPlayer.BGM.MAX - 1 );
		}
		
		guiRect.Set( posX + 8 + 100, posY, 100, 50 );
		// Enum.GetName returns null when no member has this value, in which case the label shows
		// no text.
		GUI.Label( guiRect, Enum.GetName( typeof( GRSPSoundPlayer.BGM ), currentBGMIndex ) );
		
		guiRect.Set( posX + 8 + 300, posY, 120, 50 );
		if( GUI.Button( guiRect, "Play BGM") )
		{
			GRSPSoundPlayer.PlayBGM( (GRSPSoundPlayer.BGM)currentBGMIndex, 100 );
		}
		
		guiRect.Set( posX + 8, posY + 70, 100, 50 );
		if( GUI.Button( guiRect, "<") )
		{
			currentSEIndex = Mathf.Max( currentSEIndex - 1, (int)GRSPSoundPlayer.SE.START );
		}
		
		guiRect.Set( posX + 8 + 200, posY + 70, 100, 50 );
		if( GUI.Button( guiRect, ">") )
		{
			currentSEIndex = Mathf.Min( currentSEIndex + 1, (int)GRSPSoundPlayer.SE.MAX - 1 );
		}
		
		guiRect.Set( posX + 8 + 100, posY + 70, 100, 50 );
		GUI.Label( guiRect, Enum.GetName( typeof( GRSPSoundPlayer.SE ), currentSEIndex ) );
		
		guiRect.Set( posX + 8 + 300, posY + 70, 120, 50 );
		if( GUI.Button( guiRect, "Play SE") )
		{
			// The SE row repeats the BGM row 70 pixels lower.
			GRSPSoundPlayer.PlaySE( (GRSPSoundPlayer.SE)currentSEIndex, 100, false );
		}
		return itemSize;
	}
}
