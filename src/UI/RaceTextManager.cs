/*
 * Shows race-time text overlays and runs the in-race tutorial dialogs. Other race code calls the
 * public static Request methods, which only record what to show in static fields: display times,
 * the ride-contents text and icon option, and one flag per tutorial dialog. Each frame, Update
 * reads that state and either instantiates a slide or guide prefab under this object or opens a
 * dialog through CommonObject. Most tutorial dialogs and guides pause the race core when they
 * open; their close buttons or destroy callbacks resume it and mark a tutorial step complete. The
 * LastSpart, pace and ride-contents destroy callbacks zero their display times, so a later request
 * can create a new text, and the static state persists across instances until Start, ResetRequest
 * or ResetTextFlag clears it.
 */
using UnityEngine;
using System;

public class RaceTextManager : MonoBehaviour {
	/// <summary>
	/// Signature of the parameterless dialog builders listed in the table inside
	/// UpdateCreateTutorialDialog.
	/// </summary>
	private delegate void CreateTutorialDialogFunc();

	/// <summary>
	/// One pending-dialog flag per TutorialDialogFlag value, set by the Request methods and cleared
	/// by UpdateCreateTutorialDialog after it runs the matching builder; sized by Size, like that
	/// builder table.
	/// </summary>
	private static bool[] bTutorialDialogFlags = new bool[(int)TutorialDialogFlag.Size];

	private static readonly string RACE_CAPTION_GUIDE_PATH = "Prefab/RaceUI/RaceCaptionGuide";

	/// <summary>
	/// Each value's integer indexes the prefab name table in CreateText, so this order must match
	/// that table; MAX lies past the end and is rejected there.
	/// </summary>
	public enum TextType {
		UNKNOWN = 0,
		PACE,
		RIDE_CONTENTS,
		REST_DISTANCE,	
		GUIDE11,
		GUIDE24,
		GUIDE25,
		GUIDE26,
		MAX
	}

	/// <summary>
	/// Indexes both bTutorialDialogFlags and the builder table in UpdateCreateTutorialDialog, so a
	/// new entry needs a builder at the same position, placed before Size.
	/// </summary>
	public enum TutorialDialogFlag : int
	{
		Itidori = 0,
		Sikake,
		Pace,
		WhipOver,
		Ability,
		AbilityResult,
		Size
	}

	/// <summary>
	/// These values double as indexes into the ride-contents sprite array: 0 and 1 each pick an
	/// icon, and 2 shows none. They also choose the prefab suffix in CreateText.
	/// </summary>
	private const int RIDECONTENTS_OPT_EXCLAMATION = 0;
	private const int RIDECONTENTS_OPT_SOUND = 1;
	private const int RIDECONTENTS_OPT_NONE = 2;
	
	/// <summary>
	/// Times use the same unit as the milliSec parameters of the Request methods; a display time
	/// above zero is what marks a text as requested.
	/// </summary>
	private const float RIDE_CONTENTS_DISP_TIME = 5000f;
	private const float RIDECONTENTS_OFFSET_X = 30f;
	private const float RACE_TEXT_POS_Z = -40f;
	private const float GO_TEXT_DISP_TIME = 3000f;

	/// <summary>
	/// Compared with CComThink.GetComSta for the player to decide when UpdateTutorialSpart requests
	/// the LastSpart guide.
	/// </summary>
	private const int COM_STATE_ATTACK = 5;

	/// <summary>
	/// Holds whichever pace, ride-contents or rest-distance slide is showing. All of them share
	/// this field, so only one can exist, and a new one is created only while the field is null.
	/// </summary>
	public RaceTextSlide raceTextSlide;

	/// <summary>
	/// Holds the current guide text (GUIDE11, 24, 25 or 26); creating a guide pauses the race, and
	/// its destroy callback resumes it.
	/// </summary>
	public RaceTextGuide raceTextGuide;

    /// <summary>
    /// Caption overlay created by the fourth start-grade dialog and destroyed when that dialog
    /// closes.
    /// </summary>
    private RaceCaptionGuide captionGuide;

	/// <summary>
	/// Above zero while a LastSpart guide is requested; this request takes priority over pace and
	/// ride-contents text in UpdateCreateRaceText.
	/// </summary>
	private static float LastSpartDispTime = 0f;

	/// <summary>
	/// Last pace and distance passed to RequestPaceText; Dist is subtracted from the course
	/// distance to build the pace label.
	/// </summary>
	private static RaceEnum.PACE Pace = RaceEnum.PACE.NON;
	private static float Dist = 0f;
	/// <summary>
	/// Above zero while a pace slide is requested; DestroyPaceCallback zeroes it so the slide is
	/// not recreated.
	/// </summary>
	private static float PaceDispTime = 0f;
	/// <summary>
	/// Set by the ride-contents and rest-distance requests. UpdateRideContentsDestroy treats zero
	/// here, together with a NULL type, as the signal to remove a ride-contents slide.
	/// </summary>
	private static float RideContentsDispTime = 0f;

	/// <summary>
	/// Incremented in RequestPaceText only when pace, distance and time all differ from the stored
	/// values; cleared by Start and ResetPaceText.
	/// </summary>
	private static int PaceCount = 0;

	/// <summary>
	/// Non-empty text means a ride-contents or rest-distance slide is waiting; UpdateCreateRaceText
	/// empties it once the slide is created.
	/// </summary>
	private static string RideContentsText = string.Empty;
	/// <summary>
	/// Kind of the last ride-contents result. It picks the tutorial dialog variant and decides
	/// whether destroying the slide calls RaceRader.SetVisibleItidori(false).
	/// </summary>
	private static RaceEnum.RideContents RideContentsType = RaceEnum.RideContents.NULL;

	/// <summary>
	/// Which icon, if any, accompanies the ride-contents text; RequestControlResultText sets it for
	/// each result.
	/// </summary>
	private static int RideContentsOpt = RIDECONTENTS_OPT_EXCLAMATION;
	/// <summary>
	/// Scaled width of the ride-contents label. SetupRideContentsLabel writes it, and
	/// SetupRideContentsSprite reads it to place the icon left of the text.
	/// </summary>
	private static float RideContentsLength = 0f;

	/// <summary>
	/// Offset added to the digit at the end of the pace sprite name; it is set just before
	/// SetupPaceSprite is registered.
	/// </summary>
	private int paceValue = 0;

	/// <summary>
	/// Set by ResetRequest; while true, Update only runs the three destroy callbacks each frame.
	/// Only Start sets it back to false.
	/// </summary>
	private static bool Reset = false;

	/// <summary>
	/// Chooses the prefab for the pending slide, either RIDE_CONTENTS or REST_DISTANCE; it is also
	/// checked against CRaceUI.IsPerformance before the slide is created.
	/// </summary>
	private static TextType RequestTextType = TextType.UNKNOWN;

    /// <summary>
    /// Ability ID picked by the last OpenUIAbilityInfo call, or -1 for an unlisted horse.
    /// RequestAbilityDialog reacts only to this ID, and bSuccess then selects the result dialog
    /// variant.
    /// </summary>
    private static int targetAbilityId = -1;
    private static bool bSuccess = false;
    private UIAbilityInfo abilityInfo = null;

