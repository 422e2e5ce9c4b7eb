/*
 * Builds the history-race list screen for the entry horse. Start reads the horse's history master
 * entry and collects the races of the current step into parallel per-row arrays. It counts those
 * races per part (A, B, C), clones one row per race from the copy template, and sets the step
 * label, scroll offset and tutorial prompts. Update then shows only the rows of the current part,
 * reapplies scroll state and reacts to shop, fade and reward flags. GoRece spends stamina and
 * starts the selected race, or opens a heart-use or heart-buy dialog when stamina is short. The
 * retire, back and result handlers reset the shared GameInfo and UserInfo state before changing
 * scene.
 */
using System;
using UnityEngine;

public class HiRaceList : MonoBehaviour
{
    private const float RACE_NAME_FONT_SIZE = 24.0f;
    /// <summary>
    /// Names longer than this many characters get a narrower x scale in AdjustRaceNameTextScale;
    /// names at or under it keep the full RACE_NAME_FONT_SIZE.
    /// </summary>
    private const int RACE_NAME_LENGTH_MAX = 19;
    /// <summary>
    /// Sets the length of the three per-row arrays below and the minimum number of table slots
    /// Start scans.
    /// </summary>
    private const int HISTORY_RACE_NUM_MAX = 35; // 一応念の為

    /// <summary>
    /// Local position given to both confirmation dialogs once they are parented under HeartEff.
    /// </summary>
    private readonly Vector3 DialogPosition = new Vector3( 0f, 0f, -50f ); // ダイアログ位置
    private int HISTORYRACE;
    private UserInfo UserData;
    private GameInfo GameData;
    public UILabel Step;
    /// <summary>
    /// One cloned row per collected race, indexed like RaceDataStepID. Update toggles these per
    /// part, and GoRece reparents the current one to effectPanel.
    /// </summary>
    private GameObject[] retObj;

    public GameObject TargetObject;

    public GameObject oya;
    public GameObject copy;

    public UISprite RemunerationSpr;
    public UISprite Difficulty;
    public UILabel ReceName;
    public UILabel RaceInfo;
    public UILabel HorseInfo;
    public GameObject ClearFailObj;
    public GameObject EffClearObj;
    public GameObject EffFailObj;
    public UISprite ClearFail;

    public GameObject RaceButton;
    public UIGrid grid;
    public BoxCollider Noclick;
    /// <summary>
    /// Set once an exit tween has started, so repeated back presses cannot toggle the tweens a
    /// second time.
    /// </summary>
    private bool checkNextScene;

    /// <summary>
    /// Replaced in Start by every UITweener found under TargetObject; index 0 is the tween whose
    /// finish triggers the scene change.
    /// </summary>
    private UITweener[] UIAnim = new UITweener[10];

    public GameObject cloneinstallation;

    public GameObject ShopPrefab;
    public GameObject PurchasObjectoya;
    public GameObject PurchasObjectcopy;

    /// <summary>
    /// Cloned in Start from PurchasObjectcopy and kept inactive until ShowShop. Update hides
    /// ShopPrefab whenever this object is inactive, so closing it also closes the shop.
    /// </summary>
    private GameObject PurchasObject;
    private HorceCardTexture SetTextuer;
    public GameObject DropCardObj;

    /// <summary>
    /// Race data id per row. It is filled only for rows whose step is not beyond the horse's step;
    /// GoRece and GetConsumptionHeartCount read it at GameData.Racenum.
    /// </summary>
    private int[] SetDataId = new int[0];
    private RaceVictoryNext RaceVictory;
    private GameObject CreatObj;
    public GameObject RetireButtom;
    public GameObject BlackBackPrefab;
    private RaceUseConfirmationDialog raceUseConfirmationDialog;
    private RaceBuyConfirmationDialog raceBuyConfirmationDialog;
    /// <summary>
    /// Set when the buy dialog's Yes opens the shop. Update clears it once ShopPrefab is closed and
    /// checks the hearts again.
    /// </summary>
    private bool DialogFlag_IsShowShopPrefab = false;
    /// <summary>
    /// Set by the use dialog's Yes. OnFinishHeartGetEff starts the race only when this flag is set.
    /// </summary>
    private bool DialogFlag_IsClickUseHeartButton = false;
    /// <summary>
    /// Set in GoRece once the race is committed, so a later heart-effect finish cannot call GoRece
    /// again.
    /// </summary>
    private bool DialogFlag_DuringTheTransition = false;
    public HorseInfoPanel HorseDataInfo;
    public RaceListInfo CourseInfoData;
    public TweenPosition RightPos;
    public TutorialScreen tutorialScreen;
    public GameObject HightlightObject;
    public BoxCollider SetColloder;
    public BoxCollider tutoriaTopColloder;
    public BoxCollider tutoriaButtomColloder;
    private Remuneration RemunerationData;
    /// <summary>
    /// Difficulty value of the row being built, passed to RaceDataString for the horse info text.
    /// </summary>
    private int DifficultyDataCheck = 0;
    /// <summary>
    /// Page index within the tutorial text shown now. TutorialAnnounce looks up page
    /// NextTutorialProgression + 1 to decide whether a further page exists.
    /// </summary>
    private int NextTutorialProgression = 0;
    /// <summary>
    /// Set by TestEffect1 when the won reward must be initialised while a fade is open. Update
    /// performs that Init_Data call once IsOpenFade reports false.
    /// </summary>
    private bool BrackCheck = false;
    public UserInfoDraw HeartEff;
    public GameObject effectPanel;
    /// <summary>
    /// Set in Start after a won race; TestEffect2 consumes it once.
    /// </summary>
    private bool RaceWin = false;
    /// <summary>
    /// Blocks a second GoRece while the race-start effect is running.
    /// </summary>
    private bool IsClickedGoRace;
    public UILabel TitleName;
    /// <summary>
    /// True when the race just won and the next race belong to different parts. TestEffect2 then
    /// calls His_PartInit instead of clearing the race result.
    /// </summary>
    private bool PartRemuneration = false;
    public UIPanel ScrollPanel;
    /// <summary>
    /// Scrolled target position and clip range that Update keeps applying while checkUIPanel is
    /// false.
    /// </summary>
    private Vector3 UiPanellocalPos;
    private Vector4 UiPanelclipRange;
    /// <summary>
    /// Panel state captured before any scrolling, restored whenever the visible part changes.
    /// </summary>
    private Vector3 InitUiPanellocalPos;
    private Vector4 InitUiPanelclipRange;

    /// <summary>
    /// Number of collected races in parts A, B and C. Rows are expected to be stored part by part,
    /// so with counts 3, 2 and 4, part A is rows 0-2, B is rows 3-4 and C is rows 5-8.
    /// </summary>
    private int PartNumber1 = 0;
    private int PartNumber2 = 0;
    private int PartNumber3 = 0;
    /// <summary>
    /// When true, the next Update repositions the grid, restores the initial scroll panel and
    /// rewrites the step label.
    /// </summary>
    private bool PartChangGrid;
    /// <summary>
    /// Set in Start when a race is in progress and the newly counted race total differs from the
    /// stored count; UpDataMeasure treats that as a changed parts list.
    /// </summary>
    private bool checkUpData = false;

    /// <summary>
    /// False while the scroll panel still has to reach UiPanellocalPos and UiPanelclipRange; Update
    /// keeps reapplying them until the clip range matches.
    /// </summary>
    private bool checkUIPanel = true;

    // このシーンでのみ使う.
    private int[] RaceDataStepID = new int[HISTORY_RACE_NUM_MAX];
    /// <summary>
    /// Parallel per-row arrays holding each row's part id and its slot index in the history master
    /// table. A value of -1 marks an empty entry; Start resets them all before filling.
    /// </summary>
    private int[] RaceDataPartID = new int[HISTORY_RACE_NUM_MAX];
    private int[] RaceNumber = new int[HISTORY_RACE_NUM_MAX];

