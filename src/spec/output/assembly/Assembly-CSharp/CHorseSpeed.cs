/// <summary>
/// Keeps per-horse speed state for up to 18 horses and advances it once per frame. The constructor
/// derives each horse's fixed bands (max, best, easy, min, over-pace, limit floor) from horse
/// attributes and race data, using lookup tables that InitTbl must fill first. MainOnFrame then
/// handles each non-cancelled horse in index order: it refreshes limit, easy and herd speeds,
/// builds a target from jockey and horse adjustments, steps running speed toward it, adds slope
/// effects, and builds real speed from course, curve, competition, ability and blocking terms.
/// Because of that order, a read of another horse's speed sees this frame's value for lower indexes
/// and last frame's value for higher ones. Blocking and slowdown disturbance copy another horse's
/// speeds into the current horse. After the loop the player's speed becomes two gauge percentages
/// written to m_inTeData, and other classes read the arrays through the getters.
/// </summary>
internal class CHorseSpeed
{
	/// <summary>
	/// Singleton references fetched once in the constructor, so those singletons must exist before
	/// the first Instance call here and are not fetched again afterwards.
	/// </summary>
	private CRsRaceInitData m_inInitData;

	private CRsBelnelinData m_inTeData;

	private CGeneralPurpose m_inGene;

	private CActionStatus m_inActionStatus;

	private CDisturbance m_inDisturbance;

	private CHorseCondition m_inHorseCondition;

	private CHorseTegotae m_inHorseTegotae;

	private CProcessUnit m_inProcessUnit;

	/// <summary>
	/// Every per-horse array has 18 slots indexed by horse number, so GetHorseNum must not exceed
	/// 18; slots of cancelled horses are never written and keep zero. Running speed persists across
	/// frames and is the value stepped toward the target in GetRunSpdIncUpdown.
	/// </summary>
	private float[] m_fRunSpd = new float[18];

	/// <summary>
	/// Running speed plus the situational terms from GetRealSpdAddInf; when blocked or slowed by a
	/// disturbance it is replaced by the other horse's real speed.
	/// </summary>
	private float[] m_fRealSpd = new float[18];

	/// <summary>
	/// Fixed ceiling from raceFH; the limit speed reaches it once tegotae exceeds 500000.
	/// </summary>
	private float[] m_fMaxSpd = new float[18];

	/// <summary>
	/// Current ceiling, recomputed every frame by UpdateLimitSpd and clamped there to the range
	/// from m_fLimitMinSpd to m_fMaxSpd.
	/// </summary>
	private float[] m_fLimitSpd = new float[18];

	/// <summary>
	/// Sits 90 percent of the way from min speed to limit speed, is refreshed each frame in
	/// ControlUpdownJkyMind, and caps shigoki pushes.
	/// </summary>
	private float[] m_fSigokiLimitSpd = new float[18];

	/// <summary>
	/// Best speed minus 750; the floor for the limit speed and, after the first 200 of distance,
	/// for running speed.
	/// </summary>
	private float[] m_fLimitMinSpd = new float[18];

	/// <summary>
	/// Fixed anchor from which easy, min, limit floor and over-pace speeds are derived.
	/// </summary>
	private float[] m_fBestSpd = new float[18];

	/// <summary>
	/// Moves between min speed and best speed minus 700 as tegotae changes; see UpdateEasySpd.
	/// </summary>
	private float[] m_fEasySpd = new float[18];

	/// <summary>
	/// Mean running speed of the horses found around this horse plus its own, refreshed only on
	/// this horse's 24-frame timing.
	/// </summary>
	private float[] m_fHerdSpd = new float[18];

	/// <summary>
	/// Herd speed extrapolated by its last change; only the player's first-200 target adjustment
	/// reads it.
	/// </summary>
	private float[] m_fHerdSpdEstimate = new float[18];

	private float[] m_fHerdSpdForAbi = new float[18];

	private float[] m_fStartSpd = new float[18];

	private float[] m_fOverPaceSpd_L = new float[18];

	private float[] m_fOverPaceSpd_M = new float[18];

	private float[] m_fOverPaceSpd_S = new float[18];

	/// <summary>
	/// Best speed minus 2000; the lower clamp for target speed and easy speed.
	/// </summary>
	private float[] m_fMinSpd = new float[18];

	private float[] m_fTrackStateInf = new float[18];

	/// <summary>
	/// Per-horse copy of a value looked up once by course ID; added to real speed every frame.
	/// </summary>
	private float[] m_fCorseStateInf = new float[18];

	/// <summary>
	/// Set from outside through SetFHInf and added unchanged to real speed each frame.
	/// </summary>
	private float[] m_fFHInf = new float[18];

	/// <summary>
	/// Slope effect from the previous frame, kept so that uphill effects ease in over m_iSlopeCount
	/// frames and downhill effects decay on the flat; GetRunSpdAddInf also adds it to running speed
	/// when it is positive.
	/// </summary>
	private float[] m_fBeforeSlopeInf = new float[18];

	private float[] m_fAbiEff = new float[18];

	private float[] m_fBeforeSlope = new float[18];

	/// <summary>
	/// Frames left in the current uphill easing, restarted at 50 whenever the slope rises.
	/// </summary>
	private int[] m_iSlopeCount = new int[18];

	/// <summary>
	/// Jockey adjustment added to the target each frame; ControlUpdownJkyMind rebuilds it from
	/// scratch on every call.
	/// </summary>
	private float[] m_fUpdownJkyMind = new float[18];

	/// <summary>
	/// Set to 40 on any non-zero jockey adjustment and counted down once per frame; while it is
	/// above zero, the herd-following horse adjustments in ControlUpdownHorseMind are skipped.
	/// </summary>
	private int[] m_iUpdownJkyMindConut = new int[18];

	private float[] m_fUpdownHorseMind = new float[18];

	/// <summary>
	/// Persistent target; each frame's target is the previous one plus both adjustments, so
	/// adjustments accumulate over frames until clamped.
	/// </summary>
	private float[] m_fTargetSpd = new float[18];

	/// <summary>
	/// An 18-frame window after a whip that raises the acceleration factors and stops the
	/// over-limit decay of the jockey adjustment.
	/// </summary>
	private int[] m_iWhipUpCount = new int[18];

	/// <summary>
	/// Set to 60 by a long shigoki while the backup action status is BAGUNNUI; while positive, real
	/// speed gets 250 extra.
	/// </summary>
	private int[] m_iBagunnuiUpCount = new int[18];

	/// <summary>
	/// True only on the frame a new block is registered, because GetRealSpdAddInf clears it at the
	/// start of every call.
	/// </summary>
	private bool[] m_bBlockFlg = new bool[18];

	/// <summary>
	/// A 120-frame cooldown after a registered block, during which no new block flag is raised.
	/// </summary>
	private int[] m_iBlockCnt = new int[18];

	/// <summary>
	/// Number of blocks registered inside the last 800 of remaining distance, with a separate
	/// 180-frame cooldown in m_iSpartBlockCnt.
	/// </summary>
	private int[] m_iSpartBlockNum = new int[18];

	private int[] m_iSpartBlockCnt = new int[18];

	/// <summary>
	/// Set to 2.5 times the lateral offset from CHorseMove while on a curve; left unchanged on
	/// straight track.
	/// </summary>
	private float[] m_fCourseLoss = new float[18];

	/// <summary>
	/// Distance over which GetSect3Rate rises from 0 to 1, taken from the patience table at
	/// construction.
	/// </summary>
	private float[] m_fNebariDist = new float[18];

	private float[,] m_fMaxSpdTbl = new float[2, 16];

	/// <summary>
	/// Indexed as [ground info, (distance - 1000) / 200]; every entry holds 6195, so the base best
	/// speed is 6195 for any distance.
	/// </summary>
	private float[,] m_fBestSpdTbl = new float[2, 16];

	private float[] m_fBestSpdDistCorTbl_1 = new float[16];

	private float[] m_fBestSpdJizokuCorTbl = new float[16];

	private float[] m_fBestSpdDistCorTbl_2 = new float[16];

	private float[] m_fBestSpdSpdCorTbl = new float[16];

	/// <summary>
	/// Indexed as [track state, column]; only rows 0 to 3 and columns 0 to 4 are filled, and
	/// InitTrackStateInf reads column 2 only.
	/// </summary>
	private float[,] m_fRealSpdTirfSoggyTbl = new float[5, 6];

	private float[,] m_fRealSpdDirtSoggyTbl = new float[5, 6];

	private float[] m_fRealSpdCurveTbl = new float[6];

	private float[] m_fRealSpdRotateTbl = new float[6];

	/// <summary>
	/// One entry per course ID, so valid IDs run from 0 to 254.
	/// </summary>
	private float[] m_fRealSpdCourseTbl = new float[255];

	/// <summary>
	/// Indexed by patience / 10 and interpolated in InitNebariDist.
	/// </summary>
	private float[] m_fEmptyPatiTbl = new float[16];

	public const float SPDUP_ACCELE_WHIP = 0.035f;

	public const float SPDUP_ACCELE_SIGOKI = 0.025f;

	private const float START_BASE_SPD = 5300f;

	private const float BEST_SPD_TBL_1_DIST = 1000f;

	private const float BEST_SPD_TBL_2_DIST = 2500f;

	private const float BEST_SPD_TBL_3_DIST = 4000f;

	private const float EASY_SPD_DIFF_BEST_SPD = 700f;

	private const int EASY_SPD_DOWN_TEGOTAE = 1200000;

	private const int EASY_SPD_BOTTOM_TEGOTAE = 500000;

	private const float MIN_SPD_DIFF_BEST_SPD = 2000f;

	private const float LIMIT_MIN_SPD_DIFF = 750f;

	private const float RUN_SPD_UPHILL = 25f;

	private const float RUN_SPD_UPHILL_FIX = 0.1f;

	private const float RUN_SPD_DOWNHILL = 0.012f;

	private const float RUN_SPD_DOWNHILL_FIX = 0.18f;

	private const float RUN_SPD_CURVE = 0.5f;

	private const float RUN_SPD_FLAT = 0.08f;

	private const int SLOPE_CNT = 50;

	private const int CURVE_CNT = 50;

	private const float LIGHT_ROUGH_CORRECT = 0.15f;

	private const float ROUGH_CORRECT = 0.2f;

	private const float YORE_L_CORRECT = 0.98f;

	private const float YORE_S_CORRECT = 0.99f;

	private const float REVO_BONUS_SPEED = 150f;

	private const int BLOCK_CHECK_CNT = 120;

	private const int SPART_BLOCK_CNT = 180;

	private const int UPDOWN_BASE_ACCELE = 70;

	private const float UPDOWN_WHIP = 150f;

	private const float UPDOWN_SIGOKI_L = 120f;

	private const float UPDOWN_SIGOKI_M = 110f;

	private const float UPDOWN_SIGOKI_S = 100f;

	private const float UPDOWN_OSAE_L = -100f;

	private const float UPDOWN_OSAE_S = -75f;

	private const float SIGOKI_LIMIT = 0.9f;

	private const int BUNCH_MENTAL_IGNORE = 40;

	private const float BUNCH_MENTAL_DOTYU_LIMIT_UPPER = 750f;

	private const float BUNCH_MENTAL_DOTYU_LIMIT_DOWN = 120f;

	private const float SIGOKI_LIMIT_OVER_PENA = 1.5f;

	private const int WHIP_UP_CNT = 18;

	private const int BAGUNNUI_UP_CNT = 60;

	private const float BAGUNNUI_SPD_BONUS = 250f;

	private const float STAMINA_EMPTY_SPD_DOWN = 100f;

	private const float NEEDLE_SPD_CHANGE = 0.5f;

	private const float NEEDLE_SPD_SYUSOKU = 0.25f;

