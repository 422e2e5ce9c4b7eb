/*
 * Runs the race start sequence. It shows a countdown from CRaceUI.startCountNum, capped at 3. When
 * the count reaches zero it hides the countdown and, once, starts the result tweens and any
 * performance requested through RequestPerformance. Start-tutorial dialogs pause the race and
 * drive the needle demo through updateNeedle and resetNeedle; Close completes the tutorial and
 * unpauses. SetJustStop raises a flag that the next Update turns into lit needles and an effect
 * angled between them. DestroyPerformance undoes the performance, called either from the
 * performance callback or from OnDestroy.
 */
using UnityEngine;

public class RaceStartScene : RaceUIObject
{
	/// <summary>
	/// Greate and Good index the prefab names in CreateRaceStartPerformance; Max means no
	/// performance was requested.
	/// </summary>
	public enum PerformanceType
	{
		Greate = 0,
		Good = 1,
		Max = 2
	}

	/// <summary>
	/// Normal and lit sprite names for each needle: SetNeedleLight switches to the lit pair and
	/// DestroyPerformance restores the normal pair.
	/// </summary>
	private const string RED_NEEDLE_PATH = "110010028";

	private const string BLUE_NEEDLE_PATH = "110010029";

	private const string RED_NEEDLE_LIGHT_PATH = "110060008";

	private const string BLUE_NEEDLE_LIGHT_PATH = "110060009";

	private const float START_PERFORMANCE_POS_Z = -20f;

	private const int DISP_START_COUNT_MIN = 3;

	public GameObject[] startGuideArray;

	public GameObject[] startGuideRoot;

	public UILabel[] startGuideLabel;

	public GameObject startCount;

	public UILabel countDownLabel;

	public UISprite resultSprite;

	public CheckBox checkBox;

	private static bool bOpenStartDialog0;

	private static bool bOpenStartDialog1;

	/// <summary>
	/// Static state shared by every instance until ResetFlag. bPerformance makes the
	/// end-of-countdown step run once; bJustStop is set by SetJustStop and cleared after Update
	/// applies it.
	/// </summary>
	private static RaceStartScene.PerformanceType performanceType = RaceStartScene.PerformanceType.Max;

	private static bool bPerformance;

	private static bool bJustStop;

	private UISprite spriteMeter;

	/// <summary>
	/// updateNeedle drives the needle demo every frame while the second tutorial page is open;
	/// resetNeedle asks Update for one ResetNeedle call after it closes.
	/// </summary>
	private bool updateNeedle;

	private bool resetNeedle;

	private RacePerformance performance;

	private RaceMeter raceMeter;

	private GameObject effectRoot;

	private GameObject retParentObject;

	private GameObject blueParentObject;

	private UISprite redNeedle;

	private UISprite blueNeedle;

	private TweenPosition animSlide;

	private TweenScale animScale;

	private TweenAlpha animAlpha;

	/// <summary>
	/// One position and text per start guide, applied by index in Start, so startGuideRoot and
	/// startGuideLabel need at least as many entries as positionArray.
	/// </summary>
	private Vector3[] positionArray = new Vector3[2]
	{
		new Vector3(0f, 50f, -40f),
		new Vector3(0f, 50f, -40f)
	};

	private string[] textArray = new string[2] { "３カウント以内に\n画面をタップして\n[FF6229]赤[-]と[21EDE4]青[-]2つの針を合わせよう", "３カウント以内に\n画面をタップして\n[FF6229]赤[-]と[21EDE4]青[-]2つの針を合わせよう" };

	public static void ResetFlag()
	{
		bPerformance = false;
		bJustStop = false;
		bOpenStartDialog0 = false;
		bOpenStartDialog1 = false;
		performanceType = RaceStartScene.PerformanceType.Max;
	}

	private void Awake()
	{
	}