    /// <summary>
    /// Singletons fetched in Start. Update does nothing while inInitData or inGene is null, which
    /// is the case when Start returned early.
    /// </summary>
    private CRsRaceInitData inInitData = null;
    private CGeneralPurpose inGene = null;
    private CComThink inComThink = null;
    private CHorseCondition inHorseCondition = null;

    /// <summary>
    /// One-shot guards so each tutorial prompt opens at most once until ResetTextFlag clears them.
    /// bSpartText reports that UpdateTutorialSpart requested the LastSpart guide.
    /// </summary>
    private static bool bCreateStartToItidoriDialog = false;
    private static bool bCreateGuide24Dialog = false;
    private static bool bCreateLastSpart = false;
    private static bool bCreateAbility = false;
    private static bool bSpartText = false;

    private GameInfo gameInfo = null;
    private CRaceCore raceCore = null;

    /// <summary>
    /// Indexed by the integer value of RaceEnum.RideContents in RequestControlResultText, so
    /// entries must stay in enum order; the trailing numbers are those indexes.
    /// </summary>
    public static string[] contentsText = new string[] {
		string.Empty,
		"[21EDE4]スタートダッシュ[-]",                        // 1
		"[21EDE4]好スタート[-]",                              // 2
		"[FFFFFF]スタートOK[-]",                                // 3
		"[FF6229]出遅れ[-]",                              // 4
		
		"[21EDE4]素早い位置取り[-]",                           // 5
		"[21EDE4]位置取りGOOD[-]",                         // 6
		"[FFFFFF]位置取りやや前目[-]",                         // 7
		"[FFFFFF]位置取りやや後ろ目[-]",                         // 8
		"[FF6229]位置取りもたつき[-]",                         // 9
		
		"[21EDE4]余力十分[-]",                             // 10
		"[21EDE4]仕掛け抜群[-]",                             // 11
		"[21EDE4]仕掛けGOOD[-]",                            // 12
		"[FFFFFF]仕掛けやや早め[-]",                            // 13
		"[FFFFFF]仕掛けやや遅め[-]",                            // 14
		"[FF6229]仕掛けもたつき[-]",                            // 15
		"[FF6229]早仕掛け[-]",                               // 16
		"[FF6229]遅仕掛け[-]",                               // 17
		"[FF6229]ムチ打ちすぎ[-]"                               // 18
	};

    /// <summary>
    /// Local positions and label texts for the four guide prefabs, applied through SetPosition and
    /// the SetupGuide methods; every z matches RACE_TEXT_POS_Z.
    /// </summary>
    private Vector3 guidePos11 = new Vector3(0f, -150f, -40f);
    private string guideText11 = "いよいよ勝負どころだ！\nムチを打つタイミングを見極めて\nラストスパートしよう\n【ムチの目安】\n位置取り： 先頭  ←  中団  →  最後方 \n残り距離：300m ← 400m →  500m";
    private Vector3 guidePos24 = new Vector3(-60f, -100f, -40f);
    private string guideText24 = "この馬の得意な位置取りを目指そう\n\n逃げ：先頭　　　　　[658EF7]青[-]：得意   \n先行：中団より前方　[65F792]緑[-]：ふつう\n差し：中団より後方　[F7E165]黄[-]：苦手   \n追込：最後方　　　　[F76965]赤[-]：不得意";
    private Vector3 guidePos25 = new Vector3(0f, -240f, -40f);
    private string guideText25 = "ペースに応じて\n仕掛けタイミングを見極めよう\n\n[658EF7]スロー[-]：早めの仕掛け            \n[65F792]ミドル[-]：脚質に合わせた仕掛け\n[F76965]ハイ　[-]：遅めの仕掛け            ";
    private Vector3 guidePos26 = new Vector3(0f, -150f, -40f);
    private string guideText26 = "いよいよ勝負どころだ！\nムチを打つタイミングを見極めて\nラストスパートしよう\n\n【ムチの目安】\n位置取り： 先頭  ←  中団  →  最後方 \n残り距離：300m ← 400m →  500m";

    /// <summary>
    /// Built in UpdateCreateRaceText just before SetupDistText is registered.
    /// </summary>
    private string distText = string.Empty;

    /// <summary>
    /// Clears the one-shot dialog guards, the pending dialog flags, bSuccess and bSpartText so a
    /// later race can show every prompt again. Display times and texts are left to ResetRequest and
    /// Start.
    /// </summary>
    public static void ResetTextFlag() {
        bSuccess = false;
        bCreateStartToItidoriDialog = false;
        bCreateGuide24Dialog = false;
        bCreateLastSpart = false;
        bCreateAbility = false;
        for (int index = 0; index < bTutorialDialogFlags.Length; index++)
        {
            bTutorialDialogFlags[index] = false;
        }
		bSpartText = false;
    }

	#region Component methods

	// Use this for initialization
	void Start () {
        // Each early return leaves inInitData and inGene null, which makes Update return at once
        // on every frame.
        if (SingletonMonoBehaviour<CommonObject>.Instance == null)
        {
            return;
        }
        if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null)
        {
            return;
        }

        gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

		if (CRaceCore.GetInstance() == null)
		{
			return;
		}
		raceCore = CRaceCore.GetInstance();

		// The display state is static, so it is cleared here to drop requests left over from a
		// previous instance.
		LastSpartDispTime = 0f;
		
		Pace = RaceEnum.PACE.NON;
		Dist = 0f;
		PaceDispTime = 0f;
		RideContentsDispTime = 0f;
		
		PaceCount = 0;

		RideContentsText = string.Empty;
		RideContentsType = RaceEnum.RideContents.NULL;

		RideContentsOpt = RIDECONTENTS_OPT_EXCLAMATION;
		RideContentsLength = 0f;

		Reset = false;

