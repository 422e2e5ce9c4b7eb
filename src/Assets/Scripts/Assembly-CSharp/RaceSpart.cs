/*
 * Drives the in-race whip HUD for the player's horse. Outside the RACE state it hides everything.
 * Otherwise it shows the whip button near the start (only for horses with the start-whip ability)
 * or near the finish. After the player whips, it switches between the whip and shigoki roots,
 * using the whipValue set through SetWhipValue and the horse condition gauge. Static flags make
 * each tutorial dialog open at most once, shared by every instance until ResetFlag. The object
 * destroys itself once the player has a goal time.
 */
using UnityEngine;

public class RaceSpart : MonoBehaviour
{
	/// <summary>
	/// Indices into rootObject. ROOT_OBJECT_WHIP is 0 by default, so the array must hold whip,
	/// shigoki and whip button in that order, with at least three entries.
	/// </summary>
	private static int ROOT_OBJECT_WHIP;

	private static int ROOT_OBJECT_SHIGOKI = 1;

	private static int ROOT_OBJECT_WHIP_BUTTON = 2;

	/// <summary>
	/// Indices into spriteArray; SPRITE_LEFT defaults to 0.
	/// </summary>
	private static int SPRITE_LEFT;

	private static int SPRITE_RIGHT = 1;

	public static int DISP_WHIP = 1;

	public static int DISP_SHIGOKI = 2;

	public static int DISP_NONE;

	public GameObject[] rootObject;

	public TweenAlpha[] alphaArray;

	public UISprite[] spriteArray;

	private int whipValue;

	/// <summary>
	/// The whip button shows while the distance run is below WHIP_START_DIST (only for a horse with
	/// the start ability), or while the remaining distance is below SPART_WHIP_REST_DIST.
	/// </summary>
	private static float WHIP_START_DIST = 100f;

	private static float SPART_WHIP_REST_DIST = 800f;

	/// <summary>
	/// Static, so these survive across instances until ResetFlag clears them; each bool keeps its
	/// dialog from opening twice.
	/// </summary>
	private static GameObject targetHighlightObject;

	private static bool bOpenWhipDialog;

	private static bool bWhipOverDialog;

	private static bool bRepairWhipDialog;

	private bool bHasStartWhipAbility;

	/// <summary>
	/// currentObject is the root Update last switched on and nextObject is the one it wants; Update
	/// swaps them at its end.
	/// </summary>
	private int currentObject = ROOT_OBJECT_WHIP;

	private int nextObject = ROOT_OBJECT_WHIP;

	private CRsRaceInitData m_inInitData;

	private CGeneralPurpose m_inGene;

	private CHorseMove m_inHorseMove;

	private CHorseCondition m_inHorseCondition;

	private CProcessUnit m_inProcessUnit;

	private CComThink m_inComThink;

	private GameInfo gameInfo;

	private CRaceCore raceCore;

	/// <summary>
	/// True once the condition gauge max percent reaches 100, which lets Update switch from shigoki
	/// back to whip.
	/// </summary>
	private bool IsSpartChangeWhipe()
	{
		if (100f <= m_inHorseCondition.GetGaugeMaxPercent())
		{
			return true;
		}
		return false;
	}

	public static void ResetFlag()
	{
		targetHighlightObject = null;
		bOpenWhipDialog = false;
		bWhipOverDialog = false;
		bRepairWhipDialog = false;
	}