	/// <summary>
	/// First tutorial page: highlights the meter sprite; its button hides the highlight and opens
	/// the second page.
	/// </summary>
	private void CreateDialog1()
	{
		if (spriteMeter != null)
		{
			CommonObject.CreateHightlight(spriteMeter.gameObject, "top");
		}
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption dialogButtonOption = new CommonDialogController.DialogButtonOption();
		dialogButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		dialogButtonOption.Text = "次へ";
		dialogButtonOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
		{
			target.Close();
			CommonObject.HideHightlight();
			CreateDialog2();
			return true;
		};
		dialogOption.ButtonOptionList.Add(dialogButtonOption);
		dialogOption.zPosition = -45f;
		dialogOption.Layer = LayerMask.NameToLayer("Object2D");
		CommonObject.OpenTutorialDialog(TutorialController.RACE_START_0, 0, false, dialogOption);
	}

	/// <summary>
	/// Second page: the needle demo runs from the moment it opens. Closing it stops the demo,
	/// requests a needle reset and shows the first start guide.
	/// </summary>
	private void CreateDialog2()
	{
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption dialogButtonOption = new CommonDialogController.DialogButtonOption();
		dialogButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		dialogButtonOption.Text = "次へ";
		dialogButtonOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
		{
			target.Close();
			updateNeedle = false;
			resetNeedle = true;
			if (startGuideArray != null)
			{
				startGuideArray[0].SetActive(true);
			}
			return true;
		};
		dialogOption.ButtonOptionList.Add(dialogButtonOption);
		dialogOption.zPosition = -45f;
		dialogOption.Layer = LayerMask.NameToLayer("Object2D");
		CommonObject.OpenTutorialDialog(TutorialController.RACE_START_0, 1, false, dialogOption);
		updateNeedle = true;
	}

	/// <summary>
	/// Skips if a performance already exists. Otherwise it builds
	/// Prefab/RaceUI/&lt;orientation&gt;/&lt;name&gt; from performanceType, e.g. Good (1) picks
	/// RaceStartGood. Max, or any value outside the two names, fails the assertion and creates
	/// nothing.
	/// </summary>
	private void CreateRaceStartPerformance()
	{
		if (!(performance != null))
		{
			string[] array = new string[2] { "RaceStartGreate", "RaceStartGood" };
			string text = "Prefab/RaceUI/";
			if (performanceType < PerformanceType.Greate || (int)performanceType >= array.Length)
			{
				Assertion.Assert(false);
				return;
			}
			text = text + CRaceUI.GetOrientationPath() + "/" + array[(int)performanceType];
			performance = RacePerformance.Create(text);
			if (performance != null)
			{
				if (CRaceCore.GetInstance() != null && CRaceCore.GetInstance().GetRaceUI() != null)
				{
					GameObject parentObject = CRaceCore.GetInstance().GetRaceUI().GetParentObject();
					RacePerformance.Initialize(performance, parentObject);
				}
				// When the performance calls back, DestroyPerformance restores the meter and
				// needles.
				performance.SetCallback(DestroyPerformance);
				Vector3 localPosition = performance.transform.localPosition;
				// Keeps x and y but fixes the depth at START_PERFORMANCE_POS_Z.
				localPosition.z = -20f;
				performance.transform.localPosition = localPosition;
			}
		}
	}

	private void Start()
	{
		if (startCount != null)
		{
			animSlide = startCount.GetComponent<TweenPosition>();
			if (animSlide != null)
			{
				animSlide.enabled = false;
			}
		}
		if (resultSprite != null)
		{
			animScale = resultSprite.GetComponent<TweenScale>();
			animAlpha = resultSprite.GetComponent<TweenAlpha>();
			if (animScale != null)
			{
				animScale.enabled = false;
			}
			if (animAlpha != null)
			{
				animAlpha.enabled = false;
			}
		}
		if (countDownLabel != null)
		{
			// The countdown never shows more than DISP_START_COUNT_MIN; a startCountNum of 5
			// displays 3.
			int text = Mathf.Min(CRaceUI.startCountNum, 3);
			countDownLabel.text = text.ToString();
		}
		if (startGuideRoot != null)
		{
			for (int i = 0; i < positionArray.Length; i++)
			{
				startGuideRoot[i].transform.localPosition = positionArray[i];
				startGuideLabel[i].text = textArray[i];
			}
		}
	}

