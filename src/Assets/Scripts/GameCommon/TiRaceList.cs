/*
 * Builds the race-list screen for the current title. Start reads user and game state from the
 * shared CommonObject, fills the entered horse's card panel, and clones one row template per
 * configured race, marking cleared races, their rewards and the button for the next race. Row IDs
 * come from the limited-time title table when the scene check is 5 and from the regular title
 * table otherwise, and GoRace and GetConsumptionHeartCount repeat the same lookup. GoRace spends
 * hearts and starts the race; when hearts run short, two confirmation dialogs and the shop let the
 * player refill from stock or buy more, and the heart effect's finish callback retries GoRace.
 * Scene changes run through tweenstart, which plays the screen's tweens once and names the method
 * to call when they finish.
 */
using UnityEngine;

public class TiRaceList : MonoBehaviour {

	// レース名のフォントサイズ
	private const float RACE_NAME_FONT_SIZE = 24.0f;
	// レース名の最大文字数
	private const int RACE_NAME_LENGTH_MAX = 19;

	/// <summary>
	/// Root whose child UITweeners are collected in Start and toggled together by tweenstart.
	/// </summary>
	public GameObject TargetObject;

	/// <summary>
	/// Parent that receives each cloned race row; copy is the row template, cloned once per race
	/// and deactivated after the loop.
	/// </summary>
	public GameObject oya;
	public GameObject copy;
	/// <summary>
	/// One clone per race slot, indexed by race position; later code reaches the last cleared row
	/// at Racenum-1 and the next race at Racenum.
	/// </summary>
	private GameObject[] retObj;

	public UISprite Card;
	public UITexture CardTex;
	public UISprite CardGround;


	public UISprite Rera;

	public UISprite Rank;
	public UILabel HorseName;
	public UILabel HorseLv;
	public UILabel Turf;
	public UILabel Dirt;
	public UILabel Sex;
	public UILabel Classic;
	public UILabel MainTitle;
	public GameObject RaceButton;

	public UISprite RemunerationSpr;
	public UISprite Difficulty;
	public UILabel RaceName;
	public UILabel RaceInfo;
	public UILabel HorseInfo;
	public UILabel HorceExp;
	public UILabel TitleLabel;
	public UISprite MaterCenter;

	
	/// <summary>
	/// Set by the first tweenstart call and never cleared here, so later transition requests are
	/// ignored.
	/// </summary>
	bool checkNextScene = false;
	private UserInfo UserData;
	private GameInfo GameData;


	//アイテム購入用
	public GameObject cloneinstallation;
	public GameObject ShopPrefab;

	public GameObject PurchasObjectoya;
	public GameObject PurchasObjectcopy;
	private GameObject PurchasObject;

	private HorceCardTexture SetTextuer;
	public GameObject DropCardObj;
	/// <summary>
	/// Created in Start only after a win, or when rewards fill every slot while RaceResult is 0;
	/// TestEffect2 and ClearOrfailOnPush call it.
	/// </summary>
	private RaceVictoryNext RaceVictory;
	
	public BoxCollider Bottumcoll;
	public GameObject ClearFailObj;
	public GameObject EffClearObj;
	public GameObject EffFailObj;
	public UISprite ClearFail;
	public GameObject RetireButtom;
	public BoxCollider Noclick;
	private GameObject CreatObj;

	// ダイアログ表示用 ここから //
	private readonly Vector3 DialogPosition = new Vector3(0.0f, 0.0f, -50.0f); // ダイアログ配置座標
	public GameObject BlackBackPrefab = null;

	private RaceUseConfirmationDialog raceUseConfirmationDialog = null; // ダイアログ使用の確認
	private RaceBuyConfirmationDialog raceBuyConfirmationDialog = null; // ダイアログ追加購入の確認

	private bool DialogFlag_IsShowShopPrefab = false;      // ショップを表示フラグ
	private bool DialogFlag_IsClickUseHeartButton = false; // 心を使用するボタンを押したフラグ
	private bool DialogFlag_DuringTheTransition = false;   // 遷移中フラグ
	// ダイアログ表示用 ここまで //

	private UITweener[] UIAnim = new UITweener[10];

	public RaritySpriteController	Rarity		= null;
	public RaceListInfo				CourseInfoData;
	public CardFrameController		CardFrame	= null;

	public TweenPosition RightPos;
	/// <summary>
	/// Difficulty value passed to RaceDataString for each row when a horse is entered.
	/// </summary>
	private int DifficultyDataCheck=0;


	/// <summary>
	/// Set when the reward reveal must wait for the fade; Update plays it once
	/// CommonObject.IsOpenFade returns false.
	/// </summary>
	private bool BrackCheck = false;

	public UserInfoDraw HeartEff;

	public GameObject effectPanel;

	public UIGrid grid;
	public UIPanel ScrollPanel;
	/// <summary>
	/// Target offset and clip range for the scroll panel, computed in Start; while checkUIPanel is
	/// false, Update reapplies them every frame.
	/// </summary>
	private Vector3 UiPanellocalPos;
	private Vector4 UiPanelclipRange;
	private bool checkUIPanel = true;

	// レースへ行くボタンを連打されないようにするための制御用
	private bool IsClickedGoRace = false;

	/// <summary>
	/// Loaded in Start only when the scene check is 5, and read only in that mode.
	/// </summary>
	private TitleManagerLimitedTimeTable TitleMLM = new TitleManagerLimitedTimeTable();