    // Use this for initialization
    void Start()
    {
        // Race data id taken from the history settings for the row being built. A row whose step
        // lies beyond the horse's step leaves it at the previous row's value.
        uint HistoryMasterDataSetting = 0;
        // Number of steps in the horse's history; stays 1 when the card has no history master
        // entry.
        int StepCount = 1;
        // Number of races collected; it becomes the length of retObj and SetDataId.
        int Number = 0;
        int HistoryMasterID = 0;
        int v_RaceID = 0;
        DifficultyRaceDataString SetDifficulty = new DifficultyRaceDataString();
        BrackCheck = false;
        checkUIPanel = true;
        PartRemuneration = false;
        DifficultyDataCheck = 0;
        PartNumber1 = 0;
        PartNumber2 = 0;
        PartNumber3 = 0;
        PartChangGrid = true;
        checkUpData = false;

        UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        Debug.Log(" Race_Step " + GameData.HisRace_Step);

        // Clearing to -1 keeps slots left over from an earlier visit from being read as races.
        for ( int i = 0; i < HISTORY_RACE_NUM_MAX; i++ )
        {
            RaceDataStepID[ i ] = -1;
            RaceDataPartID[ i ] = -1;
            RaceNumber[ i ] = -1;
        }

        if ( GameData == null || UserData == null )
        {
            Assertion.Assert( false );
        }

        if ( GameData.FocusHorseCard == null )
        {
            Debug.Log( "FocusHorseCard: NoData error" );
        }

        // An empty entry list receives the focused horse, so the index-0 lookups below have an
        // element to read, even when that element is null.
        if ( GameData.EntryHorseCard.Count <= 0 )
        {
            GameData.EntryHorseCard.Add( GameData.FocusHorseCard );
        }

        if ( TitleName != null )
        {
            TitleName.text = GameData.GetRaceTypeName();
        }

        if ( GameData.EntryHorseCard.Count > 0 && GameData.GetEntryHorseCard() != null )
        {
            // HistoryMasterID is 1-based. Every table access below subtracts 1, and a value of 0
            // skips the step lookup and the slot scan.
            HistoryMasterID = GameData.CardProfileData.GetInt( GameData.GetEntryHorseCard().CardID, CardProfileTable.ValueIntKey.HistoryMasterID );
        }

        Number = 0;
        if ( GameData.GetEntryHorseCard() != null )
        {
            int HistoryRace = 0;
            if ( 0 <= HistoryMasterID - 1 )
            {
                StepCount = GameData.HistoryData.HistoryManager.GetStepMax( HistoryMasterID - 1 );
            }
            Debug.Log( "StepMax = " + StepCount );

            // Scans at least HISTORY_RACE_NUM_MAX slots, or more if the race-settings table
            // reports a larger maximum.
            int checkMax = HISTORY_RACE_NUM_MAX;
            if ( GameData.HistoryData != null && GameData.HistoryData.HistoryManager != null )
            {
                int raceSettingNum = GameData.HistoryData.HistoryManager.GetRaceSettingsIDMax();
                if ( checkMax < raceSettingNum )
                {
                    checkMax = raceSettingNum;
                }
            }
            for ( int i = 0; i < checkMax; i++ )
            {
                if ( HistoryMasterID - 1 < 0)
                {
                    continue;
                }

                // Each race slot i occupies NUM_OF_VALUE_KEY consecutive keys, with RACEDATA_STEP,
                // RACEDATA_PART and RACEDATA_ID as offsets inside the slot. Slot 2's step key, for
                // example, is RACEDATA_STEP + 2 * NUM_OF_VALUE_KEY.
                HistoryRace = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_STEP + ( HistoryManagerTable.NUM_OF_VALUE_KEY * i ) ) );
                Debug.Log( "StepCheck[" + i + "] = " + HistoryRace );

                // While a race is in progress, the slots whose step equals the stored HisRace_Step
                // are listed.
                if ( UserData.UnderAdvanceRace != -1 )
                {
                    if ( HistoryRace == GameData.HisRace_Step )
                    {
                        RaceDataStepID[ Number ] = HistoryRace;
                        RaceDataPartID[ Number ] = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_PART + ( HistoryManagerTable.NUM_OF_VALUE_KEY * i ) ) );
                        RaceNumber[ Number ] = i;
                        // Number advances only when a valid step was stored; otherwise the scan
                        // stops at this slot.
                        if ( RaceDataStepID[ Number ] != -1 )
                        {
                            Number++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else if ( StepCount >= GameData.EntryHorseCard[ 0 ].HistoryStep && HistoryRace != -1 )
                {
                    if ( GameData.EntryHorseCard[ 0 ].HistoryStep == HistoryRace )
                    {
                        RaceDataStepID[ Number ] = HistoryRace;
                        RaceDataPartID[ Number ] = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_PART + ( HistoryManagerTable.NUM_OF_VALUE_KEY * i ) ) );
                        RaceNumber[ Number ] = i;
                        if ( RaceDataStepID[ Number ] != -1 )
                        {
                            Number++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else if ( StepCount < GameData.EntryHorseCard[ 0 ].HistoryStep && HistoryRace != -1 )
                {
                    if ( StepCount == HistoryRace )
                    {
                        RaceDataStepID[ Number ] = HistoryRace;
                        RaceDataPartID[ Number ] = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_PART + ( HistoryManagerTable.NUM_OF_VALUE_KEY * i ) ) );
                        RaceNumber[ Number ] = i;
                        if ( RaceDataStepID[ Number ] != -1 )
                        {
                            Number++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }


            // With no race in progress and StepCount 3, a HistoryStep of 2 shows "STEP2-1", while
            // a HistoryStep of 4 shows "CLEAR".
            if ( UserData.UnderAdvanceRace == -1 )
            {
                if ( StepCount < GameData.EntryHorseCard[ 0 ].HistoryStep )
                {
                    Step.text = "CLEAR";
                }
                else
                {
                    Step.text = "STEP" + GameData.EntryHorseCard[ 0 ].HistoryStep + "-1";
                }
            }
            else
            {
                if ( StepCount < GameData.EntryHorseCard[ 0 ].HistoryStep )
                {
                    Step.text = "CLEAR";
                }
                else
                {
                    // During a race, step 1 shows plain "STEP1". Later steps append HisRace_Part
                    // as an integer, for example "STEP2-" followed by that part value.
                    if ( GameData.HisRace_Step <= 1 )
                    {
                        Step.text = "STEP1";
                    }
                    else
                    {
                        Step.text = "STEP" + GameData.HisRace_Step + "-" + GameData.HisRace_Part;
                    }
                }
            }
            // パーツリストが変更され・レース数も変化してしまった場合
            if ( UserData.UnderAdvanceRace != -1 && GameData.GetRaceMaxCount() != Number )
            {
                // UpDataMeasure reads this flag to reset progress to part A.
                checkUpData = true;
            }

            // The new count overwrites the stored race count, and Number is read back so that
            // every later loop uses the stored value.
            GameData.SetRaceMaxCount( Number );
            Number = GameData.GetRaceMaxCount();
        }

        // A fresh start clamps the step through SetHisStep and begins at part A, part step 0.
        if ( UserData.UnderAdvanceRace == -1 )
        {
            SetHisStep();
            GameData.SetHisRacePartData( (int)RaceDefine.Part_ID.Part_A );
            GameData.SetHisRacePartStepData( 0 );
        }
        if ( GameData.GetEntryHorseCard() != null )
        {
            // Tallies collected entries into PartNumber1..3 by part id; entries with any other
            // part id are not counted.
            for ( int Counter = (int)RaceDefine.Part_ID.Part_A; Counter <= (int)RaceDefine.Part_ID.Part_C; Counter++ )
            {
                for ( int i = 0; i < Number; i++ )
                {
                    if ( RaceDataPartID[ i ] == Counter )
                    {
                        if ( RaceDataPartID[ i ] == (int)RaceDefine.Part_ID.Part_A )
                        {
                            PartNumber1++;
                        }
                        if ( RaceDataPartID[ i ] == (int)RaceDefine.Part_ID.Part_B )
                        {
                            PartNumber2++;
                        }
                        if ( RaceDataPartID[ i ] == (int)RaceDefine.Part_ID.Part_C )
                        {
                            PartNumber3++;
                        }
                    }
                }
            }
        }




        if ( ClearFailObj != null )
        {
            ClearFailObj.SetActive( false );
        }

        if ( Noclick != null )
        {
            Noclick.enabled = false;
        }


        // A won race gets a RaceVictoryNext hosted on a new GameObject that is deactivated
        // straight after Init_Data; TestEffect2 and Update use it later.
        if ( GameData.RaceResult == (int)RaceDefine.Result.VICTORY )
        {
            CreatObj = new GameObject();
            CreatObj.name = "RaceVictoryNextObj";
            CreatObj.gameObject.AddComponent<RaceVictoryNext>();
            RaceVictory = CreatObj.gameObject.GetComponent<RaceVictoryNext>();
            RaceVictory.Init_Data();
            RaceWin = true;
            CreatObj.SetActive( false );
            // When the last race of the list was won and the tutorial is complete, the clear panel
            // is shown immediately.
            if ( ( GameData.Racenum == GameData.GetRaceMaxCount() ) && TutorialController.CheckTutorialComplete() )
            {
                ClearFailObj.SetActive( true );
            }
            else if ( GameData.Racenum > 0 && GameData.Racenum != GameData.GetRaceMaxCount() )
            {
                // Compares the part of the race just run (row Racenum - 1) with the part of the
                // next race (row Racenum). With parts A, A, B and Racenum 2, rows 1 and 2 differ,
                // so PartRemuneration becomes true.
                int RaceID_0 = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_PART + ( HistoryManagerTable.NUM_OF_VALUE_KEY * RaceNumber[ GameData.Racenum - 1 ] ) ) );
                int RaceID_1 = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_PART + ( HistoryManagerTable.NUM_OF_VALUE_KEY * RaceNumber[ GameData.Racenum ] ) ) );
                if ( RaceID_0 != RaceID_1 )
                {
                    PartRemuneration = true;
                }
            }
        }
        else if ( GameData.RaceResult == (int)RaceDefine.Result.DEFEAT )
        {
            // A defeat shows the result panel with the clear effect hidden; Update then turns on
            // EffFailObj.
            ClearFailObj.SetActive( true );
            EffClearObj.SetActive( false );
        }

        // Both arrays are sized to the stored race count, so a row left unfilled below stays null
        // in retObj and 0 in SetDataId.
        retObj = new GameObject[ Number ];
        SetDataId = new int[ Number ];
        int SetRaceID = 0;
        if ( GameData.GetEntryHorseCard() != null )
        {
            for ( int i = 0; i < Number; i++ )
            {
                SetRaceID = RaceNumber[ i ];

                if ( SetRaceID == -1 )
                {
                    Debug.Log( "SetRaceDataID: NoData error" );
                }
                else
                {
                    // HistoryMasterID is re-read from the entry card for each row rather than
                    // reused from the earlier lookup.
                    HistoryMasterID = GameData.CardProfileData.GetInt( GameData.EntryHorseCard[ 0 ].CardID, CardProfileTable.ValueIntKey.HistoryMasterID );
                    v_RaceID = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_ID + HistoryManagerTable.NUM_OF_VALUE_KEY * SetRaceID ) );
                    // Only rows whose step does not exceed the horse's step get settings and a
                    // race data id.
                    if ( RaceDataStepID[ i ] <= GameData.EntryHorseCard[ 0 ].HistoryStep && RaceDataStepID[ i ] != -1 )
                    {
                        HistoryMasterDataSetting = (uint)GameData.HistoryData.HistorySettings.GetInt( v_RaceID, HistorySettingsTable.ValueIntKey.RaceDataID );
                        SetDataId[ i ] = v_RaceID;
                    }

                    // The i-th stored reward card, when present, supplies the row's reward sprite
                    // from its rarity and usefulness.
                    if ( UserData.RemunerationStorage.Count > i )
                    {
                        int RemunerationCardid = GameData.CardProfileData.GetInt( UserData.RemunerationStorage[ i ].CardID, CardProfileTable.ValueIntKey.Usefulness );
                        RemunerationSpr.spriteName = GameUtility.GetDropCardTextureName( UserData.RemunerationStorage[ i ].Rera, RemunerationCardid );
                    }
                    ReceName.text = GameData.HistoryData.HistorySettings.GetRaceName( v_RaceID );
                    // Must run after the name is set, because the scale is derived from the text
                    // length.
                    AdjustRaceNameTextScale();
                    int BabaData = GameData.HistoryData.HistorySettings.GetInt( v_RaceID, HistorySettingsTable.ValueIntKey.BabaState );

                    RaceInfo.text = RaceTable.GetHoldingConditionText( HistoryMasterDataSetting ) + " " + RaceTable.GetWeatherText( (byte)GameData.HistoryData.HistorySettings.GetCurrentWeather( v_RaceID ) ) + " " + RaceTable.GetBabaStateText( BabaData );

                    int raceDataRD_CRS_ID = RaceTable.GET_RD_CRS_ID( (int)HistoryMasterDataSetting );
                    DifficultyDataCheck = GameData.HistoryData.HistorySettings.GetDifficultyFH( v_RaceID );
                    HorseInfo.text = SetDifficulty.RaceDataString( (int)HistoryMasterDataSetting, GameData.EntryHorseCard[ 0 ], DifficultyDataCheck );

                    // The sprite name is a fixed prefix followed by 1 + difficulty, so difficulty
                    // 0 selects "080030001".
                    Difficulty.spriteName = "08003000" + ( 1 + GameData.HistoryData.HistorySettings.GetDifficulty( v_RaceID ) );

                    // Only the row at Racenum, the next race to run, shows its race button.
                    if ( GameData.Racenum != i )
                    {
                        RaceButton.SetActive( false );
                    }
                    else
                    {
                        RaceButton.SetActive( true );
                    }
                    // Rows not yet won hide their reward sprite. The loop never re-enables it,
                    // which holds because rows run in ascending order and every later row is also
                    // unwon.
                    if ( GameData.Racenum <= i )
                    {
                        RemunerationSpr.enabled = false;
                    }
                    // コース情報
                    if ( GameData.EntryHorseCard[ 0 ] != null )
                    {
                        CourseInfoData.RaceListInfo_Init( GameData.EntryHorseCard[ 0 ], RaceTable.GET_RD_TRACKID( raceDataRD_CRS_ID ), (int)HistoryMasterDataSetting, raceDataRD_CRS_ID, BabaData );
                    }
                    else
                    {
                        CourseInfoData.RaceListInfo_Init( null, RaceTable.GET_RD_TRACKID( raceDataRD_CRS_ID ), (int)HistoryMasterDataSetting, raceDataRD_CRS_ID, BabaData );
                    }

                    // During the tutorial, the current row's collider is moved to z -21 and the
                    // tutorial colliders are enabled, while the other rows use z -1.
                    if ( !TutorialController.CheckTutorialComplete() )
                    {
                        CommonObject.CreateHightlight( HightlightObject, "top" );
                        if ( GameData.Racenum == i )
                        {
                            SetColloder.center = new Vector3( SetColloder.center.x, SetColloder.center.y, -21f );
                            tutoriaTopColloder.enabled = true;
                            tutoriaButtomColloder.enabled = true;
                        }
                        else
                        {
                            SetColloder.center = new Vector3( SetColloder.center.x, SetColloder.center.y, -1f );
                        }
                    }

                    // Every setting above is applied before this Instantiate, so whatever part of
                    // that state lives under copy is captured in row i's clone.
                    retObj[ i ] = (GameObject)GameObject.Instantiate( copy, Vector3.right, Quaternion.identity );
                    retObj[ i ].transform.parent = oya.transform;
                    retObj[ i ].transform.localScale = new Vector3( 1, 1, 1f );
                    retObj[ i ].gameObject.GetComponent<Remuneration>().CreationCardFlash();

                    // Rows already won receive the rarity of their stored reward card and a flash
                    // effect.
                    if ( GameData.Racenum > i )
                    {
                        if ( 0 <= i && i < UserData.RemunerationStorage.Count )
                        {
                            // レアリティ参照の変更
                            retObj[ i ].gameObject.GetComponent<Remuneration>().setTargetRarity( UserData.RemunerationStorage[ i ].Rera );
                        }

                        // The row just won gets SetCardFlash. While CardSizeOver is 0, Noclick
                        // also blocks input until TestEffect2 clears it.
                        if ( GameData.RaceResult == (int)RaceDefine.Result.VICTORY && GameData.Racenum - 1 == i )
                        {
                            retObj[ i ].gameObject.GetComponent<Remuneration>().SetCardFlash();
                            if ( GameData.CardSizeOver == 0 )
                            {
                                Noclick.enabled = true;
                            }
                        }
                        else
                        {
                            // Earlier won rows start their flash right away.
                            retObj[ i ].gameObject.GetComponent<Remuneration>().StartCardFlash();
                        }
                    }
                }
            }
        }
        // The template is hidden after cloning, so only the clones appear in the grid.
        copy.SetActive( false );

        PurchasObject = new GameObject();
        // The purchase panel is cloned under PurchasObjectoya and hidden until ShowShop is called;
        // Update hides ShopPrefab again whenever it is inactive.
        PurchasObject = (GameObject)GameObject.Instantiate( PurchasObjectcopy, Vector3.right, Quaternion.identity );
        PurchasObject.transform.parent = PurchasObjectoya.transform;
        PurchasObject.transform.localScale = new Vector3( 1, 1, 1 );
        PurchasObject.transform.localPosition = new Vector3( 0, 0, -20f );
        PurchasObject.SetActive( false );

        grid.repositionNow = true;
        if ( GameData.GetEntryHorseCard() != null )
        {
            HorseDataInfo.DrawHorseInfoPanel_Init( GameData.EntryHorseCard[ 0 ] );
        }

        if ( UserData.UnderAdvanceRace != -1 )
        {
            RetireButtom.SetActive( true );
        }

        checkNextScene = false;

        // Collects the tweens that tweenstart and BackButtom toggle to leave the screen.
        UIAnim = TargetObject.GetComponentsInChildren<UITweener>();

        if ( GameData.RaceResult == (int)RaceDefine.Result.NONE )
        {
            //HomeScreen.cs から抜粋
            if ( !TutorialController.CheckTutorialComplete() )
            {

                // On the first tutorial visit, progression is advanced and saved before the
                // announcement opens.
                if ( TutorialController.CheckTutorialProgression( TutorialController.HISTORY_RACE_LIST_0 ) )
                {
                    GameData.SetTutorialProgression( TutorialController.HISTORY_HORSE_SELECT_0 );
                    TutorialController.SetTutorialProgressionDB();
                    NextTutorialProgression = 0;
                    TutorialAnnounce( TutorialController.HISTORY_RACE_LIST_0 );
                }

                // tutorial_horse_list表示用
                GameData.TutorialHorseCard = GameData.FocusHorseCard;
            }
        }

        RightPos.enabled = true;
        SetupRaceUseConfirmationDialog();
        SetupRaceBuyConfirmationDialog();
        // Registers OnFinishHeartGetEff, which completes the heart-use path into GoRece.
        SetupHeartPlate();

        if ( null != UserData.RemunerationStorage )
        {
            // When every reward is already stored and no result is pending,
            // RaceVictoryNext.Non_RESULT is run on a fresh host object.
            if ( UserData.RemunerationStorage.Count == GameData.GetRaceMaxCount() && GameData.RaceResult == (int)RaceDefine.Result.NONE )
            {
                CreatObj = new GameObject();
                CreatObj.name = "RaceVictoryNextObj";
                CreatObj.gameObject.AddComponent<RaceVictoryNext>();
                RaceVictory = CreatObj.gameObject.GetComponent<RaceVictoryNext>();
                RaceVictory.Non_RESULT();
            }
            // Mid-list with no part change pending from a victory. If the card list is over
            // capacity, the card-over dialog opens only when the next race starts a new part.
            // Otherwise CardSizeOver is cleared and SetHisPart updates the part data.
            if ( GameData.Racenum > 0 && !PartRemuneration && GameData.Racenum != GameData.GetRaceMaxCount() )
            {
                if ( UserData.CardList.Count > UserData.CardListSize )
                {
                    int RaceID_0 = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_PART + ( HistoryManagerTable.NUM_OF_VALUE_KEY * RaceNumber[ GameData.Racenum - 1 ] ) ) );
                    int RaceID_1 = GameData.HistoryData.HistoryManager.GetInt( HistoryMasterID - 1, ( HistoryManagerTable.ValueKey )( HistoryManagerTable.RACEDATA_PART + ( HistoryManagerTable.NUM_OF_VALUE_KEY * RaceNumber[ GameData.Racenum ] ) ) );
                    if ( RaceID_0 != RaceID_1 )
                    {
                        GameUtility.OpenCardOverDialog( null, true );
                    }
                }
                else
                {
                    GameData.CardSizeOver = 0;
                    SetHisPart();
                }

            }
        }

        if ( ScrollPanel != null )
        {
            InitUiPanellocalPos = ScrollPanel.transform.localPosition;
            InitUiPanelclipRange = ScrollPanel.clipRange;

            UiPanellocalPos = ScrollPanel.transform.localPosition;
            UiPanelclipRange = ScrollPanel.clipRange;

            // NumPart counts the rows of the current part up to and including the next race. With
            // cellHeight 100, NumPart 4 and clipRange.w 610, the rows need 400 against 300
            // visible, so they overflow by one cell: y rises by 100 and the clip y drops by 100.
            int NumPart = 0;
            int num = 0;
            if ( GameData.HisRace_Part == (int)RaceDefine.Part_ID.Part_A )
            {
                NumPart = Math.Min( GameData.Racenum + 1, PartNumber1 );
            }
            else if ( GameData.HisRace_Part == (int)RaceDefine.Part_ID.Part_B )
            {
                // In part B, with Racenum 4 and PartNumber1 3, the next race is the second B row,
                // so num is 2, capped at PartNumber2.
                num = GameData.Racenum + 1 - PartNumber1;
                NumPart = Math.Min( num, PartNumber2 );
            }
            else if ( GameData.HisRace_Part == (int)RaceDefine.Part_ID.Part_C )
            {
                num = GameData.Racenum + 1 - PartNumber1 - PartNumber2;
                NumPart = Math.Min( num, PartNumber3 );
            }

            float cellHeightAll = grid.cellHeight * NumPart;
            // 310 units of the clip height are subtracted before comparing the rows' height
            // against it.
            float clipRangeHight = UiPanelclipRange.w - 310;
            float reduction = cellHeightAll - clipRangeHight;
            if ( reduction > 0 )
            {
                int reduction_num = (int)Math.Ceiling( reduction / grid.cellHeight );
                UiPanellocalPos.y += grid.cellHeight * reduction_num;
                UiPanelclipRange.y -= grid.cellHeight * reduction_num;
                // Update applies the new position and clip range until the panel reports the
                // target clip range.
                checkUIPanel = false;
            }
        }

        if ( CommonObject.IsOpenFade() )
        {
            CommonObject.BlackIn();
        }
    }



    /// <summary>
    /// After a won race with room in the card list, hides the clear effect and initialises the won
    /// row's reward. If IsOpenFade reports true, it calls enabledData and sets BrackCheck, so that
    /// Update performs Init_Data(true) once the fade has ended.
    /// </summary>
    void TestEffect1()
    {
        Debug.Log( "call TestEffect1" );
        // Recovers GameData from the CommonObject singleton if it has not been set yet.
        if ( GameData == null && CommonObject.Instance != null &&
             SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null )
        {
            GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }
        if ( GameData != null && GameData.RaceResult == (int)RaceDefine.Result.VICTORY && GameData.CardSizeOver == 0 )
        {
            EffClearObj.SetActive( false );
            if ( CommonObject.IsOpenFade() == false )
            {
                if ( 0 < GameData.EntryHorseCard.Count )
                {
                    int RacenumIndex = GameData.Racenum - 1;
                    // Racenum counts races run, so the won row is Racenum - 1; the bounds check
                    // skips the call when no matching row exists.
                    if ( 0 <= RacenumIndex && RacenumIndex < retObj.Length )
                    {
                        retObj[ RacenumIndex ].gameObject.GetComponent<Remuneration>().Init_Data( true );
                    }
                }
            }
            else
            {
                BrackCheck = true;
                if ( 0 < GameData.EntryHorseCard.Count )
                {
                    int RacenumIndex = GameData.Racenum - 1;
                    if ( 0 <= RacenumIndex && RacenumIndex < retObj.Length )
                    {
                        retObj[ RacenumIndex ].gameObject.GetComponent<Remuneration>().enabledData();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Plays the flash effect on the row of the race just won. Racenum is used as a 1-based count
    /// here and must not exceed the row count.
    /// </summary>
    void CardDrapEffect()
    {
        if ( GameData.RaceResult == (int)RaceDefine.Result.VICTORY && GameData.Racenum > 0 )
        {
            retObj[ GameData.Racenum - 1 ].gameObject.GetComponent<Remuneration>().flashEffect();
        }
    }

    /// <summary>
    /// Releases the input blocker, then handles a pending victory once. In the tutorial it advances
    /// the section for races 1, 2 or 3; otherwise it shows the clear panel after the final race,
    /// starts the part transition, or clears the result.
    /// </summary>
    void TestEffect2()
    {
        Noclick.enabled = false;

        if ( RaceWin )
        {
            RaceWin = false;
            if ( !TutorialController.CheckTutorialComplete() )
            {
                // Tutorial races 1 and 2 record and save the next section before announcing. The
                // third race only records the section, and its close button shows the clear panel.
                if ( TutorialController.CheckTutorialProgression( TutorialController.HISTORY_RACE_LIST_1 ) &&
                     GameData.Racenum == 1 )
                {
                    TutorialController.SetTutorialSectionProgress( TutorialController.HOME_0, TutorialController.RACE_RIDING_RESULT_0 );
                    TutorialController.SetTutorialProgressionDB();
                    NextTutorialProgression = 0;
                    TutorialAnnounce( TutorialController.HISTORY_RACE_LIST_1 );
                }
                else if ( TutorialController.CheckTutorialProgression( TutorialController.HISTORY_RACE_LIST_2 ) &&
                          GameData.Racenum == 2 )
                {
                    TutorialController.SetTutorialSectionProgress( TutorialController.HOME_0, TutorialController.RACE_RIDING_RESULT_1 );
                    TutorialController.SetTutorialProgressionDB();
                    NextTutorialProgression = 0;
                    TutorialAnnounce( TutorialController.HISTORY_RACE_LIST_2 );
                }
                else if ( TutorialController.CheckTutorialProgression( TutorialController.HISTORY_RACE_LIST_3 ) &&
                          GameData.Racenum == 3 )
                {
                    TutorialController.SetTutorialSectionProgress( TutorialController.HOME_0, TutorialController.ONE_DAY_ROULETTE_1 );
                    NextTutorialProgression = 0;
                    TutorialAnnounce( TutorialController.HISTORY_RACE_LIST_3 );
                }
            }
            else if ( GameData.Racenum == GameData.GetRaceMaxCount() )
            {
                ClearFailObj.SetActive( true );
                EffClearObj.SetActive( true );
            }
            else if ( PartRemuneration )
            {
                // The won race ended a part, so RaceVictoryNext moves on to the next part; Update
                // responds when PartFlag is raised.
                RaceVictory.His_PartInit();
            }
            else
            {
                // Clearing the result lets the list continue to the next race in the same part.
                GameData.SetRaceResult( (int)RaceDefine.Result.NONE );
            }
        }

    }
    // Update is called once per frame
    void Update()
    {
        // BrackOutFlagが解除されていた場合にだけ(画面が見えなくなる前に)処理するように変更         
        if ( CommonObject.IsOpenFade() == false && BrackCheck )
        {
            // The flag is cleared first so that Init_Data runs only once per TestEffect1 request.
            BrackCheck = false;
            UserHorseCard entryHorseCard = GameData.GetEntryHorseCard();
            if ( entryHorseCard != null )
            {
                int RacenumIndex = GameData.Racenum - 1;
                if ( 0 <= RacenumIndex && RacenumIndex < retObj.Length )
                {
                    retObj[ RacenumIndex ].gameObject.GetComponent<Remuneration>().Init_Data( true );
                }
            }
        }
        // The shop is closed together with the purchase panel.
        if ( PurchasObject != null && !PurchasObject.activeSelf )
        {
            if ( ShopPrefab != null && ShopPrefab.activeSelf )
            {
                ShopPrefab.SetActive( false );
            }
        }
        // After the shop closes, the hearts are checked again. If a race needs 3, stamina is 1 and
        // the stock is 2, the shortfall of 2 fits the stock and the use dialog opens; with a stock
        // of 1 the buy dialog opens instead. With enough stamina nothing opens.
        if ( DialogFlag_IsShowShopPrefab && !ShopPrefab.activeSelf )
        {
            DialogFlag_IsShowShopPrefab = false;
            int HeartCount = GetHeartCount();
            int HeartStockCount = GetHeartStockCount();
            int ConsumptionHeartCount = GetConsumptionHeartCount();
            if ( HeartCount < ConsumptionHeartCount )
            {
                if ( ( ConsumptionHeartCount - HeartCount ) <= HeartStockCount )
                {
                    ShowBlackBack( true );
                    ShowRaceUseConfirmationDialog( true );
                }
                else
                {
                    ShowBlackBack( true );
                    ShowRaceBuyConfirmationDialog( true );
                }
            }
        }
        // RaceVictoryNext signals that a part transition finished: part data is recomputed and the
        // grid and scroll are reset on this same frame.
        if ( RaceVictory != null && RaceVictory.PartFlag )
        {
            RaceVictory.ResetPartFlag();
            SetHisPart();
            PartChangGrid = true;
        }

        // Shows only the current part's rows. With counts 3, 2 and 4 in part B, rows 3-4 are
        // active and the rest hidden; a part value at or below part A shows rows 0-2.
        if ( retObj.Length > 0 )
        {
            for ( int i = 0; i < GameData.GetRaceMaxCount(); i++ )
            {
                if ( GameData.HisRace_Part <= (int)RaceDefine.Part_ID.Part_A && i < PartNumber1 )
                {
                    retObj[ i ].SetActive( true );
                }
                else if ( GameData.HisRace_Part == (int)RaceDefine.Part_ID.Part_B && PartNumber1 <= i && i < ( PartNumber1 + PartNumber2 ) )
                {
                    retObj[ i ].SetActive( true );
                }
                else if ( GameData.HisRace_Part == (int)RaceDefine.Part_ID.Part_C && ( PartNumber1 + PartNumber2 ) <= i )
                {
                    retObj[ i ].SetActive( true );
                }
                else
                {
                    retObj[ i ].SetActive( false );
                }
            }
            // Repositioning and restoring the initial scroll happen once per part change, after
            // the row visibility above has been updated.
            if ( PartChangGrid )
            {
                PartChangGrid = false;
                grid.repositionNow = true;

                ScrollPanel.transform.localPosition = InitUiPanellocalPos;
                ScrollPanel.clipRange = InitUiPanelclipRange;

                // ステップ表示を更新
                if ( GameData.GetEntryHorseCard() != null && Step != null )
                {
                    // A stored step below the horse's step is shown as "CLEAR"; otherwise the
                    // label follows the same format Start uses.
                    if ( GameData.HisRace_Step < GameData.EntryHorseCard[ 0 ].HistoryStep )
                    {
                        Step.text = "CLEAR";
                    }
                    else
                    {
                        if ( GameData.HisRace_Step <= 1 )
                        {
                            Step.text = "STEP1";
                        }
                        else
                        {
                            Step.text = "STEP" + GameData.HisRace_Step + "-" + GameData.HisRace_Part;
                        }
                    }
                }
            }
        }

        // The target is written every frame until one frame finds the clip range already equal to
        // it; that frame still writes the target once more before stopping.
        if ( checkUIPanel == false )
        {
            if ( ScrollPanel != null )
            {
                if ( ScrollPanel.clipRange == UiPanelclipRange )
                {
                    checkUIPanel = true;
                }
                ScrollPanel.transform.localPosition = UiPanellocalPos;
                ScrollPanel.clipRange = UiPanelclipRange;
            }
        }

        // Turns on the fail effect once the result panel is visible after a defeat, whether the
        // defeat came from Start or from the retire dialog.
        if ( GameData != null && ( GameData.RaceResult == (int)RaceDefine.Result.DEFEAT &&
                                     ClearFailObj != null && ClearFailObj.activeSelf &&
                                     EffFailObj != null && !EffFailObj.activeSelf ) )
        {
            EffFailObj.SetActive( true );
        }
    }

    /// <summary>
    /// Starts the selected race if stamina suffices, otherwise routes to a heart dialog.
    /// IsClickedGoRace makes later calls return at once after a successful start.
    /// </summary>
    private void GoRece()
    {
        if ( IsClickedGoRace )
        {
            return;
        }

        // スタミナチェック
        int consumeStamina = 1;
        if ( GameData != null )
        {
            // 不正なデータが指定されないようにAssert
            if ( GameData.Racenum < 0 || SetDataId.Length <= GameData.Racenum )
            {
                Assertion.Assert( false );
                return;
            }
            consumeStamina = GameData.GetUseStamina( SetDataId[ GameData.Racenum ] );
        }
        // The cost after the user's stamina bonus is what is both checked and deducted.
        int rate = UserData.ApplyStaminaBonus( consumeStamina );
        if ( UserData.StaminaCheck( rate ) )
        {
            // Progress is recorded before the stamina is spent: the in-progress scene, the race
            // data id, then the stamina deduction.
            UserData.SetUnderAdvanceRace( GameData.GetSceneCheck() );
            GameData.SetRaceDataID( SetDataId[ GameData.Racenum ] );

            UserData.RaceEntryStamina( rate );

            DialogFlag_DuringTheTransition = true;
            // Both the entry card and its copy in CardList are marked, the latter only when
            // CardListID is a valid index.
            GameData.EntryHorseCard[ 0 ].HistoryCheck = true;
            int id = GameData.EntryHorseCard[ 0 ].CardListID;
            if ( 0 <= id && id < UserData.CardList.Count )
            {
                UserData.CardList[ id ].HistoryCheck = true;
            }

            Noclick.enabled = true;
            // The current row moves under effectPanel so that the heart-loss effect can target its
            // button.
            retObj[ GameData.Racenum ].transform.parent = effectPanel.transform;

            HeartEff.HeartLostEffMoveSet( retObj[ GameData.Racenum ].gameObject.GetComponent<Remuneration>().ButtomRarGet );
            IsClickedGoRace = true;
            UserData.Set_Get_Remuneration_check_Data( false );
            // Debug builds call DispForceVictory with the "Candidacy" target; other builds save,
            // set that target as the heart effect's delegate and play the heart-loss effect.
            if ( Debug.isDebugBuild )
            {
                if ( SingletonMonoBehaviour<CommonObject>.Instance != null )
                {
                    GameInfo gameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
                    if ( gameData != null )
                    {
                        gameData.DispForceVictory( true, "Candidacy" );
                    }
                }
            }
            else
            {
                CommonObject.Save();
                HeartEff.HeartLostEffDelegateSet( "Candidacy" );
                HeartEff.GoRaceHeartLostEff();
            }
        }
        else
        {
            ShowBlackBack( true );

            // If the shortfall fits the heart stock (rate 3, stamina 1, stock 2), the use dialog
            // opens; otherwise the buy dialog opens.
            if ( ( rate - UserData.Stamina ) <= UserData.Item_Stamina )
            {
                ShowRaceUseConfirmationDialog( true );
            }
            else
            {
                ShowRaceBuyConfirmationDialog( true );
            }
        }
    }

    /// <summary>
    /// Clears race data, card-list race data and stored rewards, then returns to the horse list;
    /// tweenstart calls it through the tween's finish event.
    /// </summary>
    private void BackPage()
    {
        GameData.CleanRaceData();
        UserData.ClearCardListRaceData();
        UserData.RemunerationStorage.Clear();
        UserData.Set_Get_Remuneration_check_Data( false );
        SceneChanger.ChangeScene( "RaceHorseList" );
    }


    /// <summary>
    /// While a race is in progress, asks for confirmation before retiring; otherwise it plays the
    /// exit tween back to the horse list.
    /// </summary>
    private void PushTweenStart()
    {
        if ( UserData.UnderAdvanceRace != -1 )
        {
            var option = new CommonDialogController.DialogOption();
            var optionDetail1 = new CommonDialogController.DialogButtonOption();
            // The "はい" (retire) button uses the NEGATIVE style, and "いいえ" uses the POSITIVE one.
            optionDetail1.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
            optionDetail1.Text = "はい";

            optionDetail1.OnPushButton += ( CommonDialogController target, CommonDialogController.DialogButtonOption opt ) =>
            {
                RaceConnector raceConnector = RaceConnector.CreateInstance();
                if ( raceConnector != null )
                {
                    // Sends the retire request, deletes the connector instance, then shows the
                    // fail result and stores a defeat, so the result panel's button leads to the
                    // defeat reset.
                    raceConnector.SendRaceRetire( UserData, GameData );
                }
                RaceConnector.DeleteInstance();

                target.Close();
                ClearFailObj.SetActive( true );
                EffClearObj.SetActive( false );
                EffFailObj.SetActive( true );
                GameData.SetRaceResult( (int)RaceDefine.Result.DEFEAT );

                return true;
            };
            option.ButtonOptionList.Add( optionDetail1 );
            var optionDetail2 = new CommonDialogController.DialogButtonOption();
            optionDetail2.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
            optionDetail2.Text = "いいえ";

            optionDetail2.OnPushButton += ( CommonDialogController target, CommonDialogController.DialogButtonOption opt ) =>
            {
                target.Close();
                return true;
            };
            option.ButtonOptionList.Add( optionDetail2 );

            CommonObject.OpenCommonDialog( "リタイアすると\nドロップしたカードも\n獲得できなくなります。\nよろしいですか？", option );

        }
        else
        {
            tweenstart();
        }


    }

    /// <summary>
    /// Toggles every collected tween once and makes the first tween's finish invoke BackPage on the
    /// object named "HiRaceListObject". checkNextScene keeps a second press from toggling them
    /// back.
    /// </summary>
    private void tweenstart()
    {

        if ( !checkNextScene )
        {
            checkNextScene = true;

            for ( int i = 0; i < UIAnim.Length; i++ )
            {
                UIAnim[ i ].Toggle();
            }
            UIAnim[ 0 ].eventReceiver = GameObject.Find( "HiRaceListObject" );
            UIAnim[ 0 ].callWhenFinished = "BackPage";
        }
    }

    /// <summary>
    /// Handles the result panel button. A victory continues through RaceVictoryNext; a defeat
    /// resets the history to step 1, part A, clears race, roulette and reward data, leaves the
    /// in-progress state and goes to RaceMenu.
    /// </summary>
    private void ClearOrfailOnPush()
    {
        ClearFailObj.SetActive( false );

        if ( GameData.RaceResult == (int)RaceDefine.Result.VICTORY )
        {
            RaceVictory.His_Win_Init();
        }
        else if ( GameData.RaceResult == (int)RaceDefine.Result.DEFEAT )
        {
            GameData.SetHisRaceStepData( 1 );
            GameData.SetHisRacePartData( (int)RaceDefine.Part_ID.Part_A );
            GameData.SetHisRacePartStepData( 0 );
            GameData.CleanRaceData();
            GameData.ResetOneDayRouletteKeepInfo();
            GameData.SetRaceResult( (int)RaceDefine.Result.NONE );
            UserData.ClearCardListRaceData();
            UserData.SetUnderAdvanceRace( (int)RaceDefine.HistoryScene.None );
            UserData.RemunerationStorage.Clear();
            UserData.Set_Get_Remuneration_check_Data( false );
            UserData.Set_HistoryGet_Remuneration_Point_Data( 0 );
            SceneChanger.ChangeScene( "RaceMenu" );
        }
    }

    /// <summary>
    /// Returns the category restriction label for a race, or an empty string when the category
    /// equals RaceDefine.DataNone.
    /// </summary>
    private string Category_Type_Race( int RaceData )
    {
        int CategoryData = 0;
        string Text = string.Empty;
        CategoryData = GameData.HistoryData.HistorySettings.GetInt( RaceData, HistorySettingsTable.ValueIntKey.Category );
        if ( CategoryData != (int)RaceDefine.DataNone )
        {
            Text = HorseTable.GetCategoryName( CategoryData ) + "限定";
        }
        return Text;
    }

    /// <summary>
    /// Maps the sex setting 0, 1 or 2 to its restriction label; any other value returns an empty
    /// string.
    /// </summary>
    private string Sex_Type_Race( int RaceData )
    {
        int SexData = -1;
        string Text = string.Empty;

        SexData = GameData.HistoryData.HistorySettings.GetInt( RaceData, HistorySettingsTable.ValueIntKey.Sex );
        if ( SexData == 0 )
        {
            Text = "牡馬限定";
        }
        else if ( SexData == 1 )
        {
            Text = "牝馬限定";
        }
        else if ( SexData == 2 )
        {
            Text = "セン馬限定";
        }
        return Text;
    }

    /// <summary>
    /// Maps the running-style setting 1 to 4 to its restriction label; any other value, including
    /// 0, returns an empty string.
    /// </summary>
    private string Leg_Type_Race( int RaceData )
    {
        int LegData = -1;
        string Text = string.Empty;
        LegData = GameData.HistoryData.HistorySettings.GetInt( RaceData, HistorySettingsTable.ValueIntKey.Foot );
        if ( LegData == 1 )
        {
            Text = "脚質：逃げ限定";
        }
        else if ( LegData == 2 )
        {
            Text = "脚質：先行限定";
        }
        else if ( LegData == 3 )
        {
            Text = "脚質：差し限定";
        }
        else if ( LegData == 4 )
        {
            Text = "脚質：追込限定";
        }
        return Text;
    }

    /// <summary>
    /// Only the two listed ability keys produce a label; any other ability returns an empty string.
    /// </summary>
    private string Ability_Type_Race( int RaceData )
    {
        int Ability = -1;
        string Text = string.Empty;
        Ability = GameData.HistoryData.HistorySettings.GetInt( RaceData, HistorySettingsTable.ValueIntKey.Ability );
        if ( Ability == (int)AbilityTable.AbilityKey.Hattari )
        {
            Text = "アビリティ：坂○所持馬限定";
        }
        else if ( Ability == (int)AbilityTable.AbilityKey.Sutaminkowasi )
        {
            Text = "アビリティ：東京○所持馬限定";
        }
        return Text;
    }
    /// <summary>
    /// While a race is in progress, the exit tween leads to HomeBack and the home screen, keeping
    /// race state intact; otherwise it goes through tweenstart and BackPage, which clear it.
    /// </summary>
    private void BackButtom()
    {
        if ( UserData.UnderAdvanceRace != -1 )
        {
            if ( !checkNextScene )
            {
                checkNextScene = true;

                for ( int i = 0; i < UIAnim.Length; i++ )
                {
                    UIAnim[ i ].Toggle();
                }

                UIAnim[ 0 ].eventReceiver = GameObject.Find( "HiRaceListObject" );
                UIAnim[ 0 ].callWhenFinished = "HomeBack";
            }
        }
        else
        {
            tweenstart();
        }
    }

    private void HomeBack()
    {
        SceneChanger.ChangeScene( "HomeScreen" );
    }

    /// <summary>
    /// Opens a paged tutorial dialog for tutorial_key. The button reads "次へ" while another page
    /// exists and "閉じる" on the last one. The lambda shares NextPage, GetTutorialText and option
    /// with this method, so each press advances NextTutorialProgression and reopens the dialog with
    /// the next page.
    /// </summary>
    private void TutorialAnnounce( int tutorial_key )
    {

        var option = new CommonDialogController.DialogOption();
        var optionDetail_0 = new CommonDialogController.DialogButtonOption();
        string ButtonName = "閉じる";

        String GetTutorialText;

        GetTutorialText = TutorialController.GetTutorialTitle( tutorial_key, NextTutorialProgression + 1 );
        bool NextPage = false;

        // An empty title for the next page index means the current page is the last.
        if ( GetTutorialText != string.Empty )
        {
            ButtonName = "次へ";
            NextPage = true;
        }

        optionDetail_0.Text = ButtonName;
        optionDetail_0.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;

        optionDetail_0.OnPushButton += ( CommonDialogController target, CommonDialogController.DialogButtonOption opt ) =>
        {
            if ( NextPage == true )
            {
                NextTutorialProgression++;

                GetTutorialText = TutorialController.GetTutorialTitle( tutorial_key, NextTutorialProgression + 1 );

                if ( GetTutorialText == string.Empty )
                {
                    // Relabels the button in the shared option before reopening, so the last page
                    // shows the close text.
                    option.ButtonOptionList[ 0 ].Text = "閉じる";
                    NextPage = false;
                }
                SetOpenDialogText( tutorial_key, option );
            }
            else
            {
                // Closing re-enables the tutorial colliders. For the third race list tutorial, it
                // shows the clear panel instead of recording the progression.
                target.Close();
                tutoriaTopColloder.enabled = true;
                tutoriaButtomColloder.enabled = true;
                if ( tutorial_key == TutorialController.HISTORY_RACE_LIST_3 )
                {
                    ClearFailObj.SetActive( true );
                    EffClearObj.SetActive( true );
                }
                else
                {
                    GameData.SetTutorialProgression( tutorial_key );
                }
            }
            return true;
        };

        option.ButtonOptionList.Add( optionDetail_0 );

        SetOpenDialogText( tutorial_key, option );
    }

    /// <summary>
    /// Reopens the tutorial dialog at the page given by NextTutorialProgression.
    /// </summary>
    private void SetOpenDialogText( int tutorial_key, CommonDialogController.DialogOption option )
    {
        CommonObject.OpenTutorialDialog( tutorial_key, NextTutorialProgression, false, option );
    }
    /**
     * レースアイテムのテキストを最優先でRACE_NAME_FONT_SIZEにします.
     * それ以降場合、以下の式に従って
     * RACE_NAME_FONT_SIZE * {RACE_NAME_LENGTH_MAX / ReceNameの文字数}
     * されます.
     * スケールアプローチに任せます.
     */
    private void AdjustRaceNameTextScale()
    {
        // Only the x scale changes, and names at or under the limit keep the base size. A
        // 38-character name, for example, gets 24 * 19 / 38 = 12.
        if ( ReceName != null && false == string.IsNullOrEmpty( ReceName.text ) )
        {
            float calcedSize = RACE_NAME_FONT_SIZE;
            if ( RACE_NAME_LENGTH_MAX < ReceName.text.Length )
            {
                calcedSize = calcedSize * ( (float)RACE_NAME_LENGTH_MAX / (float)ReceName.text.Length );
            }
            ReceName.transform.localScale = new Vector3( calcedSize, ReceName.transform.localScale.y, ReceName.transform.localScale.z );
        }
    }

    // 黒背景の表示制御 
    private void ShowBlackBack( bool isShow )
    {
        // BlackBackPrefab dims the screen while a confirmation dialog is open; both dialogs' close
        // handlers hide it again.
        if ( BlackBackPrefab != null )
        {
            BlackBackPrefab.gameObject.SetActive( isShow );
        }
    }

    // ショップ表示制御 
    private void ShowShop( bool isShow )
    {
        // The shop and purchase panel are shown or hidden together; either may be absent.
        if ( PurchasObject != null )
        {
            PurchasObject.SetActive( isShow );
        }
        if ( ShopPrefab != null )
        {
            ShopPrefab.SetActive( isShow );
        }
    }

    // ダイアログの表示制御
    private void ShowRaceUseConfirmationDialog( bool isShow )
    {
        if ( raceUseConfirmationDialog != null )
        {
            raceUseConfirmationDialog.Show( isShow );
        }
    }

    // ダイアログの表示制御
    private void ShowRaceBuyConfirmationDialog( bool isShow )
    {
        if ( raceBuyConfirmationDialog != null )
        {
            raceBuyConfirmationDialog.Show( isShow );
        }
    }

    // RaceUseConfirmationDialogのセットアップ（初回のみ）
    private void SetupRaceUseConfirmationDialog()
    {
        // The dialog is created only once, but the handlers below are added on every call, so
        // calling this more than once would register duplicates.
        if ( raceUseConfirmationDialog == null )
        {
            raceUseConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceUseConfirmationDialog>( "Prefab/GameUI/Dialog/RaceUseConfirmationDialog" );
            raceUseConfirmationDialog.transform.parent = HeartEff.transform;
            raceUseConfirmationDialog.transform.localPosition = DialogPosition;
            raceUseConfirmationDialog.transform.localScale = Vector3.one;
        }
        if ( raceUseConfirmationDialog != null )
        {
            raceUseConfirmationDialog.onClickYesButtonDelegate += () =>
            {
                ShowRaceUseConfirmationDialog( false );
            };
            raceUseConfirmationDialog.onClickNoButtonDelegate += () =>
            {
                ShowRaceUseConfirmationDialog( false );
            };
            raceUseConfirmationDialog.onFinishOpenDialogDelegate += () =>
            {
            };
            // Runs after the close animation. Yes records the stamina stock and sets the use-heart
            // flag, then either moves the shortfall from stock into stamina, with GoRece following
            // from OnFinishHeartGetEff, or calls GoRece directly when nothing is short.
            raceUseConfirmationDialog.onFinishCloseDialogDelegate += ( RaceUseConfirmationDialog.ButtonID buttonId ) =>
            {
                ShowBlackBack( false );
                switch (buttonId) {
                case RaceUseConfirmationDialog.ButtonID.Yes:
                    {
                        // スタミナ使用の演出へ移行
                        RaceUserInfo userInfo = RaceUserInfo.CreateInstance();
                        if( userInfo != null ) {
                            userInfo.RecordStaminaStock();
                        }
                        DialogFlag_IsClickUseHeartButton = true;
                        // Shortfall between the cost and current stamina: a cost of 3 with 1
                        // stamina moves 2 from stock.
                        int ConsumptionHeartCount = GetConsumptionHeartCount() - GetHeartCount();
                        if( 0 < ConsumptionHeartCount ) {
                            UseHeartStock( ConsumptionHeartCount );
                        } else {
                            GoRece();
                        }
                        break;
                    }
                case RaceUseConfirmationDialog.ButtonID.No: 
                    break;
                }
            };
        }
    }
    // RaceBuyConfirmationDialogのセットアップ（初回のみ）
    private void SetupRaceBuyConfirmationDialog()
    {
        if ( raceBuyConfirmationDialog == null )
        {
            raceBuyConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceBuyConfirmationDialog>( "Prefab/GameUI/Dialog/RaceBuyConfirmationDialog" );
            raceBuyConfirmationDialog.transform.parent = HeartEff.transform;
            raceBuyConfirmationDialog.transform.localPosition = DialogPosition;
            raceBuyConfirmationDialog.transform.localScale = Vector3.one;
        }
        if ( raceBuyConfirmationDialog != null )
        {
            raceBuyConfirmationDialog.onClickYesButtonDelegate += () =>
            {
                ShowRaceBuyConfirmationDialog( false );
            };
            raceBuyConfirmationDialog.onClickNoButtonDelegate += () =>
            {
                ShowRaceBuyConfirmationDialog( false );
            };
            // Yes opens the shop and sets the flag that makes Update check the hearts again once
            // the shop closes.
            raceBuyConfirmationDialog.onFinishCloseDialogDelegate += ( RaceBuyConfirmationDialog.ButtonID buttonId ) =>
            {
                ShowBlackBack( false );
                switch (buttonId) {
                    case RaceBuyConfirmationDialog.ButtonID.Yes: {
                        DialogFlag_IsShowShopPrefab = true;
                        ShowShop( true );
                        break;
                    }
                    case RaceBuyConfirmationDialog.ButtonID.No:
                      break;
                }
            };
        }
    }
    // HeartPlateのセットアップ
    private void SetupHeartPlate()
    {
        // HeartEff calls OnFinishHeartGetEff when its heart-get effect ends.
        if ( HeartEff != null )
        {
            HeartEff.AddDelegate_OnFinishHeartGetEff( OnFinishHeartGetEff );
        }
    }

    /// <summary>
    /// Current stamina, or 0 without user data.
    /// </summary>
    private int GetHeartCount()
    {
        int HeartCount = 0;
        if ( UserData != null )
        {
            HeartCount = UserData.Stamina;
        }
        return HeartCount;
    }
    /// <summary>
    /// Heart stock held as items, or 0 without user data.
    /// </summary>
    private int GetHeartStockCount()
    {
        int HeartStockCount = 0;
        if ( UserData != null )
        {
            HeartStockCount = UserData.Item_Stamina;
        }
        return HeartStockCount;
    }
    /// <summary>
    /// Stamina cost of the race at Racenum after the user's bonus. It defaults to 1 without user
    /// data, and to a base cost of 1 without game data.
    /// </summary>
    private int GetConsumptionHeartCount()
    {
        int ConsumptionHeartCount = 1;
        if ( UserData != null )
        {
            int Stamina = 1;
            if ( GameData != null )
            {
                Stamina = GameData.GetUseStamina( SetDataId[ GameData.Racenum ] );
            }
            ConsumptionHeartCount = UserData.ApplyStaminaBonus( Stamina );
        }
        return ConsumptionHeartCount;
    }
    /// <summary>
    /// Deducts count stamina as a race entry.
    /// </summary>
    private void UseHeart( int count )
    {
        if ( UserData != null )
        {
            UserData.RaceEntryStamina( count );
        }
    }
    /// <summary>
    /// Moves count hearts from the item stock into stamina: the stock drops by count and stamina
    /// recovers by count.
    /// </summary>
    private void UseHeartStock( int count )
    {
        if ( UserData != null )
        {
            UserData.StaminaMedicineAdd( -count );
            UserData.RecoverStamina( count );
        }
    }

    /// <summary>
    /// Once stamina covers the cost, any open confirmation dialog is hidden.
    /// </summary>
    private void OnStartHeartGetEff()
    {
        if ( GetConsumptionHeartCount() <= GetHeartCount() )
        {
            if ( raceUseConfirmationDialog.gameObject.activeSelf )
            {
                ShowRaceUseConfirmationDialog( false );
            }
            if ( raceBuyConfirmationDialog.gameObject.activeSelf )
            {
                ShowRaceBuyConfirmationDialog( false );
            }
        }
    }
    /// <summary>
    /// Continues the heart-use path into GoRece, unless a race start is already under way.
    /// </summary>
    private void OnFinishHeartGetEff()
    {
        if ( DialogFlag_DuringTheTransition == false && DialogFlag_IsClickUseHeartButton )
        {
            GoRece();
        }
    }
    /// SE：クリア演出演出用
    private void PlayClearSE()
    {
        GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RACE_CLEAR, 100, false);
    }
    /// SE：失敗演出演出用
    private void PlayFailSE()
    {
        GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RACE_FAIL, 100, false);
    }

    /// <summary>
    /// Stores the horse's history step, clamped to the last step: with StepMax 3, a HistoryStep of
    /// 5 stores 3 and a HistoryStep of 2 stores 2. Nothing is stored when the card has no history
    /// master entry.
    /// </summary>
    private void SetHisStep()
    {
        if ( GameData != null )
        {
            GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        if ( GameData.EntryHorseCard[ 0 ] != null )
        {
            int HistoryMasterID = GameData.CardProfileData.GetInt( GameData.EntryHorseCard[ 0 ].CardID, CardProfileTable.ValueIntKey.HistoryMasterID );
            if ( 0 <= HistoryMasterID - 1 )
            {
                int StepMax = 1;
                if ( 0 <= HistoryMasterID - 1 )
                {
                    StepMax = GameData.HistoryData.HistoryManager.GetStepMax( HistoryMasterID - 1 );
                }

                if ( StepMax <= GameData.EntryHorseCard[ 0 ].HistoryStep )
                {
                    GameData.SetHisRaceStepData( StepMax );
                }
                else
                {
                    GameData.SetHisRaceStepData( GameData.EntryHorseCard[ 0 ].HistoryStep );
                }
            }
        }
    }
    /// <summary>
    /// Stores the part of the next race (row Racenum) and its 0-based position within that part.
    /// Requires Racenum to be a valid row index.
    /// </summary>
    private void SetHisPart()
    {
        if ( GameData != null )
        {
            GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        GameData.SetHisRacePartData( RaceDataPartID[ GameData.Racenum ] );

        int number = 0;
        // With counts 3 and 2, Racenum 4 in part B gives step 1, and Racenum 6 in part C gives
        // step 1.
        if ( RaceDataPartID[ GameData.Racenum ] == (int)RaceDefine.Part_ID.Part_A )
        {
            number = GameData.Racenum;
        }
        if ( RaceDataPartID[ GameData.Racenum ] == (int)RaceDefine.Part_ID.Part_B )
        {
            number = GameData.Racenum - PartNumber1;
        }
        if ( RaceDataPartID[ GameData.Racenum ] == (int)RaceDefine.Part_ID.Part_C )
        {
            number = GameData.Racenum - PartNumber1 - PartNumber2;
        }
        GameData.SetHisRacePartStepData( number );
    }

    /// <summary>
    /// Detects stored progress that no longer fits the recounted parts: a flagged count change,
    /// more races run than part A holds, or a Racenum that differs from the part's first row plus
    /// HisRace_Part_Step. For example, part B with PartNumber1 3 and part step 1 expects Racenum 4.
    /// On a mismatch it grants the pending rewards and restarts at part A.
    /// </summary>
    private void UpDataMeasure()
    {
        bool flag = false;
        // レース中？の確認
        if ( UserData.UnderAdvanceRace != -1 )
        {   // パーツリスト更新チェック
            if ( checkUpData )
            {
                flag = true;
            }
            else if ( GameData.HisRace_Part <= (int)RaceDefine.Part_ID.Part_A )
            {
                if ( PartNumber1 < GameData.Racenum )
                {
                    flag = true;
                }
            }
            else if ( GameData.HisRace_Part == (int)RaceDefine.Part_ID.Part_B )
            {
                if ( GameData.Racenum != ( PartNumber1 + GameData.HisRace_Part_Step ) )
                {
                    flag = true;
                }
            }
            else if ( GameData.HisRace_Part == (int)RaceDefine.Part_ID.Part_C )
            {
                if ( GameData.Racenum != ( PartNumber1 + PartNumber2 + GameData.HisRace_Part_Step ) )
                {
                    flag = true;
                }
            }
        }

        if ( flag )
        {
            CheckUpData_GetCard();

            GameData.SetHisRacePartData( (int)RaceDefine.Part_ID.Part_A );
            GameData.SetHisRacePartStepData( 0 );
        }
    }

    /// <summary>
    /// Registers every stored reward from HistoryGet_Remuneration_Point onward as an owned card,
    /// saves the card list, clears the reward bookkeeping and the race result, and opens the
    /// card-over dialog if the list is now over capacity.
    /// </summary>
    private void CheckUpData_GetCard()
    {
        for ( int j = UserData.HistoryGet_Remuneration_Point; j < UserData.RemunerationStorage.Count; j++ )
        {
            UserHorseCard TmpHorseCard = new UserHorseCard();
            TmpHorseCard = UserData.RemunerationStorage[ j ];
            // SetCardData may return null, in which case the directory entry is left unchanged.
            TmpHorseCard = UserData.SetCardData( TmpHorseCard );
            if ( TmpHorseCard != null )
            {
                HorseCardBase horseCard = UserData.GetDirectoryCard( TmpHorseCard.CardID );
                if ( horseCard != null )
                {
                    // Marks the directory entry of each granted card with CheckGetCard value 2.
                    horseCard.CheckGetCard = 2;
                }
            }
        }

        UserData.SaveCardList();
        UserData.Set_Get_Remuneration_check_Data( false );
        UserData.Set_HistoryGet_Remuneration_Point_Data( 0 );
        GiftItem.HorseCollectionRequirement( null );

        GameData.SetRaceResult( (int)RaceDefine.Result.NONE );
        if ( UserData.CardList.Count > UserData.CardListSize )
        {
            GameUtility.OpenCardOverDialog( null, true );
        }
    }
}