	private void Update()
	{
		if (raceCore != null)
		{
			// While RACE_START_0 is in progress, the dialogs open once and the race pauses.
			// Otherwise, if RACE_START_1 is in race progress, the second guide shows once and the
			// race pauses until Close.
			if (TutorialController.CheckTutorialProgression(TutorialController.RACE_START_0))
			{
				if (!bOpenStartDialog0)
				{
					CreateDialog1();
					raceCore.SetPause(true);
					bOpenStartDialog0 = true;
				}
			}
			else if (!bOpenStartDialog0 && !TutorialController.CheckTutorialProgression(TutorialController.RACE_START_0) && TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_START_1) && !bOpenStartDialog1)
			{
				if (startGuideArray != null)
				{
					startGuideArray[1].SetActive(true);
				}
				raceCore.SetPause(true);
				bOpenStartDialog1 = true;
			}
			if (raceCore.GetRaceUI() != null)
			{
				// UpdateNeedle takes priority; the reset applies only once updateNeedle is false,
				// and is then cleared.
				if (updateNeedle)
				{
					raceCore.GetRaceUI().UpdateNeedle();
				}
				else if (resetNeedle)
				{
					raceCore.GetRaceUI().ResetNeedle();
					resetNeedle = false;
				}
			}
		}
		if (countDownLabel != null)
		{
			countDownLabel.gameObject.SetActive(true);
			// At zero or below, the countdown and its container hide and the result tweens start.
			// bPerformance keeps this to one pass, even across instances.
			if (0 < CRaceUI.startCountNum)
			{
				int num = Mathf.Min(CRaceUI.startCountNum, 3);
				countDownLabel.text = num.ToString();
			}
			else
			{
				countDownLabel.gameObject.SetActive(false);
				if (startCount != null)
				{
					startCount.SetActive(false);
				}
				if (!bPerformance)
				{
					if (IsPerformance())
					{
						CreatePerformance();
					}
					if (animScale != null && !animScale.enabled)
					{
						animScale.enabled = true;
					}
					if (animAlpha != null && !animAlpha.enabled)
					{
						animAlpha.enabled = true;
					}
					bPerformance = true;
				}
			}
		}
		// Consumes the just-stop flag, lighting the needles and showing the effect once.
		if (bJustStop)
		{
			SetLightEffect();
			SetNeedleLight();
			bJustStop = false;
		}
	}

	/// <summary>
	/// Ends either tutorial: RACE_START_0 is always completed, RACE_START_1 only when the check box
	/// is visible. Both paths hide every guide and unpause the race.
	/// </summary>
	private void Close()
	{
		CommonObject.HideHightlight();
		if (TutorialController.CheckTutorialProgression(TutorialController.RACE_START_0))
		{
			TutorialController.SetTutorialCompletion(TutorialController.RACE_START_0);
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);
		}
		else if (TutorialController.CheckRaceTutorialProgression(TutorialController.RACE_START_1))
		{
			if (checkBox != null && checkBox.GetVisible())
			{
				TutorialController.SetTutorialCompletion(TutorialController.RACE_START_1);
			}
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);
		}
		if (startGuideArray != null)
		{
			for (int i = 0; i < startGuideArray.Length; i++)
			{
				startGuideArray[i].SetActive(false);
			}
		}
		if (raceCore != null)
		{
			raceCore.SetPause(false);
		}
	}

	public void SetRaceMeter(RaceMeter meter)
	{
		raceMeter = meter;
	}

	public void SetEffect(GameObject root)
	{
		effectRoot = root;
	}

	public void SetNeedle(UISprite red, UISprite blue, GameObject redParent, GameObject blueParent)
	{
		redNeedle = red;
		blueNeedle = blue;
		retParentObject = redParent;
		blueParentObject = blueParent;
	}

	/// <summary>
	/// Orients the effect at the component-wise average of the two needle parents' Euler angles,
	/// e.g. z of 30 and 50 gives 40; a missing parent counts as zero.
	/// </summary>
	public void SetLightEffect()
	{
		if (effectRoot != null)
		{
			Vector3 vector = Vector3.zero;
			Vector3 vector2 = Vector3.zero;
			if (retParentObject != null)
			{
				vector = retParentObject.transform.eulerAngles;
			}
			if (blueParentObject != null)
			{
				vector2 = blueParentObject.transform.eulerAngles;
			}
			Vector3 eulerAngles = new Vector3((vector.x + vector2.x) * 0.5f, (vector.y + vector2.y) * 0.5f, (vector.z + vector2.z) * 0.5f);
			effectRoot.transform.eulerAngles = eulerAngles;
			effectRoot.SetActive(true);
		}
	}

	public void SetNeedleLight()
	{
		if (redNeedle != null)
		{
			redNeedle.spriteName = "110060008";
		}
		if (blueNeedle != null)
		{
			blueNeedle.spriteName = "110060009";
		}
	}

	/// <summary>
	/// If CRaceUI allows a performance, it is created with lit needles. Otherwise the meter slides
	/// at once and its reference is dropped, so it slides only once.
	/// </summary>
	private void CreatePerformance()
	{
		if (CRaceUI.IsPerformance())
		{
			CreateRaceStartPerformance();
			SetNeedleLight();
		}
		else if (raceMeter != null)
		{
			raceMeter.PlaySlide();
			raceMeter = null;
		}
	}

	/// <summary>
	/// Each step nulls its reference after use, so a second call, as from OnDestroy, repeats only
	/// RacePerformance.Delete.
	/// </summary>
	public void DestroyPerformance()
	{
		if (raceMeter != null)
		{
			raceMeter.PlaySlide();
			raceMeter = null;
		}
		if (redNeedle != null)
		{
			redNeedle.spriteName = "110010028";
			redNeedle = null;
		}
		if (blueNeedle != null)
		{
			blueNeedle.spriteName = "110010029";
			blueNeedle = null;
		}
		RacePerformance.Delete();
		if (effectRoot != null)
		{
			effectRoot.SetActive(false);
			Object.Destroy(effectRoot);
			effectRoot = null;
		}
	}

	/// <summary>
	/// Cleans up the same way whether or not the performance callback has already run.
	/// </summary>
	public void OnDestroy()
	{
		DestroyPerformance();
		DestroyCountdownLabel();
		DestroyGuide();
		DestroyStartCount();
	}

	/// <summary>
	/// Only drops the reference; the label's object is not destroyed here.
	/// </summary>
	public void DestroyCountdownLabel()
	{
		if (countDownLabel != null)
		{
			countDownLabel = null;
		}
	}

	/// <summary>
	/// Destroys each guide object and clears the array, so later calls do nothing.
	/// </summary>
	public void DestroyGuide()
	{
		if (startGuideArray != null)
		{
			for (int i = 0; i < startGuideArray.Length; i++)
			{
				Object.DestroyObject(startGuideArray[i]);
				startGuideArray[i] = null;
			}
			startGuideArray = null;
		}
	}

	public void DestroyStartCount()
	{
		if (startCount != null)
		{
			Object.Destroy(startCount);
			startCount = null;
		}
	}

	public void SetMeterSprite(UISprite sprite)
	{
		spriteMeter = sprite;
	}

	/// <summary>
	/// True once RequestPerformance has set a type other than Max.
	/// </summary>
	public bool IsPerformance()
	{
		if (performanceType != RaceStartScene.PerformanceType.Max)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hides the base method with new and simply forwards to it.
	/// </summary>
	public new void SetRaceCore(CRaceCore core)
	{
		base.SetRaceCore(core);
	}

	public static void RequestPerformance(PerformanceType type)
	{
		performanceType = type;
	}

	public static void SetJustStop(bool bJust)
	{
		bJustStop = bJust;
	}
}
