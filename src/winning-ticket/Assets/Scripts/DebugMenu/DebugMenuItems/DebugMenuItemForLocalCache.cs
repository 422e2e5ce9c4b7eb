/*
 * Read-only page showing the asset cache's used space, expiration delay and maximum disk space,
 * plus a caller-set text line, as four 30-pixel rows. The returned size is 300 by 120.
 */
using UnityEngine;

public class DebugMenuItemForCaching : DebugWindow.DebugMenuItem
{
	protected string	showText	= string.Empty;
	protected Vector2	showSize	= Vector2.zero;

	Vector2 itemSize = Vector2.zero;
	Rect guiRect = new Rect();

	public override string GetCategoryName()
	{
		return "Cache";
	}
	
	public override void Update()
	{
	}

	public override Vector2 OnGUI( float posX, float posY )
	{
		float H = 30f;
		showSize.Set( 300, H );
		float offsetY = posY;
		guiRect.Set( posX, offsetY, showSize.x, showSize.y );
		// Integer division truncates to whole kilobytes, so 1,500 bytes shows as 1KB.
		GUI.Label( guiRect, "spaceOccupied:"+Caching.spaceOccupied/1024 + "KB");
		offsetY += H;
		guiRect.Set( posX, offsetY, showSize.x, showSize.y );
		int expirationDelay = Caching.expirationDelay;
		// The delay is in seconds, so 150 becomes 00:02:30.
		System.TimeSpan t = new System.TimeSpan(0, 0, expirationDelay);
		string time = t.ToString();
		GUI.Label( guiRect, "expirationDelay:" + time);
		
		offsetY += H;
		guiRect.Set( posX, offsetY, showSize.x, showSize.y );
		GUI.Label( guiRect, "maximumAvaliable:"+ Caching.maximumAvailableDiskSpace/1024 + "KB"  );

		offsetY += H;
		guiRect.Set( posX, offsetY, showSize.x, showSize.y );
		// Empty unless a subclass sets showText, so the fourth row is blank by default.
		GUI.Label( guiRect, showText );
		offsetY += H;

		itemSize.Set( showSize.x, offsetY - posY );
		return itemSize;
	}
}
