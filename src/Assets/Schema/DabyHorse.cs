/*
 * Adds a debug menu category named "BestHorse" that draws seven rows of text fields for card and
 * ability numbers. When its button is pressed, the fields are parsed into two integer arrays.
 * These arrays go to UserRegistrationConnector.SendDebugBestHorseStart. The string arrays keep the
 * typed text between GUI calls.
 */
using UnityEngine;

class BestHorseDebugItem : DebugWindow.DebugMenuItem
{
	/// <summary>
	/// Each array holds one entry per row; OnGUI loops over ability.Length for all three, so they
	/// must stay the same length.
	/// </summary>
	protected string[] ability = new string[]{"0","0","0","0","0","0","0"};
	protected string[] lv	= new string[]{"0","0","0","0","0","0","0"};
	protected string[] horseCard = new string[]{"0","0","0","0","0","0","0"};

	protected string linerStart = "0";
	protected string linerEnd = "1000";
	
	protected string localLinerStart = "0";
	protected string localLinerEnd = "1000";

	protected bool localIsEnable;

	protected int fogModeInt;
	protected int localFogModeInt;
	protected float fogDensityValue;
	protected float localFogDensityValue;
	
	protected FogMode[] fogModeList = new FogMode[]{FogMode.ExponentialSquared, FogMode.Exponential, FogMode.Linear};
	
	/// <summary>
	/// Initializes a new instance of the <see cref="BestHorseDebugItem"/> class.
	/// </summary>
	public BestHorseDebugItem(){
	}
	/// <summary>
	/// Gets the name of the category.
	/// </summary>
	/// <returns>The category name.</returns>
	public override string GetCategoryName()
	{
		return "BestHorse";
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
		// Size reported to the caller for the area this item uses; seven 40-pixel rows plus the
		// 40-pixel button take 320 of the 400.
		Vector2 size = new Vector2( 450, 400 );
		
		for( int i = 0; i < ability.Length; i++){
			// The label repeats the current text in brackets beside its editable field.
			GUI.Label(new Rect(posX, posY, 80, 40), "Card" + (i+1) + "[" + horseCard[i] + "]");
			horseCard[i] = GUI.TextField( new Rect(posX+80, posY, 100, 30), horseCard[i] );
			GUI.Label(new Rect(posX+200, posY, 80, 40), "ab" + (i+1) + "[" + ability[i] + "]");
			ability[i] = GUI.TextField( new Rect(posX+200+80, posY, 100, 30), ability[i] );
			// Each row moves the next one down by 40 pixels.
			posY += 40;
		}
		if(GUI.Button( new Rect(posX, posY, 200, 40), "BestHorseSet" )){
			UserRegistrationConnector urc = new UserRegistrationConnector();
			if(null != urc){
				int[] cards = new int[]{0,0,0,0,0,0,0};
				int[] ablickWill = new int[]{0,0,0,0,0,0,0};
				for(int i = 0; i < ability.Length; i++){
					// TryParse leaves 0 on failure, so empty or non-numeric text such as "abc" is
					// sent as 0.
					int cparam = 0;
					int.TryParse( horseCard[i], out cparam );
					cards[i] = cparam;
					cparam = 0;
					int.TryParse( ability[i], out cparam );
					ablickWill[i] = cparam;
				}
				urc.SendDebugBestHorseStart( cards, ablickWill );
			}
		}
		
		return size;
	}
}
