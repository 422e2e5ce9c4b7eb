/*
 * Adds a debug menu category that edits the global fog and ambient light in RenderSettings at
 * runtime. Settings are kept in pairs: the plain field holds the last applied value and the local
 * field holds what the GUI controls show. The constructor seeds both from the current
 * RenderSettings. Each OnGUI call draws the controls, which update the local values. Then, setting
 * by setting, it compares local against applied and writes to RenderSettings only when they
 * differ. The linear start and end text is applied only when it parses as a float.
 */
using UnityEngine;
using System;


/// <summary>
/// Fog debug item.
/// </summary>
class FogDebugItem : DebugWindow.DebugMenuItem
{
	protected string linerStart = "0";
	protected string linerEnd = "1000";
	
	protected string localLinerStart = "0";
	protected string localLinerEnd = "1000";

	protected bool isEnable;
	protected bool localIsEnable;

	protected int fogModeInt;
	protected int localFogModeInt;
	protected float fogDensityValue;
	protected float localFogDensityValue;
	
	protected Color fogColor;
	protected Color localFogColor;
	protected Color ambientColor;
	protected Color localAmbientColor;
	
	/// <summary>
	/// Order matches the strings built in OnGUI, so a selection-grid index maps straight into this
	/// array.
	/// </summary>
	protected FogMode[] fogModeList = new FogMode[]{FogMode.ExponentialSquared, FogMode.Exponential, FogMode.Linear};
	