	/// <summary>
	/// Pins each fade tween at full opacity and stops it, so the sprites stay solid once the player
	/// has whipped; null entries are skipped.
	/// </summary>
	private void StopTweenAlpha()
	{
		if (alphaArray != null)
		{
			for (int i = 0; i < alphaArray.Length; i++)
			{
				TweenAlpha tweenAlpha = alphaArray[i];
				if (!(tweenAlpha == null))
				{
					tweenAlpha.alpha = 1f;
					tweenAlpha.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Caches the race singletons. The rest runs only when a CRaceCore exists; without one raceCore
	/// stays null and Update keeps every root hidden.
	/// </summary>
	private void Start()
	{
		m_inInitData = CRsRaceInitData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		m_inHorseMove = CHorseMove.Instance();
		m_inHorseCondition = CHorseCondition.Instance();
		m_inProcessUnit = CProcessUnit.Instance();
		m_inComThink = CComThink.Instance();
		if (!(CRaceCore.GetInstance() == null))
		{
			raceCore = CRaceCore.GetInstance();
			if ((bool)SingletonMonoBehaviour<CommonObject>.Instance && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
			{
				gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			}
			UserHorseCard entryHorseCard = gameInfo.GetEntryHorseCard();
			if (entryHorseCard != null && entryHorseCard.AbilityList != null)
			{
				for (int i = 0; i < entryHorseCard.AbilityList.Count; i++)
				{
					// An ability with Id 3 or 4 sets bHasStartWhipAbility, which lets the whip
					// button appear near the start.
					if (entryHorseCard.AbilityList[i].Id == 3 || entryHorseCard.AbilityList[i].Id == 4)
					{
						bHasStartWhipAbility = true;
						break;
					}
				}
			}
			// Replaces the last character of each sprite name with 1 + UseWhip; for example, a
			// name ending in 1 with UseWhip 2 ends in 3 afterwards. Every name must be non-empty.
			int num = 1 + gameInfo.UseWhip;
			if (spriteArray != null)
			{
				for (int j = 0; j < spriteArray.Length; j++)
				{
					string text = spriteArray[j].spriteName;
					text = text.Substring(0, text.Length - 1);
					text += num.ToString();
					spriteArray[j].spriteName = text;
				}
			}
			if (spriteArray != null)
			{
				// The right sprite becomes the object returned by GetHighlightObject.
				targetHighlightObject = spriteArray[SPRITE_RIGHT].gameObject;
			}
		}
	}

	/// <summary>
	/// Pauses the race and highlights the race UI's highlight object, then opens the RACE_WHIP_2
	/// tutorial. Its close button marks that tutorial complete, hides the highlight and unpauses.
	/// </summary>
	private void CreateWhipRepairDialog()
	{
		if (raceCore != null)
		{
			if (!raceCore.IsPause())
			{
				raceCore.SetPause(true);
			}
			if (raceCore.GetRaceUI() != null && raceCore.GetRaceUI().GetHilightObject() != null)
			{
				CommonObject.CreateHightlight(raceCore.GetRaceUI().GetHilightObject(), "bottom");
			}
		}
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption dialogButtonOption = new CommonDialogController.DialogButtonOption();
		dialogButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		dialogButtonOption.Text = "閉じる";
		dialogButtonOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
		{
			target.Close();
			TutorialController.SetTutorialCompletion(TutorialController.RACE_WHIP_2);
			CommonObject.HideHightlight();
			if (raceCore != null && raceCore.IsPause())
			{
				raceCore.SetPause(false);
			}
			return true;
		};
		dialogOption.ButtonOptionList.Add(dialogButtonOption);
		dialogOption.zPosition = -45f;
		dialogOption.Layer = LayerMask.NameToLayer("Object2D");
		CommonObject.OpenTutorialDialog(TutorialController.RACE_WHIP_2, 0, false, dialogOption);
	}

	/// <summary>
	/// Changes one root only when its state differs; indices past the array end are ignored.
	/// </summary>
	private void SetVisibleRootObject(int nIndex, bool bActive)
	{
		if (rootObject != null && nIndex < rootObject.Length && rootObject[nIndex].activeSelf != bActive)
		{
			rootObject[nIndex].SetActive(bActive);
		}
	}

	private void SetVisibleRootObjectAll(bool bActive)
	{
		for (int i = 0; i < rootObject.Length; i++)
		{
			if (rootObject[i].activeSelf != bActive)
			{
				rootObject[i].SetActive(bActive);
			}
		}
	}

	/// <summary>
	/// Either condition alone is enough; e.g. with restDist 750 the button shows whether or not the
	/// horse has the start ability.
	/// </summary>
	private bool IsVisibleWhipButton()
	{
		int playerID = m_inInitData.GetPlayerID();
		float dist = m_inHorseMove.GetDist(playerID);
		float restDist = m_inGene.GetRestDist(playerID);
		if (bHasStartWhipAbility && dist < WHIP_START_DIST)
		{
			return true;
		}
		if (restDist < SPART_WHIP_REST_DIST)
		{
			return true;
		}
		return false;
	}

	private void Update()
	{
		// A goal time other than -1 means the player has finished, so the HUD disables and
		// destroys itself.
		int playerID = m_inInitData.GetPlayerID();
		if (m_inProcessUnit.GetGoalTime(playerID) != -1f)
		{
			base.enabled = false;
			Object.Destroy(base.gameObject);
		}
		else
		{
			// Outside the RACE state every root is hidden and nothing else runs this frame.
			if (rootObject == null || raceCore == null || raceCore.GetSystem() == null || raceCore.GetSystem().GetCurrentState() != Define.RaceState.RACE)
			{
				SetVisibleRootObjectAll(false);
				return;
			}
			if (IsVisibleWhipButton())
			{
				if (!rootObject[ROOT_OBJECT_WHIP_BUTTON].activeSelf)
				{
					rootObject[ROOT_OBJECT_WHIP_BUTTON].SetActive(true);
				}
			}
			else if (rootObject[ROOT_OBJECT_WHIP_BUTTON].activeSelf)
			{
				rootObject[ROOT_OBJECT_WHIP_BUTTON].SetActive(false);
			}
			// While the spart text is on screen, the whip and shigoki roots are hidden, but the
			// whip button keeps the state set just above.
			if (RaceTextManager.IsVisibleSpartText())
			{
				SetVisibleRootObject(ROOT_OBJECT_WHIP, false);
				SetVisibleRootObject(ROOT_OBJECT_SHIGOKI, false);
				return;
			}
			// The whip count excludes the start whip. The first such whip in race 0, while
			// RACE_WHIP_0 is in progress, requests the sikake dialog once.
			if (m_inHorseCondition.GetWhipCntExcStart(playerID) > 0)
			{
				StopTweenAlpha();
				if (!bOpenWhipDialog && gameInfo.Racenum == 0 && TutorialController.CheckTutorialProgression(TutorialController.RACE_WHIP_0))
				{
					RaceTextManager.RequestCreateSikakeDialog();
					bOpenWhipDialog = true;
				}
			}
			// Switching between whip and shigoki only runs after the player has whipped, or while
			// the com state for the player is 5.
			if (m_inHorseCondition.GetWhipCntExcStart(playerID) <= 0 && (m_inComThink == null || m_inComThink.GetComSta(playerID) != 5))
			{
				return;
			}
			// On the first pass the whip root is shown. Later passes choose nextObject: a
			// whipValue below 50 picks shigoki and shows the whip-over text once. Otherwise a full
			// gauge picks whip, opening the repair dialog once if RACE_WHIP_2 is in progress and
			// RACE_WHIP_1 is not.
			if (!rootObject[ROOT_OBJECT_WHIP].activeSelf && !rootObject[ROOT_OBJECT_SHIGOKI].activeSelf)
			{
				rootObject[ROOT_OBJECT_WHIP].SetActive(true);
			}
			else if (whipValue < 50)
			{
				if (!bWhipOverDialog)
				{
					RaceTextManager.RequestCreateWhipOver();
					bWhipOverDialog = true;
				}
				nextObject = ROOT_OBJECT_SHIGOKI;
			}
			else if (IsSpartChangeWhipe())
			{
				if (!TutorialController.CheckTutorialProgression(TutorialController.RACE_WHIP_1) && TutorialController.CheckTutorialProgression(TutorialController.RACE_WHIP_2) && !bRepairWhipDialog)
				{
					CreateWhipRepairDialog();
					bRepairWhipDialog = true;
				}
				nextObject = ROOT_OBJECT_WHIP;
			}
			// Swapping the two roots keeps only one of whip or shigoki active when the choice
			// changes.
			if (currentObject != nextObject)
			{
				rootObject[currentObject].SetActive(false);
				rootObject[nextObject].SetActive(true);
				currentObject = nextObject;
			}
		}
	}

	/// <summary>
	/// Stores the value Update compares against 50 to choose shigoki.
	/// </summary>
	public void SetWhipValue(int val)
	{
		whipValue = val;
	}

	/// <summary>
	/// Requests a whip from the race input catcher, only when the input type is not TAP and the
	/// touched sprite exists and is active.
	/// </summary>
	private void TouchWhipButton(int nSpriteNum)
	{
		CRaceCore instance = CRaceCore.GetInstance();
		if (!(instance == null))
		{
			RaceInputCatcher inputCatcher = instance.GetInputCatcher();
			if (!(inputCatcher == null) && inputCatcher.CurrentInputType != RaceInputCatcher.InputType.TAP && spriteArray != null && !(spriteArray[nSpriteNum] == null) && spriteArray[nSpriteNum].gameObject.activeSelf)
			{
				inputCatcher.SetRequestWhip();
			}
		}
	}

	private void TouchLeftWhipButton()
	{
		TouchWhipButton(SPRITE_LEFT);
	}

	private void TouchRightWhipButton()
	{
		TouchWhipButton(SPRITE_RIGHT);
	}

	/// <summary>
	/// Returns the right whip sprite set in Start; it is null before Start has run or after
	/// ResetFlag.
	/// </summary>
	public static GameObject GetHighlightObject()
	{
		return targetHighlightObject;
	}
}