	/// <summary>
	/// Runs once to build the screen, and its order matters: the race count must be fixed before
	/// retObj is sized, and each row's labels must be filled before the template is cloned.
	/// </summary>
	void Start () {
		uint raceID;

		int max = 0;
		int check = 0;
		int raceTableID = 0;
		int winorlose =0;
		BrackCheck = false;

		checkUIPanel = true;
		DifficultyDataCheck=0;

		checkNextScene = false;
		// Every UITweener under TargetObject, toggled together by tweenstart; UIAnim[0] also
		// carries the finish callback.
		UIAnim = TargetObject.GetComponentsInChildren<UITweener>();
		
		DifficultyRaceDataString _RaceString = new DifficultyRaceDataString();
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		// In scene check 5 every later branch on this value reads from the limited-time table
		// instead of TitleData.TitleManager.
		if (GameData.GetSceneCheck() == 5) {
			TitleMLM.Load("Table/Download/TitleManagerLimitedTime", true);
		}

		// -1 means no race run is in progress, so the entry list is reset to just the focused
		// card; during a run the existing entry is kept.
		if (UserData.UnderAdvanceRace == -1)
		{
			GameData.EntryHorseCard.Clear();
			GameData.EntryHorseCard.Add(GameData.FocusHorseCard);
		}


		if(ClearFailObj != null)
		{
			ClearFailObj.SetActive(false);
		}
		if(Noclick != null)
		{
			Noclick.enabled = false;
		}			

		//0:エントリー中  1:勝利  2:敗退

		if(GameData.RaceResult == 1)
		{
			// After a win, a hidden RaceVictoryNext is built and initialised now so TestEffect2
			// and ClearOrfailOnPush can call it; the result overlay appears at once only when the
			// last race of the title was won.
			CreatObj =  new GameObject();
			CreatObj.name = "RaceVictoryNextObj";
			CreatObj.gameObject.AddComponent<RaceVictoryNext>();
			RaceVictory = CreatObj.gameObject.GetComponent<RaceVictoryNext>();
			RaceVictory.Init_Data();
			CreatObj.SetActive(false);
			if(GameData.Racenum == GameData.GetRaceMaxCount())
			{		 
				ClearFailObj.SetActive(true);
			}
		}
		// After a loss the overlay is shown with the clear effect hidden; Update turns on the fail
		// effect once the overlay is active.
		if(GameData.RaceResult == 2 )
		{
			ClearFailObj.SetActive(true);
			EffClearObj.SetActive(false);
		}

		// Counts the configured race slots by walking up to eight keys from RaceSettingsID_01 and
		// stopping at the first -1. For example, slots 01 to 03 set and 04 at -1 give check = 3.
		// The limited table is indexed by the manager ID itself, the regular table by that ID
		// minus one.
		if (GameData.GetSceneCheck() == 5) {
			MainTitle.text = GameData.GetRaceTypeName();
			for (int intI=0; intI<=7; intI++){
				if (TitleMLM.GetInt(UserData.GetRaceManagerID(),(TitleManagerLimitedTimeTable.ValueKey)(TitleManagerLimitedTimeTable.ValueKey.RaceSettingsID_01 + intI))==-1)
				{
					break;
				}
				check++;
			}

		} else {
			for (int intI=0; intI<=7; intI++)
			{
				if (GameData.TitleData.TitleManager.GetInt(UserData.GetRaceManagerID()-1,(TitleManagerTable.ValueKey)(TitleManagerTable.ValueKey.RaceSettingsID_01 + intI))==-1)
				{
					break;
				}
				check++;
			}			
		}


		// The stored race count is replaced by the counted slots; retObj sizing, the row loop and
		// the all-cleared checks all use it.
		if (GameData.GetRaceMaxCount () != check)
		{
			GameData.SetRaceMaxCount(check);
		}

		// With an entered horse, the card panel is filled from EntryHorseCard[0]. CardDataUpdating
		// first recalculates level and experience for that card's entry in UserData.CardList.
		if ( GameData.GetEntryHorseCard() != null ) {

			CardDataUpdating(GameData.EntryHorseCard[0]);

			CardTex.enabled = true;
			CardFrame.SetRarity( GameData.EntryHorseCard[ 0 ].Rera );
			int maxRareity = GameData.CardProfileData.GetInt( GameData.EntryHorseCard[ 0 ].CardID, CardProfileTable.ValueIntKey.MaxRarity );
			Rarity.SetRarity( GameData.EntryHorseCard[ 0 ].Rera, maxRareity );
			// SetSpriteCardImage returns the texture to use, so the field is reassigned.
			CardTex = HorceCardTexture.SetSpriteCardImage( CardTex, GameData.EntryHorseCard[0].ImageFileNo,1,-1,-1,false);
			string HorseName_Server = HorseTable.GetHorseName( GameData.GetEntryHorseCard().HorseDataTableID );
			HorseName.text			= HorseName_Server;
			HorseLv.text			= 	"Lv."+ GameData.EntryHorseCard[0].Level;
			// Turf shows getBaseStrength(true) and Dirt shows getBaseStrength(false).
			FreeHandy _FHCard		= new FreeHandy( new FreeHandy.InitData() { userHorseCard = GameData.EntryHorseCard[0] } );
			Turf.text				=	""+_FHCard.getBaseStrength( true );
			Dirt.text				=	""+_FHCard.getBaseStrength( false );			
			int _sex			= HorseTable.GET_SEX( (int)GameData.GetEntryHorseCard().HorseDataTableID );

			// Sex value 1 is wrapped in an NGUI colour tag; other values get plain text.
			if( _sex == 1 ){
				Sex.text				= "[F76965]"+HorseTable.GetSexText( _sex )+"馬[-]";
			}else{
				Sex.text				= HorseTable.GetSexText( _sex )+"馬";
			}
			// Distance category 1 shows the coloured mark, and any other value shows the plain
			// cross.
			if(HorseTable.GET_DIST_CATEGORY((int)GameData.GetEntryHorseCard().HorseDataTableID) == 1)
			{
				
				Classic.text 			= "[658EF7]クラシック:○[-]";
			}else{
				Classic.text 			= "クラシック:×";
			}

		} else {
			// Without an entered horse, the panel is blanked and both strengths show 0.
			CardTex.enabled			= false;
			Rera.enabled			= false;
			HorseName.text				= "";
			HorseLv.text			= 	"Lv.--";	
			Sex.text				= "";		
			Classic.text 			= "";			
			Turf.text				=	"0";
			Dirt.text				= 	"0";		
		}


		max						=	GameData.GetRaceMaxCount();
		retObj = new GameObject[max];
		// The race group distance list is reset here and then filled with one distance per row
		// inside the loop.
		GameData.ReSetRaceGroupDist();
		for (int i =0; i < max ; i++) {

		
			// Same table switch as the counting loop; TitleLabel is rewritten on each pass with
			// the same title string.
			if (GameData.GetSceneCheck() == 5) {
				raceTableID = TitleMLM.GetInt( UserData.GetRaceManagerID(), (TitleManagerLimitedTimeTable.ValueKey)((int)TitleManagerLimitedTimeTable.ValueKey.RaceSettingsID_01 + i) );
				TitleLabel.text 		= TitleMLM.GetString( UserData.GetRaceManagerID() );
			} else {
				raceTableID					=	GameData.TitleData.TitleManager.GetInt(UserData.GetRaceManagerID()-1,(TitleManagerTable.ValueKey)((int)TitleManagerTable.ValueKey.RaceSettingsID_01 + i));
				TitleLabel.text 		=	GameData.TitleData.TitleManager.GetString(UserData.GetRaceManagerID()-1);
			}
			// The settings row gives the race data ID, whose course ID then yields the distance,
			// the track and the course info.
			raceID						=	(uint)GameData.TitleData.TitleSettings.GetInt(raceTableID, TitleSettingsTable.ValueIntKey.RaceDataID);
			int idcheck = RaceTable.GET_RD_CRS_ID((int)raceID);
			GameData.SetRaceGroupDist(RaceTable.GET_RD_DIST(idcheck));
			// Reward art is updated only when RemunerationStorage has an entry for this slot, and
			// it is shown only for slots before Racenum, which are the races already cleared.
			if( UserData.RemunerationStorage.Count > i ){
				int usefulness = GameData.CardProfileData.GetInt( UserData.RemunerationStorage[ i ].CardID, CardProfileTable.ValueIntKey.Usefulness );
				RemunerationSpr.spriteName = GameUtility.GetDropCardTextureName( UserData.RemunerationStorage[ i ].Rera, usefulness );
			}

			if(i< GameData.Racenum)
			{
				RemunerationSpr.enabled = true;
			}else{
				RemunerationSpr.enabled = false;
			}
			RaceName.text				=	GameData.TitleData.TitleSettings.GetRaceName(raceTableID);
			AdjustRaceNameTextScale();
			// BabaState from the settings row feeds both the condition text and the course info.
			winorlose					=	GameData.TitleData.TitleSettings.GetInt( raceTableID, TitleSettingsTable.ValueIntKey.BabaState );
			RaceInfo.text				=	RaceTable.GetHoldingConditionText(raceID) + " " +RaceTable.GetWeatherText((byte)GameData.TitleData.TitleSettings.GetCurrentWeather(raceTableID)) + " " + RaceTable.GetBabaStateText(winorlose);
			// Without an entered horse, the row lists the race's entry restrictions in a tint;
			// with one, RaceDataString builds the text from the horse and the race's difficulty
			// value.
			if (GameData.GetEntryHorseCard() == null ) {
				HorseInfo.text				= Sex_Type_Race(raceTableID) +" "+ Leg_Type_Race(raceTableID) +" "+ Ability_Type_Race(raceTableID);
				HorseInfo.color				=	new Color( 1.0f, 0.509803921568627f, 0.509803921568627f );
			} else {
				DifficultyDataCheck			= GameData.TitleData.TitleSettings.GetDifficultyFH(raceTableID);
				HorseInfo.text				=	_RaceString.RaceDataString((int)raceID,GameData.EntryHorseCard[0],DifficultyDataCheck);
			}
			// The sprite name is a fixed prefix followed by difficulty plus one, so difficulty 2
			// gives suffix 3.
			Difficulty.spriteName		=	"08003000"+(1+GameData.TitleData.TitleSettings.GetDifficulty(raceTableID));
			// The race button is shown only on the row at index Racenum, the next race, and only
			// when a horse is entered.
			if (GameData.Racenum == i && GameData.GetEntryHorseCard() != null)
			{
				RaceButton.SetActive(true);
			}else{
				RaceButton.SetActive(false);
			}
			if (GameData.GetEntryHorseCard() != null ) {
				CourseInfoData.RaceListInfo_Init(GameData.EntryHorseCard[0],RaceTable.GET_RD_TRACKID(idcheck),(int)raceID,idcheck,winorlose);				
			} else {
				CourseInfoData.RaceListInfo_Init( null, RaceTable.GET_RD_TRACKID(idcheck),(int)raceID,idcheck,winorlose);		
			}
			// The template is cloned after its labels are set because Instantiate copies it in its
			// current state. Each row therefore keeps this pass's values, provided those labels
			// sit under copy.
			retObj[i] = (GameObject)Instantiate(copy,Vector3.right, Quaternion.identity);
			retObj[i].transform.parent		=	oya.transform;
			retObj[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			// Cleared rows get their reward rarity. After a win, the last cleared row gets
			// SetCardFlash and blocks clicks when CardSizeOver is 0, leaving the reveal to
			// TestEffect1; older cleared rows start their flash at once.
			if(GameData.Racenum > i)
			{
				retObj[i].gameObject.GetComponent<Remuneration>().setTargetRarity(UserData.RemunerationStorage[i].Rera);

				if(GameData.RaceResult == 1 && GameData.Racenum-1 == i)
				{
					//前回結果へ

					retObj[i].gameObject.GetComponent<Remuneration>().SetCardFlash();
					if (GameData.CardSizeOver == 0) {
						Noclick.enabled = true;
					}
				} else {
					retObj[i].gameObject.GetComponent<Remuneration>().StartCardFlash();
				}
			}

		}
		copy.SetActive(false);
		PurchasObject		= new GameObject();
		// The purchase object is cloned under PurchasObjectoya, pushed forward on z and kept
		// hidden until ShowShop activates it; Update hides ShopPrefab whenever this object is
		// inactive.
		PurchasObject = (GameObject)Instantiate(PurchasObjectcopy,Vector3.right, Quaternion.identity);
		PurchasObject.transform.parent		=	PurchasObjectoya.transform;
		PurchasObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		PurchasObject.transform.localPosition = new Vector3(0.0f,0.0f,-10.0f);
		PurchasObject.SetActive(false);

		grid.repositionNow = true; // 即反映

		if ( GameData.GetEntryHorseCard() != null ) {
			// At max level the label shows MAX, and experience is set to the next-level point so
			// the meter below fills completely.
			if(GameData.EntryHorseCard[0].Level != GameData.EntryHorseCard[0].MaxLevel)
			{
				HorceExp.text  =  GameData.EntryHorseCard[0].CurrentExp+"/"+GameData.EntryHorseCard[0].NextLevelPoint;
			}else{
				HorceExp.text  =  "MAX";
				GameData.EntryHorseCard[0].CurrentExp = GameData.EntryHorseCard[0].NextLevelPoint;
			}

			if( GameData.EntryHorseCard[0] != null ){
				// Zero experience hides the meter, experience equal to the next-level point fills
				// it, and anything else uses the ratio; for example, 30 of 120 gives 0.25.
				if( GameData.EntryHorseCard[0].CurrentExp == 0 ){
					MaterCenter.enabled = false;
				}else if( GameData.EntryHorseCard[0].CurrentExp == GameData.EntryHorseCard[0].NextLevelPoint ){
					MaterCenter.fillAmount = 1f;
				}else{
					MaterCenter.fillAmount =  (float)GameData.EntryHorseCard[0].CurrentExp/(float)GameData.EntryHorseCard[0].NextLevelPoint;
				}
			}
		}

	
		
		// During a run, the bottom collider is disabled and the retire button is shown.
		if(UserData.UnderAdvanceRace != -1)
		{
			Bottumcoll.enabled = false;
		}

		if(UserData.UnderAdvanceRace != -1)
		{
			RetireButtom.SetActive(true);
		}




		RightPos.enabled = true;

		// Dialogs and the heart callback are set up once here; the setups add handlers with +=, so
		// running them again would fire each handler twice.
		SetupRaceUseConfirmationDialog(); // レースのダイアログ ここから//
		SetupRaceBuyConfirmationDialog(); // レースのダイアログ ここから//
		
		
		SetupHeartPlate();
		
		
		if( CommonObject.IsOpenFade() ) {
			CommonObject.BlackIn();
		}
		
		if(ScrollPanel!=null)
		{
			UiPanellocalPos = ScrollPanel.transform.localPosition;
			UiPanelclipRange = ScrollPanel.clipRange;


			// Scrolls so the next race row is visible by measuring rows up to Racenum+1 (capped at
			// the race count) against the clip height minus 310. For cellHeight 100, Racenum 4, 8
			// races and a clip height of 600: items need 500 and the area is 290, so the overflow
			// of 210 rounds up to 3 cells. The panel's y then rises by 300 and the clip range's y
			// drops by 300.
			int elementNum = System.Math.Min(GameData.Racenum + 1, GameData.GetRaceMaxCount());
			float itemAreaHeight = grid.cellHeight * elementNum;
			float scrollAreaHeight = UiPanelclipRange.w - 310;

			float displaceHeight = itemAreaHeight - scrollAreaHeight;


			if (0 < displaceHeight) { // 表示しきれないものがあるときのみ行う
				int moveElementNum = (int)System.Math.Ceiling(displaceHeight / grid.cellHeight); // 切り上げ

				UiPanellocalPos.y += (grid.cellHeight * moveElementNum);
				UiPanelclipRange.y -= (grid.cellHeight * moveElementNum);
				
				// Update keeps reapplying the offset until the panel reports this clip range.
				checkUIPanel = false;
			}
		}		


		// 報酬ありで遷移したのに何故か報酬のデータなしになっていた場合
		if( UserData.RemunerationStorage != null && UserData.RemunerationStorage.Count == GameData.GetRaceMaxCount() ){
			// Rewards exist for every slot but no result is recorded, so Non_RESULT on a fresh
			// RaceVictoryNext handles that state.
			if( GameData.RaceResult == 0 ){
				CreatObj					= new GameObject();
				CreatObj.name				= "RaceVictoryNextObj";
				CreatObj.gameObject.AddComponent<RaceVictoryNext>();
				RaceVictory 				= CreatObj.gameObject.GetComponent<RaceVictoryNext>();
				RaceVictory.Non_RESULT();
			}
		}
		
	}

	/// <summary>
	/// After a win with CardSizeOver 0, hides the clear effect and reveals the reward on the last
	/// cleared row. If the fade is still open, the reveal is deferred to Update through BrackCheck.
	/// GameData is fetched again if it is null at call time.
	/// </summary>
	private void TestEffect1()
	{
		Debug.Log("call TestEffect1");
		if (GameData == null && SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null) {
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}
		if(GameData!=null && GameData.RaceResult==1 && GameData.CardSizeOver == 0)
		{
			EffClearObj.SetActive(false);

			if(!CommonObject.IsOpenFade())
			{
				retObj[GameData.Racenum-1].gameObject.GetComponent<Remuneration>().Init_Data(true);
			}else{
				BrackCheck = true;
				retObj[GameData.Racenum-1].gameObject.GetComponent<Remuneration>().enabledData();
			}

		}
	}
	/// <summary>
	/// Flashes the last cleared row's reward after a win; it needs the retObj rows built in Start.
	/// </summary>
	private void CardDrapEffect()
	{
	

			if(GameData.RaceResult == 1)
			{
				retObj[GameData.Racenum-1].gameObject.GetComponent<Remuneration>().flashEffect();
			}

	}

	/// <summary>
	/// Re-enables the clicks blocked in Start, calls BackOneDayRoulette, and shows the result
	/// overlay with its clear effect when the last race was won.
	/// </summary>
	private void TestEffect2()
	{
		Noclick.enabled = false;
		RaceVictory.BackOneDayRoulette();
		if (GameData.Racenum == GameData.GetRaceMaxCount())
		{
			ClearFailObj.SetActive(true);
			EffClearObj.SetActive(true);
		}
	}

	void Update()
	{
		// キャラ演出が表示されているときはフェードが掛かっている
		// フェードが解除されているかチェックし
		// 演出表示
		if (!CommonObject.IsOpenFade() && BrackCheck) {
			// Cleared before the reveal so it plays only once.
			BrackCheck = false;
			// 表示演出が入る
			retObj[GameData.Racenum-1].gameObject.GetComponent<Remuneration>().Init_Data(true);			
		}

		// Closing the purchase object also hides the shop, which is what the next check uses to
		// see the shop as closed.
		if( PurchasObject != null && ShopPrefab != null && 
		    !PurchasObject.activeSelf && ShopPrefab.activeSelf ){
			ShopPrefab.SetActive(false);
		}

		// ショップを表示
		if( DialogFlag_IsShowShopPrefab && !ShopPrefab.activeSelf ){
			// Once the shop closes, the heart count is checked again. For example, 1 held, 3
			// needed and 5 in stock gives a shortfall of 2, within stock, so the use dialog opens;
			// with a stock of 1 the buy dialog reopens; with enough hearts nothing opens.
			DialogFlag_IsShowShopPrefab = false;
			int currentValue = GetHeartCount();      // 現在の値
			int stockValue   = GetHeartStockCount(); // 補充用持ち
			int spendValue   = GetConsumptionHeartCount(); // 使用値
			if( currentValue < spendValue ){ // 現在の値が使用値未満
				if( (spendValue-currentValue) <= stockValue ){ // 使用値に足りない部分が補充用持ち以下
					ShowBlackBack(true);
					ShowRaceUseConfirmationDialog(true);
				}
				else{
					ShowBlackBack(true);
					ShowRaceBuyConfirmationDialog(true);
				}
			}
		}

		// Position and clip are forced every frame until the clip range equals the target; then
		// checkUIPanel ends the loop, though the assignments still run on that last frame.
		if(!checkUIPanel && ScrollPanel!=null)
		{
			if(ScrollPanel.clipRange == UiPanelclipRange)
			{
				checkUIPanel = true;
			}
			ScrollPanel.transform.localPosition = UiPanellocalPos;
			ScrollPanel.clipRange=	UiPanelclipRange;
		}

		if(GameData!=null)
		{
			// The fail effect starts once the overlay is showing after a loss, including a loss
			// recorded by retiring.
			if(GameData.RaceResult == 2	)
			{
				if( ClearFailObj != null && ClearFailObj.activeSelf)
				{
					if(EffFailObj != null&& !EffFailObj.activeSelf)
					{
						EffFailObj.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts the next race (index Racenum) if the bonus-adjusted stamina cost can be paid;
	/// otherwise it opens a refill or buy dialog. GetConsumptionHeartCount computes the same cost.
	/// </summary>
	void  GoRace()
	{
		if (IsClickedGoRace) {return;} // 1度しかタッチできない
		// The cost defaults to 1 when GameData is missing.
		int use = 1;
		int raceTableID = 0;
		if(GameData!=null)
		{
			if (GameData.GetSceneCheck() == 5) {
				raceTableID = TitleMLM.GetInt( UserData.GetRaceManagerID(), (TitleManagerLimitedTimeTable.ValueKey)((int)TitleManagerLimitedTimeTable.ValueKey.RaceSettingsID_01 + GameData.Racenum) );
			} else {
				raceTableID	=	GameData.TitleData.TitleManager.GetInt(UserData.GetRaceManagerID()-1,(TitleManagerTable.ValueKey)((int)TitleManagerTable.ValueKey.RaceSettingsID_01 + GameData.Racenum));
			}
			use = GameData.GetUseStamina( raceTableID );
		}
		int useStamina = UserData.ApplyStaminaBonus( use );
		// On success, the run is marked in progress with the scene check value, the race data ID
		// is stored and stamina is deducted, all before any transition starts.
		if (UserData.StaminaCheck(useStamina)) {
			UserData.SetUnderAdvanceRace(GameData.GetSceneCheck());
			GameData.SetRaceDataID(raceTableID);							
			UserData.RaceEntryStamina(useStamina);
	
			DialogFlag_DuringTheTransition = true; // レース遷移中 ダイアログを表示しないように制御
	
			Noclick.enabled = true;
			// The next race row is reparented to effectPanel, and its ButtomRarGet is handed to
			// the heart-loss effect.
			retObj[GameData.Racenum].transform.parent = effectPanel.transform;
	
			HeartEff.HeartLostEffMoveSet(retObj[GameData.Racenum].gameObject.GetComponent<Remuneration>().ButtomRarGet);
			// Set only after stamina is spent, so a failed check leaves GoRace callable again
			// after a refill.
			IsClickedGoRace = true;
			// Debug builds open the force-victory display and skip Save and the heart-loss effect;
			// other builds save, pass "Candidacy" to HeartLostEffDelegateSet and start the effect.
			if(Debug.isDebugBuild)
			{
				if( SingletonMonoBehaviour<CommonObject>.Instance != null ) {
					GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
					if( gameInfo != null ) {
						gameInfo.DispForceVictory( true,"Candidacy" );
					}
				}
			} else {
				CommonObject.Save();
				HeartEff.HeartLostEffDelegateSet("Candidacy");
				HeartEff.GoRaceHeartLostEff();
			}
	
		}else{
			ShowBlackBack(true);
			// A shortfall covered by stock items opens the use dialog (for example cost 3, stamina
			// 1, stock 2); a larger shortfall opens the buy dialog.
			if( useStamina - UserData.Stamina <= UserData.Item_Stamina ){
				ShowRaceUseConfirmationDialog(true);
			}
			else{
				ShowRaceBuyConfirmationDialog(true);
			}
		}
		
	}

	/// <summary>
	/// During a run, asks for confirmation before retiring; otherwise clears the entry and plays
	/// the back transition.
	/// </summary>
	void BackPage()
	{
		if(UserData.UnderAdvanceRace != -1)
		{
			CommonDialogController.DialogOption _Do = new CommonDialogController.DialogOption();
			CommonDialogController.DialogButtonOption button1 = new CommonDialogController.DialogButtonOption();
			button1.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
			button1.Text = "はい";
			// On retire, sends the request through a temporary RaceConnector, shows the fail
			// overlay and records result 2, so ClearOrfailOnPush later resets the run.
			button1.OnPushButton += delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
				RaceConnector connector = RaceConnector.CreateInstance();
				if(connector != null)
				{
					connector.SendRaceRetire(UserData,GameData);
				}
				RaceConnector.DeleteInstance();

				target.Close();

				ClearFailObj.SetActive(true);
				EffClearObj.SetActive(false);
				EffFailObj.SetActive(true);
				GameData.SetRaceResult(2);
				
				return true;
			};
			_Do.ButtonOptionList.Add(button1);

			CommonDialogController.DialogButtonOption button2 = new CommonDialogController.DialogButtonOption();
			button2.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
			button2.Text = "いいえ";
			button2.OnPushButton += delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt) {	
				target.Close();
				return true;
			};
			_Do.ButtonOptionList.Add(button2);
			CommonObject.OpenCommonDialog("リタイアすると\nドロップしたカードも\n獲得できなくなります。\nよろしいですか？", _Do);
		}else{
			GameData.EntryHorseCard.Clear();
			
		tweenstart("BackScene");
		}
	}

	/// <summary>
	/// Starts the transition to the horse list and stores CheckCardRaceData before the tween ends:
	/// the limited table's DifficultyFH, or the regular table's first race settings ID.
	/// </summary>
	void Uma_Box()
	{
		tweenstart("NextScene");
		if (GameData.GetSceneCheck() == 5) {
			// 遷移先でのエラーを避けるために一応変数に格納しておく
			GameData.CheckCardRaceData = TitleMLM.GetInt( UserData.GetRaceManagerID(), TitleManagerLimitedTimeTable.ValueKey.DifficultyFH );
		} else {
			GameData.CheckCardRaceData = GameData.TitleData.TitleManager.GetInt(UserData.GetRaceManagerID()-1,TitleManagerTable.ValueKey.RaceSettingsID_01);
		}
	}

	/// <summary>
	/// Toggles every collected tweener once. When UIAnim[0] finishes, the given method name is sent
	/// to the object named TiRaceListObject, which is how NextScene, BackScene or HomeBack get run;
	/// later calls do nothing because checkNextScene stays true.
	/// </summary>
	void tweenstart( string name )
	{
		if(!checkNextScene)
		{
			checkNextScene = true;
			for( int i = 0 ; i < UIAnim.Length;	i++ ) {
				UIAnim[ i ].Toggle();
			}
			UIAnim[0].eventReceiver		= GameObject.Find( "TiRaceListObject" );
			UIAnim[0].callWhenFinished 	= name;
		}
	}


	void NextScene()
	{
		SceneChanger.ChangeScene("RaceHorseList");
	}
	
	/// <summary>
	/// Clears race data and stored rewards before leaving for the title race scene.
	/// </summary>
	void BackScene()
	{
		GameData.CleanRaceData();
		UserData.ClearCardListRaceData();
		UserData.RemunerationStorage.Clear();
		UserData.Set_Get_Remuneration_check_Data(false);
		SceneChanger.ChangeScene("TitleRace");
	}
	/// <summary>
	/// Dismisses the result overlay. A win continues through RaceVictory.Win_Init; a loss resets
	/// the run, marks none in progress and returns to the race menu; result 0 only hides the
	/// overlay.
	/// </summary>
	void ClearOrfailOnPush()
	{
		ClearFailObj.SetActive(false);
		if(GameData.RaceResult == 1)
		{
			RaceVictory.Win_Init();
		}
		if(GameData.RaceResult == 2)
		{
			GameData.CleanRaceData();
			GameData.SetRaceResult(0);
			UserData.SetUnderAdvanceRace(-1);
			UserData.ClearCardListRaceData();
			UserData.RemunerationStorage.Clear();
			UserData.Set_Get_Remuneration_check_Data(false);
			SceneChanger.ChangeScene("RaceMenu");
		}
		
	}
	
	/// <summary>
	/// Category restriction text, where -1 means no restriction and yields an empty string.
	/// </summary>
	string Category_Type_Race( int RaceData )
	{
		int winorlose = 0;
		string PermissionText = string.Empty;
		winorlose = GameData.TitleData.TitleSettings.GetInt( RaceData, TitleSettingsTable.ValueIntKey.Category );
		if(winorlose != -1)
		{
			PermissionText = HorseTable.GetCategoryName(winorlose)+"限定";
		}
		return PermissionText;
	}
	
	/// <summary>
	/// Sex restriction values 0, 1 and 2 map to text; any other value returns an empty string.
	/// </summary>
	string Sex_Type_Race( int RaceData )
	{
		int winorlose = -1;
		string PermissionText = string.Empty;
		winorlose = GameData.TitleData.TitleSettings.GetInt( RaceData, TitleSettingsTable.ValueIntKey.Sex );
		if(winorlose == 0)
		{
			PermissionText = "牡馬限定";
		}else if(winorlose == 1)
		{
			PermissionText = "牝馬限定";
		}else if(winorlose == 2)
		{
			PermissionText = "セン馬限定";
		}
		return PermissionText;
	}
	/// <summary>
	/// Running-style restriction values 1 to 4 map to text; any other value returns an empty
	/// string.
	/// </summary>
	string Leg_Type_Race( int RaceData )
	{
		int winorlose = -1;
		string PermissionText = string.Empty;
		winorlose = GameData.TitleData.TitleSettings.GetInt( RaceData, TitleSettingsTable.ValueIntKey.Foot );
		if(winorlose == 1)
		{
			PermissionText = "脚質：逃げ限定";
		}else if(winorlose == 2)
		{
			PermissionText = "脚質：先行限定";
		}else if(winorlose == 3)
		{
			PermissionText = "脚質：差し限定";
		}else if(winorlose == 4)
		{
			PermissionText = "脚質：追込限定";
		}
		return PermissionText;
	}
	/// <summary>
	/// For an ability restriction, any value other than -1 is cast to HorseTable.ABI and that
	/// ability's name is inserted into the text.
	/// </summary>
	string Ability_Type_Race( int RaceData )
	{
		int winorlose = -1;
		string PermissionText = string.Empty;
		winorlose = GameData.TitleData.TitleSettings.GetInt( RaceData, TitleSettingsTable.ValueIntKey.Ability );
		if(winorlose != -1)
		{
			CAbility.AbilityData ABdata = CAbility.getAbiData((HorseTable.ABI)winorlose);
			PermissionText = "アビリティ："+ABdata.name+"所持馬限定";
		}
		return PermissionText;
	}
	
	/// <summary>
	/// During a run, returns home and keeps the run state; otherwise clears the entry and goes back
	/// to the title race scene.
	/// </summary>
	void BackButtom()
	{
		if(UserData.UnderAdvanceRace != -1)
		{
			tweenstart("HomeBack");
		}else{
			GameData.EntryHorseCard.Clear();		
			tweenstart("BackScene");
		}
	}

	// ホーム画面へ遷移
	void HomeBack()
	{
		SceneChanger.ChangeScene( "HomeScreen" ); // ホーム画面へ
	}

	/// レース名のテキスト表示スケールを調整する
	private void AdjustRaceNameTextScale() {
		if( RaceName != null && !string.IsNullOrEmpty( RaceName.text ) ) {
			// Names longer than 19 characters are scaled proportionally: 24 characters give 24 ×
			// 19 / 24 = 19, while names of up to 19 characters keep 24.
			float fontSize = RACE_NAME_FONT_SIZE;
			if( RACE_NAME_LENGTH_MAX < RaceName.text.Length ) { // 最大文字数を超えていたとき
				fontSize = fontSize * ((float)RACE_NAME_LENGTH_MAX / RaceName.text.Length ); // 文字数で計算し縮める
			}
			// The value goes into localScale.x while y and z are kept, so long names are narrowed
			// horizontally only.
			RaceName.transform.localScale =  new Vector3(fontSize ,RaceName.transform.localScale.y,RaceName.transform.localScale.z);
		}
	}

	// ---------------------------- //
	// -- ダイアログ表示用 ここから - //
	// ---------------------------- //
	/// <summary>
	/// ブラックバックの表示切替
	/// </summary>
	/// <param name="isShow">true:表示するとき false:非表示にするとき</param>
	private void ShowBlackBack( bool isShow ) {
		if( BlackBackPrefab != null ) {
			BlackBackPrefab.SetActive( isShow );
		}
	}
	/// <summary>
	/// ショップの表示切替
	/// </summary>
	/// <param name="isShow">true:表示するとき false:非表示にするとき</param>
	private void ShowShop( bool isShow ) {
		// PurchasObject and ShopPrefab are toggled together, and Update relies on both to detect
		// the shop closing.
		if( PurchasObject != null ) {
			PurchasObject.SetActive( isShow );
		}
		if( ShopPrefab != null ) {
			ShopPrefab.SetActive( isShow );
		}
	}
	/// <summary>
	/// 心を使用するダイアログの表示切替
	/// </summary>
	/// <param name="isShow">true:表示するとき false:非表示にするとき</param>
	private void ShowRaceUseConfirmationDialog( bool isShow ) {
		if( raceUseConfirmationDialog != null ) {
			raceUseConfirmationDialog.Show( isShow );
		}
	}
	/// <summary>
	/// 心を追加購入するダイアログの表示切替
	/// </summary>
	/// <param name="isShow">true:表示するとき false:非表示にするとき</param>
	private void ShowRaceBuyConfirmationDialog( bool isShow ) {
		if( raceBuyConfirmationDialog != null ) {
			raceBuyConfirmationDialog.Show( isShow );
		}
	}
	
	/// <summary>
	/// 心を利用するダイアログの設定
	/// </summary>
	private void SetupRaceUseConfirmationDialog() {
		// The dialog prefab is created once under HeartEff at DialogPosition, but the handlers
		// below are added every time this runs.
		if( raceUseConfirmationDialog == null ) {
			raceUseConfirmationDialog = GameObjectUtility.InstantiateWithComponent< RaceUseConfirmationDialog >( "Prefab/GameUI/Dialog/RaceUseConfirmationDialog" );
			raceUseConfirmationDialog.transform.parent        = HeartEff.transform;
			raceUseConfirmationDialog.transform.localPosition = DialogPosition;
			raceUseConfirmationDialog.transform.localScale    = Vector3.one;
		}
		if( raceUseConfirmationDialog != null ) {
			// はいボタンを押した時の動作
			raceUseConfirmationDialog.onClickYesButtonDelegate += () => {
				ShowRaceUseConfirmationDialog( false ); // 心を利用するダイアログを閉じる
			};
			// いいえボタンを押した時の動作
			raceUseConfirmationDialog.onClickNoButtonDelegate += () => {
				ShowRaceUseConfirmationDialog( false ); // 心を利用するダイアログを閉じる
			};
			// ダイアログ開く演出が終わったとき コールバック
			raceUseConfirmationDialog.onFinishOpenDialogDelegate += () => {
			};
			// ダイアログ閉じる演出が終わったとき コールバック
			raceUseConfirmationDialog.onFinishCloseDialogDelegate += ( RaceUseConfirmationDialog.ButtonID buttonId ) => {
				// Runs after the close animation, so the backdrop is hidden and any action happens
				// only once the dialog is gone.
				ShowBlackBack( false );
				switch( buttonId ) {
					case RaceUseConfirmationDialog.ButtonID.Yes: // はい
						// スタミナ補充処理
						RaceUserInfo raceUserInfo = RaceUserInfo.CreateInstance();
						if( raceUserInfo != null){ // サーバ時間上書き
							raceUserInfo.RecordStaminaStock();
						}
						DialogFlag_IsClickUseHeartButton = true; // 心を使用するボタンを押したフラグ　On
						int stock = GetConsumptionHeartCount() - GetHeartCount();
						if( 0 < stock ){
							UseHeartStock( stock );
						}
						else{
							GoRace(); // レースへ行く
						}
						break;
					case RaceUseConfirmationDialog.ButtonID.No: // いいえ
						break;
				}
			};
		}
	}
	/// <summary>
	/// 心を追加購入するダイアログの設定
	/// </summary>
	private void SetupRaceBuyConfirmationDialog() {
		// Same single creation under HeartEff as the use dialog, with handlers added on each call.
		if( raceBuyConfirmationDialog == null ) {
			raceBuyConfirmationDialog = GameObjectUtility.InstantiateWithComponent< RaceBuyConfirmationDialog >( "Prefab/GameUI/Dialog/RaceBuyConfirmationDialog" );
			raceBuyConfirmationDialog.transform.parent        = HeartEff.transform;
			raceBuyConfirmationDialog.transform.localPosition = DialogPosition;
			raceBuyConfirmationDialog.transform.localScale    = Vector3.one;
		}
		if( raceBuyConfirmationDialog != null ) {
			// はいボタンを押した時の動作
			raceBuyConfirmationDialog.onClickYesButtonDelegate += () => {
				ShowRaceBuyConfirmationDialog( false ); // 心を追加購入するダイアログを閉じる
			};
			// いいえボタンを押した時の動作
			raceBuyConfirmationDialog.onClickNoButtonDelegate += () => {
				ShowRaceBuyConfirmationDialog( false ); // 心を追加購入するダイアログを閉じる
			};
			// ダイアログ閉じる演出が終わったとき コールバック
			raceBuyConfirmationDialog.onFinishCloseDialogDelegate += ( RaceBuyConfirmationDialog.ButtonID buttonId ) => {
				ShowBlackBack( false );
				switch( buttonId ) {
					case RaceBuyConfirmationDialog.ButtonID.Yes: // はい
						DialogFlag_IsShowShopPrefab = true; // ショップを表示
						ShowShop( true );
						break;
					case RaceBuyConfirmationDialog.ButtonID.No: // いいえ
						break;
				}
			};

		}
	}

	/// <summary>
	/// ハート演出部分の設定
	/// </summary>
	private void SetupHeartPlate() {
		// Registers OnFinishHeartGetEff so that a finished heart gain can resume GoRace.
		if( HeartEff != null ) {
			HeartEff.AddDelegate_OnFinishHeartGetEff( OnFinishHeartGetEff );
		}
	}

	/// <summary>
	/// 持っているハートの数を取得
	/// </summary>
	/// <returns>持っているハートの数</returns>
	private int GetHeartCount() {
		int retVal = 0;
		if( UserData != null ) {
			retVal = UserData.Stamina;
		}
		return retVal;
	}
	
	/// <summary>
	/// 補充用持ちのハートの数を取得
	/// </summary>
	/// <returns>補充用持ちのハートの数</returns>
	private int GetHeartStockCount() {
		int retVal = 0;
		if( UserData != null ) {
			retVal = UserData.Item_Stamina;
		}
		return retVal;
	}

	/// <summary>
	/// 必要なハートの数を取得
	/// </summary>
	/// <returns>必要なハートの数</returns>
	private int GetConsumptionHeartCount() {
		int retVal = 1; // 最低でも1つは消費するはず
		if( UserData != null ) {
			// Mirrors GoRace's cost lookup for the next race, so dialog decisions match what
			// GoRace will charge.
			int GameDataUse = 1;
			if( GameData != null ) {

				int raceTableID = 0;
				if (GameData.GetSceneCheck() == 5) {
					raceTableID = TitleMLM.GetInt( UserData.GetRaceManagerID(), (TitleManagerLimitedTimeTable.ValueKey)((int)TitleManagerLimitedTimeTable.ValueKey.RaceSettingsID_01 + GameData.Racenum) );
				} else {
					raceTableID = GameData.TitleData.TitleManager.GetInt( UserData.GetRaceManagerID() - 1, (TitleManagerTable.ValueKey)((int)TitleManagerTable.ValueKey.RaceSettingsID_01 + GameData.Racenum) );
				}
				GameDataUse = GameData.GetUseStamina( raceTableID );
			}
			retVal = UserData.ApplyStaminaBonus( GameDataUse );
		}
		return retVal;
	}

	/// <summary>
	/// ハートを使用
	/// </summary>
	/// <param name="heartCount">消費するハートの数</param>
	private void UseHeart( int heartCount ) {
		if( UserData != null ) {
			UserData.RaceEntryStamina( heartCount );
		}
	}
	
	/// <summary>
	/// 補充用持ちからハートを使用
	/// </summary>
	/// <param name="heartCount">消費するハートの数</param>
	private void UseHeartStock( int heartCount ) {
		// Moves hearts from stock to stamina: a negative add lowers the stock by heartCount, and
		// stamina recovers by the same amount.
		if( UserData != null ) {
			// 補充用持ちから利用
			UserData.StaminaMedicineAdd( -heartCount );
			// ログイン時点のローカルのスタミナから利用
			UserData.RecoverStamina( heartCount );
		}
	}

	/// <summary>
	/// ハートを獲得する演出開始のデリゲート
	/// </summary>
	private void OnStartHeartGetEff() {
		// Open dialogs are closed only once the hearts held now cover the cost.
		if( GetConsumptionHeartCount() <= GetHeartCount() ) {
			// ハート獲得のエフェクト中に勝手にダイアログが消えるので対処
			if( raceUseConfirmationDialog.gameObject.activeSelf ) {
				ShowRaceUseConfirmationDialog( false );
			}
			if( raceBuyConfirmationDialog.gameObject.activeSelf ) {
				ShowRaceBuyConfirmationDialog( false );
			}
		}
	}
	/// <summary>
	/// ハートを獲得する演出終了のデリゲート
	/// </summary>
	private void OnFinishHeartGetEff() {
		// Retries GoRace only after the use-heart Yes path, and never once a race transition has
		// begun.
		if( !DialogFlag_DuringTheTransition && DialogFlag_IsClickUseHeartButton ) {
			GoRace();
		}
	}

	/// <summary>
	/// レースクリア時のサウンド再生
	/// </summary>
	private void PlayClearSE() {
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RACE_CLEAR, 100, false);
	}

	/// <summary>
	/// レース失敗時のサウンド再生
	/// </summary>
	private void PlayFailSE() {
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RACE_FAIL, 100, false);
	}

	// 更新（プレイヤー側）
	private void CardDataUpdating( UserHorseCard UpDataCard )
	{
		CardProfileTable _CPT;

		// Returns without changes for a null card or for a CardListID outside UserData.CardList.
		if( UpDataCard == null )
		{
		    return;
		}
		
		if( UpDataCard.CardListID >= UserData.CardList.Count )
		{
		    return;
		}
		
		_CPT = GameData.GetCardProfileTable();
		
		// The next-level point comes from rarity and the max level from the card profile; both are
		// written into the user's card list entry, not into the passed card.
		UserData.CardList[ UpDataCard.CardListID ].NextLevelPoint = GameData.GetNextCardExp( UpDataCard.Rera );
		
		UserData.CardList[ UpDataCard.CardListID ].MaxLevel       = _CPT.GetInt(  UpDataCard.CardID, CardProfileTable.ValueIntKey.MaxLevel );
		
		
		// 経験値が次のレベルに必要なポイント以上であればレベルアップさせる
		if(UserData.CardList[UpDataCard.CardListID].NextLevelPoint <= UserData.CardList[UpDataCard.CardListID].CurrentExp ) {
		    // レベルアップ確認
		    int Up = ( UserData.CardList[UpDataCard.CardListID].CurrentExp / 		UserData.CardList[UpDataCard.CardListID].NextLevelPoint );
		    
		    // 経験値が有限になるように繰り下げて経験値を Lv1 値からにする
		    UserData.CardList[UpDataCard.CardListID].Level 		+= Up;
		    // Whole levels are taken out of experience: 250 with a next-level point of 100 gives 2
		    // levels and leaves 50.
		    UserData.CardList[UpDataCard.CardListID].CurrentExp = UserData.CardList[UpDataCard.CardListID].CurrentExp - ( UserData.CardList[UpDataCard.CardListID].NextLevelPoint * Up );
		    
		    // Reaching max level clamps the level and fills experience to the next-level point,
		    // which Start shows as MAX.
		    if( UserData.CardList[UpDataCard.CardListID].Level >= UserData.CardList[UpDataCard.CardListID].MaxLevel ) {
		        UserData.CardList[UpDataCard.CardListID].Level	 		= UserData.CardList[UpDataCard.CardListID].MaxLevel;
		        UserData.CardList[UpDataCard.CardListID].CurrentExp		= UserData.CardList[UpDataCard.CardListID].NextLevelPoint;
		    }
		}

	}
}