	/// <summary>
	/// Initializes a new instance of the <see cref="FogDebugItem"/> class.
	/// </summary>
	public FogDebugItem()
	{
		isEnable = localIsEnable = RenderSettings.fog;
		// The mode index starts at 0 (ExponentialSquared) whatever RenderSettings.fogMode
		// currently is; the real mode changes only once another entry is picked.
		fogModeInt = localFogModeInt = 0;
		
		// Distances are stored as text because they are edited in text fields; these strings are
		// the baseline for change detection.
		linerStart = localLinerStart = RenderSettings.fogStartDistance.ToString();
		linerEnd = localLinerEnd = RenderSettings.fogEndDistance.ToString();
		fogDensityValue = localFogDensityValue = RenderSettings.fogDensity;
		
		fogColor = localFogColor = RenderSettings.fogColor;
		ambientColor = localAmbientColor = RenderSettings.ambientLight;
	}
	/// <summary>
	/// Gets the name of the category.
	/// </summary>
	/// <returns>The category name.</returns>
	public override string GetCategoryName()
	{
		return "Fog";
	}
	public override void Update()
	{
	}

	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	/// <param name='posX'>
	/// Position x.
	/// </param>
	/// <param name='posY'>
	/// Position y.
	/// </param>
	public override Vector2 OnGUI( float posX, float posY )
	{
		// Height 430 covers the last slider row, which starts at posY+390 and is 40 pixels tall.
		Vector2 size = new Vector2( 400, 430 );
		
		localIsEnable = GUI.Toggle( new Rect(posX, posY, 100, 40), localIsEnable, "fog enable");

		//フォグモード
		string[] fogList = new string[]{fogModeList[0].ToString(), fogModeList[1].ToString(), fogModeList[2].ToString()};
		// xCount equal to the list length lays all three modes out in a single row.
		localFogModeInt = GUI.SelectionGrid( new Rect(posX, posY+40, 400, 40), localFogModeInt, fogList, fogList.Length);

		// The bracketed value shows the live RenderSettings value next to the text being edited.
		GUI.Label(new Rect(posX, posY+80, 80, 40), "LinerStart[" + RenderSettings.fogStartDistance + "]");
		localLinerStart = GUI.TextField( new Rect(posX+80, posY+80, 100, 30), localLinerStart );

		GUI.Label(new Rect(posX, posY+110, 80, 40), "LinerEnd[" + RenderSettings.fogEndDistance+ "]");
		localLinerEnd = GUI.TextField( new Rect(posX+80, posY+110, 100, 30), localLinerEnd );

		GUI.Label(new Rect(posX, posY+80, 80, 40), "LinerStart");
		GUI.Label(new Rect(posX, posY+150, 80, 40), "Fog Density[" + RenderSettings.fogDensity + "]");
		// The slider range limits density to 0..1 from this control.
		localFogDensityValue = GUI.HorizontalSlider(new Rect(posX+80, posY+150, 200, 40), localFogDensityValue,0,1);

		//フォグの色
		GUI.Label(new Rect(posX, posY+190, 80, 40), "fog color(R)[" + RenderSettings.fogColor.r + "]");
		// Only r, g and b are edited; alpha keeps whatever the color had at construction.
		localFogColor.r = GUI.HorizontalSlider(new Rect(posX+80, posY+190, 200, 40), localFogColor.r,0,1);
		GUI.Label(new Rect(posX, posY+230, 80, 40), "fog color(G)[" + RenderSettings.fogColor.g + "]");
		localFogColor.g = GUI.HorizontalSlider(new Rect(posX+80, posY+230, 200, 40), localFogColor.g,0,1);
		GUI.Label(new Rect(posX, posY+270, 80, 40), "fog color(B)[" + RenderSettings.fogColor.b + "]");
		localFogColor.b = GUI.HorizontalSlider(new Rect(posX+80, posY+270, 200, 40), localFogColor.b,0,1);
		
		//環境光の色
		GUI.Label(new Rect(posX, posY+310, 80, 40), "amb color(R)[" + RenderSettings.ambientLight.r + "]");
		localAmbientColor.r = GUI.HorizontalSlider(new Rect(posX+80, posY+310, 200, 40), localAmbientColor.r,0,1);
		GUI.Label(new Rect(posX, posY+350, 80, 40), "amb color(G)[" + RenderSettings.ambientLight.g + "]");
		localAmbientColor.g = GUI.HorizontalSlider(new Rect(posX+80, posY+350, 200, 40), localAmbientColor.g,0,1);
		GUI.Label(new Rect(posX, posY+390, 80, 40), "amb color(B)[" + RenderSettings.ambientLight.b + "]");
		localAmbientColor.b = GUI.HorizontalSlider(new Rect(posX+80, posY+390, 200, 40), localAmbientColor.b,0,1);

		//更新
		//---------------------
		//	フォグモード
		if(localFogModeInt != fogModeInt){
			// fogModeInt is updated before the lookup, so the same index is not retried if the
			// assignment throws.
			try{
				fogModeInt = localFogModeInt;
				RenderSettings.fogMode = fogModeList[fogModeInt];
			}catch(Exception e){
				Debug.LogException(e);
			}
		}
		//	密度
		if(localFogDensityValue != fogDensityValue){
			fogDensityValue = localFogDensityValue;
			RenderSettings.fogDensity = fogDensityValue;
		}
		
		//--------------------
		//	フォグの色
		if(!localFogColor.Equals(fogColor)){
			fogColor = localFogColor;
			RenderSettings.fogColor = fogColor;
		}
		//	環境光の色
		if(!localAmbientColor.Equals(ambientColor)){
			ambientColor = localAmbientColor;
			RenderSettings.ambientLight = ambientColor;
		}
		//--------------------
		//	リニアスタート
		float startValue = 0.0f;
		// The parse runs only when the text changed; if it fails, e.g. on "abc", linerStart stays
		// old, so the parse is retried each call and RenderSettings is untouched until the text is
		// valid.
		if(!localLinerStart.Equals(linerStart) && float.TryParse(localLinerStart, out startValue)){
			linerStart = localLinerStart;
			RenderSettings.fogStartDistance = startValue;
		}
		//	リニアエンド
		if(!localLinerEnd.Equals(linerEnd) && float.TryParse(localLinerEnd, out startValue)){
			linerEnd = localLinerEnd;
			RenderSettings.fogEndDistance = startValue;
		}
		//--------------------

		if(localIsEnable != isEnable){
			isEnable = localIsEnable;
			RenderSettings.fog = isEnable;
		}
		
		return size;
		
	}
	
	
}