	/// <summary>
	/// Mean best speed of the non-cancelled horses, fixed at construction.
	/// </summary>
	private float m_AveBestSpd;

	/// <summary>
	/// Player's running-speed gauge in percent, moved by at most 1 per frame toward the value
	/// computed from running speed.
	/// </summary>
	private int m_iRunNeedlePer;

	private int m_iTargetNeedlePer;

	/// <summary>
	/// Offset added to the running gauge to form the target gauge; it moves in steps toward
	/// m_fTargetNeedleDiffTar, then that goal snaps back to 0 so the offset returns.
	/// </summary>
	private float m_fTargetNeedleDiff;

	private float m_fTargetNeedleDiffTar;

	/// <summary>
	/// False until the player has covered 30 distance; the first frame after that seeds the gauge
	/// from the value already stored in m_inTeData.
	/// </summary>
	private bool m_bNeedleInitFlg;

	/// <summary>
	/// Order matters: InitTbl runs before InitEachSpeed because best speed reads the tables, and
	/// InitEachSpeed runs before the loop because the initial target copies running speed. Only
	/// non-cancelled horses are initialized.
	/// </summary>
	private CHorseSpeed()
	{
		this.m_inInitData = CRsRaceInitData.Instance();
		this.m_inTeData = CRsBelnelinData.Instance();
		this.m_inActionStatus = CActionStatus.Instance();
		this.m_inDisturbance = CDisturbance.Instance();
		this.m_inGene = CGeneralPurpose.Instance();
		this.m_inHorseCondition = CHorseCondition.Instance();
		this.m_inHorseTegotae = CHorseTegotae.Instance();
		this.m_inProcessUnit = CProcessUnit.Instance();
		this.InitTbl();
		this.InitEachSpeed();
		this.InitEachInf();
		for (int i = 0; i < this.m_inGene.GetHorseNum(); i++)
		{
			if (!this.m_inGene.isCancel(i))
			{
				this.m_fUpdownJkyMind[i] = 0f;
				this.m_iUpdownJkyMindConut[i] = 0;
				this.m_fUpdownHorseMind[i] = 0f;
				this.m_fTargetSpd[i] = this.m_fRunSpd[i];
				this.m_iWhipUpCount[i] = 0;
				this.m_iBagunnuiUpCount[i] = 0;
				this.m_bBlockFlg[i] = false;
				this.m_iBlockCnt[i] = 0;
				this.m_iSpartBlockNum[i] = 0;
				this.m_iSpartBlockCnt[i] = 0;
				this.m_fCourseLoss[i] = 0f;
				this.m_fNebariDist[i] = this.InitNebariDist(i);
				this.m_fFHInf[i] = 0f;
			}
		}
		this.m_iRunNeedlePer = 0;
		this.m_iTargetNeedlePer = 0;
		this.m_fTargetNeedleDiff = 0f;
		this.m_fTargetNeedleDiffTar = 0f;
		this.m_bNeedleInitFlg = false;
	}

	/// <summary>
	/// Shared instance created on the first Instance call; Destroy clears it so the next call
	/// rebuilds all state from the current race data.
	/// </summary>
	private static CHorseSpeed pInstance = null;

	public float GetRunSpd(int horse_no)
	{
		return this.m_fRunSpd[horse_no];
	}

	public float GetRealSpd(int horse_no)
	{
		return this.m_fRealSpd[horse_no];
	}

	public float GetMaxSpd(int horse_no)
	{
		return this.m_fMaxSpd[horse_no];
	}

	public float GetLimitSpd(int horse_no)
	{
		return this.m_fLimitSpd[horse_no];
	}

	public float GetBestSpd(int horse_no)
	{
		return this.m_fBestSpd[horse_no];
	}

	public float GetEasySpd(int horse_no)
	{
		return this.m_fEasySpd[horse_no];
	}

	public float GetSigokiLimitSpd(int horse_no)
	{
		return this.m_fSigokiLimitSpd[horse_no];
	}

	public float GetOverPaceSpd_L(int horse_no)
	{
		return this.m_fOverPaceSpd_L[horse_no];
	}

	public float GetOverPaceSpd_M(int horse_no)
	{
		return this.m_fOverPaceSpd_M[horse_no];
	}

	public float GetOverPaceSpd_S(int horse_no)
	{
		return this.m_fOverPaceSpd_S[horse_no];
	}

	public float GetHerdSpd(int horse_no)
	{
		return this.m_fHerdSpd[horse_no];
	}

	public float GetHerdSpdForAbi(int horse_no)
	{
		return this.m_fHerdSpdForAbi[horse_no];
	}

	public float GetUpdownJkyMind(int horse_no)
	{
		return this.m_fUpdownJkyMind[horse_no];
	}

	public float GetUpdownHorseMind(int horse_no)
	{
		return this.m_fUpdownHorseMind[horse_no];
	}

	public float GetTarSpd(int horse_no)
	{
		return this.m_fTargetSpd[horse_no];
	}

	public bool isBlock(int horse_no)
	{
		return this.m_bBlockFlg[horse_no];
	}

	public int GetSpartBlockNum(int horse_no)
	{
		return this.m_iSpartBlockNum[horse_no];
	}

	public float GetCourseLoss(int horse_no)
	{
		return this.m_fCourseLoss[horse_no];
	}

	public float GetNebariDist(int horse_no)
	{
		return this.m_fNebariDist[horse_no];
	}

	public float GetAbiSpd(int horse_no)
	{
		return this.m_fAbiEff[horse_no];
	}

	public float GetAveBestSpd()
	{
		return this.m_AveBestSpd;
	}

	public float GetStartSpd(int horse_no)
	{
		return this.m_fStartSpd[horse_no];
	}

	public void SetAbiEff(int horse_no, float spd)
	{
		this.m_fAbiEff[horse_no] = spd;
	}

	public void SetFHInf(int horse_no, float spd)
	{
		this.m_fFHInf[horse_no] = spd;
	}

	public void OnDestroy()
	{
	}

	public static CHorseSpeed Instance()
	{
		if (CHorseSpeed.pInstance == null)
		{
			CHorseSpeed.pInstance = new CHorseSpeed();
		}
		return CHorseSpeed.pInstance;
	}

	/// <summary>
	/// Clearing the reference after OnDestroy means the next Instance call reruns every
	/// initializer, including the table setup.
	/// </summary>
	public static void Destroy()
	{
		if (CHorseSpeed.pInstance != null)
		{
			CHorseSpeed.pInstance.OnDestroy();
		}
		CHorseSpeed.pInstance = null;
	}