		inInitData = CRsRaceInitData.Instance();
        inGene = CGeneralPurpose.Instance();
        inComThink = CComThink.Instance();
        inHorseCondition = CHorseCondition.Instance();
    }

	///<summary>ペースの表示をリセットする</summary>
	private void resetPaceText()
	{
		PaceDispTime = 0;
	}

    /// <summary>
    /// Sets the race core's pause state before creating the text; the guide callers pass true so
    /// play stops while the guide is read.
    /// </summary>
    private RaceText CreateText(TextType type, bool pauseFlag)
    {
        if (raceCore != null)
        {
            raceCore.SetPause(pauseFlag);
        }
        return CreateText(type);
    }

	///<summary>指定した種類のテキストを生成</summary>
	private RaceText CreateText(TextType type)
	{
		// Indexed by the TextType value. RIDE_CONTENTS and REST_DISTANCE share a base prefab name,
		// and UNKNOWN has no prefab name.
		string[] filenameArray = new string[] {
			string.Empty,
			"RaceTextPace",
			"RaceTextRideContents",
			"RaceTextRideContents",
            "RaceTextGuide11",
            "RaceTextGuide24",
            "RaceTextGuide25",
            "RaceTextGuide26"
		};
		// Rejects values outside the table, such as MAX, with an assertion and a null result;
		// every caller checks for null.
		if(type < 0 || filenameArray.Length <= (int)type)
		{
			Assertion.Assert(false);
			return null;
		}

		string filename = "Prefab/RaceUI/";
		string tmpString = filenameArray[(int)type];
		
		filename += tmpString;
		// Only RIDE_CONTENTS gets a suffix from RideContentsOpt. For example, option SOUND loads
		// Prefab/RaceUI/RaceTextRideContentsGreate, EXCLAMATION appends Bad, and NONE keeps the
		// base name, which REST_DISTANCE always uses.
		if(type == TextType.RIDE_CONTENTS)
		{
			if(RideContentsOpt == RIDECONTENTS_OPT_SOUND)
			{
				filename += "Greate";
			}
			else if(RideContentsOpt == RIDECONTENTS_OPT_EXCLAMATION)
			{
				filename += "Bad";
			}
		}

		// A missing prefab logs the full path, asserts and returns null.
		GameObject obj = (GameObject)ResourceLoader.Load(filename);
		if (obj == null)
		{
            Debug.Log("RaceTextManager.cs CreateText filename :" + filename);
			Assertion.Assert(false);
			return null;
		}
		
		// The instance is parented here at z -40 with unit scale; guide callers then move it with
		// SetPosition.
		RaceText racetext = GameObjectUtility.InstantiateWithComponent<RaceText>(obj);
		if (racetext != null)
		{
			racetext.textType = type;
			
			racetext.gameObject.transform.parent = this.transform;
			Vector3 pos = Vector3.zero;
			pos.z = RACE_TEXT_POS_Z;
			racetext.gameObject.transform.localPosition = pos;
			racetext.gameObject.transform.localScale = Vector3.one;
		}

		return racetext;
	}

    private void DestroyText()
    {
        if (raceCore != null && raceCore.IsPause())
        {
            raceCore.SetPause(false);
        }

        if (raceTextGuide != null)
        {
            raceTextGuide.gameObject.SetActive(false);
            Destroy(raceTextGuide.gameObject);
            raceTextGuide = null;
        }
    }

    /// <summary>
    /// Writes the pending text into the first label and stores that label's scaled width for
    /// SetupRideContentsSprite. If the text is already empty, the label and the stored width are
    /// left unchanged.
    /// </summary>
    private void SetupRideContentsLabel(UILabel[] labelArray)
	{
		if (labelArray != null && !string.IsNullOrEmpty(RideContentsText)) 
		{
			labelArray[0].text = RideContentsText;
			RideContentsLength = labelArray[0].relativeSize.x * labelArray[0].transform.localScale.x;
		}
	}

	/// <summary>
	/// Hides every icon, then shows only the one indexed by RideContentsOpt. The prefab's sprite
	/// array must therefore hold the exclamation icon at 0 and the sound icon at 1.
	/// </summary>
	private void SetupRideContentsSprite(UISprite[] spriteArray)
	{
		for(int i = 0; i < spriteArray.Length; ++i)
		{
			spriteArray[i].gameObject.SetActive(false);
		}

		if(RideContentsOpt != RIDECONTENTS_OPT_NONE)
		{
			UISprite sprite = spriteArray[RideContentsOpt];
			sprite.gameObject.SetActive(true);
			
			// Places the icon half the text width plus 30 to the left: a label 200 wide gives x =
			// -(100 + 30) = -130. UpdateCreateRaceText registers the label setup before this one
			// so the width is already stored.
			float offset = RideContentsLength * 0.5f + RIDECONTENTS_OFFSET_X;
			
			Vector3 pos = sprite.transform.localPosition;
			pos.x = -offset;
			sprite.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Shows distText, which UpdateCreateRaceText builds just before registering this setter.
	/// </summary>
	private void SetupDistText(UILabel[] labelArray)
	{
		if (labelArray != null) 
		{
			labelArray[0].text = distText;
		}
	}

	/// <summary>
	/// Treats the last character of the prefab's sprite name as a digit and replaces it with that
	/// digit plus paceValue. A name ending in 1 with paceValue 2 becomes the same name ending in 3;
	/// int.Parse throws if that character is not a digit.
	/// </summary>
	private void SetupPaceSprite(UISprite[] spriteArray)
	{
		if (spriteArray != null) 
		{
			string curPaceFile = spriteArray[0].spriteName;
			string paceValueString = curPaceFile.Substring(curPaceFile.Length - 1, 1);
			int value = int.Parse(paceValueString) + paceValue;

			spriteArray[0].spriteName = curPaceFile.Substring(0, curPaceFile.Length - 1);
			spriteArray[0].spriteName += value;
		}
	}

	/// <summary>
	/// Shared teardown: resumes the race if it is paused and destroys the text only when its object
	/// is active. Setting the parameter to null leaves the caller's field untouched, so later null
	/// checks on that field rely on Unity reporting destroyed objects as null.
	/// </summary>
	private void DestroyCallback(RaceText text)
	{
		if (raceCore != null && raceCore.IsPause())
        {
            raceCore.SetPause(false);
        }
		if (text != null && text.gameObject.activeSelf)
		{
			text.gameObject.SetActive(false);
			GameObject.Destroy(text.gameObject);
		}
		text = null;
	}

	/// <summary>
	/// Runs when the LastSpart guide is destroyed and on reset. It completes RACE_ATTACK_0
	/// outright, or RACE_ATTACK_1 only when the guide's check box is visible, then tears down the
	/// guide and clears LastSpartDispTime so no new guide is created.
	/// </summary>
	private void DestroyLastSpartCallback()
	{
        if (TutorialController.CheckTutorialProgression(TutorialController.RACE_ATTACK_0))
        {
            TutorialController.SetTutorialCompletion(TutorialController.RACE_ATTACK_0);
            CommonObject.HideHightlight();
        }
        else if (TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_ATTACK_1) && raceTextGuide != null && raceTextGuide.checkBox != null && raceTextGuide.checkBox.GetVisible())
        {
            TutorialController.SetTutorialCompletion(TutorialController.RACE_ATTACK_1);
        }

        DestroyCallback(raceTextGuide);

		LastSpartDispTime = 0f;
		bSpartText = false;
	}

	/// <summary>
	/// Zeroing PaceDispTime stops UpdateCreateRaceText from recreating the pace slide.
	/// </summary>
	private void DestroyPaceCallback()
	{
		DestroyCallback(raceTextSlide);
		PaceDispTime = 0f;
	}

	/// <summary>
	/// For positioning results (ITIDORI_BEST through ITIDORI_FAIL in enum order), it also hides the
	/// radar's positioning display before tearing down the slide.
	/// </summary>
	private void DestroyRideContentsCallback()
	{
		if (RaceEnum.RideContents.ITIDORI_BEST <= RideContentsType && RideContentsType <= RaceEnum.RideContents.ITIDORI_FAIL)
		{
			RaceRader.SetVisibleItidori(false);
		}

		DestroyCallback(raceTextSlide);
		RideContentsDispTime = 0f;
	}

    /// <summary>
    /// Completes RACE_POSITIONING_2 only if the last result was a start result (START_BEST through
    /// START_FAIL) and the guide's check box is visible.
    /// </summary>
    private void DestroyGuide24Callback()
    {
        if (RaceEnum.RideContents.START_BEST <= RideContentsType && RideContentsType <= RaceEnum.RideContents.START_FAIL)
        {
            if (TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_POSITIONING_2) && raceTextGuide != null && raceTextGuide.checkBox != null && raceTextGuide.checkBox.GetVisible())
            {
                TutorialController.SetTutorialCompletion(TutorialController.RACE_POSITIONING_2);
            }
        }
        DestroyCallback(raceTextGuide);
    }

    /// <summary>
    /// Completes RACE_PACE_1 only when the guide's check box is visible, then tears the guide down,
    /// which resumes the race.
    /// </summary>
    private void DestroyGuide25Callback()
    {
        if (TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_PACE_1) && raceTextGuide != null && raceTextGuide.checkBox != null && raceTextGuide.checkBox.GetVisible())
        {
            TutorialController.SetTutorialCompletion(TutorialController.RACE_PACE_1);
        }
        DestroyCallback(raceTextGuide);
    }

    /// <summary>
    /// Starts the RACE_ATTACK_0 chain: pauses, highlights the RaceSpart object and opens dialog
    /// Guide01. Closing it opens CreateSpartDialog2, and closing that activates the GUIDE11 text
    /// that UpdateCreateRaceText created hidden.
    /// </summary>
    private void CreateSpartDialog1()
    {
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }
        GameObject highlightObj = RaceSpart.GetHighlightObject();
        if(highlightObj != null)
        {
            CommonObject.CreateHightlight(highlightObj, "top");
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) => 
            {
                target.Close();
                CreateSpartDialog2();
                return true;
            };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");

        CommonObject.OpenTutorialDialog(TutorialController.RACE_ATTACK_0, (int)UIStockHorse.StockWhipDialogType.Guide01, false, option);
    }

    /// <summary>
    /// The race stays paused from CreateSpartDialog1 through this second dialog until the guide it
    /// reveals is destroyed.
    /// </summary>
    private void CreateSpartDialog2()
    {
        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "次へ";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) => 
            {
                target.Close();
                OpenSpartGuide11();
                return true;
            };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");
        
        CommonObject.OpenTutorialDialog(TutorialController.RACE_ATTACK_0, (int)UIStockHorse.StockWhipDialogType.Guide02, false, option);
    }

    /// <summary>
    /// Reveals the guide that UpdateCreateRaceText created inactive; its destroy callback later
    /// resumes the race.
    /// </summary>
    private void OpenSpartGuide11()
    {
        if (raceTextGuide != null)
        {
            raceTextGuide.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs from the Pace flag. During RACE_PACE_0 it opens a dialog whose close completes that
    /// step and resumes the race; otherwise, during RACE_PACE_1, it shows the GUIDE25 text, which
    /// resumes the race when destroyed.
    /// </summary>
    private void CreatePaceDialog()
    {
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }
        if (TutorialController.CheckTutorialProgression(TutorialController.RACE_PACE_0))
        {
            CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
            CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
            buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
            buttonOption.Text = "閉じる";
            buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
            {
                target.Close();
                TutorialController.SetTutorialCompletion(TutorialController.RACE_PACE_0);
                if (raceCore != null && raceCore.IsPause())
                {
                    raceCore.SetPause(false);
                }
                return true;
            };
            option.ButtonOptionList.Add(buttonOption);
            option.zPosition = -45f;
            option.Layer = LayerMask.NameToLayer("Object2D");

            CommonObject.OpenTutorialDialog(TutorialController.RACE_PACE_0, (int)UIStockHorse.StockWhipDialogType.Guide01, false, option);
        }
        else if (TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_PACE_1))
        {
            CreateGuide25();
        }
    }

    /// <summary>
    /// Pauses, highlights the race UI object from the bottom, and on close completes RACE_WHIP_1,
    /// removes the highlight and resumes the race.
    /// </summary>
    private void CreateWhipOverDialog()
    {
        if (raceCore != null)
        {
            if (!raceCore.IsPause())
            {
                raceCore.SetPause(true);
            }
            if (raceCore.GetRaceUI() != null)
            {
                GameObject hilight = raceCore.GetRaceUI().GetHilightObject();
                if (hilight != null)
                {
                    CommonObject.CreateHightlight(hilight, "bottom");
                }
            }
        }
        
        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            TutorialController.SetTutorialCompletion(TutorialController.RACE_WHIP_1);
            CommonObject.HideHightlight();
            if (raceCore != null && raceCore.IsPause())
            {
                raceCore.SetPause(false);
            }
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");
        
        CommonObject.OpenTutorialDialog(TutorialController.RACE_WHIP_1, (int)UIStockHorse.StockWhipDialogType.Guide01, false, option);
    }

    /// <summary>
    /// Close callbacks for the ability info panel opened after the two ability dialogs; each
    /// resumes the race and completes its own tutorial step.
    /// </summary>
    private void CloseUIAbilityInfo0()
    {
        if (raceCore != null && raceCore.IsPause())
        {
            raceCore.SetPause(false);
        }
        TutorialController.SetTutorialCompletion(TutorialController.RACE_ABILITY_0);
        abilityInfo = null;
    }

    private void CloseUIAbilityInfo1()
    {
        if (raceCore != null && raceCore.IsPause())
        {
            raceCore.SetPause(false);
        }
        TutorialController.SetTutorialCompletion(TutorialController.RACE_ABILITY_1);
        abilityInfo = null;
    }

    /// <summary>
    /// Picks a fixed ability ID by the selected horse's name: 40, 34 or 44 for three listed names,
    /// -1 otherwise. It opens the info panel with that ID and remembers the ID in targetAbilityId
    /// for RequestAbilityDialog; nothing happens if gameInfo is null.
    /// </summary>
    private void OpenUIAbilityInfo(UIAbilityInfo.CloseCallback callback)
    {
        if (gameInfo != null)
        {
            int targetAbilityID = -1;
            int horseID = gameInfo.GetSelectHorseID();
            string name = HorseTable.GetHorseName((uint)horseID);
            if (name.Equals("ナリタブライアン"))
            {
                targetAbilityID = 40;
            }
            else if (name.Equals("ディープインパクト"))
            {
                targetAbilityID = 34;
            }
            else if (name.Equals("オルフェーヴル"))
            {
                targetAbilityID = 44;
            }
            abilityInfo = UIAbilityInfo.CreateAbilityInfo(targetAbilityID, "Object2D");
            if (abilityInfo != null)
            {
                abilityInfo.SetCloseCallback(callback);
            }
            targetAbilityId = targetAbilityID;
        }
    }

    /// <summary>
    /// Chooses dialog variant 0, 1 or 2 by the same three horse names as OpenUIAbilityInfo,
    /// defaulting to 0. Closing the dialog opens the ability info panel, whose close completes
    /// RACE_ABILITY_0.
    /// </summary>
    private void CreateAblityDialog()
    {
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }

        int dialogType = 0;
        if (gameInfo != null)
        {
            int horseID = gameInfo.GetSelectHorseID();
            string name = HorseTable.GetHorseName((uint) horseID);
            if (name.Equals("ナリタブライアン"))
            {
                dialogType = 0;
            }
            else if (name.Equals("ディープインパクト"))
            {
                dialogType = 1;
            }
            else if (name.Equals("オルフェーヴル"))
            {
                dialogType = 2;
            }
        }
        
        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            OpenUIAbilityInfo(CloseUIAbilityInfo0);
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");
        
        CommonObject.OpenTutorialDialog(TutorialController.RACE_ABILITY_0, dialogType, false, option);
    }

    /// <summary>
    /// Variant 0 follows a successful ability activation and 1 a failed one, as reported to
    /// RequestAbilityDialog. Closing opens the info panel, whose close completes RACE_ABILITY_1.
    /// </summary>
    private void CreateAblityResultDialog()
    {
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }

        int type = 0;
        if (!bSuccess)
        {
            type = 1;
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            OpenUIAbilityInfo(CloseUIAbilityInfo1);
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");
        
        CommonObject.OpenTutorialDialog(TutorialController.RACE_ABILITY_1, type, false, option);
    }

    /// <summary>
    /// Each guide label setter fills only the first label and does nothing if the prefab has no
    /// label array.
    /// </summary>
    private void SetupGuide11(UILabel[] labelArray)
    {
        if (labelArray != null && labelArray[0] != null)
        {
            labelArray[0].text = guideText11;
        }
    }

    private void SetupGuide24(UILabel[] labelArray)
    {
        if (labelArray != null && labelArray[0] != null)
        {
            labelArray[0].text = guideText24;
        }
    }

    private void SetupGuide25(UILabel[] labelArray)
    {
        if (labelArray != null && labelArray[0] != null)
        {
            labelArray[0].text = guideText25;
        }
    }

    private void SetupGuide26(UILabel[] labelArray)
    {
        if (labelArray != null && labelArray[0] != null)
        {
            labelArray[0].text = guideText26;
        }
    }

    /// <summary>
    /// A ride-contents or rest-distance slide is due when text is pending and no slide is showing,
    /// so a pace slide still on screen delays it.
    /// </summary>
    private bool IsCreateRideContents()
    {
        if (!string.IsNullOrEmpty(RideContentsText) && raceTextSlide == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Acts only until the LastSpart guide has been requested. If the player has whipped since the
    /// start, RACE_ATTACK_0 is completed without any guide; otherwise, once the player's COM state
    /// reaches 5 while an attack step is in progress, the guide is requested for 3000 and
    /// bSpartText is set.
    /// </summary>
    private void UpdateTutorialSpart()
    {
        if (!bCreateLastSpart)
        {
            int playerId = inInitData.GetPlayerID();
            if (0 < inHorseCondition.GetWhipCntExcStart(playerId))
            {
                TutorialController.SetTutorialCompletion(TutorialController.RACE_ATTACK_0);
            }
            else
            {
                if (inComThink != null && inComThink.GetComSta(playerId) == COM_STATE_ATTACK)
                {
                    if (TutorialController.CheckTutorialProgression(TutorialController.RACE_ATTACK_0) ||
                         TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_ATTACK_1))
                    {
                        RequestLastSpartText(GO_TEXT_DISP_TIME);
                        bSpartText = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates at most one text per frame, in priority order: LastSpart guide, pace slide, then
    /// ride-contents slide, and only when the matching field is empty.
    /// </summary>
    private void UpdateCreateRaceText()
    {
        if (0f < LastSpartDispTime)
        {
            if (raceTextGuide == null)
            {
                // For RACE_ATTACK_0 the dialogs open first. The guide is created paused and
                // hidden, with its labels and position already set, until OpenSpartGuide11
                // activates it.
                if (TutorialController.CheckTutorialProgression(TutorialController.RACE_ATTACK_0))
                {
                    CreateSpartDialog1();
                    raceTextGuide = (RaceTextGuide)CreateText(TextType.GUIDE11, true);
                    if (raceTextGuide != null)
                    {
                        raceTextGuide.SetDestroyCallback(DestroyLastSpartCallback);
                        raceTextGuide.gameObject.SetActive(false);
                        raceTextGuide.SetupLabelArray(SetupGuide11);
                        raceTextGuide.SetPosition(guidePos11);
                    }
                }
                else if (TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_ATTACK_1))
                {
                    // RACE_ATTACK_1 shows GUIDE26 straight away, still pausing the race.
                    raceTextGuide = (RaceTextGuide)CreateText(TextType.GUIDE26, true);
                    if (raceTextGuide != null)
                    {
                        raceTextGuide.SetDestroyCallback(DestroyLastSpartCallback);
                        raceTextGuide.SetupLabelArray(SetupGuide26);
                        raceTextGuide.SetPosition(guidePos26);
                    }
                }
            }
        }
        else if (0f < PaceDispTime)
        {
            if (raceTextSlide == null)
            {
                raceTextSlide = (RaceTextSlide)CreateText(TextType.PACE);
                if (raceTextSlide != null)
                {
                    raceTextSlide.SetSlideInCallback(PaceSlideInFunc);
                    raceTextSlide.SetWaitTime(PaceDispTime);
                    // The label shows course distance minus Dist, each truncated to int: a 2000
                    // course with Dist 800 gives 1200 followed by the fixed suffix.
                    int remainDist = (int)inInitData.GetDist() - (int)Dist;
                    distText = string.Empty + remainDist + "m通過";
                    raceTextSlide.SetupLabelArray(SetupDistText);
                    // The pace's integer value minus one, never below zero, becomes the sprite
                    // digit offset: a value of 3 gives 2, while 0 or 1 give 0.
                    paceValue = Math.Max((int)Pace - 1, 0);
                    raceTextSlide.SetupSpriteArray(SetupPaceSprite);
                    raceTextSlide.SetDestroyCallback(DestroyPaceCallback);
                }
            }
        }
        else if (IsCreateRideContents())
        {
            // Ride-contents results wait while CRaceUI.IsPerformance is false; rest-distance text
            // is created without waiting.
            if (RequestTextType == TextType.RIDE_CONTENTS && CRaceUI.IsPerformance() == false)
            {
                return;
            }

            raceTextSlide = (RaceTextSlide)CreateText(RequestTextType);
            if (raceTextSlide != null)
            {
                raceTextSlide.SetSlideInCallback(RideContentsSlideInFunc);
                raceTextSlide.SetWaitTime(RIDE_CONTENTS_DISP_TIME);
                raceTextSlide.SetupLabelArray(SetupRideContentsLabel);
                raceTextSlide.SetupSpriteArray(SetupRideContentsSprite);
                // Emptying the text marks the request as taken, so IsCreateRideContents stays
                // false after this slide is gone until a new request arrives.
                RideContentsText = string.Empty;
                raceTextSlide.SetDestroyCallback(DestroyRideContentsCallback);
            }
        }
    }

    /// <summary>
    /// Start-grade prompts open only while the player's rest distance lies between course distance
    /// minus 70 and minus 60; on a 1600 course that is between 1540 and 1530 left.
    /// </summary>
    private void UpdateCreateStartDialog() 
    {
        if(inInitData.GetDist() - 70f <= inGene.GetRestDist(inInitData.GetPlayerID()) && inGene.GetRestDist(inInitData.GetPlayerID()) <= inInitData.GetDist() - 60f)
        {
            // RACE_POSITIONING_0 opens the four-step start-grade chain once; otherwise,
            // RACE_POSITIONING_2 opens the GUIDE24 text once.
            if (TutorialController.CheckTutorialProgression(TutorialController.RACE_POSITIONING_0))
            {
                if (!bCreateStartToItidoriDialog)
                {
                    if (raceCore != null && !raceCore.IsPause())
                    {
                        raceCore.SetPause(true);
                    }
                    CreateStartGradeDialog1();
                    bCreateStartToItidoriDialog = true;
                }
            }
            else
            {
                if (!bCreateStartToItidoriDialog && !TutorialController.CheckTutorialProgression(TutorialController.RACE_POSITIONING_0) && TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_POSITIONING_2) && !bCreateGuide24Dialog)
                {
                    if (raceCore != null && !raceCore.IsPause())
                    {
                        raceCore.SetPause(true);
                    }
                    CreateGuide24Dialog();
                    bCreateGuide24Dialog = true;
                }
            }
        }
    }

    /// <summary>
    /// Requests the ability dialog once, in the race where Racenum is 1, when 800 or less remains
    /// and RACE_ABILITY_0 is in progress.
    /// </summary>
    private void UpdateTutorialAbilityDialog()
    {
        if (!bCreateAbility && inGene.GetRestDist(inInitData.GetPlayerID()) <= 800f && gameInfo != null && gameInfo.Racenum == 1 && TutorialController.CheckTutorialProgression(TutorialController.RACE_ABILITY_0))
        {
            RequestAbilityGuideDialog();
            bCreateAbility = true;
        }
    }

    /// <summary>
    /// Builds the table in TutorialDialogFlag order and runs the builder for each set flag,
    /// clearing the flag so each request opens one dialog. Several set flags all run in the same
    /// frame, in enum order.
    /// </summary>
    private void UpdateCreateTutorialDialog()
    {
        // ダイアログを表示すべきか判定し、表示すべきならば表示する
        CreateTutorialDialogFunc[] FuncList = new CreateTutorialDialogFunc[(int)TutorialDialogFlag.Size] 
        {
            CreateItidoriDialog,
            CreateSikakeDialog,
            CreatePaceDialog,
            CreateWhipOverDialog,
            CreateAblityDialog,
            CreateAblityResultDialog,
        };

        for (int index = 0; index <  bTutorialDialogFlags.Length; ++index)
        {
            if (bTutorialDialogFlags[index])
            {
                if (FuncList[index] != null)
                {
                    FuncList[index]();
                }
                bTutorialDialogFlags[index] = false;
            }
        }
    }

    /// <summary>
    /// Removes a ride-contents slide once ResetRideContentsText has cleared the type and time;
    /// rest-distance slides have another textType and are left alone.
    /// </summary>
    private void UpdateRideContentsDestroy()
    {
        if (raceTextSlide != null && RideContentsType == RaceEnum.RideContents.NULL && raceTextSlide.textType == TextType.RIDE_CONTENTS && RideContentsDispTime == 0f)
        {
            raceTextSlide.OnDestroy();
            raceTextSlide = null;
        }
    }
	
	// Update is called once per frame
	void Update () {

        // リセット処理が掛かっていたら呼び出して抜ける
		if (Reset)
		{
            // After ResetRequest these run every frame to tear down the guide and slides and zero
            // their times, and the rest of Update is skipped.
            DestroyLastSpartCallback();
            DestroyPaceCallback();
            DestroyRideContentsCallback();
			return;
		}

        // Nothing advances while a fade is in progress or before Start has fetched the singletons.
        if (CommonObject.IsChangingFadeAlpha() || inInitData == null || inGene == null)
        {
            return;
        }

        // Runs before UpdateCreateRaceText, so a LastSpart request made here becomes a guide in
        // the same frame.
        UpdateTutorialSpart();

        // テキストの表示
        UpdateCreateRaceText();

        // 一定距離を進んだ場合にダイアログを出す（マジックナンバー）
        UpdateCreateStartDialog();

        // 解説のための能力ダイアログ
        UpdateTutorialAbilityDialog();

        // ダイアログ表示
        UpdateCreateTutorialDialog();

        // テキストの表示可能フラグが消えたら、破棄できる
        UpdateRideContentsDestroy();
	}
	
	#endregion
	
	#region private methods 

    /// <summary>
    /// Pauses at request time and sets the Ability flag, so the dialog opens from
    /// UpdateCreateTutorialDialog later in the same Update.
    /// </summary>
    private void RequestAbilityGuideDialog()
    {
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }
        if (TutorialController.CheckTutorialProgression(TutorialController.RACE_ABILITY_0))
        {
            bTutorialDialogFlags[(int)TutorialDialogFlag.Ability] = true;
        }
    }

    /// <summary>
    /// First of four chained dialogs for RACE_POSITIONING_0. Its variant grades the start result:
    /// BEST gives 0, GOOD 1, OK 2, and anything else 3.
    /// </summary>
    private void CreateStartGradeDialog1()
	{
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }

        // ダイアログタイプ決める
        int type = (int)UIStockHorse.StockWhipDialogType.Guide04; // FAIL : 3
        if (RideContentsType == RaceEnum.RideContents.START_BEST)
        {
            type = (int)UIStockHorse.StockWhipDialogType.Guide01; // BEST : 0
        }
        else if (RideContentsType == RaceEnum.RideContents.START_GOOD)
        {
            type = (int)UIStockHorse.StockWhipDialogType.Guide02; // GOOD : 1
        }
        else if (RideContentsType == RaceEnum.RideContents.START_OK)
        {
            type = (int)UIStockHorse.StockWhipDialogType.Guide03; // OK : 2
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "次へ";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) => 
            {
                target.Close();
                CreateStartGradeDialog2();
		        return true;
            };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");

        CommonObject.OpenTutorialDialog(TutorialController.RACE_POSITIONING_0, type, false, option);
    }

    private void CreateGuide24Dialog()
    {
        CreateGuide24();
    }

    /// <summary>
    /// Second step: highlights the foot display on the race UI, then chains to step three on close.
    /// </summary>
    private void CreateStartGradeDialog2()
    {
        if (raceCore != null && raceCore.GetRaceUI() != null)
        {
            raceCore.GetRaceUI().SetFootHighlight();
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "次へ";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            CreateStartGradeDialog3();
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");

        CommonObject.OpenTutorialDialog(TutorialController.RACE_POSITIONING_0, (int)UIStockHorse.StockWhipDialogType.Guide05, false, option);
    }

    /// <summary>
    /// Third step: highlights the radar, then chains to step four on close.
    /// </summary>
    private void CreateStartGradeDialog3()
    {
        if (raceCore != null && raceCore.GetRaceUI() != null)
        {
            raceCore.GetRaceUI().SetRaderHighlight();
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "次へ";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            CreateStartGradeDialog4();
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");

        CommonObject.OpenTutorialDialog(TutorialController.RACE_POSITIONING_0, (int)UIStockHorse.StockWhipDialogType.Guide06, false, option);
    }

    /// <summary>
    /// Loads and parents the caption overlay once. A missing prefab leaves captionGuide null, and
    /// the dialog opens without the overlay.
    /// </summary>
    private void CreateRaceCaptionGuide()
    {
        if (captionGuide == null)
        {
            GameObject obj = (GameObject)ResourceLoader.Load(RACE_CAPTION_GUIDE_PATH);
            if (obj == null)
            {
                return;
            }

            captionGuide = GameObjectUtility.InstantiateWithComponent<RaceCaptionGuide>(obj);
            if (captionGuide != null)
            {
                captionGuide.transform.parent = this.transform;
                captionGuide.transform.localPosition = Vector3.zero;
                captionGuide.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Last step: removes the highlight and adds the caption overlay. Closing completes
    /// RACE_POSITIONING_0, destroys the overlay and resumes the race, ending the pause begun in
    /// UpdateCreateStartDialog.
    /// </summary>
    private void CreateStartGradeDialog4()
    {
        CommonObject.HideHightlight();

        CreateRaceCaptionGuide();

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            TutorialController.SetTutorialCompletion(TutorialController.RACE_POSITIONING_0);
            if (captionGuide != null)
            {
                Destroy(captionGuide.gameObject);
                captionGuide = null;
            }
            if (raceCore != null && raceCore.IsPause())
            {
                raceCore.SetPause(false);
            }
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");

        CommonObject.OpenTutorialDialog(TutorialController.RACE_POSITIONING_0, (int)UIStockHorse.StockWhipDialogType.Guide07, false, option);
    }

	/// <summary>
	/// Called from the ride-contents slide-in; pauses now and flags the positioning dialog for the
	/// next UpdateCreateTutorialDialog pass.
	/// </summary>
	private void RequestCreateItidoriDialog()
	{
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }
        bTutorialDialogFlags[(int)TutorialDialogFlag.Itidori] = true;
	}

    /// <summary>
    /// Flags the Sikake dialog only in the race where Racenum is 0, while RACE_WHIP_0 is in
    /// progress and no request is pending. The race is paused when the dialog opens, not here.
    /// </summary>
    public static void RequestCreateSikakeDialog()
    {
        if (SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
        {
            return;
        }
        if (!bTutorialDialogFlags[(int)TutorialDialogFlag.Sikake] && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.Racenum == 0 && TutorialController.CheckTutorialProgression(TutorialController.RACE_WHIP_0))
        {
            bTutorialDialogFlags[(int)TutorialDialogFlag.Sikake] = true;
        }
    }

    /// <summary>
    /// Same rules as RequestCreateSikakeDialog, but for RACE_WHIP_1 and the WhipOver dialog.
    /// </summary>
    public static void RequestCreateWhipOver()
    {
        if (SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
        {
            return;
        }
        if (!bTutorialDialogFlags[(int)TutorialDialogFlag.WhipOver] && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.Racenum == 0 && TutorialController.CheckTutorialProgression(TutorialController.RACE_WHIP_1))
        {
            bTutorialDialogFlags[(int)TutorialDialogFlag.WhipOver] = true;
        }
    }

    /// <summary>
    /// Grades the positioning result: BEST gives 0, GOOD 1, OK_FRONT or OK_REAR 2, and anything
    /// else 3. Closing completes RACE_POSITIONING_1 and resumes the race.
    /// </summary>
    private void CreateItidoriDialog()
    {
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }

        // ダイアログタイプ決める
        int type = (int)UIStockHorse.StockWhipDialogType.Guide04; // FAIL : 3
		if(RideContentsType == RaceEnum.RideContents.ITIDORI_BEST)
		{
            type = (int)UIStockHorse.StockWhipDialogType.Guide01; // BEST : 0
		}
		else if(RideContentsType == RaceEnum.RideContents.ITIDORI_GOOD)
		{
            type = (int)UIStockHorse.StockWhipDialogType.Guide02; // GOOD : 1
		}
		else if(RideContentsType == RaceEnum.RideContents.ITIDORI_OK_FRONT || RideContentsType == RaceEnum.RideContents.ITIDORI_OK_REAR)
		{
            type = (int)UIStockHorse.StockWhipDialogType.Guide03; // OK : 2
		}


        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            TutorialController.SetTutorialCompletion(TutorialController.RACE_POSITIONING_1);
            if (raceCore != null && raceCore.IsPause())
            {
                raceCore.SetPause(false);
            }
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");
        
        CommonObject.OpenTutorialDialog(TutorialController.RACE_POSITIONING_1, type, false, option);

    }

    /// <summary>
    /// Pauses and highlights like CreateWhipOverDialog; closing completes RACE_WHIP_0, removes the
    /// highlight and resumes the race.
    /// </summary>
    private void CreateSikakeDialog()
    {
        if (raceCore != null)
        {
            if (!raceCore.IsPause())
            {
                raceCore.SetPause(true);
            }
            if (raceCore.GetRaceUI() != null)
            {
                GameObject hilight = raceCore.GetRaceUI().GetHilightObject();
                if (hilight != null)
                {
                    CommonObject.CreateHightlight(hilight, "bottom");
                }
            }
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            TutorialController.SetTutorialCompletion(TutorialController.RACE_WHIP_0);
            CommonObject.HideHightlight();
            if (raceCore != null && raceCore.IsPause())
            {
                raceCore.SetPause(false);
            }
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);
        option.zPosition = -45f;
        option.Layer = LayerMask.NameToLayer("Object2D");
        
        CommonObject.OpenTutorialDialog(TutorialController.RACE_WHIP_0, (int)UIStockHorse.StockWhipDialogType.Guide01, false, option);
    }

    /// <summary>
    /// Creating the guide pauses the race; DestroyGuide24Callback resumes it.
    /// </summary>
    private void CreateGuide24()
    {
        raceTextGuide = (RaceTextGuide)CreateText(TextType.GUIDE24, true);
        if (raceTextGuide != null)
        {
            raceTextGuide.SetDestroyCallback(DestroyGuide24Callback);
            raceTextGuide.SetupLabelArray(SetupGuide24);
            raceTextGuide.SetPosition(guidePos24);
        }
    }

    private void CreateGuide25()
    {
        raceTextGuide = (RaceTextGuide)CreateText(TextType.GUIDE25, true);
        if (raceTextGuide != null)
        {
            raceTextGuide.SetDestroyCallback(DestroyGuide25Callback);
            raceTextGuide.SetupLabelArray(SetupGuide25);
            raceTextGuide.SetPosition(guidePos25);
        }
    }

    /// <summary>
    /// Pauses as soon as the pace slide has slid in; the dialog itself opens from the Pace flag in
    /// UpdateCreateTutorialDialog.
    /// </summary>
    private void RequestCreatePaceDialog()
    {
        if (raceCore != null && !raceCore.IsPause())
        {
            raceCore.SetPause(true);
        }
        bTutorialDialogFlags[(int)TutorialDialogFlag.Pace] = true;
    }

    /// <summary>
    /// Called when the pace slide finishes sliding in; requests the pace dialog only while a pace
    /// tutorial step is in progress.
    /// </summary>
    private void PaceSlideInFunc()
    {
        if (TutorialController.CheckTutorialProgression(TutorialController.RACE_PACE_0) ||
            TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_PACE_1))
        {
            RequestCreatePaceDialog();
        }
    }

    /// <summary>
    /// For positioning results only, requests the positioning dialog while RACE_POSITIONING_1 is in
    /// progress.
    /// </summary>
    private void RideContentsSlideInFunc()
    {
        if (RaceEnum.RideContents.ITIDORI_BEST <= RideContentsType && RideContentsType <= RaceEnum.RideContents.ITIDORI_FAIL)
        {
            if (TutorialController.CheckTutorialProgression(TutorialController.RACE_POSITIONING_1))
            {
                RequestCreateItidoriDialog();
            }
        }
    }

	#endregion
	
	#region public methods 

	///<summary>ペースのリセット</summary>
	public static void ResetPaceText()
	{
		// Clears the pace request without destroying a slide already showing; DestroyPaceCallback
		// does that.
		Pace = RaceEnum.PACE.NON;
		Dist = 0f;
		PaceDispTime = 0;
		PaceCount = 0;
	}

	///<summary>ライドコンテンツのリセット</summary>
	public static void ResetRideContentsText()
	{
		// With the type NULL and the time zero, UpdateRideContentsDestroy removes a showing
		// ride-contents slide on the next Update.
		RideContentsText = string.Empty;
		RideContentsDispTime = 0;
		RideContentsType = RaceEnum.RideContents.NULL;
	}

	///<summary>ラストスパート</summary>
	public static bool IsVisibleLastSpart()
	{
		if(0f < LastSpartDispTime)
			return true;
		return false;
	}

	///<summary>ペース</summary>
	public static bool IsVisiblePace()
	{
		if(0f < PaceDispTime)
			return true;

		return false;
	}
	
	///<summary>リセット</summary>
	public static void ResetRequest()
	{
		// Clears every request and sets Reset, after which Update only tears texts down until
		// Start runs again.
		LastSpartDispTime = 0f;
		ResetPaceText();
		ResetRideContentsText();

		Reset = true;
	}

	///<summary>ラストスパートの表示をリクエスト</summary>
	public static void RequestLastSpartText(float milliSec)
	{
        // Also sets bCreateLastSpart, which stops UpdateTutorialSpart from requesting again until
        // ResetTextFlag.
        LastSpartDispTime = milliSec;
        bCreateLastSpart = true;
	}

	///<summary>ペースの表示をリクエスト</summary>
	public static void RequestPaceText(RaceEnum.PACE pace, float dist, float milliSec)
	{
		// PaceCount rises only when pace, distance and time all change at once. During RACE_PACE_0
		// the stored pace is forced to MIDDLE, whatever was passed.
		if (Pace != pace && Dist != dist && PaceDispTime != milliSec)
		{
			PaceCount++;
		}

		Pace = pace;
		Dist = dist;
		PaceDispTime = milliSec;
		if (TutorialController.CheckTutorialProgression(TutorialController.RACE_PACE_0))
		{
			Pace = RaceEnum.PACE.MIDDLE;
		}
	}
	
	///<summary>展開結果の表示をリクエスト</summary>
	public static void RequestControlResultText(RaceEnum.RideContents rideContents)
	{
		// The text is emptied before the range check, so an out-of-range value also cancels any
		// pending ride-contents text while asserting.
		RideContentsText = string.Empty;
		if (rideContents < 0 || contentsText.Length <= (int)rideContents)
		{
			Assertion.Assert(false);
			return;
		}

		RideContentsDispTime = GO_TEXT_DISP_TIME;
		RequestTextType = TextType.RIDE_CONTENTS;
		RideContentsType = rideContents;
		
		RideContentsText = contentsText[(int)RideContentsType];
		RideContentsOpt = RIDECONTENTS_OPT_NONE;
		// START_BEST, ITIDORI_BEST, SIKAKE_RESERVE and SIKAKE_BEST get the sound icon and Greate
		// prefab. START_FAIL, ITIDORI_FAIL, SIKAKE_CORNER, SIKAKE_FAST, SIKAKE_LATE and SPART_WHIP
		// get the exclamation icon and Bad prefab. Every other value keeps NONE and the base
		// prefab.
		if (rideContents == RaceEnum.RideContents.START_BEST ||
		    rideContents == RaceEnum.RideContents.ITIDORI_BEST ||
		    rideContents == RaceEnum.RideContents.SIKAKE_RESERVE ||
		    rideContents == RaceEnum.RideContents.SIKAKE_BEST)
		{
			RideContentsOpt = RIDECONTENTS_OPT_SOUND;
		}
		else if (rideContents == RaceEnum.RideContents.START_FAIL ||
		         rideContents == RaceEnum.RideContents.ITIDORI_FAIL ||
		         rideContents == RaceEnum.RideContents.SIKAKE_CORNER ||
		         rideContents == RaceEnum.RideContents.SIKAKE_FAST ||
		         rideContents == RaceEnum.RideContents.SIKAKE_LATE ||
		         rideContents == RaceEnum.RideContents.SPART_WHIP)
		{
			RideContentsOpt = RIDECONTENTS_OPT_EXCLAMATION;
		}
	}

    /// <summary>
    /// Acts only for the ID remembered by OpenUIAbilityInfo, after RACE_ABILITY_0 is done and while
    /// RACE_ABILITY_1 is in progress, storing the outcome for CreateAblityResultDialog.
    /// </summary>
    public static void RequestAbilityDialog(int abilityId, bool success)
    {
        if (targetAbilityId == abilityId)
        {
            if (!TutorialController.CheckTutorialProgression(TutorialController.RACE_ABILITY_0) && TutorialController.CheckTutorialProgression(TutorialController.RACE_ABILITY_1))
            {
                bSuccess = success;
                bTutorialDialogFlags[(int)TutorialDialogFlag.AbilityResult] = true;
            }
        }
    }

    ///<summary>残り距離の表示をリクエスト</summary>
    public static void RequestRestDistanceText()
    {
        // Queues the rest-distance slide through the ride-contents path with a NULL type and no
        // icon; the label text is a fixed literal.
        RequestTextType = TextType.REST_DISTANCE;
        RideContentsType = RaceEnum.RideContents.NULL;

        RideContentsText = "[FFFFFF]残り1000m[-]";
        RideContentsOpt = RIDECONTENTS_OPT_NONE;
        RideContentsDispTime = GO_TEXT_DISP_TIME;
    }

    ///<summary>スパートのテキストの表示中か</summary>
    public static bool IsVisibleSpartText()
    {
        // True from the UpdateTutorialSpart request until DestroyLastSpartCallback or
        // ResetTextFlag clears it.
        return bSpartText;
    }

	#endregion
}
