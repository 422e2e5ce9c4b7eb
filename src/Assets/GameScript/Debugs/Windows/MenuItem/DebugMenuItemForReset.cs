/*
 * A debug panel with three buttons that leave the current screen: go to HomeScreen, go to Title,
 * or reset all data and then go to Title. Each button first closes all open screens before
 * changing scene. Its category name is the shared CommonCategoryName.
 */
using UnityEngine;

internal class DebugMenuItemForReset : DebugWindow.DebugMenuItem
{
	private Vector2 itemSize;
	
	private Rect guiRect;
	
	public DebugMenuItemForReset ()
	{


	}


	public override string GetCategoryName ()
	{
		return CommonCategoryName;
	}

	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public override void Update()
	{

	}

	public override Vector2 OnGUI( float posX, float posY )
	{
		itemSize.Set( 200, 164 );
		
		guiRect.Set( posX + 8, posY, 120, 30 );
		if( GUI.Button( guiRect, "force return Home") )
		{

			CommonObject.CloseAllScreen();
			SceneChanger.ChangeScene("HomeScreen");
		}

		guiRect.Set( posX + 8, posY + 60, 120, 30 );
		if( GUI.Button( guiRect, "force return Title") )
		{
			
			CommonObject.CloseAllScreen();
			SceneChanger.ChangeScene("Title");
		}

		guiRect.Set( posX + 8, posY + 120, 120, 30 );
		if( GUI.Button( guiRect, "reset all data") )
		{
			
			CommonObject.CloseAllScreen();
			// Data is reset after the screens are closed and before the Title scene is loaded.
			CommonObject.ResetAllData();
			SceneChanger.ChangeScene("Title");
		}
		return itemSize;
	}
}