	/// <summary>
	/// Fills every lookup table with fixed values. The constructor calls it first because
	/// InitBestSpd, InitTrackStateInf, InitCorseStateInf and InitNebariDist read these tables.
	/// </summary>
	private void InitTbl()
	{
		this.m_fMaxSpdTbl[0, 0] = 6500f;
		this.m_fMaxSpdTbl[0, 1] = 6540f;
		this.m_fMaxSpdTbl[0, 2] = 6580f;
		this.m_fMaxSpdTbl[0, 3] = 6620f;
		this.m_fMaxSpdTbl[0, 4] = 6660f;
		this.m_fMaxSpdTbl[0, 5] = 6700f;
		this.m_fMaxSpdTbl[0, 6] = 6740f;
		this.m_fMaxSpdTbl[0, 7] = 6780f;
		this.m_fMaxSpdTbl[0, 8] = 6820f;
		this.m_fMaxSpdTbl[0, 9] = 6860f;
		this.m_fMaxSpdTbl[0, 10] = 6900f;
		this.m_fMaxSpdTbl[0, 11] = 6920f;
		this.m_fMaxSpdTbl[0, 12] = 6940f;
		this.m_fMaxSpdTbl[0, 13] = 6960f;
		this.m_fMaxSpdTbl[0, 14] = 6980f;
		this.m_fMaxSpdTbl[0, 15] = 7000f;
		this.m_fMaxSpdTbl[1, 0] = 6500f;
		this.m_fMaxSpdTbl[1, 1] = 6540f;
		this.m_fMaxSpdTbl[1, 2] = 6580f;
		this.m_fMaxSpdTbl[1, 3] = 6620f;
		this.m_fMaxSpdTbl[1, 4] = 6660f;
		this.m_fMaxSpdTbl[1, 5] = 6700f;
		this.m_fMaxSpdTbl[1, 6] = 6740f;
		this.m_fMaxSpdTbl[1, 7] = 6780f;
		this.m_fMaxSpdTbl[1, 8] = 6820f;
		this.m_fMaxSpdTbl[1, 9] = 6860f;
		this.m_fMaxSpdTbl[1, 10] = 6900f;
		this.m_fMaxSpdTbl[1, 11] = 6920f;
		this.m_fMaxSpdTbl[1, 12] = 6940f;
		this.m_fMaxSpdTbl[1, 13] = 6960f;
		this.m_fMaxSpdTbl[1, 14] = 6980f;
		this.m_fMaxSpdTbl[1, 15] = 7000f;
		this.m_fBestSpdTbl[0, 0] = 6195f;
		this.m_fBestSpdTbl[0, 1] = 6195f;
		this.m_fBestSpdTbl[0, 2] = 6195f;
		this.m_fBestSpdTbl[0, 3] = 6195f;
		this.m_fBestSpdTbl[0, 4] = 6195f;
		this.m_fBestSpdTbl[0, 5] = 6195f;
		this.m_fBestSpdTbl[0, 6] = 6195f;
		this.m_fBestSpdTbl[0, 7] = 6195f;
		this.m_fBestSpdTbl[0, 8] = 6195f;
		this.m_fBestSpdTbl[0, 9] = 6195f;
		this.m_fBestSpdTbl[0, 10] = 6195f;
		this.m_fBestSpdTbl[0, 11] = 6195f;
		this.m_fBestSpdTbl[0, 12] = 6195f;
		this.m_fBestSpdTbl[0, 13] = 6195f;
		this.m_fBestSpdTbl[0, 14] = 6195f;
		this.m_fBestSpdTbl[0, 15] = 6195f;
		this.m_fBestSpdTbl[1, 0] = 6195f;
		this.m_fBestSpdTbl[1, 1] = 6195f;
		this.m_fBestSpdTbl[1, 2] = 6195f;
		this.m_fBestSpdTbl[1, 3] = 6195f;
		this.m_fBestSpdTbl[1, 4] = 6195f;
		this.m_fBestSpdTbl[1, 5] = 6195f;
		this.m_fBestSpdTbl[1, 6] = 6195f;
		this.m_fBestSpdTbl[1, 7] = 6195f;
		this.m_fBestSpdTbl[1, 8] = 6195f;
		this.m_fBestSpdTbl[1, 9] = 6195f;
		this.m_fBestSpdTbl[1, 10] = 6195f;
		this.m_fBestSpdTbl[1, 11] = 6195f;
		this.m_fBestSpdTbl[1, 12] = 6195f;
		this.m_fBestSpdTbl[1, 13] = 6195f;
		this.m_fBestSpdTbl[1, 14] = 6195f;
		this.m_fBestSpdTbl[1, 15] = 6195f;
		this.m_fBestSpdDistCorTbl_1[0] = 5.5f;
		this.m_fBestSpdDistCorTbl_1[1] = 4f;
		this.m_fBestSpdDistCorTbl_1[2] = 3f;
		this.m_fBestSpdDistCorTbl_1[3] = 1.3f;
		this.m_fBestSpdDistCorTbl_1[4] = 0.6f;
		this.m_fBestSpdDistCorTbl_1[5] = 0.3f;
		this.m_fBestSpdDistCorTbl_1[6] = 0.1f;
		this.m_fBestSpdDistCorTbl_1[7] = 0f;
		this.m_fBestSpdDistCorTbl_1[8] = 0f;
		this.m_fBestSpdDistCorTbl_1[9] = 0f;
		this.m_fBestSpdDistCorTbl_1[10] = 0f;
		this.m_fBestSpdDistCorTbl_1[11] = 0f;
		this.m_fBestSpdDistCorTbl_1[12] = 0f;
		this.m_fBestSpdDistCorTbl_1[13] = 0f;
		this.m_fBestSpdDistCorTbl_1[14] = 0f;
		this.m_fBestSpdDistCorTbl_1[15] = 0f;
		this.m_fBestSpdJizokuCorTbl[0] = -35f;
		this.m_fBestSpdJizokuCorTbl[1] = -30f;
		this.m_fBestSpdJizokuCorTbl[2] = -25f;
		this.m_fBestSpdJizokuCorTbl[3] = -20f;
		this.m_fBestSpdJizokuCorTbl[4] = -15f;
		this.m_fBestSpdJizokuCorTbl[5] = -10f;
		this.m_fBestSpdJizokuCorTbl[6] = -5f;
		this.m_fBestSpdJizokuCorTbl[7] = 0f;
		this.m_fBestSpdJizokuCorTbl[8] = 5f;
		this.m_fBestSpdJizokuCorTbl[9] = 10f;
		this.m_fBestSpdJizokuCorTbl[10] = 15f;
		this.m_fBestSpdJizokuCorTbl[11] = 20f;
		this.m_fBestSpdJizokuCorTbl[12] = 25f;
		this.m_fBestSpdJizokuCorTbl[13] = 30f;
		this.m_fBestSpdJizokuCorTbl[14] = 35f;
		this.m_fBestSpdJizokuCorTbl[15] = 40f;
		this.m_fBestSpdDistCorTbl_2[0] = 2.75f;
		this.m_fBestSpdDistCorTbl_2[1] = 1.891f;
		this.m_fBestSpdDistCorTbl_2[2] = 1.467f;
		this.m_fBestSpdDistCorTbl_2[3] = 1.18f;
		this.m_fBestSpdDistCorTbl_2[4] = 1f;
		this.m_fBestSpdDistCorTbl_2[5] = 0.858f;
		this.m_fBestSpdDistCorTbl_2[6] = 0.752f;
		this.m_fBestSpdDistCorTbl_2[7] = 0.674f;
		this.m_fBestSpdDistCorTbl_2[8] = 0.607f;
		this.m_fBestSpdDistCorTbl_2[9] = 0.551f;
		this.m_fBestSpdDistCorTbl_2[10] = 0.505f;
		this.m_fBestSpdDistCorTbl_2[11] = 0.466f;
		this.m_fBestSpdDistCorTbl_2[12] = 0.433f;
		this.m_fBestSpdDistCorTbl_2[13] = 0.404f;
		this.m_fBestSpdDistCorTbl_2[14] = 0.379f;
		this.m_fBestSpdDistCorTbl_2[15] = 0.356f;
		this.m_fBestSpdSpdCorTbl[0] = -80f;
		this.m_fBestSpdSpdCorTbl[1] = -70f;
		this.m_fBestSpdSpdCorTbl[2] = -60f;
		this.m_fBestSpdSpdCorTbl[3] = -50f;
		this.m_fBestSpdSpdCorTbl[4] = -40f;
		this.m_fBestSpdSpdCorTbl[5] = -30f;
		this.m_fBestSpdSpdCorTbl[6] = -20f;
		this.m_fBestSpdSpdCorTbl[7] = -10f;
		this.m_fBestSpdSpdCorTbl[8] = 0f;
		this.m_fBestSpdSpdCorTbl[9] = 10f;
		this.m_fBestSpdSpdCorTbl[10] = 20f;
		this.m_fBestSpdSpdCorTbl[11] = 25f;
		this.m_fBestSpdSpdCorTbl[12] = 30f;
		this.m_fBestSpdSpdCorTbl[13] = 35f;
		this.m_fBestSpdSpdCorTbl[14] = 40f;
		this.m_fBestSpdSpdCorTbl[15] = 45f;
		this.m_fRealSpdTirfSoggyTbl[0, 0] = 0f;
		this.m_fRealSpdTirfSoggyTbl[0, 1] = 0f;
		this.m_fRealSpdTirfSoggyTbl[0, 2] = 0f;
		this.m_fRealSpdTirfSoggyTbl[0, 3] = 0f;
		this.m_fRealSpdTirfSoggyTbl[0, 4] = 0f;
		this.m_fRealSpdTirfSoggyTbl[1, 0] = -25f;
		this.m_fRealSpdTirfSoggyTbl[1, 1] = -20f;
		this.m_fRealSpdTirfSoggyTbl[1, 2] = -15f;
		this.m_fRealSpdTirfSoggyTbl[1, 3] = -10f;
		this.m_fRealSpdTirfSoggyTbl[1, 4] = -5f;
		this.m_fRealSpdTirfSoggyTbl[2, 0] = -50f;
		this.m_fRealSpdTirfSoggyTbl[2, 1] = -40f;
		this.m_fRealSpdTirfSoggyTbl[2, 2] = -30f;
		this.m_fRealSpdTirfSoggyTbl[2, 3] = -20f;
		this.m_fRealSpdTirfSoggyTbl[2, 4] = -10f;
		this.m_fRealSpdTirfSoggyTbl[3, 0] = -75f;
		this.m_fRealSpdTirfSoggyTbl[3, 1] = -60f;
		this.m_fRealSpdTirfSoggyTbl[3, 2] = -45f;
		this.m_fRealSpdTirfSoggyTbl[3, 3] = -30f;
		this.m_fRealSpdTirfSoggyTbl[3, 4] = -15f;
		this.m_fRealSpdDirtSoggyTbl[0, 0] = -60f;
		this.m_fRealSpdDirtSoggyTbl[0, 1] = -60f;
		this.m_fRealSpdDirtSoggyTbl[0, 2] = -60f;
		this.m_fRealSpdDirtSoggyTbl[0, 3] = -60f;
		this.m_fRealSpdDirtSoggyTbl[0, 4] = -60f;
		this.m_fRealSpdDirtSoggyTbl[1, 0] = -55f;
		this.m_fRealSpdDirtSoggyTbl[1, 1] = -50f;
		this.m_fRealSpdDirtSoggyTbl[1, 2] = -45f;
		this.m_fRealSpdDirtSoggyTbl[1, 3] = -40f;
		this.m_fRealSpdDirtSoggyTbl[1, 4] = -35f;
		this.m_fRealSpdDirtSoggyTbl[2, 0] = -50f;
		this.m_fRealSpdDirtSoggyTbl[2, 1] = -40f;
		this.m_fRealSpdDirtSoggyTbl[2, 2] = -30f;
		this.m_fRealSpdDirtSoggyTbl[2, 3] = -20f;
		this.m_fRealSpdDirtSoggyTbl[2, 4] = -10f;
		this.m_fRealSpdDirtSoggyTbl[3, 0] = -48f;
		this.m_fRealSpdDirtSoggyTbl[3, 1] = -36f;
		this.m_fRealSpdDirtSoggyTbl[3, 2] = -24f;
		this.m_fRealSpdDirtSoggyTbl[3, 3] = -12f;
		this.m_fRealSpdDirtSoggyTbl[3, 4] = 0f;
		this.m_fRealSpdCurveTbl[0] = 1.4f;
		this.m_fRealSpdCurveTbl[1] = 1.3f;
		this.m_fRealSpdCurveTbl[2] = 1.2f;
		this.m_fRealSpdCurveTbl[3] = 1.1f;
		this.m_fRealSpdCurveTbl[4] = 1f;
		this.m_fRealSpdRotateTbl[0] = -20f;
		this.m_fRealSpdRotateTbl[1] = -10f;
		this.m_fRealSpdRotateTbl[2] = 0f;
		this.m_fRealSpdRotateTbl[3] = 10f;
		this.m_fRealSpdRotateTbl[4] = 20f;
		this.m_fRealSpdCourseTbl[0] = 250f;
		this.m_fRealSpdCourseTbl[1] = 100f;
		this.m_fRealSpdCourseTbl[2] = 40f;
		this.m_fRealSpdCourseTbl[3] = -20f;
		this.m_fRealSpdCourseTbl[4] = -80f;
		this.m_fRealSpdCourseTbl[5] = -150f;
		this.m_fRealSpdCourseTbl[6] = -500f;
		this.m_fRealSpdCourseTbl[7] = 150f;
		this.m_fRealSpdCourseTbl[8] = 0f;
		this.m_fRealSpdCourseTbl[9] = -300f;
		this.m_fRealSpdCourseTbl[10] = 400f;
		this.m_fRealSpdCourseTbl[11] = 100f;
		this.m_fRealSpdCourseTbl[12] = 40f;
		this.m_fRealSpdCourseTbl[13] = -20f;
		this.m_fRealSpdCourseTbl[14] = -50f;
		this.m_fRealSpdCourseTbl[15] = -150f;
		this.m_fRealSpdCourseTbl[16] = -550f;
		this.m_fRealSpdCourseTbl[17] = 300f;
		this.m_fRealSpdCourseTbl[18] = -150f;
		this.m_fRealSpdCourseTbl[19] = 400f;
		this.m_fRealSpdCourseTbl[20] = 250f;
		this.m_fRealSpdCourseTbl[21] = 100f;
		this.m_fRealSpdCourseTbl[22] = -20f;
		this.m_fRealSpdCourseTbl[23] = -50f;
		this.m_fRealSpdCourseTbl[24] = -150f;
		this.m_fRealSpdCourseTbl[25] = -400f;
		this.m_fRealSpdCourseTbl[26] = 150f;
		this.m_fRealSpdCourseTbl[27] = -150f;
		this.m_fRealSpdCourseTbl[28] = 400f;
		this.m_fRealSpdCourseTbl[29] = 250f;
		this.m_fRealSpdCourseTbl[30] = 100f;
		this.m_fRealSpdCourseTbl[31] = 40f;
		this.m_fRealSpdCourseTbl[32] = -20f;
		this.m_fRealSpdCourseTbl[33] = -50f;
		this.m_fRealSpdCourseTbl[34] = -80f;
		this.m_fRealSpdCourseTbl[35] = -400f;
		this.m_fRealSpdCourseTbl[36] = -450f;
		this.m_fRealSpdCourseTbl[37] = 300f;
		this.m_fRealSpdCourseTbl[38] = 150f;
		this.m_fRealSpdCourseTbl[39] = -150f;
		this.m_fRealSpdCourseTbl[40] = -200f;
		this.m_fRealSpdCourseTbl[41] = 400f;
		this.m_fRealSpdCourseTbl[42] = 40f;
		this.m_fRealSpdCourseTbl[43] = -20f;
		this.m_fRealSpdCourseTbl[44] = -75f;
		this.m_fRealSpdCourseTbl[45] = -400f;
		this.m_fRealSpdCourseTbl[46] = 700f;
		this.m_fRealSpdCourseTbl[47] = 400f;
		this.m_fRealSpdCourseTbl[48] = 250f;
		this.m_fRealSpdCourseTbl[49] = 100f;
		this.m_fRealSpdCourseTbl[50] = -20f;
		this.m_fRealSpdCourseTbl[51] = 300f;
		this.m_fRealSpdCourseTbl[52] = -150f;
		this.m_fRealSpdCourseTbl[53] = 400f;
		this.m_fRealSpdCourseTbl[54] = 40f;
		this.m_fRealSpdCourseTbl[55] = -20f;
		this.m_fRealSpdCourseTbl[56] = -75f;
		this.m_fRealSpdCourseTbl[57] = 400f;
		this.m_fRealSpdCourseTbl[58] = 40f;
		this.m_fRealSpdCourseTbl[59] = -20f;
		this.m_fRealSpdCourseTbl[60] = -200f;
		this.m_fRealSpdCourseTbl[61] = 400f;
		this.m_fRealSpdCourseTbl[62] = 175f;
		this.m_fRealSpdCourseTbl[63] = 40f;
		this.m_fRealSpdCourseTbl[64] = -20f;
		this.m_fRealSpdCourseTbl[65] = -200f;
		this.m_fRealSpdCourseTbl[66] = 500f;
		this.m_fRealSpdCourseTbl[67] = -75f;
		this.m_fRealSpdCourseTbl[68] = 400f;
		this.m_fRealSpdCourseTbl[69] = 40f;
		this.m_fRealSpdCourseTbl[70] = -20f;
		this.m_fRealSpdCourseTbl[71] = -200f;
		this.m_fRealSpdCourseTbl[72] = -75f;
		this.m_fRealSpdCourseTbl[73] = -150f;
		this.m_fRealSpdCourseTbl[74] = -275f;
		this.m_fRealSpdCourseTbl[75] = 300f;
		this.m_fRealSpdCourseTbl[76] = -275f;
		this.m_fRealSpdCourseTbl[77] = 0f;
		this.m_fRealSpdCourseTbl[78] = -300f;
		this.m_fRealSpdCourseTbl[79] = 0f;
		this.m_fRealSpdCourseTbl[80] = -300f;
		this.m_fRealSpdCourseTbl[81] = 300f;
		this.m_fRealSpdCourseTbl[82] = 0f;
		this.m_fRealSpdCourseTbl[83] = -250f;
		this.m_fRealSpdCourseTbl[84] = 150f;
		this.m_fRealSpdCourseTbl[85] = -200f;
		this.m_fRealSpdCourseTbl[86] = -500f;
		this.m_fRealSpdCourseTbl[87] = 300f;
		this.m_fRealSpdCourseTbl[88] = 0f;
		this.m_fRealSpdCourseTbl[89] = -150f;
		this.m_fRealSpdCourseTbl[90] = -250f;
		this.m_fRealSpdCourseTbl[91] = -450f;
		this.m_fRealSpdCourseTbl[92] = 250f;
		this.m_fRealSpdCourseTbl[93] = 100f;
		this.m_fRealSpdCourseTbl[94] = 0f;
		this.m_fRealSpdCourseTbl[95] = -20f;
		this.m_fRealSpdCourseTbl[96] = -35f;
		this.m_fRealSpdCourseTbl[97] = -80f;
		this.m_fRealSpdCourseTbl[98] = -425f;
		this.m_fRealSpdCourseTbl[99] = 700f;
		this.m_fRealSpdCourseTbl[100] = 400f;
		this.m_fRealSpdCourseTbl[101] = 0f;
		this.m_fRealSpdCourseTbl[102] = 100f;
		this.m_fRealSpdCourseTbl[103] = 100f;
		this.m_fRealSpdCourseTbl[104] = -20f;
		this.m_fRealSpdCourseTbl[105] = -80f;
		this.m_fRealSpdCourseTbl[106] = 100f;
		this.m_fRealSpdCourseTbl[107] = -35f;
		this.m_fRealSpdCourseTbl[108] = 400f;
		this.m_fRealSpdCourseTbl[109] = 400f;
		this.m_fRealSpdCourseTbl[110] = 250f;
		this.m_fRealSpdCourseTbl[111] = 100f;
		this.m_fRealSpdCourseTbl[112] = -20f;
		this.m_fRealSpdCourseTbl[113] = 700f;
		this.m_fRealSpdCourseTbl[114] = 400f;
		this.m_fRealSpdCourseTbl[115] = 100f;
		this.m_fRealSpdCourseTbl[116] = -20f;
		this.m_fRealSpdCourseTbl[117] = -80f;
		this.m_fRealSpdCourseTbl[118] = -650f;
		this.m_fRealSpdCourseTbl[119] = -80f;
		this.m_fRealSpdCourseTbl[120] = 400f;
		this.m_fRealSpdCourseTbl[121] = 250f;
		this.m_fRealSpdCourseTbl[122] = 100f;
		this.m_fRealSpdCourseTbl[123] = -35f;
		this.m_fRealSpdCourseTbl[124] = -80f;
		this.m_fRealSpdCourseTbl[125] = -300f;
		this.m_fRealSpdCourseTbl[126] = 100f;
		this.m_fRealSpdCourseTbl[127] = 70f;
		this.m_fRealSpdCourseTbl[128] = 10f;
		this.m_fRealSpdCourseTbl[129] = -20f;
		this.m_fRealSpdCourseTbl[130] = -80f;
		this.m_fRealSpdCourseTbl[131] = 300f;
		this.m_fRealSpdCourseTbl[132] = -150f;
		this.m_fRealSpdCourseTbl[133] = -250f;
		this.m_fRealSpdCourseTbl[134] = 100f;
		this.m_fRealSpdCourseTbl[135] = -20f;
		this.m_fRealSpdCourseTbl[136] = -50f;
		this.m_fRealSpdCourseTbl[137] = -80f;
		this.m_fRealSpdCourseTbl[138] = 300f;
		this.m_fRealSpdCourseTbl[139] = 0f;
		this.m_fRealSpdCourseTbl[140] = -75f;
		this.m_fRealSpdCourseTbl[141] = -150f;
		this.m_fRealSpdCourseTbl[142] = -250f;
		this.m_fRealSpdCourseTbl[143] = -450f;
		this.m_fRealSpdCourseTbl[144] = 100f;
		this.m_fRealSpdCourseTbl[145] = 40f;
		this.m_fRealSpdCourseTbl[146] = -50f;
		this.m_fRealSpdCourseTbl[147] = -80f;
		this.m_fRealSpdCourseTbl[148] = 300f;
		this.m_fRealSpdCourseTbl[149] = -75f;
		this.m_fRealSpdCourseTbl[150] = -150f;
		this.m_fRealSpdCourseTbl[151] = -250f;
		this.m_fRealSpdCourseTbl[152] = -200f;
		this.m_fRealSpdCourseTbl[153] = 50f;
		this.m_fRealSpdCourseTbl[154] = -80f;
		this.m_fRealSpdCourseTbl[155] = 300f;
		this.m_fRealSpdCourseTbl[156] = 0f;
		this.m_fRealSpdCourseTbl[157] = -150f;
		this.m_fRealSpdCourseTbl[158] = -250f;
		this.m_fRealSpdCourseTbl[159] = 400f;
		this.m_fRealSpdCourseTbl[160] = 100f;
		this.m_fRealSpdCourseTbl[161] = -20f;
		this.m_fRealSpdCourseTbl[162] = -80f;
		this.m_fRealSpdCourseTbl[163] = 700f;
		this.m_fRealSpdCourseTbl[164] = 100f;
		this.m_fRealSpdCourseTbl[165] = -20f;
		this.m_fRealSpdCourseTbl[166] = -80f;
		this.m_fRealSpdCourseTbl[167] = -450f;
		this.m_fRealSpdCourseTbl[168] = 300f;
		this.m_fRealSpdCourseTbl[169] = -250f;
		this.m_fRealSpdCourseTbl[170] = 100f;
		this.m_fRealSpdCourseTbl[171] = -20f;
		this.m_fRealSpdCourseTbl[172] = -80f;
		this.m_fRealSpdCourseTbl[173] = 300f;
		this.m_fRealSpdCourseTbl[174] = -75f;
		this.m_fRealSpdCourseTbl[175] = -150f;
		this.m_fRealSpdCourseTbl[176] = -250f;
		this.m_fRealSpdCourseTbl[177] = 100f;
		this.m_fRealSpdCourseTbl[178] = -20f;
		this.m_fRealSpdCourseTbl[179] = -80f;
		this.m_fRealSpdCourseTbl[180] = 300f;
		this.m_fRealSpdCourseTbl[181] = -75f;
		this.m_fRealSpdCourseTbl[182] = -150f;
		this.m_fRealSpdCourseTbl[183] = -250f;
		this.m_fRealSpdCourseTbl[184] = 150f;
		this.m_fRealSpdCourseTbl[185] = -250f;
		this.m_fRealSpdCourseTbl[186] = 150f;
		this.m_fRealSpdCourseTbl[187] = 0f;
		this.m_fRealSpdCourseTbl[188] = -300f;
		this.m_fRealSpdCourseTbl[189] = -400f;
		this.m_fRealSpdCourseTbl[190] = 400f;
		this.m_fRealSpdCourseTbl[191] = -20f;
		this.m_fRealSpdCourseTbl[192] = -20f;
		this.m_fRealSpdCourseTbl[193] = 700f;
		this.m_fRealSpdCourseTbl[194] = 100f;
		this.m_fRealSpdCourseTbl[195] = -20f;
		this.m_fRealSpdCourseTbl[196] = -80f;
		this.m_fRealSpdCourseTbl[197] = -450f;
		this.m_fRealSpdCourseTbl[198] = 300f;
		this.m_fRealSpdCourseTbl[199] = -250f;
		this.m_fRealSpdCourseTbl[200] = 100f;
		this.m_fRealSpdCourseTbl[201] = 40f;
		this.m_fRealSpdCourseTbl[202] = -20f;
		this.m_fRealSpdCourseTbl[203] = -80f;
		this.m_fRealSpdCourseTbl[204] = -150f;
		this.m_fRealSpdCourseTbl[205] = 0f;
		this.m_fRealSpdCourseTbl[206] = -300f;
		this.m_fRealSpdCourseTbl[207] = 150f;
		this.m_fRealSpdCourseTbl[208] = -300f;
		this.m_fRealSpdCourseTbl[209] = 150f;
		this.m_fRealSpdCourseTbl[210] = -200f;
		this.m_fRealSpdCourseTbl[211] = 100f;
		this.m_fRealSpdCourseTbl[212] = -50f;
		this.m_fRealSpdCourseTbl[213] = -80f;
		this.m_fRealSpdCourseTbl[214] = 300f;
		this.m_fRealSpdCourseTbl[215] = -75f;
		this.m_fRealSpdCourseTbl[216] = -150f;
		this.m_fRealSpdCourseTbl[217] = -250f;
		this.m_fRealSpdCourseTbl[218] = 700f;
		this.m_fRealSpdCourseTbl[219] = -35f;
		this.m_fRealSpdCourseTbl[220] = -80f;
		this.m_fRealSpdCourseTbl[221] = -350f;
		this.m_fRealSpdCourseTbl[222] = 700f;
		this.m_fRealSpdCourseTbl[223] = 100f;
		this.m_fRealSpdCourseTbl[224] = -20f;
		this.m_fRealSpdCourseTbl[225] = -80f;
		this.m_fRealSpdCourseTbl[226] = -450f;
		this.m_fRealSpdCourseTbl[227] = 300f;
		this.m_fRealSpdCourseTbl[228] = -250f;
		this.m_fRealSpdCourseTbl[229] = 400f;
		this.m_fRealSpdCourseTbl[230] = 250f;
		this.m_fRealSpdCourseTbl[231] = 100f;
		this.m_fRealSpdCourseTbl[232] = 40f;
		this.m_fRealSpdCourseTbl[233] = -20f;
		this.m_fRealSpdCourseTbl[234] = -50f;
		this.m_fRealSpdCourseTbl[235] = -80f;
		this.m_fRealSpdCourseTbl[236] = -400f;
		this.m_fRealSpdCourseTbl[237] = 300f;
		this.m_fRealSpdCourseTbl[238] = 150f;
		this.m_fRealSpdCourseTbl[239] = -150f;
		this.m_fRealSpdCourseTbl[240] = -250f;
		this.m_fRealSpdCourseTbl[241] = 400f;
		this.m_fRealSpdCourseTbl[242] = 250f;
		this.m_fRealSpdCourseTbl[243] = 100f;
		this.m_fRealSpdCourseTbl[244] = -20f;
		this.m_fRealSpdCourseTbl[245] = 150f;
		this.m_fRealSpdCourseTbl[246] = -150f;
		this.m_fRealSpdCourseTbl[247] = 400f;
		this.m_fRealSpdCourseTbl[248] = 40f;
		this.m_fRealSpdCourseTbl[249] = -80f;
		this.m_fRealSpdCourseTbl[250] = -450f;
		this.m_fRealSpdCourseTbl[251] = 300f;
		this.m_fRealSpdCourseTbl[252] = 0f;
		this.m_fRealSpdCourseTbl[253] = -200f;
		this.m_fRealSpdCourseTbl[254] = -250f;
		this.m_fEmptyPatiTbl[0] = 25f;
		this.m_fEmptyPatiTbl[1] = 30f;
		this.m_fEmptyPatiTbl[2] = 35f;
		this.m_fEmptyPatiTbl[3] = 40f;
		this.m_fEmptyPatiTbl[4] = 45f;
		this.m_fEmptyPatiTbl[5] = 50f;
		this.m_fEmptyPatiTbl[6] = 55f;
		this.m_fEmptyPatiTbl[7] = 60f;
		this.m_fEmptyPatiTbl[8] = 65f;
		this.m_fEmptyPatiTbl[9] = 70f;
		this.m_fEmptyPatiTbl[10] = 75f;
		this.m_fEmptyPatiTbl[11] = 80f;
		this.m_fEmptyPatiTbl[12] = 85f;
		this.m_fEmptyPatiTbl[13] = 90f;
		this.m_fEmptyPatiTbl[14] = 95f;
		this.m_fEmptyPatiTbl[15] = 100f;
	}

