/*
 * Shows one dream-race category shield: the category name, a medal sprite whose visibility depends
 * on how the shield's step compares with the user's dream level, and a subtitle squeezed to a
 * fixed width. Set_CommendationShield_Object caches the shared game and user data, the category
 * and the step, and NextScene reads those fields, so it must be called first. A card flash for the
 * medal is created on first use under MYOBJ and kept in CardFlash for reuse.
 */
using UnityEngine;

public class CommendationShield : MonoBehaviour {
	
	private GameInfo 	GameData;
	private UserInfo	UserData;
	
	private int Category_Type;
	private int	Dstep;
	
	public	UILabel		RaceType;
	public  UISprite	Medal;
	public  UISprite	NextDream;
	public	UILabel		subtitle;
	public	GameObject 	MYOBJ;
	public  GameObject	parentObj;
	public	CardFlashController CardFlash;
	
	void Start () {
		
		
	}
	/// <summary>
	/// Below the user's level the medal shows; above it the medal hides. At the same level it shows
	/// only if this category's clear flag is set, unless RaceResult is 1 and this is the current
	/// dream category. Example: level 2, step 0 gives sprite "jky_medal_01".
	/// </summary>
	public void Set_CommendationShield_Object(int Category,int step) {
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		Category_Type = Category;
		Dstep = step;
		
		RaceType.text = HorseTable.GetCategoryName( Category_Type );	
		if(step < UserData.DreamUserLevel)	
		{ 
			Medal.enabled = true;
			Medal.spriteName = "jky_medal_0"+(step+1);
		}
		else if(UserData.DreamUserLevel < step)
		{ 
			Medal.enabled = false; 
		}
		else if(UserData.DreamUserLevel==step) {
			if(UserData.GetDreamClearCategoryFlag(Category_Type)) {
				
				if(GameData.RaceResult==1 && UserData.DreamStepCategory==Category_Type) {
					Medal.enabled = false;
				}
				else {
					Medal.enabled = true;
					Medal.spriteName = "jky_medal_0"+(step+1);
				}
			}
			else {
				Medal.enabled = false;
			}
			
		}
	}
	
	//ドリームレース用メダル
	public	void SetDreamRaceMedal(int step) {
		// Reads the user data only and leaves GameData and Category_Type untouched. It never
		// disables the medal, so a step at or above the level keeps whatever state the medal
		// already had.
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		Dstep = step;
		if(UserData.DreamUserLevel > step)							
		{ 
			Medal.enabled = true;
			Medal.spriteName = "jky_medal_0"+(step+1);
		}
		// The one equal-level case shown here is level 6, which selects "jky_medal_07".
		if(UserData.DreamUserLevel == step && UserData.DreamUserLevel == 6) {
			Medal.enabled = true;
			Medal.spriteName = "jky_medal_0"+(UserData.DreamUserLevel+1);
		}
	}
	public	void	SpriteDataEnabled(int step) {
		// Only step 0 hides NextDream; other steps leave its state as it is.
		if(step==0) {
			NextDream.enabled = false;
		}
	}
	public  void	SetSubTitlestring(int step) {
		subtitle.text = DreamRace.GetDreamRaceName(step);
		float n =0.0f;
		// The x scale is 300 divided by the length, with a floor of 8 so short titles are not
		// stretched. Example: 5 characters gives 37.5; 12 gives 25.
		if(subtitle.text.Length <= 8) {
			n = 8.0f; 
		}
		else {
			n = subtitle.text.Length;
		}
		subtitle.transform.localScale = new Vector3((300.0f/n),subtitle.transform.localScale.y,subtitle.transform.localScale.z);	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void NextScene()
	{
		// A tap acts only when RaceResult is 0. It needs the shield's step to equal the user's
		// level and this category's bit in DreamClearCategory to be clear. Example: category 2
		// with mask 5 (binary 101) has bit 2 set, so it beeps.
		if( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.RaceResult == 0 )
		{		
			if( Dstep == SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.DreamUserLevel 
				&& ((SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.DreamClearCategory >> Category_Type) & 1) == 0 )		
			{			
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CHANGE, 100, false);
				// The category and step are stored before the race count is set and the scene
				// changes, so the race list opens on them.
				UserData.DreamStepCategpry(Category_Type);
				UserData.SetDreamRaceStep(Dstep);
				GameData.SetRaceMaxCount(1);
				SceneChanger.ChangeScene( "DrRaceList" );
			}
			else
			{
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP, 100, false);
			}
		}
	}
	
	// flash オブジェクトの生成
	protected CardFlashController createFlashEffect() {
		
		// The returned component can be null, and it is configured only when present.
		CardFlashController cardflash = GameObjectUtility.InstantiateWithComponent<CardFlashController>(parentObj);
		if(cardflash != null) {
			cardflash.gameObject.transform.parent = MYOBJ.transform;			// 親クラス決定
			cardflash.gameObject.transform.localPosition = new Vector3(-4.0f,16.0f,-10.0f); 				// 親クラスからの座標を初期化
			cardflash.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			cardflash.Loop = true;
			cardflash.reCalc = true;					// 再計算用
			cardflash.SetFlashTypeByRarity(0);		// ノーマルフラッシュ

		}
		return cardflash;
	}
	
	public	void StartMedalFlash () {
		// A flash created earlier is reused, not instantiated again.
		if(CardFlash == null) { 
			CardFlash = createFlashEffect(); 
		}
			
		if(CardFlash != null) {
			CardFlash.StartAnimation(); 
			CardFlash.FirstPlay = false;
			CardFlash.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Returns the medal state left by the last Set call.
	/// </summary>
	public	bool MedalCheck() {
		return Medal.enabled;
	}
}
