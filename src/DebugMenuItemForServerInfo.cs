/*
 * A debug panel that draws showText as a single label sized to fit the text. It reports the text's
 * measured width and a fixed height of 30. It shares the common category name with the reset
 * panel.
 */
using UnityEngine;
public class DebugMenuItemForServerInfo : DebugWindow.DebugMenuItem
{
	private Vector2 itemSize;
	private Rect guiRect;
	protected string showText = string.Empty;
	protected Vector2 showSize = Vector2.zero;
	public DebugMenuItemForServerInfo ()
	{
		
	}

	/// <summary>
	/// カテゴリ名
	/// </summary>
	public override string GetCategoryName ()
	{
		return CommonCategoryName;
	}

	public override void Update()
	{

	}

	public override Vector2 OnGUI( float posX, float posY )
	{
		// Measures the text with the default label style so the rectangle matches it; an empty
		// string gives a near-zero width.
		showSize = GUI.skin.label.CalcSize( new GUIContent( showText ) );
		itemSize.Set( showSize.x, 30  );
		
		guiRect.Set( posX, posY, showSize.x, showSize.y );
		GUI.Label( guiRect, showText );
		
		return itemSize;
	}
}