	/// <summary>
	/// The per-horse step order matters: the limit must be current before the target is clamped to
	/// it, the target must exist before running speed steps toward it, and running speed must be
	/// final before real speed is built from it.
	/// </summary>
	public void MainOnFrame()
	{
		for (int i = 0; i < this.m_inGene.GetHorseNum(); i++)
		{
			if (!this.m_inGene.isCancel(i))
			{
				this.UpdateLimitSpd(i);
				this.UpdateEasySpd(i);
				this.UpdateHerdSpd(i);
				this.m_fTargetSpd[i] = this.GetTargetSpd(i);
				this.m_fRunSpd[i] = this.GetRunSpdIncUpdown(i, this.m_fRunSpd[i], this.m_fTargetSpd[i]);
				// Adds last frame's positive slope effect and any uphill term to both running
				// speed and target, after the step so the step's clamps do not remove it this
				// frame.
				this.m_fRunSpd[i] = this.GetRunSpdAddInf(i, this.m_fRunSpd[i]);
				this.m_fRealSpd[i] = this.GetRealSpdAddInf(i, this.m_fRunSpd[i]);
			}
		}
		// The player gauge update runs after all horses, so it sees this frame's running speed.
		this.SetDataForBelnelinData();
	}

	/// <summary>
	/// Per-horse initialization runs in dependency order: max before limit, best before easy, min
	/// and over-pace, and easy before start. With raceFH 6600 and the 6195 base: max 6880, best
	/// 6215, easy 5515, min 4215, limit floor 5465, long over-pace 6547.5, shigoki limit 6613.5.
	/// </summary>
	private void InitEachSpeed()
	{
		float num = 0f;
		int num2 = 0;
		for (int i = 0; i < this.m_inGene.GetHorseNum(); i++)
		{
			if (!this.m_inGene.isCancel(i))
			{
				this.m_fRunSpd[i] = this.InitRunSpd(i);
				this.m_fRealSpd[i] = this.m_fRunSpd[i];
				this.m_fMaxSpd[i] = this.InitMaxSpd(i);
				this.m_fLimitSpd[i] = this.InitLimitSpd(i);
				this.m_fBestSpd[i] = this.InitBestSpd(i);
				this.m_fEasySpd[i] = this.InitEasySpd(i);
				this.m_fHerdSpd[i] = this.InitHerdSpd(i);
				this.m_fHerdSpdEstimate[i] = this.m_fHerdSpd[i];
				this.m_fHerdSpdForAbi[i] = this.m_fHerdSpd[i];
				this.m_fStartSpd[i] = this.InitStartSpd(i);
				this.m_fOverPaceSpd_L[i] = this.InitOverPaceSpd_L(i);
				this.m_fOverPaceSpd_M[i] = this.InitOverPaceSpd_M(i);
				this.m_fOverPaceSpd_S[i] = this.InitOverPaceSpd_S(i);
				this.m_fMinSpd[i] = this.InitMinSpd(i);
				this.m_fSigokiLimitSpd[i] = this.GetSigokiLimitSpd(this.m_fLimitSpd[i], this.m_fMinSpd[i]);
				this.m_fLimitMinSpd[i] = this.m_fBestSpd[i] - 750f;
				num += this.m_fBestSpd[i];
				num2++;
			}
		}
		// Only horses counted in num2 enter the average, so cancelled horses do not dilute it.
		this.m_AveBestSpd = num / (float)num2;
	}

