/*
 * Debug page for forcing data refreshes and the WinFive service state. Two static toggles are
 * exposed through static properties for request code to read. A third toggle is applied in every
 * Update: it disables normal service handling on GameInfo and, while on, forces the record's
 * service to the value chosen with the arrow buttons.
 */
using UnityEngine;

public class DebugItemForConnect : DebugWindow.DebugMenuItem
{
	/// <summary>
	///  true == 次のHTTPリクエストを強制的にデータ更新を強いるモードを起動する
	/// </summary>
	public static bool	IsNextForceUpdate
	{
		get {
			// Either toggle counts as a forced update, so the cache-clear toggle implies one.
			bool isReturn = isNextForceDataUpdate || isNextForceDataUpdateWithCacheClear;
			return isReturn;
		}
	}
	public static bool IsNeedCacheClear
	{
		get {
			bool isReturn = isNextForceDataUpdateWithCacheClear;
			return isReturn;
		}
	}

	private const int START_INDEX = 0;
	private static bool isNextForceDataUpdate = false;
	private static bool isNextForceDataUpdateWithCacheClear = false;
	private int	service	= 0;
	private bool	bSet	= false;
	protected Rect rect;
	protected Vector2 size;
	/// <summary>
	/// Last valid index of SRV_STRING; the arrow buttons' wrap keeps service within 0 to 3.
	/// </summary>
	private static int MAX_INDEX	= 3;

	public override string GetCategoryName()
	{
		return "Connect";
	}

	public override void Update()
	{
		// Runs every frame. While bSet is on, the chosen service is reapplied each Update, and
		// bDisableService mirrors bSet, so turning the toggle off clears it on the next Update.
		if( bSet ){
			// サービスを明示的に指定する
			CommonObject.Instance.TargetUserInfo.Record.SetService( (WinFiveRecord.Service)service );
		}
		// サービス開放を強制終了するかどうか
		CommonObject.Instance.GameInformation.bDisableService = bSet;
	}

	public override Vector2 OnGUI(float posX, float posY){
		float offsetY = posY;

		float BOX_W		= 240;
		float TOGGLE_W	= 60;
		float H			= 30;
		float MARGIN	= 10;

		rect.Set( posX, offsetY, BOX_W, H );
		GUI.Label( rect, "force data update for connection:" );
		rect.Set( posX+BOX_W, offsetY, TOGGLE_W, H );
		isNextForceDataUpdate = GUI.Toggle(rect, isNextForceDataUpdate, ":" );

		offsetY += H + H;
		rect.Set( posX, offsetY, BOX_W, H );
		GUI.Label( rect, "force data update(cache clear):" );
		rect.Set( posX+BOX_W, offsetY, TOGGLE_W, H );
		isNextForceDataUpdateWithCacheClear = GUI.Toggle(rect, isNextForceDataUpdateWithCacheClear, ":" );

		offsetY += H + 30;
		rect.Set( posX+100, offsetY, BOX_W, H );
		GUI.Label( rect, "force winfive service:" );
		rect.Set( posX+BOX_W, offsetY, TOGGLE_W, H );
		bSet = GUI.Toggle(rect, bSet, ":" );

		offsetY += H + 20;
		rect.Set( posX+120, offsetY+20, BOX_W, H );
		string[] SRV_STRING = { "WithOut", "Mainte", "WithIn", "OldVersion" };
		// service indexes this array directly, so 2 shows WithIn; Update also casts it to
		// WinFiveRecord.Service.
		GUI.Label( rect, SRV_STRING[service] );

		rect.Set( posX+8, offsetY, 100, 50 );
		if(GUI.Button(rect, "<" ) ){
			service--;
			if( service < 0 ){
				service = MAX_INDEX;
			}
		}
		// 次へ1
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, ">" ) ){
			service++;
			if( MAX_INDEX < service ){
				service = 0;
			}
		}

		offsetY += H + MARGIN;
		// The size is fixed at 300 by 240, whatever posY is.
		size.Set( BOX_W+TOGGLE_W, 240 );
		return size;
	}
}