	private void InitEachInf()
	{
		for (int i = 0; i < this.m_inGene.GetHorseNum(); i++)
		{
			if (!this.m_inGene.isCancel(i))
			{
				this.m_fBeforeSlopeInf[i] = 0f;
				this.m_fBeforeSlope[i] = 0f;
				this.m_iSlopeCount[i] = 0;
				this.m_fAbiEff[i] = 0f;
				this.m_fTrackStateInf[i] = this.InitTrackStateInf(i);
				this.m_fCorseStateInf[i] = this.InitCorseStateInf(i);
			}
		}
	}

	/// <summary>
	/// Starts at 5300 plus twice dash; dash 80 gives 5460.
	/// </summary>
	private float InitRunSpd(int horse_no)
	{
		int num = this.m_inInitData.getHorseAtt(horse_no).dash * 2;
		return 5300f + (float)num;
	}

	/// <summary>
	/// Each raceFH point above 6000 adds 0.3; raceFH 5000 gives 6400.
	/// </summary>
	private float InitMaxSpd(int horse_no)
	{
		int raceFH = this.m_inInitData.getHorseAtt(horse_no).freeHandy.raceFH;
		float num = 6700f + ((float)raceFH - 6000f) * 0.3f;
		return num;
	}

	private float InitLimitSpd(int horse_no)
	{
		return this.m_fMaxSpd[horse_no];
	}

	/// <summary>
	/// The integer arithmetic truncates toward zero: raceFH 6050 adds 1 (5000 / 3000), and 5950
	/// subtracts 1.
	/// </summary>
	private float InitBestSpd(int horse_no)
	{
		int raceFH = this.m_inInitData.getHorseAtt(horse_no).freeHandy.raceFH;
		float baseBestSpd = this.GetBaseBestSpd();
		return baseBestSpd + (float)((raceFH - 6000) * 100 / 3000);
	}

	/// <summary>
	/// Interpolates linearly over 200-wide distance bands starting at 1000. Distance 1700 gives
	/// index 3 and remainder 100, halfway between columns 3 and 4. Index 15 (4000 to 4199) returns
	/// column 15 as is. Distances of 4200 or more, or 800 or less, fall back to column 0. C#
	/// division truncates toward zero, so 801 to 999 give index 0 with a negative remainder and
	/// extrapolate below column 0. Ground info must be 0 or 1 to index the row.
	/// </summary>
	private float GetBaseBestSpd()
	{
		float result = 0f;
		int groundInfo = this.m_inInitData.GetGroundInfo();
		int num = (int)this.m_inInitData.GetDist();
		int num2 = (num - 1000) / 200;
		if (num2 < 0 || 16 <= num2)
		{
			result = this.m_fBestSpdTbl[groundInfo, 0];
		}
		else if (num2 == 15)
		{
			result = this.m_fBestSpdTbl[groundInfo, 15];
		}
		else
		{
			int num3 = (num - 1000) % 200;
			float num4 = this.m_fBestSpdTbl[groundInfo, num2 + 1] - this.m_fBestSpdTbl[groundInfo, num2];
			result = this.m_fBestSpdTbl[groundInfo, num2] + num4 / 200f * (float)num3;
		}
		return result;
	}

	private float InitEasySpd(int horse_no)
	{
		return this.m_fBestSpd[horse_no] - 700f;
	}

	private float InitHerdSpd(int horse_no)
	{
		return this.m_fRunSpd[horse_no];
	}

	/// <summary>
	/// Easy speed plus 4.9 per dash point; dash 100 gives easy plus 490.
	/// </summary>
	private float InitStartSpd(int horse_no)
	{
		int dash = this.m_inInitData.getHorseAtt(horse_no).dash;
		float num = 700f * ((float)dash / 100f);
		return this.m_fEasySpd[horse_no] + num * 0.7f;
	}

	/// <summary>
	/// The L, M and S over-pace speeds sit 50, 30 and 10 percent of the way from best to max.
	/// </summary>
	private float InitOverPaceSpd_L(int horse_no)
	{
		return (this.m_fMaxSpd[horse_no] - this.m_fBestSpd[horse_no]) * 0.5f + this.m_fBestSpd[horse_no];
	}

	private float InitOverPaceSpd_M(int horse_no)
	{
		return (this.m_fMaxSpd[horse_no] - this.m_fBestSpd[horse_no]) * 0.3f + this.m_fBestSpd[horse_no];
	}

	private float InitOverPaceSpd_S(int horse_no)
	{
		return (this.m_fMaxSpd[horse_no] - this.m_fBestSpd[horse_no]) * 0.1f + this.m_fBestSpd[horse_no];
	}

	private float InitMinSpd(int horse_no)
	{
		return this.m_fBestSpd[horse_no] - 2000f;
	}

	/// <summary>
	/// Four cases on tegotae. Above 500000 the limit is max. From 1 to 500000 it scales linearly,
	/// so 250000 gives best plus half of (max - best). At zero or below it falls toward the floor
	/// as floor plus (1 - sect3 rate) times 750, so rate 0 gives best and rate 1 gives the floor.
	/// Once the limit is at the floor, the last branch keeps it there until tegotae turns positive
	/// again.
	/// </summary>
	private void UpdateLimitSpd(int horse_no)
	{
		int tegotae = CHorseTegotae.Instance().GetTegotae(horse_no);
		if (tegotae > 500000)
		{
			this.m_fLimitSpd[horse_no] = this.m_fMaxSpd[horse_no];
		}
		else if (tegotae > 0)
		{
			this.m_fLimitSpd[horse_no] = this.m_fBestSpd[horse_no] + (float)tegotae / 500000f * (this.m_fMaxSpd[horse_no] - this.m_fBestSpd[horse_no]);
		}
		else if (this.m_fLimitSpd[horse_no] > this.m_fLimitMinSpd[horse_no])
		{
			this.m_fLimitSpd[horse_no] = this.m_fLimitMinSpd[horse_no] + (1f - this.GetSect3Rate(horse_no)) * (this.m_fBestSpd[horse_no] - this.m_fLimitMinSpd[horse_no]);
		}
		else
		{
			this.m_fLimitSpd[horse_no] = this.m_fLimitMinSpd[horse_no];
		}
		this.m_fLimitSpd[horse_no] = Define.LimitRange(this.m_fLimitSpd[horse_no], this.m_fLimitMinSpd[horse_no], this.m_fMaxSpd[horse_no]);
	}

	/// <summary>
	/// Tegotae of 1200000 or more gives best minus 700. From 500000 up to 1200000 the value rises
	/// from min over a span of 1300 (best - 700 - min), scaled by (tegotae - 500000) / 1200000, so
	/// 1100000 gives min plus 650. Below 500000 it gives min.
	/// </summary>
	private void UpdateEasySpd(int horse_no)
	{
		int tegotae = CHorseTegotae.Instance().GetTegotae(horse_no);
		if (1200000 <= tegotae)
		{
			this.m_fEasySpd[horse_no] = this.m_fBestSpd[horse_no] - 700f;
		}
		else if (1200000 > tegotae && 500000 <= tegotae)
		{
			this.m_fEasySpd[horse_no] = (float)(tegotae - 500000) / 1200000f * (this.m_fBestSpd[horse_no] - 700f - this.m_fMinSpd[horse_no]) + this.m_fMinSpd[horse_no];
		}
		else
		{
			this.m_fEasySpd[horse_no] = this.m_fMinSpd[horse_no];
		}
		this.m_fEasySpd[horse_no] = Define.LimitRange(this.m_fEasySpd[horse_no], this.m_fMinSpd[horse_no], this.m_fBestSpd[horse_no] - 700f);
	}

	/// <summary>
	/// Runs only on this horse's 24-frame timing, and herd speed holds between those frames. The
	/// estimate extrapolates the change: old 6000 and new 6050 give 6100.
	/// </summary>
	private void UpdateHerdSpd(int horse_no)
	{
		if (!this.m_inProcessUnit.is24FrameProcessTiming(horse_no))
		{
			return;
		}
		float courseAxis = this.m_inInitData.GetCourseAxis();
		float num = 0f;
		int num2 = 0;
		// The loop reads CGeneralPurpose.area_buf straight after this call, so nothing may refill
		// that shared buffer in between.
		this.m_inGene.GetAroundInfo(horse_no, 9.099999f, 9.099999f, courseAxis, courseAxis);
		for (int i = 0; i < this.m_inGene.GetHorseNum(); i++)
		{
			if (!this.m_inGene.isCancel(i))
			{
				if (CGeneralPurpose.area_buf[i] != 0)
				{
					num += this.m_fRunSpd[i];
					num2++;
				}
			}
		}
		// The horse's own running speed is always added, so a horse with no neighbours has a herd
		// speed equal to its running speed.
		num += this.m_fRunSpd[horse_no];
		num2++;
		float num3 = this.m_fHerdSpd[horse_no];
		float num4 = num / (float)num2;
		this.m_fHerdSpd[horse_no] = num4;
		this.m_fHerdSpdEstimate[horse_no] = num4 + (num4 - num3);
		this.m_fHerdSpdForAbi[horse_no] = this.m_fHerdSpd[horse_no];
	}

	/// <summary>
	/// Returns this frame's slope effect and stores it, together with the slope, for the next call.
	/// Each call advances the easing counter, so it belongs once per horse per frame.
	/// </summary>
	private float GetSlopeInf(int horse_no)
	{
		float num = this.m_fBeforeSlopeInf[horse_no];
		float slope = CHorseRender.Instance().GetSlope(horse_no);
		int power = this.m_inInitData.getHorseAtt(horse_no).power;
		if (slope > 0f)
		{
			// Coming off a downhill drops the carried effect, so the uphill easing starts from
			// zero.
			if (this.m_fBeforeSlope[horse_no] < 0f)
			{
				this.m_fBeforeSlopeInf[horse_no] = 0f;
			}
			if (slope > this.m_fBeforeSlope[horse_no] + 2E-05f)
			{
				this.m_iSlopeCount[horse_no] = 50;
			}
			// Power below 125 gives a negative effect, and a positive result is cut to 0 below, so
			// uphill only ever slows. While the rest distance exceeds the straight, the effect is
			// a third as strong.
			num = slope * (float)(power - 125) * 25f;
			if (this.m_inGene.GetRestDist(horse_no) > this.m_inGene.GetStraightDist())
			{
				num /= 3f;
			}
			if (0f < num)
			{
				num = 0f;
			}
			// Moves 1/count of the remaining gap each frame: from 0 toward -30 with count 50 gives
			// -0.6, then count 49.
			if (this.m_iSlopeCount[horse_no] > 0)
			{
				float num2 = num - this.m_fBeforeSlopeInf[horse_no];
				num = this.m_fBeforeSlopeInf[horse_no] + num2 / (float)this.m_iSlopeCount[horse_no];
				this.m_iSlopeCount[horse_no]--;
			}
			// When the slope eases, the effect becomes the carried value minus 1/500 of this
			// frame's raw effect, replacing the eased value.
			if (slope < this.m_fBeforeSlope[horse_no] - 2E-05f)
			{
				num = this.m_fBeforeSlopeInf[horse_no] - num / 500f;
			}
		}
		else if (slope < 0f)
		{
			// Downhill gives a positive effect of 0.9 times the drop plus 0.18; slope -0.1 gives
			// 0.27.
			num = slope * -75f * 0.012f + 0.18f;
		}
		else if (0f < this.m_fBeforeSlopeInf[horse_no])
		{
			// On the flat a carried positive effect shrinks by 0.08 per frame and stops at 0:
			// 0.27, 0.19, 0.11, 0.03, then 0.
			num = this.m_fBeforeSlopeInf[horse_no] - 0.08f;
			num = Define.LimitRange(num, 0f, 1000f);
			this.m_iSlopeCount[horse_no] = 0;
		}
		else if (0f > this.m_fBeforeSlopeInf[horse_no])
		{
			// A carried negative effect rises by 0.08 per frame and stops at 0.
			num = this.m_fBeforeSlopeInf[horse_no] + 0.08f;
			num = Define.LimitRange(num, -1000f, 0f);
			this.m_iSlopeCount[horse_no] = 0;
		}
		else
		{
			num = 0f;
			slope = 0f;
			this.m_iSlopeCount[horse_no] = 0;
		}
		this.m_fBeforeSlopeInf[horse_no] = num;
		this.m_fBeforeSlope[horse_no] = slope;
		return num;
	}

	/// <summary>
	/// Returns zero when there is no competing horse (-1). Otherwise it is 3 times the fight gap,
	/// adjusted first: positive gaps up to 10 are lifted to 10, the FUKUTU or DOKONJO ability turns
	/// a negative gap into 10 or adds 10 to a non-negative one, and remaining negative gaps are
	/// quartered. Fight 60 against 55 gives 30, and 50 against 70 gives -15 (30 with the ability).
	/// Any non-negative result sets the win flag, including a zero gap.
	/// </summary>
	private float GetCompetitionInf(int horse_no)
	{
		float num = 0f;
		int compHorseNo = this.m_inHorseCondition.GetCompHorseNo(horse_no);
		if (compHorseNo == -1)
		{
			return num;
		}
		int fight = this.m_inInitData.getHorseAtt(horse_no).fight;
		int fight2 = this.m_inInitData.getHorseAtt(compHorseNo).fight;
		float num2 = (float)(fight - fight2);
		if (0f < num2 && num2 <= 10f)
		{
			num2 = 10f;
		}
		if (CAbility.Instance().isAbiGo(horse_no, HorseTable.ABI.FUKUTU) || CAbility.Instance().isAbiGo(horse_no, HorseTable.ABI.DOKONJO))
		{
			if (0f > num2)
			{
				num2 = 10f;
			}
			else
			{
				num2 += 10f;
			}
		}
		if (0f > num2)
		{
			num2 /= 4f;
		}
		num = num2 * 3f;
		if (0f <= num)
		{
			this.m_inHorseCondition.SetCompWinFlg(horse_no, true);
		}
		else
		{
			this.m_inHorseCondition.SetCompWinFlg(horse_no, false);
		}
		return num;
	}

	/// <summary>
	/// Takes column 2 of the turf or dirt table for the track state, scaled by 1000 / run distance;
	/// turf state 2 over 2000 gives -30 * 0.5 = -15.
	/// </summary>
	private float InitTrackStateInf(int horse_no)
	{
		float num;
		if (this.m_inInitData.GetGroundInfo() == 0)
		{
			num = this.m_fRealSpdTirfSoggyTbl[this.m_inInitData.GetRaceTrackState(), 2];
		}
		else
		{
			num = this.m_fRealSpdDirtSoggyTbl[this.m_inInitData.GetRaceTrackState(), 2];
		}
		float num2 = 1000f / this.m_inInitData.GetRunDist();
		return num * num2;
	}

	private float GetTrackStateInf(int horse_no)
	{
		return this.m_fTrackStateInf[horse_no];
	}

	/// <summary>
	/// Zero outside the rough range. Otherwise 0.15 for rough state 1 (0.2 for any other state)
	/// times (ParaInf result - 99); a result of 119 in state 1 gives 3.
	/// </summary>
	private float GetTrackRoughStateInf(int horse_no)
	{
		float result = 0f;
		if (!this.m_inGene.isRoughRangeRun(horse_no))
		{
			return result;
		}
		int power = this.m_inInitData.getHorseAtt(horse_no).power;
		int patience = this.m_inInitData.getHorseAtt(horse_no).patience;
		int num = Define.ParaInf(power, 3, patience, 1);
		int raceTrackRoughState = this.m_inInitData.GetRaceTrackRoughState();
		float num2 = 0f;
		num2 = ((raceTrackRoughState != 1) ? 0.2f : 0.15f);
		return num2 * ((float)num - 99f);
	}

	/// <summary>
	/// The lookup uses only the course ID, so every horse gets the same value.
	/// </summary>
	private float InitCorseStateInf(int horse_no)
	{
		horse_no = 0;
		float result;
		int courseID = this.m_inInitData.GetCourseID();
		result = this.m_fRealSpdCourseTbl[courseID];
		return result;
	}

	private float GetCorseStateInf(int horse_no)
	{
		return this.m_fCorseStateInf[horse_no];
	}

	/// <summary>
	/// A curve value of exactly 1 returns 0 and leaves m_fCourseLoss as it was. Otherwise the
	/// effect is (curve - 1) times the loss times 120: curve 1.1 and offset 2 give a loss of 5 and
	/// an effect of 60, or 20 while the rest distance exceeds the back stretch. A curve below 1
	/// gives a negative effect.
	/// </summary>
	private float GetCurveInf(int horse_no)
	{
		float curve = CHorseRender.Instance().GetCurve(horse_no);
		if (curve == 1f)
		{
			return 0f;
		}
		float x_far = CHorseMove.Instance().GetX_far(horse_no);
		float num = x_far * 2.5f;
		this.m_fCourseLoss[horse_no] = num;
		float num2 = (curve - 1f) * num * 1200f / 10f;
		if (this.m_inGene.GetBackStretchDist() < this.m_inGene.GetRestDist(horse_no))
		{
			num2 /= 3f;
		}
		return num2;
	}

	/// <summary>
	/// Reads the slope effect stored by GetSlopeInf on the previous frame, because MainOnFrame
	/// calls this before GetRealSpdAddInf. Both terms are also added to the target, so the raised
	/// running speed does not sit above it. Power 185 on slope 0.3 gives 0.3 * 60 / 60 - 0.1 = 0.2
	/// per frame.
	/// </summary>
	private float GetRunSpdAddInf(int horse_no, float run_spd)
	{
		float num = 0f;
		float slope = CHorseRender.Instance().GetSlope(horse_no);
		if (0f < this.m_fBeforeSlopeInf[horse_no])
		{
			num += this.m_fBeforeSlopeInf[horse_no];
			this.m_fTargetSpd[horse_no] += this.m_fBeforeSlopeInf[horse_no];
		}
		if (0f < slope)
		{
			int power = this.m_inInitData.getHorseAtt(horse_no).power;
			float num2 = slope * (float)(power - 125) / 60f - 0.1f;
			num += num2;
			this.m_fTargetSpd[horse_no] += num2;
		}
		return num + run_spd;
	}

	/// <summary>
	/// Although public, each call also advances slope easing, block counters and the competition
	/// flag, so it belongs once per horse per frame. The YORE multiplier scales running speed and
	/// every term added before it, but not the ability, revolution or BAGUNNUI bonuses added after;
	/// 6000 under YORE_L becomes 5880.
	/// </summary>
	public float GetRealSpdAddInf(int horse_no, float run_spd)
	{
		float num = run_spd;
		num += this.GetSlopeInf(horse_no);
		num += this.GetCompetitionInf(horse_no);
		num += this.GetCorseStateInf(horse_no);
		num += this.GetCurveInf(horse_no);
		num += this.m_fFHInf[horse_no];
		CHorseCondition.COND nowCond = this.m_inHorseCondition.GetNowCond(horse_no);
		if (nowCond == CHorseCondition.COND.YORE_L)
		{
			num *= 0.98f;
		}
		else if (nowCond == CHorseCondition.COND.YORE_S)
		{
			num *= 0.99f;
		}
		num += this.m_fAbiEff[horse_no];
		// Applies to the player only, while the revolution state is GO.
		if (this.m_inGene.isPlayer(horse_no) && CRevolution.Instance().GetRevoSta() == CRevolution.REVO_STA.GO)
		{
			num += 150f;
		}
		if (0 < this.m_iBagunnuiUpCount[horse_no])
		{
			num += 250f;
		}
		this.m_bBlockFlg[horse_no] = false;
		if (0 < this.m_iBlockCnt[horse_no])
		{
			this.m_iBlockCnt[horse_no]--;
		}
		if (0 < this.m_iSpartBlockCnt[horse_no])
		{
			this.m_iSpartBlockCnt[horse_no]--;
		}
		// On meter timing, a slower horse ahead replaces everything computed above: real speed,
		// running speed and target all come from the blocker. The comparison uses this horse's
		// previous real speed, since the caller stores the result only after return.
		if (this.m_inProcessUnit.isMeterProcessTiming(horse_no))
		{
			int blockHorseNo = this.GetBlockHorseNo(horse_no);
			if (blockHorseNo != -1)
			{
				num = this.m_fRealSpd[blockHorseNo];
				this.m_fRunSpd[horse_no] = this.m_fRunSpd[blockHorseNo];
				this.m_fTargetSpd[horse_no] = this.m_fRunSpd[horse_no];
				// A block is registered only when this horse was more than 50 faster and the
				// 120-frame cooldown has run out; inside the last 800 it is also counted, at most
				// once per 180 frames.
				if (this.m_fRealSpd[horse_no] > this.m_fRealSpd[blockHorseNo] + 50f && this.m_iBlockCnt[horse_no] == 0)
				{
					this.m_bBlockFlg[horse_no] = true;
					this.m_iBlockCnt[horse_no] = 120;
					if (800f > this.m_inGene.GetRestDist(horse_no) && this.m_iSpartBlockCnt[horse_no] == 0)
					{
						this.m_iSpartBlockNum[horse_no]++;
						this.m_iSpartBlockCnt[horse_no] = 180;
					}
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the lowest-index horse flagged 1 in area_buf that has a lower real speed, not the
	/// nearest one, or -1 when there is none. Indexes below horse_no already hold this frame's real
	/// speed; higher ones hold last frame's.
	/// </summary>
	private int GetBlockHorseNo(int horse_no)
	{
		this.m_inGene.GetAroundInfo(horse_no, 4.186f, 4.186f, 0.45499998f, 0.45499998f);
		if (0 < CGeneralPurpose.count_buf[1])
		{
			for (int i = 0; i < this.m_inGene.GetHorseNum(); i++)
			{
				if (!this.m_inGene.isCancel(i))
				{
					if (i != horse_no)
					{
						if (CGeneralPurpose.area_buf[i] == 1 && this.m_fRealSpd[horse_no] > this.m_fRealSpd[i])
						{
							return i;
						}
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Below the target, acceleration depends on phase. In the first 200 of distance it is 4 plus
	/// 0.015 times dash (0.017 during a whip window), so dash 100 gives 5.5 or 5.7. With more than
	/// 900 left it is a flat 5.25, not capped at the target. Otherwise it is accel times 0.025
	/// (0.035 during a whip). Above the target, the slowdown is (harmony * 0.08 + 5) divided by a
	/// factor running from 1 at easy speed to 3 at max; harmony 50 halfway gives 9 / 2 = 4.5,
	/// halved under KAKARI.
	/// </summary>
	public float GetRunSpdIncUpdown(int horse_no, float run_spd, float tar_spd)
	{
		float num = run_spd;
		CHorseMove instance = CHorseMove.Instance();
		float dist = instance.GetDist(horse_no);
		if (run_spd < tar_spd)
		{
			float restDist = this.m_inGene.GetRestDist(horse_no);
			if (200f > dist)
			{
				int dash = this.m_inInitData.getHorseAtt(horse_no).dash;
				num += ((this.m_iWhipUpCount[horse_no] <= 0) ? ((float)dash * 0.015f + 4f) : ((float)dash * 0.017f + 4f));
				num = Define.LimitRange(num, 5300f, tar_spd);
			}
			else if (900f < restDist)
			{
				num += 5.25f;
			}
			else
			{
				int accel = this.m_inInitData.getHorseAtt(horse_no).accel;
				num += ((this.m_iWhipUpCount[horse_no] <= 0) ? ((float)accel * 0.025f) : ((float)accel * 0.035f));
				num = Define.LimitRange(num, this.m_fMinSpd[horse_no], tar_spd);
			}
		}
		else if (run_spd > tar_spd)
		{
			// A slowdown disturbance copies the disturber's running and real speed. The target
			// takes this horse's stored running speed, which still holds the value from before
			// this step.
			int num2 = this.m_inDisturbance.isSlowdownDisturb(horse_no);
			if (num2 == -1)
			{
				float num3 = (this.m_fRunSpd[horse_no] - this.m_fEasySpd[horse_no]) / (this.m_fMaxSpd[horse_no] - this.m_fEasySpd[horse_no]) * 2f + 1f;
				int harmony = this.m_inInitData.getHorseAtt(horse_no).harmony;
				num -= ((float)harmony * 0.08f + 5f) / num3;
				if (this.m_inHorseCondition.GetNowCond(horse_no) == CHorseCondition.COND.KAKARI)
				{
					num += ((float)harmony * 0.08f + 5f) / num3 / 2f;
				}
				num = Define.LimitRange(num, tar_spd, this.m_fLimitSpd[horse_no]);
			}
			else
			{
				this.m_fRealSpd[horse_no] = this.m_fRealSpd[num2];
				num = this.m_fRunSpd[num2];
				this.m_fTargetSpd[horse_no] = this.m_fRunSpd[horse_no];
			}
		}
		// The final floor is 5300 in the first 200 of distance and the limit floor after that,
		// with the limit speed as the ceiling in both cases.
		if (200f > dist)
		{
			num = Define.LimitRange(num, 5300f, this.m_fLimitSpd[horse_no]);
		}
		else
		{
			num = Define.LimitRange(num, this.m_fLimitMinSpd[horse_no], this.m_fLimitSpd[horse_no]);
		}
		return num;
	}

	/// <summary>
	/// Divides by GetHorseNumExcCancel, which must match the number of non-cancelled horses summed
	/// here.
	/// </summary>
	public float GetAveRunSpd()
	{
		float num = 0f;
		for (int i = 0; i < this.m_inGene.GetHorseNum(); i++)
		{
			if (!this.m_inGene.isCancel(i))
			{
				num += this.m_fRunSpd[i];
			}
		}
		return num /= (float)this.m_inGene.GetHorseNumExcCancel();
	}

	/// <summary>
	/// Updates both adjustments before using them, then clamps to min and limit. While herd speed
	/// limits the horse, the floor rises to herd speed minus 120; herd 6300 gives 6180.
	/// </summary>
	private float GetTargetSpd(int horse_no)
	{
		this.ControlUpdownJkyMind(horse_no);
		this.ControlUpdownHorseMind(horse_no);
		float num = this.m_fTargetSpd[horse_no] + this.m_fUpdownJkyMind[horse_no] + this.m_fUpdownHorseMind[horse_no];
		num = Define.LimitRange(num, this.m_fMinSpd[horse_no], this.m_fLimitSpd[horse_no]);
		if (this.isLimitedHerdSpeed(horse_no))
		{
			num = Define.LimitRange(num, this.m_fHerdSpd[horse_no] - 120f, this.m_fLimitSpd[horse_no]);
		}
		return num;
	}

	/// <summary>
	/// Builds the jockey adjustment from the current motion, and later checks override earlier
	/// ones: osae over shigoki over whip. The pair num4 and num3 bounds it, and with no action both
	/// are 0, so the adjustment is 0. Accel 90 gives a factor of 1.2: whip 180, shigoki S 120, M
	/// 132, L 144.
	/// </summary>
	private void ControlUpdownJkyMind(int horse_no)
	{
		this.m_fSigokiLimitSpd[horse_no] = this.GetSigokiLimitSpd(this.m_fLimitSpd[horse_no], this.m_fMinSpd[horse_no]);
		// Room left below the shigoki limit; shigoki pushes are capped at it and apply only while
		// it is positive.
		float num = this.m_fSigokiLimitSpd[horse_no] - this.m_fTargetSpd[horse_no];
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		int accel = this.m_inInitData.getHorseAtt(horse_no).accel;
		if (CMotionStatus.Instance().isExecWhip(horse_no) && this.m_inHorseCondition.GetNowCond(horse_no) != CHorseCondition.COND.WHIP_OVER)
		{
			num2 = 150f * ((float)(accel - 70) / 100f + 1f);
			// With this bound a whip is effectively uncapped.
			num3 = 10000f;
			this.m_iWhipUpCount[horse_no] = 18;
		}
		if (0f < num)
		{
			if (CMotionStatus.Instance().isExecShigokiS(horse_no))
			{
				num2 = 100f * ((float)(accel - 70) / 100f + 1f);
				num3 = num;
			}
			else if (CMotionStatus.Instance().isExecShigokiM(horse_no))
			{
				num2 = 110f * ((float)(accel - 70) / 100f + 1f);
				num3 = num;
			}
			else if (CMotionStatus.Instance().isExecShigokiL(horse_no))
			{
				num2 = 120f * ((float)(accel - 70) / 100f + 1f);
				num3 = num;
				if (this.m_inActionStatus.GetBackupActSta(horse_no) == CActionStatus.ACT_STA.BAGUNNUI)
				{
					this.m_iBagunnuiUpCount[horse_no] = 60;
				}
			}
		}
		if (CMotionStatus.Instance().isExecOsaeL(horse_no))
		{
			num2 = -100f;
			num4 = this.m_fMinSpd[horse_no] - this.m_fTargetSpd[horse_no];
			if (this.m_inHorseCondition.GetNowCond(horse_no) == CHorseCondition.COND.KAKARI)
			{
				num2 /= 2f;
			}
		}
		else if (CMotionStatus.Instance().isExecOsaeS(horse_no))
		{
			num2 = -75f;
			num4 = this.m_fMinSpd[horse_no] - this.m_fTargetSpd[horse_no];
			if (this.m_inHorseCondition.GetNowCond(horse_no) == CHorseCondition.COND.KAKARI)
			{
				num2 /= 2f;
			}
		}
		num2 = Define.LimitRange(num2, num4, num3);
		this.m_fUpdownJkyMind[horse_no] = num2;
		// The counter is decremented later in this same call, so the horse adjustment resumes 39
		// frames after the last action.
		if (num2 != 0f)
		{
			this.m_iUpdownJkyMindConut[horse_no] = 40;
		}
		if (this.m_iUpdownJkyMindConut[horse_no] > 0)
		{
			this.m_iUpdownJkyMindConut[horse_no]--;
		}
		// With no action, a target above the shigoki limit (negative room) yields -1.5 each frame,
		// bounded by the room: limit 6600 and target 6610 give -1.5. This is skipped during a whip
		// window.
		if (this.m_fUpdownJkyMind[horse_no] > num && this.m_iWhipUpCount[horse_no] == 0)
		{
			this.m_fUpdownJkyMind[horse_no] -= 1.5f;
			this.m_fUpdownJkyMind[horse_no] = Define.LimitRange(this.m_fUpdownJkyMind[horse_no], num, this.m_fLimitSpd[horse_no]);
		}
		if (0 < this.m_iWhipUpCount[horse_no])
		{
			this.m_iWhipUpCount[horse_no]--;
		}
		if (0 < this.m_iBagunnuiUpCount[horse_no])
		{
			this.m_iBagunnuiUpCount[horse_no]--;
		}
		// A braking adjustment is dropped while a slowdown disturbance is active.
		if (0f > this.m_fUpdownJkyMind[horse_no])
		{
			int num5 = this.m_inDisturbance.isSlowdownDisturb(horse_no);
			if (num5 != -1)
			{
				this.m_fUpdownJkyMind[horse_no] = 0f;
			}
		}
	}

	/// <summary>
	/// Starts from 0 each frame and keeps the last rule that applies. For the listed conditions,
	/// with no recent jockey action and kakari below 450, there are three cases. The player in the
	/// first 200 follows the herd estimate at 1/12 of the gap. Beyond 200 with more than 800 left,
	/// horses follow herd speed at 1/15 (player) or 1/1500 (others). In the last 800, a non-COM
	/// horse behind the herd gains gap/250 times fight/100. Herd 6300 against target 6000 gives +20
	/// for the player and +0.2 otherwise.
	/// </summary>
	private void ControlUpdownHorseMind(int horse_no)
	{
		this.m_fUpdownHorseMind[horse_no] = 0f;
		CHorseCondition.COND nowCond = this.m_inHorseCondition.GetNowCond(horse_no);
		int tegotae = CHorseTegotae.Instance().GetTegotae(horse_no);
		if (this.m_iUpdownJkyMindConut[horse_no] <= 0)
		{
			if (nowCond == CHorseCondition.COND.ROUGH_WIN || nowCond == CHorseCondition.COND.ROUGH_LOSE || nowCond == CHorseCondition.COND.OVERPACE_S || nowCond == CHorseCondition.COND.OVERPACE_M || nowCond == CHorseCondition.COND.HUMAN || nowCond == CHorseCondition.COND.TEGOTAE_MAX || nowCond == CHorseCondition.COND.NORMAL)
			{
				float dist = CHorseMove.Instance().GetDist(horse_no);
				float restDist = this.m_inGene.GetRestDist(horse_no);
				if (this.m_inHorseCondition.GetKakari(horse_no) < 450f)
				{
					if (0f < dist && dist <= 200f && this.m_inGene.isPlayer(horse_no))
					{
						float num = (!this.m_inGene.isPlayer(horse_no)) ? 1200f : 12f;
						this.m_fUpdownHorseMind[horse_no] = (this.m_fHerdSpdEstimate[horse_no] - this.m_fTargetSpd[horse_no]) / num;
					}
					else if (200f < dist && 800f < restDist)
					{
						float num2 = (!this.m_inGene.isPlayer(horse_no)) ? 1500f : 15f;
						this.m_fUpdownHorseMind[horse_no] = (this.m_fHerdSpd[horse_no] - this.m_fTargetSpd[horse_no]) / num2;
					}
					else if (800f >= restDist && !this.m_inGene.isCom(horse_no) && this.m_fHerdSpd[horse_no] > this.m_fRunSpd[horse_no])
					{
						int fight = this.m_inInitData.getHorseAtt(horse_no).fight;
						this.m_fUpdownHorseMind[horse_no] = (this.m_fHerdSpd[horse_no] - this.m_fRunSpd[horse_no]) / 250f * ((float)fight / 100f);
					}
				}
			}
		}
		// KAKARI pulls toward the medium over-pace speed at 1/300 of the gap, and YARUKINASI
		// toward easy speed at 1/500, regardless of the jockey counter.
		if (nowCond == CHorseCondition.COND.KAKARI)
		{
			this.m_fUpdownHorseMind[horse_no] = (this.m_fOverPaceSpd_M[horse_no] - this.m_fRunSpd[horse_no]) / 300f;
		}
		else if (nowCond == CHorseCondition.COND.YARUKINASI)
		{
			this.m_fUpdownHorseMind[horse_no] = (this.m_fEasySpd[horse_no] - this.m_fRunSpd[horse_no]) / 500f;
		}
		if (nowCond == CHorseCondition.COND.WHIP_OVER)
		{
			int patience = this.m_inInitData.getHorseAtt(horse_no).patience;
			// Patience 110 gives (110 - 150) / 20 = -2 per frame.
			this.m_fUpdownHorseMind[horse_no] = ((float)patience - 150f) / 20f;
		}
		// Fallback when nothing else applied: with positive tegotae and a target below easy speed,
		// drift toward easy speed at 1/1500 of the gap.
		if (this.m_fUpdownHorseMind[horse_no] == 0f && 0 < tegotae && this.m_fTargetSpd[horse_no] < this.m_fEasySpd[horse_no])
		{
			this.m_fUpdownHorseMind[horse_no] = (this.m_fEasySpd[horse_no] - this.m_fRunSpd[horse_no]) / 1500f;
		}
	}

	/// <summary>
	/// Limit 6880 and min 4215 give 4215 + 2665 * 0.9 = 6613.5.
	/// </summary>
	private float GetSigokiLimitSpd(float fLimitSpd, float fMinSpd)
	{
		return fMinSpd + (fLimitSpd - fMinSpd) * 0.9f;
	}

	/// <summary>
	/// Interpolates the table at patience / 10 using the remainder; patience 57 gives 50 + 0.5 * 7
	/// = 53.5. Patience 150 to 159 returns entry 15 (100) without interpolation, and 160 or more
	/// returns entry 0 (25).
	/// </summary>
	private float InitNebariDist(int horse_no)
	{
		float result = 0f;
		int patience = this.m_inInitData.getHorseAtt(horse_no).patience;
		int num = patience / 10;
		if (num < 0 || this.m_fEmptyPatiTbl.Length <= num)
		{
			result = this.m_fEmptyPatiTbl[0];
		}
		else if (num == this.m_fEmptyPatiTbl.Length - 1)
		{
			result = this.m_fEmptyPatiTbl[num];
		}
		else
		{
			int num2 = patience % 10;
			float num3 = this.m_fEmptyPatiTbl[num + 1] - this.m_fEmptyPatiTbl[num];
			result = this.m_fEmptyPatiTbl[num] + num3 / 10f * (float)num2;
		}
		return result;
	}

	/// <summary>
	/// A value of -1 from GetEmptyDist yields 0. Otherwise it returns the share of m_fNebariDist
	/// covered since that point, clamped to 0..1; 26.75 covered of 53.5 gives 0.5. UpdateLimitSpd
	/// uses it to lower the limit toward its floor.
	/// </summary>
	public float GetSect3Rate(int horse_no)
	{
		float emptyDist = this.m_inHorseTegotae.GetEmptyDist(horse_no);
		if (emptyDist == -1f)
		{
			return 0f;
		}
		float num = CHorseMove.Instance().GetDist(horse_no) - emptyDist;
		float num2 = num / this.m_fNebariDist[horse_no];
		return Define.LimitRange(num2, 0f, 1f);
	}

	/// <summary>
	/// Works on the player only and is skipped until 30 distance is covered. The running gauge is
	/// running speed as a truncated percent of the min-to-max span: min 4215, max 6880 and running
	/// 6000 give 66. The needle moves 1 per frame and holds once within 1 of it.
	/// </summary>
	private void SetDataForBelnelinData()
	{
		int playerID = this.m_inInitData.GetPlayerID();
		float dist = CHorseMove.Instance().GetDist(playerID);
		if (dist < 30f)
		{
			return;
		}
		if (!this.m_bNeedleInitFlg)
		{
			this.m_iRunNeedlePer = (int)this.m_inTeData.GetRunningSpeed();
			this.m_fTargetNeedleDiff = 0f;
			this.m_fTargetNeedleDiffTar = 0f;
			this.m_bNeedleInitFlg = true;
		}
		float num = this.m_fMaxSpd[playerID] - this.m_fMinSpd[playerID];
		float num2 = this.m_fRunSpd[playerID] - this.m_fMinSpd[playerID];
		int num3 = (int)(num2 / num * 100f);
		if (this.m_iRunNeedlePer > num3 + 1)
		{
			this.m_iRunNeedlePer--;
		}
		else if (this.m_iRunNeedlePer < num3 - 1)
		{
			this.m_iRunNeedlePer++;
		}
		// Each action sets a goal offset, and later checks are skipped, so a whip takes priority.
		if (CMotionStatus.Instance().isExecWhip(playerID))
		{
			this.m_fTargetNeedleDiffTar = 13f;
		}
		else if (CMotionStatus.Instance().isExecShigokiL(playerID))
		{
			this.m_fTargetNeedleDiffTar = 9f;
		}
		else if (CMotionStatus.Instance().isExecShigokiM(playerID))
		{
			this.m_fTargetNeedleDiffTar = 8f;
		}
		else if (CMotionStatus.Instance().isExecShigokiS(playerID))
		{
			this.m_fTargetNeedleDiffTar = 7f;
		}
		else if (CMotionStatus.Instance().isExecOsaeS(playerID))
		{
			this.m_fTargetNeedleDiffTar = -7f;
		}
		else if (CMotionStatus.Instance().isExecOsaeL(playerID))
		{
			this.m_fTargetNeedleDiffTar = -11f;
		}
		// Moves 0.5 per frame toward a non-zero goal; when it gets there, the goal resets to 0 and
		// the offset returns at 0.25 per frame. Once a whip stops, the offset takes 26 frames out
		// to 13 and 52 frames back.
		if (this.m_fTargetNeedleDiff < this.m_fTargetNeedleDiffTar)
		{
			if (this.m_fTargetNeedleDiffTar == 0f)
			{
				this.m_fTargetNeedleDiff += 0.25f;
			}
			else
			{
				this.m_fTargetNeedleDiff += 0.5f;
			}
			if (this.m_fTargetNeedleDiff >= this.m_fTargetNeedleDiffTar)
			{
				this.m_fTargetNeedleDiffTar = 0f;
			}
		}
		else if (this.m_fTargetNeedleDiff > this.m_fTargetNeedleDiffTar)
		{
			if (this.m_fTargetNeedleDiffTar == 0f)
			{
				this.m_fTargetNeedleDiff -= 0.25f;
			}
			else
			{
				this.m_fTargetNeedleDiff -= 0.5f;
			}
			if (this.m_fTargetNeedleDiff <= this.m_fTargetNeedleDiffTar)
			{
				this.m_fTargetNeedleDiffTar = 0f;
			}
		}
		// The target gauge is derived before the running gauge is clamped, and both are clamped to
		// 0..100 before the char conversion.
		this.m_iTargetNeedlePer = (int)((float)this.m_iRunNeedlePer + this.m_fTargetNeedleDiff);
		this.m_iRunNeedlePer = Define.LimitRange(this.m_iRunNeedlePer, 0, 100);
		this.m_iTargetNeedlePer = Define.LimitRange(this.m_iTargetNeedlePer, 0, 100);
		this.m_inTeData.SetRunningSpeed((char)this.m_iRunNeedlePer);
		this.m_inTeData.SetTargetSpeed((char)this.m_iTargetNeedlePer);
	}

	/// <summary>
	/// There is no herd floor while COM state is 5 or within the last 800. Otherwise it applies
	/// from 150 of distance on, as long as no whip count after the start is recorded.
	/// </summary>
	public bool isLimitedHerdSpeed(int horse_no)
	{
		CComThink instance = CComThink.Instance();
		if (instance.GetComSta(horse_no) == 5)
		{
			return false;
		}
		if (800f >= this.m_inGene.GetRestDist(horse_no))
		{
			return false;
		}
		if (150f <= CHorseMove.Instance().GetDist(horse_no) && this.m_inHorseCondition.GetWhipCntExcStart(horse_no) <= 0)
		{
			return true;
		}
		return false;
	}
}
