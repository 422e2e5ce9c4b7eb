/// <summary>
/// Chooses the computer jockey's instructions for every horse in a race. Each horse carries a state
/// code that normally runs DASH, ITIDORI, DOTYU and then SPART or BAGUNDUME, and MainOnFrame
/// dispatches to the matching Ctrl method on that horse's think turn. The private constructor is
/// reached once through Instance; it fills the lookup tables and then fixes each horse's tactics,
/// target speeds and random jockey rolls, in an order where later values read earlier ones. The
/// Ctrl methods compare live speed, distance, condition and surrounding horses against those
/// values, and write a push, hold or whip action plus a left or right pull into per-horse arrays.
/// Sideways intent travels through m_eComSideDemand, which course-taking, path search and dodging
/// set, and GetPullStaFromSideDemand turns it into a pull whose side depends on the course
/// rotation.
/// </summary>
internal class CComThink
{
    // 駆け引きステートコード
    public const int COM_STA_START = 0;				// ゲートスタート
    public const int COM_STA_DASH = 1;				// 巡航
    public const int COM_STA_ITIDORI = 2;			// 位置取り
    public const int COM_STA_DOTYU = 3;				// 道中
    public const int COM_STA_BAGUNDUME = 4;			// ばぐんだめ
    public const int COM_STA_SPART = 5;				// スパート
    /// <summary>
    /// Count of state codes 0 to 5. MainOnFrame asserts on any value outside that set, and
    /// ComStaStr must keep one entry per code in the same order.
    /// </summary>
    public const int COM_STA_NUM = 6;
    /// <summary>
    /// LASTSPURT shares the value 5 with COM_STA_SPART, so casting a state code to this enum only
    /// names the spurt state.
    /// </summary>
    public enum COM_STA { LASTSPURT = COM_STA_SPART }
    /// <summary>
    /// Indexed directly by a state code, so ComStaStr[GetComSta(n)] gives its label; adding a state
    /// needs a matching string here.
    /// </summary>
    public static readonly string[]	ComStaStr = {"START", "DASH", "ITIDO", "DOCHU", "BAGUN", "SPART"};


    // 外向き要求ステートコード
    public const int SIDE_DEMAND_NON = 0;		// 要求無し
    public const int SIDE_DEMAND_IN = 1;		// イン寄りにして
    public const int SIDE_DEMAND_OUT = 2;		// アウト寄りにして
    /// <summary>
    /// Side demand codes are stored per horse in m_eComSideDemand. Unlike the action and the pull,
    /// they survive from one think tick to the next until some check resets them to NON.
    /// </summary>
    public const int SIDE_DEMAND_NUM = 3;

    // 戦術的要求ステートコード
    public const int TACT_TOP_PRIORITY_NON = 0;		// 要求無し
    public const int TACT_TOP_PRIORITY_ITIDORI = 1;	// 位置取り優先
    public const int TACT_TOP_PRIORITY_PACE = 2;	// ペース向き優先
    public const int TACT_TOP_PRIORITY_ABILITY = 3;	// 能力優先
    /// <summary>
    /// Only PACE is tested later: InitComItidori shifts the planned position by the pace
    /// expectation when a horse holds that priority. InitTactTopPriority only ever returns PACE or
    /// ITIDORI.
    /// </summary>
    public const int TACT_TOP_PRIORITY_NUM = 4;

    // ペース予想コード
    public const int TACT_PACE_EXPECT_NON = 0;		// 要求無し
    public const int TACT_PACE_EXPECT_SLOW = 1;		// スロー予想
    public const int TACT_PACE_EXPECT_MIDDLE = 2;	// 中くらい予想
    public const int TACT_PACE_EXPECT_HIGH = 3;		// ハイペース予想
    /// <summary>
    /// InitTactPaceExpect returns only SLOW, MIDDLE or HIGH, so a NON reaching InitComItidori would
    /// trip its assertion.
    /// </summary>
    public const int TACT_PACE_EXPECT_NUM = 4;

    // 位置取り要求コード
    public const int TACT_ITIDORI_NON = 0;				// 要求無し
    public const int TACT_ITIDORI_NO_ADHERE = 1;		// 性格に依らない
    public const int TACT_ITIDORI_PACE = 2;				// ペース予想を踏まえて
    public const int TACT_ITIDORI_OONIGE = 3;			// 大逃げ
    public const int TACT_ITIDORI_ANYWAY_NIGE = 4;		// とにかく逃げ
    public const int TACT_ITIDORI_POSSIBLE_NIGE = 5;	// 可能な状態で逃げ
    public const int TACT_ITIDORI_FRONT = 6;			// 先手先手
    public const int TACT_ITIDORI_CENTER = 7;			// 真ん中
    public const int TACT_ITIDORI_REAR = 8;				// 後方
    public const int TACT_ITIDORI_MARK = 9;				// つけられ
    /// <summary>
    /// Ten codes. The value 10 also sizes m_iSpartBaseDistTbl at 11 entries and is the upper bound
    /// of the clamp in InitComItidori, where these codes are compared with CItidori.ItidoriDetails
    /// values as plain integers.
    /// </summary>
    public const int TACT_ITIDORI_NUM = 10;

    // コース取り要求コード
    public const int TACT_CRS_ROB_NON = 0;				// 要求無し
    public const int TACT_CRS_ROB_NO_ADHERE = 1;		// 性格に依らない
    public const int TACT_CRS_ROB_TO_IN = 2;			// インコース
    public const int TACT_CRS_ROB_TO_HERD = 3;			// 馬郡走位置
    public const int TACT_CRS_ROB_TO_OUT = 4;			// アウトコース
    /// <summary>
    /// CtrlCourseRobThink asserts on NON, so every horse needs one of the other codes;
    /// InitTactCrsRob never returns NON.
    /// </summary>
    public const int TACT_CRS_ROB_NUM = 5;

    // 最終コーナーコース取り要求コード
    public const int TACT_LAST_CORNER_NON = 0;			// 要求無し
    public const int TACT_LAST_CORNER_NO_ADHERE = 1;	// 性格に依らない
    public const int TACT_LAST_CORNER_TO_IN = 2;		// インコース
    public const int TACT_LAST_CORNER_CUT_HERD = 3;		// 端カット馬郡走
    public const int TACT_LAST_CORNER_TO_OUT = 4;		// アウトコース
    public const int TACT_LAST_CORNER_NUM = 5;

    // 仕掛けタイミング要求コード
    public const int TACT_SIKAKE_NON = 0;					// 要求無し
    public const int TACT_SIKAKE_CIR_EARLY = 1;				// 早め
    public const int TACT_SIKAKE_CIR_MATCH = 2;				// 標準
    public const int TACT_SIKAKE_CIR_DELAY = 3;				// 遅め
    public const int TACT_SIKAKE_MARK_EARLY = 4;			// マーク早め
    public const int TACT_SIKAKE_MARK_MATCH = 5;			// マーク標準
    public const int TACT_SIKAKE_MARK_DELAY = 6;			// マーク遅め
    public const int TACT_SIKAKE_NUM = 7;

    /// <summary>
    /// Used as a distance: past 500 on GetDist a horse leaves ITIDORI for DOTYU, and in DOTYU the
    /// same value switches course-taking on. InitTbl also reuses it as one entry of
    /// m_fDashHabitCorTbl.
    /// </summary>
    private const float TO_DOTYU_STA_FORCE = 500f;		// 巡航→道中に移行する距離
    /// <summary>
    /// Half-width of the band around m_fAveBaseTargetSpd in CtrlItidoriThink. With an average of
    /// 6250, a target speed of 6450 or more is held back and one below 6050 is pushed.
    /// </summary>
    private const float TO_SPART_STA_FORCE = 200f;		// 目標速度の平均からの許容幅

    /// <summary>
    /// isSpartTiming returns false while more than 800 of GetRestDist remains, so the spurt
    /// distance from GetSpartDist only matters inside that window.
    /// </summary>
    public const float START_SPART_TIMING_DIST = 800f;		// スパート判定を開始する残り距離
    /// <summary>
    /// isBagundumeTiming starts testing 100 earlier than the spurt window, so between 900 and 800
    /// remaining, DOTYU can only enter BAGUNDUME.
    /// </summary>
    public const float START_BAGUNDUME_TIMING_DIST = 900f;		// ばぐんだめ判定を開始する残り距離

    /// <summary>
    /// Multiplier for the BAGUNDUME target. A herd speed of 6000 gives 6054, and that difference of
    /// 54 is the closing rate isBagundumeTiming divides the gap by.
    /// </summary>
    private const float BAGUNDUME_SPD = 1.009f;			// ばぐんだめ追い越されるペースマージン

    /// <summary>
    /// Start and reset value of m_iAreWaitCnt. At 0 the wait branch in GetSideDemandAvoidAre is
    /// never taken, so the avoiding push or hold is decided on every call.
    /// </summary>
    private const int ARE_WAIT_CNT = 0;					// 荒れ回避待ちカウント
    /// <summary>
    /// Number of think ticks a side demand chosen by SearchMoveAble is kept. While m_iSearchCnt is
    /// above zero, CtrlCourseRobThink does nothing but count down.
    /// </summary>
    private const int SEARCH_CNT = 4;					// 進路探索時間

    /// <summary>
    /// After an ITIDORI push or hold, the next three ITIDORI think ticks skip the speed and
    /// position checks.
    /// </summary>
    private const int ITIDORI_WAIT_CNT = 3;				// 位置取り指示間隔
    /// <summary>
    /// The same cooldown for DOTYU speed and position corrections, five think ticks long.
    /// </summary>
    private const int DOTYU_WAIT_CNT = 5;				// 道中指示間隔
    /// <summary>
    /// Multiplied by half of 2.73/3 in GetPullStaFromSideDemand, giving a threshold of about 1.365
    /// on the X_far difference.
    /// </summary>
    private const float LR_PULL_SorL = 3f;					// 引き判定用係数
    /// <summary>
    /// Passed as the first two range arguments of GetAroundInfo in GetSideDemandFromTargetX_far and
    /// GetPullStaFromSideDemand.
    /// </summary>
    private const float LR_DIST_RANGE = 3.0939999f;							// 周囲を調べる幅

    private const float GO_TEXT_DISP_TIME = 3000f;		// コメントを表示させる時間

    /// <summary>
    /// These other singletons are captured once in the constructor and held for the life of this
    /// instance.
    /// </summary>
    private CRsRaceInitData		    m_inInitData;		// 初期設定データ
    private CGeneralPurpose		    m_inGene;			// 汎用処理
    private CHorseCondition			m_inHorseCondition;	// 能力グループ
    private CHorseMove				m_inHorseMove;		// 移動グループ
    private CHorseSpeed				m_inHorseSpeed;		// 速度グループ
    private CHorseTegotae			m_inHorseTegotae;	// 手応えグループ
    private CItidori				m_inItidori;		// 位置取りグループ
    private CPace				    m_inPace;			// ペースグループ
    private CProcessUnit				m_inProcessUnit;	// 処理時間管理
    /// <summary>
    /// Counted after InitComHabit may have rewritten habits. CtrlDotyuThink uses a count above one
    /// to make a special head horse that is not at OONIGE give up position-taking.
    /// </summary>
    private int							m_SpecialHeadNum;			// 逃げ馬の数
    /// <summary>
    /// Special tail counterpart: with more than one, a special tail horse not at OOREAR gives up
    /// position-taking in CtrlDotyuThink.
    /// </summary>
    private int							m_SpecialTailNum;			// 追込馬の数
    /// <summary>
    /// Race-wide extra spurt distance, computed once by GetSpartCorDist and added to GetSpartDist
    /// in isSpartTiming.
    /// </summary>
    private int							m_iSpartCorDist;	// コーナー位置のスパート距離
    /// <summary>
    /// Mean of m_fBaseTargetSpd over non-cancelled horses. It is fixed at construction and used as
    /// the centre of the ITIDORI speed band.
    /// </summary>
    private float						m_fAveBaseTargetSpd;// 全馬の平均基本走行ペース

    /// <summary>
    /// Every per-horse array below holds 18 slots indexed by horse number, so GetHorseNum must not
    /// exceed 18. Cancelled horses keep their default values.
    /// </summary>
    private int[]						m_eComSta = new int[18];		// 現在の相手の(コンピュータ)状態
    /// <summary>
    /// Action for the current think tick. MainOnFrame resets it to NON before each think and clears
    /// the values 3 to 7 every frame.
    /// </summary>
    private CActionStatus.ACT_STA[]		m_eComActSta = new CActionStatus.ACT_STA[18];		// 相手(コンピュータ)の騎手指示
    /// <summary>
    /// Left or right pull for the current think tick, reset to NON together with the action.
    /// </summary>
    private CActionStatus.ACT_LR_PULL[]	m_eComPullSta = new CActionStatus.ACT_LR_PULL[18];		// 相手(コンピュータ)の進路指示
    private int[]						m_eComSideDemand = new int[18];	// コンピュータ外向き要求
    /// <summary>
    /// Countdown before GetSideDemandAvoidAre acts again, started from and reset to ARE_WAIT_CNT.
    /// </summary>
    private int[]						m_iAreWaitCnt = new int[18];			// 荒れ回避待ち
    /// <summary>
    /// Shared by SearchMoveAble and CtrlCourseRobThink, and each decrements it. A horse that passes
    /// through both in one tick therefore counts down twice.
    /// </summary>
    private int[]						m_iSearchCnt = new int[18];			// 進路探索時間
    /// <summary>
    /// Cooldown counters. They are set to ITIDORI_WAIT_CNT or DOTYU_WAIT_CNT after a correction and
    /// decremented once per think tick of that state.
    /// </summary>
    private int[]						m_iItidoriUpdownCnt = new int[18];		// 位置取りＵＰＤＯＷＮ間隔
    private int[]						m_iDotyuUpdownCnt = new int[18];		// 道中ＵＰＤＯＷＮ間隔
    /// <summary>
    /// Turns true in DOTYU after 500 of distance, or once the target speed falls under base plus
    /// 20. It is never cleared.
    /// </summary>
    private bool[]						m_bCourseRobFlg = new bool[18];		// コース取りを行うかどうか
    /// <summary>
    /// Target speed stored by isBagundumeTiming when it returns true; CtrlBagundumeThink pushes
    /// until the horse's target speed reaches it.
    /// </summary>
    private float[]						m_fBagundumeSpd = new float[18];		// ばぐんだめ走りの走行目標速度
    /// <summary>
    /// Together with m_iWhipCnt this drives the SPART cycle. A value of -1 marks the inactive
    /// counter, and a positive value counts the remaining ticks of its phase.
    /// </summary>
    private int[]						m_iShigokiCnt = new int[18];			// しごき継続カウント
    /// <summary>
    /// Starts at -1 so that the first SPART tick at speed begins a whip phase.
    /// </summary>
    private int[]						m_iWhipCnt = new int[18];				// ムチ叩く回数
    private int[]						m_iPaceJudge = new int[18];			// 馬のペース判定
    /// <summary>
    /// Every horse gets the same value, since GetPaceInf ignores its argument. It is added straight
    /// onto the dash and base target speeds.
    /// </summary>
    private int[]						m_iPaceInf = new int[18];			// 馬のペース予想
    private int[]						m_iSpartJudge = new int[18];			// 馬のスパート開始判定係数

    /// <summary>
    /// Planned position per horse from InitComItidori, read back in CtrlItidoriThink through
    /// GetItidoriFromDetails.
    /// </summary>
    private CItidori.ItidoriDetails[]	m_eComItidori = new CItidori.ItidoriDetails[18];		// 指示する馬の自然な位置取り
    private CStart.JudgeType[]			m_eComStartJudge = new CStart.JudgeType[18];		// 指示する馬のスタート判定

    /// <summary>
    /// Speed the DASH state pushes toward; reaching it moves the horse to ITIDORI.
    /// </summary>
    private float[]						m_fDashTargetSpd = new float[18];		// 馬の巡航目標速度
    /// <summary>
    /// Base cruising speed without the first-400 habit term; GetBaseTargetSpd adds that term when
    /// it applies.
    /// </summary>
    private float[]						m_fBaseTargetSpd = new float[18];		// 馬の基本走行時目標速度
    /// <summary>
    /// Rolled once from the jockey positioning value. CtrlDotyuThink only corrects position while
    /// it is true, and may clear it for special head or tail horses.
    /// </summary>
    private bool[]						m_bItidoriOnFlg = new bool[18];		// 馬の位置取り実行フラグ
    /// <summary>
    /// Rolled per horse in InitTactTopPriority; only the PACE value changes anything, and only
    /// inside InitComItidori.
    /// </summary>
    private int[]						m_eTactTopPriority = new int[18];				// 最上位戦術展開
    /// <summary>
    /// Read by InitTactSikake and InitComItidori, so it must be set before either of them runs for
    /// the same horse.
    /// </summary>
    private int[]						m_eTactPaceExpect = new int[18];				// ペース予測
    /// <summary>
    /// Always NO_ADHERE from InitTactItidori, which makes InitComHabit and InitComItidori take
    /// their habit-based branches.
    /// </summary>
    private int[]						m_eTactItidori = new int[18];					// 位置取り戦術
    /// <summary>
    /// Selects the offset of the X_far target in CtrlCourseRobThink.
    /// </summary>
    private int[]						m_eTactCrsRob = new int[18];					// コース取り戦術
    private int[]						m_eTactLastCorner = new int[18];				// 最終コーナーコース取り戦術
    private int[]						m_eTactSikake = new int[18];					// 仕掛けタイミング戦術
    /// <summary>
    /// Rest distance recorded when the horse entered SPART. It stays 0 before that and is returned
    /// by GetSpartedDist.
    /// </summary>
    private float[]						m_fSpartDist = new float[18];		// スパート距離
    private float[]						m_fSpartChkDist = new float[18];		// スパート距離チェック用

    // 下記の初期化は InitTbl()のところでやって下さい.

    private int[,]						m_iPaceInfHabit = new int[4, 4];	// ペース予想テーブル１

    /// <summary>
    /// Indexed by the horse's current CItidori.ItidoriDetails value in GetSpartDist. It is one
    /// entry longer than the tactic count so that index 10 exists.
    /// </summary>
    private int[]						m_iSpartBaseDistTbl = new int[TACT_ITIDORI_NUM+1];	// スパート開始距離基本値テーブル(位置取り)
    /// <summary>
    /// One entry per 200 of race distance starting at 1000, interpolated by GetSpartCorDist.
    /// </summary>
    private int[]						m_iSpartCorDistTbl = new int[16];	// スパート開始距離コーナー位置加算テーブル
    /// <summary>
    /// Indexed by the CPace.PaceDetails value in GetSpartDist, which can reach 6. InitTbl fills
    /// entries 0 to 3 through the pace-expect constants, used only as indices.
    /// </summary>
    private int[]						m_iSpartCorPaceTbl = new int[7];	// スパート開始距離コーナー位置(ペース予想)加算テーブル

    /// <summary>
    /// Rows are the ground info value 0 or 1; columns are the 200-step race distance bucket, as in
    /// m_fBaseTargetSpdTbl.
    /// </summary>
    private float[,]					m_fDashTargetSpdTbl = new float[2, 16];	// 巡航目標速度基本値テーブル
    /// <summary>
    /// Rows by ground info, with 14 columns indexed by the HabitDetail value in InitDashTargetSpd.
    /// </summary>
    private float[,]					m_fDashHabitCorTbl = new float[2, 14];	// 性格による巡航目標速度加算テーブル
    private float[,]					m_fBaseTargetSpdTbl = new float[2, 16];	// 基本走行時目標速度基本値テーブル
    /// <summary>
    /// Rows by ground info, columns by Habit value; GetBaseTargetSpd applies it only during the
    /// first 400.
    /// </summary>
    private float[,]					m_fBaseHabitCorTbl = new float[2, 4];	// 性格(脚質まで)による基本走行時目標速度加算テーブル

    /// <summary>
    /// Runs once, through Instance. The tables come first because the Init methods read them. The
    /// first loop fixes priority and position tactics and rewrites computer habits. The second loop
    /// must run after it, because InitTactPaceExpect, GetPaceInf and the tactic methods scan or
    /// read every horse's final habit.
    /// </summary>
    private CComThink() {
        m_inInitData = CRsRaceInitData.Instance();
        m_inGene = CGeneralPurpose.Instance();
        m_inHorseCondition = CHorseCondition.Instance();
        m_inHorseMove = CHorseMove.Instance();
        m_inHorseSpeed = CHorseSpeed.Instance();
        m_inHorseTegotae = CHorseTegotae.Instance();
        m_inItidori = CItidori.Instance();
        m_inPace = CPace.Instance();
        m_inProcessUnit = CProcessUnit.Instance();

        // テーブル初期化
        InitTbl();

        // Reset here because the first loop adds to them for each horse, after any habit rewrite.
        m_SpecialHeadNum = 0;
        m_SpecialTailNum = 0;

        // Cancelled horses are skipped in both loops and keep default array values, so their
        // getters return those defaults.
        for (int ii = 0; ii < m_inGene.GetHorseNum(); ii++){
            if (m_inGene.isCancel(ii)) continue;
            HorseAttribute horse_att = m_inInitData.getHorseAtt(ii);

            // 駆け引きステートに初期状態の代入を行う
            m_eComSta[ii] = COM_STA_START;
            m_eComSideDemand[ii] = SIDE_DEMAND_NON;
            m_iAreWaitCnt[ii] = ARE_WAIT_CNT;
            m_iSearchCnt[ii] = 0;
            m_bCourseRobFlg[ii] = false;
            m_iItidoriUpdownCnt[ii] = 0;
            m_iDotyuUpdownCnt[ii] = 0;
            m_fBagundumeSpd[ii] = 0f;
            m_iShigokiCnt[ii] = 0;
            // Set to -1 rather than 0 so that CtrlSpartThink sees shigoki 0 with whip -1 and opens
            // with a whip phase.
            m_iWhipCnt[ii] = -1;
            // 戦術ステートを初期化(共通)
            m_eTactTopPriority[ii] = InitTactTopPriority(ii);
            // Priority and position tactic are set before the habit rewrite below, which reads
            // m_eTactItidori.
            m_eTactItidori[ii] = InitTactItidori(ii);
            m_fSpartDist[ii] = 0f;

            // コンピュータの性格を位置取り戦術から初期化
            if (m_inGene.isCom(ii)) {
                // With m_eTactItidori at NO_ADHERE this resolves to the horse's own habit.
                HorseAttribute.Habit habit = InitComHabit(ii);
                horse_att.habit = habit;
            }
            if (horse_att.isSpecialHead()) m_SpecialHeadNum++;
            if (horse_att.isSpecialTail()) m_SpecialTailNum++;
        }

        // Summed in the second loop and divided by the non-cancelled count below to get
        // m_fAveBaseTargetSpd.
        float ave_base_targetspd = 0f;
        for (int ii = 0; ii < m_inGene.GetHorseNum(); ii++){
            if (m_inGene.isCancel(ii)) continue;

            // 戦術ステートを初期化
            m_eTactPaceExpect[ii] = InitTactPaceExpect(ii);
            // The course and last-corner tactics read the habits fixed in the first loop.
            m_eTactCrsRob[ii] = InitTactCrsRob(ii);
            m_eTactLastCorner[ii] = InitTactLastCorner(ii);
            // Reads the pace expectation set just above: HIGH gives a late move, SLOW an early
            // one, and anything else a standard one.
            m_eTactSikake[ii] = InitTactSikake(ii);

            // 判定データの初期化
            m_iPaceJudge[ii] = GetPaceJudge(ii);
            // m_iPaceInf must be set before the two target speed methods below, which add it. The
            // pace and spurt judges are random rolls made once per race.
            m_iPaceInf[ii] = GetPaceInf(ii);
            m_iSpartJudge[ii] = GetSpartJudge(ii);

            // 各人目標値の初期化
            m_eComItidori[ii] = InitComItidori(ii);
            // InitComItidori just above reads the priority and pace tactics. This call also moves
            // the horse's state from START to DASH, besides returning the start judge.
            m_eComStartJudge[ii] = InitComStartJudge(ii);
            m_fDashTargetSpd[ii] = InitDashTargetSpd(ii);
            m_fBaseTargetSpd[ii] = InitBaseTargetSpd(ii);
            ave_base_targetspd += m_fBaseTargetSpd[ii];
            m_bItidoriOnFlg[ii] = InitItidoriOn(ii);
        }
        // Race-wide values are computed after the loop, since the average needs every horse's base
        // target speed.
        m_iSpartCorDist = GetSpartCorDist();
        // Divides by the non-cancelled count, matching the horses that were summed.
        m_fAveBaseTargetSpd = ave_base_targetspd / m_inGene.GetHorseNumExcCancel();
    }

    /// <summary>
    /// Created lazily by Instance and dropped by Destroy.
    /// </summary>
    static private CComThink pInstance = null;	// シングルトンインスタンス

    // 相手(コンピュータ)の騎手指示を取得
    public CActionStatus.ACT_STA GetComActSta(int horse_no) {
        return m_eComActSta[horse_no];
    }

    // 相手(コンピュータ)の進路指示を取得
    public CActionStatus.ACT_LR_PULL GetComPullSta(int horse_no) {
        return m_eComPullSta[horse_no];
    }

    // 指示する馬のスタート判定を取得
    public CStart.JudgeType GetComStartJudge(int horse_no) {
        return m_eComStartJudge[horse_no];
    }

    // 現在の相手(コンピュータ)の状態を取得
    public int GetComSta(int horse_no) {
        // Returns one of the COM_STA_ codes 0 to 5.
        return m_eComSta[horse_no];
    }

    // 指示する馬の自然な位置取りを取得
    public CItidori.ItidoriDetails GetComItidori(int horse_no) {
        return m_eComItidori[horse_no];
    }

    // 馬の巡航目標速度を取得
    public float GetDashTargetSpd(int horse_no) {
        return m_fDashTargetSpd[horse_no];
    }

    // 馬のスパート距離を取得
    public float GetSpartedDist(int horse_no) {
        // Rest distance at which SPART began, or 0 until then.
        return m_fSpartDist[horse_no];
    }

    // 道中位置取り指示
    public bool GetDotyuItidoriFlg(int horse_no) {
        // Jockey positioning roll made at construction. CtrlDotyuThink can switch it off for a
        // special head or tail horse mid-race.
        return m_bItidoriOnFlg[horse_no];
    }

    public void OnDestroy() {
    }

    // シングルトンインスタンスを取得
    public static CComThink Instance() {
        // The constructor reads the race init data and the other singletons, so those must be
        // ready before the first call in a race.
        if (pInstance == null) pInstance = new CComThink();
        return pInstance;
    }

    // シングルトンインスタンスの破棄
    public static void Destroy() {
        if (pInstance != null) pInstance.OnDestroy();
        // After this, the next Instance call rebuilds every tactic with fresh random rolls.
        pInstance = null;
    }

    // テーブル類の初期化
    void InitTbl()
    {
        // ペース予想テーブル１初期化
        m_iPaceInfHabit[3, 0] = 10;
        // Rows are the Habit value GetPaceInf picks, and columns the count bucket it derives. Row
        // 2 with 5 to 9 horses gives 20; row 0 with 10 or more gives -80.
        m_iPaceInfHabit[3, 1] = 10;
        m_iPaceInfHabit[3, 2] = 10;
        m_iPaceInfHabit[3, 3] = 10;
        m_iPaceInfHabit[2, 0] = 5;
        m_iPaceInfHabit[2, 1] = 10;
        m_iPaceInfHabit[2, 2] = 20;
        m_iPaceInfHabit[2, 3] = 40;
        m_iPaceInfHabit[1, 0] = -10;
        m_iPaceInfHabit[1, 1] = -20;
        m_iPaceInfHabit[1, 2] = -40;
        m_iPaceInfHabit[1, 3] = -60;
        m_iPaceInfHabit[0, 0] = -20;
        m_iPaceInfHabit[0, 1] = -40;
        m_iPaceInfHabit[0, 2] = -60;
        m_iPaceInfHabit[0, 3] = -80;

        // スパート開始距離基本値テーブル初期化
        m_iSpartBaseDistTbl[TACT_ITIDORI_OONIGE] = 0;
        // Every entry is 0, so the position term in GetSpartDist adds nothing. Index 10 is written
        // because the array has TACT_ITIDORI_NUM+1 entries.
        m_iSpartBaseDistTbl[TACT_ITIDORI_ANYWAY_NIGE] = 0;
        m_iSpartBaseDistTbl[TACT_ITIDORI_POSSIBLE_NIGE] = 0;
        m_iSpartBaseDistTbl[TACT_ITIDORI_FRONT] = 0;
        m_iSpartBaseDistTbl[TACT_ITIDORI_CENTER] = 0;
        m_iSpartBaseDistTbl[TACT_ITIDORI_REAR] = 0;
        m_iSpartBaseDistTbl[TACT_ITIDORI_MARK] = 0;
        m_iSpartBaseDistTbl[TACT_ITIDORI_NO_ADHERE] = 0;
        m_iSpartBaseDistTbl[TACT_ITIDORI_PACE] = 0;
        m_iSpartBaseDistTbl[10] = 0;

        // スパート開始距離コーナー位置加算テーブル初期化
        m_iSpartCorDistTbl[0] = 0;
        // Every entry is 0, so GetSpartCorDist returns 0 for any distance. TACT_ITIDORI_NUM only
        // supplies the index 10 here.
        m_iSpartCorDistTbl[1] = 0;
        m_iSpartCorDistTbl[2] = 0;
        m_iSpartCorDistTbl[3] = 0;
        m_iSpartCorDistTbl[4] = 0;
        m_iSpartCorDistTbl[5] = 0;
        m_iSpartCorDistTbl[6] = 0;
        m_iSpartCorDistTbl[7] = 0;
        m_iSpartCorDistTbl[8] = 0;
        m_iSpartCorDistTbl[9] = 0;
        m_iSpartCorDistTbl[TACT_ITIDORI_NUM] = 0;
        m_iSpartCorDistTbl[11] = 0;
        m_iSpartCorDistTbl[12] = 0;
        m_iSpartCorDistTbl[13] = 0;
        m_iSpartCorDistTbl[14] = 0;
        m_iSpartCorDistTbl[15] = 0;

        // スパート開始距離コーナー位置(ペース予想)加算テーブル初期化
        m_iSpartCorPaceTbl[TACT_PACE_EXPECT_NON] = 0;
        // Spurt distance added by race pace, from 100 at index 1 down to -60 at index 6. A race
        // whose PaceDetails value is 1 therefore starts spurting 160 earlier than one at 6.
        m_iSpartCorPaceTbl[TACT_PACE_EXPECT_SLOW] = 100;
        m_iSpartCorPaceTbl[TACT_PACE_EXPECT_MIDDLE] = 50;
        m_iSpartCorPaceTbl[TACT_PACE_EXPECT_HIGH] = 15;
        m_iSpartCorPaceTbl[4] = -15;
        m_iSpartCorPaceTbl[5] = -30;
        m_iSpartCorPaceTbl[6] = -60;

        // 巡航目標速度基本値テーブル初期化
        m_fDashTargetSpdTbl[0, 0] = 6302.9f;
        // Both ground rows hold the same value in all 16 buckets, so the interpolation in
        // InitDashTargetSpd returns 6302.9 for any distance.
        m_fDashTargetSpdTbl[0, 1] = 6302.9f;
        m_fDashTargetSpdTbl[0, 2] = 6302.9f;
        m_fDashTargetSpdTbl[0, 3] = 6302.9f;
        m_fDashTargetSpdTbl[0, 4] = 6302.9f;
        m_fDashTargetSpdTbl[0, 5] = 6302.9f;
        m_fDashTargetSpdTbl[0, 6] = 6302.9f;
        m_fDashTargetSpdTbl[0, 7] = 6302.9f;
        m_fDashTargetSpdTbl[0, 8] = 6302.9f;
        m_fDashTargetSpdTbl[0, 9] = 6302.9f;
        m_fDashTargetSpdTbl[0, TACT_ITIDORI_NUM] = 6302.9f;
        m_fDashTargetSpdTbl[0, 11] = 6302.9f;
        m_fDashTargetSpdTbl[0, 12] = 6302.9f;
        m_fDashTargetSpdTbl[0, 13] = 6302.9f;
        m_fDashTargetSpdTbl[0, 14] = 6302.9f;
        m_fDashTargetSpdTbl[0, 15] = 6302.9f;
        m_fDashTargetSpdTbl[1, 0] = 6302.9f;
        m_fDashTargetSpdTbl[1, 1] = 6302.9f;
        m_fDashTargetSpdTbl[1, 2] = 6302.9f;
        m_fDashTargetSpdTbl[1, 3] = 6302.9f;
        m_fDashTargetSpdTbl[1, 4] = 6302.9f;
        m_fDashTargetSpdTbl[1, 5] = 6302.9f;
        m_fDashTargetSpdTbl[1, 6] = 6302.9f;
        m_fDashTargetSpdTbl[1, 7] = 6302.9f;
        m_fDashTargetSpdTbl[1, 8] = 6302.9f;
        m_fDashTargetSpdTbl[1, 9] = 6302.9f;
        m_fDashTargetSpdTbl[1, TACT_ITIDORI_NUM] = 6302.9f;
        m_fDashTargetSpdTbl[1, 11] = 6302.9f;
        m_fDashTargetSpdTbl[1, 12] = 6302.9f;
        m_fDashTargetSpdTbl[1, 13] = 6302.9f;
        m_fDashTargetSpdTbl[1, 14] = 6302.9f;
        m_fDashTargetSpdTbl[1, 15] = 6302.9f;

        // 性格による巡航目標速度加算テーブル初期化
        m_fDashHabitCorTbl[0, 0] = -720f;
        // Ground row 0 rises by 80 per HabitDetail step, from -720 to 320. Row 1 runs from -400 to
        // 500, with some repeated steps.
        m_fDashHabitCorTbl[0, 1] = -640f;
        m_fDashHabitCorTbl[0, 2] = -560f;
        m_fDashHabitCorTbl[0, 3] = -480f;
        m_fDashHabitCorTbl[0, 4] = -400f;
        m_fDashHabitCorTbl[0, 5] = -320f;
        m_fDashHabitCorTbl[0, 6] = -240f;
        m_fDashHabitCorTbl[0, 7] = -160f;
        m_fDashHabitCorTbl[0, 8] = -80f;
        m_fDashHabitCorTbl[0, 9] = 0f;
        m_fDashHabitCorTbl[0, TACT_ITIDORI_NUM] = 80f;
        m_fDashHabitCorTbl[0, 11] = 160f;
        m_fDashHabitCorTbl[0, 12] = 240f;
        m_fDashHabitCorTbl[0, 13] = 320f;
        m_fDashHabitCorTbl[1, 0] = -400f;
        m_fDashHabitCorTbl[1, 1] = -320f;
        m_fDashHabitCorTbl[1, 2] = -240f;
        m_fDashHabitCorTbl[1, 3] = -240f;
        m_fDashHabitCorTbl[1, 4] = -160f;
        m_fDashHabitCorTbl[1, 5] = -80f;
        m_fDashHabitCorTbl[1, 6] = 0f;
        m_fDashHabitCorTbl[1, 7] = 0f;
        m_fDashHabitCorTbl[1, 8] = 80f;
        m_fDashHabitCorTbl[1, 9] = 160f;
        m_fDashHabitCorTbl[1, TACT_ITIDORI_NUM] = 240f;
        m_fDashHabitCorTbl[1, 11] = 240f;
        m_fDashHabitCorTbl[1, 12] = 320f;
        // Reuses the 500 distance constant as a speed addition for ground 1, HabitDetail 13.
        m_fDashHabitCorTbl[1, 13] = TO_DOTYU_STA_FORCE;

        // 基本走行時目標速度基本値テーブル初期化
        m_fBaseTargetSpdTbl[0, 0] = 6232.9f;
        // Base speed is flat at 6232.9, 70 below the dash table, for both grounds and every
        // distance bucket.
        m_fBaseTargetSpdTbl[0, 1] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 2] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 3] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 4] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 5] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 6] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 7] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 8] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 9] = 6232.9f;
        m_fBaseTargetSpdTbl[0, TACT_ITIDORI_NUM] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 11] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 12] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 13] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 14] = 6232.9f;
        m_fBaseTargetSpdTbl[0, 15] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 0] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 1] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 2] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 3] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 4] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 5] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 6] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 7] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 8] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 9] = 6232.9f;
        m_fBaseTargetSpdTbl[1, TACT_ITIDORI_NUM] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 11] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 12] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 13] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 14] = 6232.9f;
        m_fBaseTargetSpdTbl[1, 15] = 6232.9f;

        // 性格による基本走行時目標速度加算テーブル初期化
        m_fBaseHabitCorTbl[0, 3] = 0f;
        // Early-race habit correction: ground 0 runs from 0 down to -90 and ground 1 from 20 down
        // to -10, going from column 3 to column 0.
        m_fBaseHabitCorTbl[0, 2] = -30f;
        m_fBaseHabitCorTbl[0, 1] = -60f;
        m_fBaseHabitCorTbl[0, 0] = -90f;
        m_fBaseHabitCorTbl[1, 3] = 20f;
        m_fBaseHabitCorTbl[1, 2] = 10f;
        m_fBaseHabitCorTbl[1, 1] = 0f;
        m_fBaseHabitCorTbl[1, 0] = -10f;
    }

    // 毎フレーム駆け引き用に再計算する必要のある情報を計算
    public void MainOnFrame()
    {
        // レース中のみ
        if (!m_inGene.isRace() && !m_inGene.isGoaled()) return;

        // Runs every frame while racing or after the goal, but the think logic below only fires on
        // each horse's 24-frame turn.
        for (int ii = 0; ii < m_inGene.GetHorseNum(); ii++){
            if (m_inGene.isCancel(ii)) continue;	// キャンセルは反応無し
            // Until the start motion ends, a horse's action and pull are left untouched.
            if (!CMotionMain.Instance().isStartMotEnd(ii)) continue;	// スタート終了待ち

            // Finished horses get NON for both outputs on every frame.
            if (m_inGene.isGoal(ii)) {
                m_eComActSta[ii] = CActionStatus.ACT_STA.NON;
                m_eComPullSta[ii] = CActionStatus.ACT_LR_PULL.NON;
                continue;
            }
            // 範囲内の騎手指示は毎フレーム解除
            if (Define.isInside((int)m_eComActSta[ii], 3, 7)) {
                // Action values 3 to 7 per Define.isInside are cleared every frame, so they last a
                // single frame. Other actions persist until the next think tick.
                m_eComActSta[ii] = CActionStatus.ACT_STA.NON;
            }

            // Between turns the horse keeps the action and pull from its last think.
            if (!m_inProcessUnit.is24FrameProcessTiming(ii)) continue;	// 24フレームごと
            // Cleared before thinking, because the Ctrl methods test for NON to know whether an
            // earlier step already issued an instruction.
            m_eComActSta[ii] = CActionStatus.ACT_STA.NON;
            m_eComPullSta[ii] = CActionStatus.ACT_LR_PULL.NON;

            // ヨレていたら戻す指示を出し、
            // 他の指示をしない
            if (ThinkYoreRecovery(ii)) continue;

            // 駆け引きステート
            switch (m_eComSta[ii]) {
                // No work for START: every non-cancelled horse was moved to DASH by
                // InitComStartJudge during construction.
                case COM_STA_START:
                    break;
                case COM_STA_DASH:
                    CtrlDashThink(ii);
                    break;
                case COM_STA_ITIDORI:
                    CtrlItidoriThink(ii);
                    break;
                case COM_STA_DOTYU:
                    CtrlDotyuThink(ii);
                    break;
                case COM_STA_BAGUNDUME:
                    CtrlBagundumeThink(ii);
                    break;
                case COM_STA_SPART:
                    CtrlSpartThink(ii);
                    break;

                default:
                    // Only reachable if m_eComSta holds a value outside 0 to 5.
                    Assertion.Assert(false);
                    break;
            }

        }
    }

    // スパートを繰り出す距離を計算
    public int GetSpartDist(int horse_no)
    {
        int num ;
        int tegotae;
        int ret_spart;

        tegotae = m_inHorseTegotae.GetTegotae(horse_no);
        ret_spart = 0;

        float distspd = m_inHorseSpeed.GetRunSpd(horse_no);
        float limitspd = m_inHorseSpeed.GetLimitSpd(horse_no);
        float uptospd = m_inHorseSpeed.GetSigokiLimitSpd(horse_no);
        float bestspd = m_inHorseSpeed.GetBestSpd(horse_no);

        float updist = uptospd - distspd;
        int accel = m_inInitData.getHorseAtt(horse_no).accel;
        num = (int)(updist / (accel * 0.025f));

        float incvspd = distspd + updist/2f;

        float realspd = m_inHorseSpeed.GetRealSpdAddInf(horse_no, incvspd);
        int adv_move_val = (int) (m_inHorseMove.GetAdvanceMoveVal(realspd) * num);

        int tegot_dec = m_inHorseTegotae.GetNowTegotaeDec(horse_no);
        int tegot_dec_max = (int) (1000f + (uptospd - bestspd)/(limitspd - bestspd)*
                            (m_inHorseTegotae.GetLimitSpdDec1(horse_no) - 1000));
        int tegot_ave = (tegot_dec_max + 900)/2;
        int base_tegot_dec = (tegot_dec + tegot_dec_max)/2;
        int adv_seq = base_tegot_dec * adv_move_val;
        tegotae -= adv_seq;
        if (500000 <= tegotae) {
            int num2 = (tegotae - 500000)/tegot_dec_max;
            int num3 = 500000/tegot_ave;
            ret_spart = adv_move_val + num2 + num3;
        }
        else {
            // ゼロ除算防止
            if (tegot_ave == 0) tegot_ave = 1;
            ret_spart = adv_move_val + tegotae/tegot_ave;
        }

        // The returned distance is built from 300 plus the corrections below. A computer horse 20
        // behind the leader, in a race at pace index 1, gets 300 + 100 + 25 + 0 + 100 = 525.
        ret_spart = 300;

        // 先頭との距離差による補正
        int no_front;
        int me_front;
        // Rank 0 is the leader; the GetRestDist values are cast to int before subtracting.
        no_front = (int)m_inGene.GetRestDist(m_inGene.GetHorseNoFromRank(0));
        me_front = (int)m_inGene.GetRestDist(horse_no);
        // Adds five per unit of distance behind the leader; the leader itself adds 0.
        ret_spart += (me_front - no_front) * 5;

        // プレイヤー馬かコンピュータ馬か
        if (m_inGene.isPlayer(horse_no)) {
            // Player horses spurt 25 earlier than computer horses.
            ret_spart += 50;
        }
        else {
            ret_spart += 25;
        }

        // 自然位置取り、ペースによる場所ごとの追加分
        CItidori.ItidoriDetails itidori;
        // Uses the position the horse holds right now, not its planned m_eComItidori.
        itidori = m_inItidori.GetItidoriDetails(horse_no);
        ret_spart += m_iSpartBaseDistTbl[(int)itidori];
        CPace.PaceDetails pace = m_inPace.GetPaceDetails();
        // PaceDetails indexes m_iSpartCorPaceTbl directly, so its value must stay within 0 to 6.
        ret_spart += m_iSpartCorPaceTbl[(int)pace];

        return ret_spart;
    }

    //==============================================
    // 戦術ステートの初期化

    // 最上位戦術展開を初期化
    int InitTactTopPriority(int horse_no)
    {
        // One jockey pace roll: passing gives PACE priority, failing gives ITIDORI.
        int gimic_jud = m_inInitData.GetJkyPaceJudge(horse_no);
        // 騎手情報から判定
        return Define.PerCheck(gimic_jud) ? TACT_TOP_PRIORITY_PACE : TACT_TOP_PRIORITY_ITIDORI;
    }

    // ペース予測を初期化
    int InitTactPaceExpect(int horse_no)
    {
        // Counts every non-cancelled horse into special head runners, other HEAD horses or PRECEDE
        // horses, with each horse in at most one group.
        int cnt_tacktica = 0;
        int cnt_tackhabit = 0;
        int cnt_paceinfhabit = 0;
        // Used for the two-thirds and one-quarter field-size thresholds below.
        int numHorseExcCancel = m_inGene.GetHorseNumExcCancel();

        // The same jockey pace value gates both HIGH and SLOW, each with its own roll.
        int gimic_jud = m_inInitData.GetJkyPaceJudge(horse_no);

        // 全キャラを走査し、特殊逃げ馬・逃げ馬・先行馬を数える
        for (int ii = 0; ii < m_inGene.GetHorseNum(); ii++){
            if (m_inGene.isCancel(ii)) continue;
            if (m_inInitData.getHorseAtt(ii).isSpecialHead()) {
                cnt_tacktica++;
            }
            else if (m_inInitData.getHorseAtt(ii).habit == HorseAttribute.Habit.HEAD) {
                cnt_tackhabit++;
            }
            else if (m_inInitData.getHorseAtt(ii).habit == HorseAttribute.Habit.PRECEDE) {
                cnt_paceinfhabit++;
            }
        }

        // 前に行く馬の数でペース予想を計算
        if (cnt_tacktica*2 + cnt_tackhabit*1 >= 5
                || cnt_tacktica + cnt_tackhabit + cnt_paceinfhabit >= numHorseExcCancel*2f/3f) {
            // HIGH needs a passing roll plus either a weighted count of 5 or more, where specials
            // count twice, or front runners making up two thirds of the field. Example: 12 horses
            // with 1 special, 2 HEAD and 5 PRECEDE give weight 4 and 8 front runners, which meets
            // the threshold of 8.
            if (Define.PerCheck(gimic_jud)) return TACT_PACE_EXPECT_HIGH;
        }
        if (cnt_tacktica*2 + cnt_tackhabit*1 <= 2
                || cnt_tacktica + cnt_tackhabit + cnt_paceinfhabit <= numHorseExcCancel/4f) {
            // Also reached when the HIGH roll fails. In the example above, weight 4 exceeds 2 and
            // 8 exceeds 3, so that horse ends at MIDDLE.
            if (Define.PerCheck(gimic_jud)) return TACT_PACE_EXPECT_SLOW;
        }

        // MIDDLE whenever neither condition holds or its roll fails.
        return TACT_PACE_EXPECT_MIDDLE;
    }

    // 位置取り戦術を初期化
    private int InitTactItidori(int horse_no)
    {
        // 性格を考えずに自然な位置取りを行おうとする
        return TACT_ITIDORI_NO_ADHERE;
    }

    // コース取り戦術を初期化
    int InitTactCrsRob(int horse_no)
    {
        // Checks run in a fixed order and the first match wins. A HEAD horse goes inside whatever
        // abilities it has.
        HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;

        // 逃げ
        if (habit == HorseAttribute.Habit.HEAD)	return TACT_CRS_ROB_TO_IN;

        // 馬群好き
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.BAGUNZUKI)
                || CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.BAGUNDAISUKI))	return TACT_CRS_ROB_TO_HERD;

        // 経済コース・イン強襲
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.KEIZAI_COURSE)
                || CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.INKYOSYU))	return TACT_CRS_ROB_TO_IN;

        // 馬群割り・馬群突破
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.BAGUN_WARI) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.BAGUN_TOPPA)) {
            // Herd-splitting abilities are tested before the jockey roll, so they override the
            // PRECEDE roll below.
            return TACT_CRS_ROB_TO_HERD;
        }


        //上記に該当しない場合の判定準備
        int judge = m_inInitData.GetJkyPositioning(horse_no);

        // 先行
        if (habit == HorseAttribute.Habit.PRECEDE)	return Define.PerCheck(judge) ? TACT_CRS_ROB_TO_IN : TACT_CRS_ROB_TO_HERD;


        // 最大ハンデ馬・外から一気
        if (m_inGene.maxFHHorseNo == horse_no) return TACT_CRS_ROB_TO_OUT;
        // Outside-run abilities, like the top free-handicap horse checked just before, skip the
        // jockey roll and always target the outside.
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.OOSOTOIKKI) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.GOUKYAKU_KYOSYU)) {
            return TACT_CRS_ROB_TO_OUT;
        }

        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.SINNGARIIKKI) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.DOTOU)) {
            return TACT_CRS_ROB_TO_OUT;
        }


        // 差し
        if (habit == HorseAttribute.Habit.BEHIND) {
            // BEHIND horses roll the jockey positioning value: a pass goes inside, a fail gives
            // NO_ADHERE.
            return Define.PerCheck(judge) ? TACT_CRS_ROB_TO_IN : TACT_CRS_ROB_NO_ADHERE;
        }

        // 追込
        if (habit == HorseAttribute.Habit.TAIL) {
            // TAIL horses that pass go into the herd line, and the rest fall back to NO_ADHERE.
            // Any other habit ends at IN.
            return Define.PerCheck(judge) ? TACT_CRS_ROB_TO_HERD : TACT_CRS_ROB_NO_ADHERE;
        }

        // それ以外
        return TACT_CRS_ROB_TO_IN;
    }

    // 最終コーナーコース取り戦術を初期化
    int InitTactLastCorner(int horse_no)
    {
        // Uses the same first-match order as InitTactCrsRob, but the roll uses the jockey state
        // value and PRECEDE is judged before the outside-run abilities.
        HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;

        // 逃げ
        if (habit == HorseAttribute.Habit.HEAD)	return TACT_LAST_CORNER_TO_IN;


        // 経済コース・イン強襲
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.KEIZAI_COURSE) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.INKYOSYU)) {
            return TACT_LAST_CORNER_TO_IN;
        }


        // 馬群割り・馬群突破
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.BAGUN_WARI) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.BAGUN_TOPPA)) {
            // Herd-splitting abilities cut through the herd at the last corner for any habit
            // except HEAD, which has already returned.
            return TACT_LAST_CORNER_CUT_HERD;
        }


        //上記に該当しない場合の判定準備
        int judge = m_inInitData.GetJkyState(horse_no);


        // 先行
        if (habit == HorseAttribute.Habit.PRECEDE)	return Define.PerCheck(judge) ? TACT_LAST_CORNER_NO_ADHERE : TACT_LAST_CORNER_CUT_HERD;

        // 外から一気系
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.OOSOTOIKKI) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.GOUKYAKU_KYOSYU) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.SINNGARIIKKI) ||
            CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.DOTOU) ) {
            // Reached only by horses that are not PRECEDE, so a PRECEDE horse with these abilities
            // still takes its roll above.
            return TACT_LAST_CORNER_TO_OUT;
        }

        // 差しまたは追込
        if (habit == HorseAttribute.Habit.BEHIND || habit == HorseAttribute.Habit.TAIL)	return Define.PerCheck(judge) ? TACT_LAST_CORNER_TO_OUT : TACT_LAST_CORNER_TO_IN;

        // それ以外
        return TACT_LAST_CORNER_NO_ADHERE;
    }

    // 仕掛けタイミング戦術を初期化
    int InitTactSikake(int horse_no)
    {
        // 仕掛けタイミングはペース予測に準ずる
        if (m_eTactPaceExpect[horse_no] == TACT_PACE_EXPECT_HIGH) return TACT_SIKAKE_CIR_DELAY;
        // Relies on m_eTactPaceExpect having been set earlier in the same pass of the constructor
        // loop.
        if (m_eTactPaceExpect[horse_no] == TACT_PACE_EXPECT_SLOW) return TACT_SIKAKE_CIR_EARLY;
        return TACT_SIKAKE_CIR_MATCH;
    }

    //==============================================
    // 判定情報の取得

    // ペース判定を取得
    int GetPaceJudge(int horse_no)
    {
        // 騎手情報からペース判定係数計算
        int gimic_jud = m_inInitData.GetJkyPaceJudge(horse_no);
        // Centres a roll on zero. A jockey value of 60 gives a span of 40, half of which is
        // subtracted, so a roll of 30 yields 10; a higher jockey value narrows the spread.
        int random = Define.Rand(100 - gimic_jud);
        int paceJudge = random - ((100 - gimic_jud)/2);
        return paceJudge;
    }

    // ペース予想を取得
    int GetPaceInf(int horse_no)
    {
        // フリーハンデ差と性格からペース予測係数計算
        int tacttica_plus = 0;
        int habit_plus = 0;
        int ret_pace = 0;

        // 特殊逃げ馬の判定
        for (int ii = 0; ii < m_inGene.GetHorseNum(); ii++){
            if (m_inGene.isCancel(ii)) continue;
            // Each non-cancelled horse whose head attribute equals 99 adds 15 below.
            if (m_inInitData.getHorseAtt(ii).head == 99) tacttica_plus++;
        }
        tacttica_plus *= 15;

        // その他の判定
        int[] habit_judge_num = new int[4];			// 脚質判定数
        // Only horses within 300 of the largest race free handicap are grouped by habit.
        int maxFH = m_inGene.maxFH;	// 最大のフリーハンデ
        for (int ii = 0; ii < m_inGene.GetHorseNum(); ii++){
            if (m_inGene.isCancel(ii)) continue;
            if (m_inInitData.getHorseAtt(ii).freeHandy.raceFH >= maxFH - 300) {
                HorseAttribute.Habit habit = m_inInitData.getHorseAtt(ii).habit;
                // The Habit value is used as an index into a 4-slot array, and later as the table
                // row.
                habit_judge_num[(int)habit]++;
            }
        }

        // 脚質を選択
        HorseAttribute.Habit habit_ok = HorseAttribute.Habit.HEAD;
        // Each count is compared only with the one before it, so the last index that beats its
        // predecessor wins. Counts 3, 1, 2, 0 pick index 2, and a non-increasing list keeps HEAD.
        for (int ii = 1; ii < 4; ii++) {
            if (habit_judge_num[ii-1] < habit_judge_num[ii]) {
                habit_ok = (HorseAttribute.Habit)ii;
            }
        }

        // 脚質予想テーブルからペース判定を取得
        int cnt_idx = 0;
        // Buckets the chosen habit's count: up to 1 gives 0, 2 to 4 gives 1, 5 to 9 gives 2, and
        // 10 or more gives 3.
        if (habit_judge_num[(int)habit_ok] <= 1) cnt_idx = 0;
        else if (habit_judge_num[(int)habit_ok] <= 4) cnt_idx = 1;
        else if (habit_judge_num[(int)habit_ok] <= 9) cnt_idx = 2;
        else cnt_idx = 3;
        habit_plus = m_iPaceInfHabit[(int)habit_ok, cnt_idx];

        // すべて足し込んでペース予想係数計算
        ret_pace = Define.LimitRange(tacttica_plus + habit_plus, -50, 50);
        return ret_pace;
    }

    // スパート判定係数を取得
    int GetSpartJudge(int horse_no)
    {
        float	spartJudgeMag;

        // 判定係数の倍率
        spartJudgeMag = 0.5f;

        // Takes half of a roll over 100 minus the jockey state value and flips its sign on a coin
        // toss, so a roll of 50 becomes 25 or -25.
        int gimic_jud = m_inInitData.GetJkyState(horse_no);
        int spartJudge = (int)(Define.Rand(100 - gimic_jud)*spartJudgeMag);
        if (Define.PerCheck(50f)) spartJudge *= (-1);
        return spartJudge;
    }

    // スパート距離のコーナー位置追加分を取得
    int GetSpartCorDist()
    {
        int		spurt_dist = 0;
        int		race_dist = (int)m_inInitData.GetDist();
        // One bucket per 200 from 1000. C# integer division truncates toward zero, so distances
        // from 801 to 999 also land in bucket 0, with a negative surplus.
        int		idx = (race_dist - 1000)/200;
        if ((idx < 0) || (16 <= idx)) {
            // From 4200 upward, and below 801, entry 0 is used.
            spurt_dist = m_iSpartCorDistTbl[0];
        }
        else if (idx == 15) {
            // Bucket 15, covering 4000 to 4199, has no next entry to interpolate toward.
            spurt_dist = m_iSpartCorDistTbl[15];
        }
        else {
            int surplus = (race_dist - 1000)%200;
            int corr = m_iSpartCorDistTbl[idx+1] -
                       m_iSpartCorDistTbl[idx];
            // corr/200 is integer division done before the multiply, so a difference smaller than
            // 200 between neighbours adds nothing. At 2100 with entries 0 and 400, the result is 0
            // + 2*100 = 200.
            spurt_dist = m_iSpartCorDistTbl[idx] + (corr/200)*surplus;
        }
        return spurt_dist;
    }


    //==============================================
    // 指示情報の取得


    // コンピュータの性格を書き換える
    HorseAttribute.Habit InitComHabit(int horse_no) {
        // HEAD is returned if the tactic code hits the assertion default.
        HorseAttribute.Habit	habit = HorseAttribute.Habit.HEAD;

        switch (m_eTactItidori[horse_no]) {
            case TACT_ITIDORI_NO_ADHERE:	// 習性
            case TACT_ITIDORI_PACE:
                habit = m_inInitData.getHorseAtt(horse_no).habit;
                break;
            case TACT_ITIDORI_MARK:			// 要マーク馬に付ける！
                // Copies the habit of the horse that GetMarkHorseNo names.
                habit = m_inInitData.getHorseAtt(m_inInitData.GetMarkHorseNo()).habit;
                break;

            case TACT_ITIDORI_OONIGE:		// 逃げ
            case TACT_ITIDORI_ANYWAY_NIGE:
            case TACT_ITIDORI_POSSIBLE_NIGE:
                // All three escape tactics map to HEAD.
                habit = HorseAttribute.Habit.HEAD;
                break;

            case TACT_ITIDORI_FRONT:		// 先行
                habit = HorseAttribute.Habit.PRECEDE;
                break;
            case TACT_ITIDORI_CENTER:		// 差し
                habit = HorseAttribute.Habit.BEHIND;
                break;
            case TACT_ITIDORI_REAR:			// 追込
                habit = HorseAttribute.Habit.TAIL;
                break;
            default:
                Assertion.Assert(false);
                break;
        }
        return habit;
    }

    // 指示する馬の自然な位置取りを取得。
    CItidori.ItidoriDetails InitComItidori(int horse_no)
    {
        // Stays NON when the habit detail matches none of the cases below.
        CItidori.ItidoriDetails itidori = CItidori.ItidoriDetails.NON;
        int		hosikiketu_no = 0;

        switch (m_eTactItidori[horse_no]) {
            case TACT_ITIDORI_NO_ADHERE:	// 習性
            case TACT_ITIDORI_PACE:
            case TACT_ITIDORI_MARK:			// 要マーク馬習性
                // MARK reads the marked horse's habit detail; the other two read the horse's own.
                if (m_eTactItidori[horse_no] == TACT_ITIDORI_MARK) hosikiketu_no = m_inInitData.GetMarkHorseNo();
                else hosikiketu_no = horse_no;
                // Maps HabitDetail to a position: HEAD_1 gives OONIGE, PRECEDE_1 and _2 give
                // FRONT, BEHIND_3 and _4 give BACK, TAIL_3 gives OOREAR, and so on.
                switch (m_inInitData.getHorseAtt(hosikiketu_no).habitDetail) {
                    case HorseAttribute.HabitDetail.HEAD_1:
                        itidori = CItidori.ItidoriDetails.OONIGE;
                        break;
                    case HorseAttribute.HabitDetail.HEAD_2:
                        itidori = CItidori.ItidoriDetails.NIGE_1;
                        break;
                    case HorseAttribute.HabitDetail.HEAD_3:
                        itidori = CItidori.ItidoriDetails.NIGE_2;
                        break;
                    case HorseAttribute.HabitDetail.PRECEDE_1:
                        itidori = CItidori.ItidoriDetails.FRONT;
                        break;
                    case HorseAttribute.HabitDetail.PRECEDE_2:
                        itidori = CItidori.ItidoriDetails.FRONT;
                        break;
                    case HorseAttribute.HabitDetail.PRECEDE_3:
                        itidori = CItidori.ItidoriDetails.GOOD;
                        break;
                    case HorseAttribute.HabitDetail.PRECEDE_4:
                        itidori = CItidori.ItidoriDetails.GOOD;
                        break;
                    case HorseAttribute.HabitDetail.BEHIND_1:
                        itidori = CItidori.ItidoriDetails.CENTER;
                        break;
                    case HorseAttribute.HabitDetail.BEHIND_2:
                        itidori = CItidori.ItidoriDetails.CENTER;
                        break;
                    case HorseAttribute.HabitDetail.BEHIND_3:
                        itidori = CItidori.ItidoriDetails.BACK;
                        break;
                    case HorseAttribute.HabitDetail.BEHIND_4:
                        itidori = CItidori.ItidoriDetails.BACK;
                        break;
                    case HorseAttribute.HabitDetail.TAIL_1:
                        itidori = CItidori.ItidoriDetails.REAR_2;
                        break;
                    case HorseAttribute.HabitDetail.TAIL_2:
                        itidori = CItidori.ItidoriDetails.REAR_1;
                        break;
                    case HorseAttribute.HabitDetail.TAIL_3:
                        itidori = CItidori.ItidoriDetails.OOREAR;
                        break;
                }
                break;
            case TACT_ITIDORI_OONIGE:	// 大逃げ
                itidori = CItidori.ItidoriDetails.OONIGE;
                break;
            case TACT_ITIDORI_ANYWAY_NIGE:	// とにかく逃げ
                itidori = CItidori.ItidoriDetails.NIGE_1;
                break;
            case TACT_ITIDORI_POSSIBLE_NIGE:	// 可能な状態で逃げ
                itidori = CItidori.ItidoriDetails.NIGE_2;
                break;
            case TACT_ITIDORI_FRONT:		// 先手先手
                itidori = CItidori.ItidoriDetails.FRONT;
                break;
            case TACT_ITIDORI_CENTER:		// 真ん中
                itidori = CItidori.ItidoriDetails.CENTER;
                break;
            case TACT_ITIDORI_REAR:			// 後方
                itidori = CItidori.ItidoriDetails.REAR_1;
                break;
            default:
                Assertion.Assert(false);
                break;
        }

        // ペース予想を踏まえて戦術のときはペース予想補正
        if (m_eTactTopPriority[horse_no] == TACT_TOP_PRIORITY_PACE) {
            // Shifts the position one step, working on plain integers: a slow expectation raises
            // the value by one and a high one lowers it by one.
            int iItidori = (int)itidori;
            switch (m_eTactPaceExpect[horse_no]) {
                case TACT_PACE_EXPECT_SLOW:		// スロー予想のときは後方へ
                    // Skipped when the shift would reach 10, so 9 stays 9 under a slow
                    // expectation.
                    if (iItidori + 1 != TACT_ITIDORI_NUM) iItidori++;
                    break;
                case TACT_PACE_EXPECT_MIDDLE:
                    break;
                case TACT_PACE_EXPECT_HIGH:		// ハイペース予想のときは前方へ
                    // Skipped when the shift would reach 1, so 2 stays 2 under a high expectation,
                    // while 5 becomes 4.
                    if (iItidori - 1 != 1) iItidori--;
                    break;
                // NON is not expected here, because InitTactPaceExpect never returns it.
                case TACT_PACE_EXPECT_NON:
                default:
                    Assertion.Assert(false);
                    break;
            }
            itidori = (CItidori.ItidoriDetails) iItidori;

            // 範囲チェック
            int tmp_idori = iItidori;
            int min = 1;
            int max = TACT_ITIDORI_NUM;
            // Keeps the shifted value within 1 to 10.
            tmp_idori = Define.LimitRange(tmp_idori, min, max);
            itidori = (CItidori.ItidoriDetails) tmp_idori;
        }
        return itidori;
    }

    // 指示する馬のスタート判定を取得。
    CStart.JudgeType InitComStartJudge(int horse_no) {
        // 騎手情報からスタート判定値取得
        int gimic_jud = m_inInitData.GetJkyStart(horse_no);

        // 巡航へ移行
        m_eComSta[horse_no] = COM_STA_DASH;

        // ロケットスタート所持
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.ROCKET)) {
            // 当たれば
            if (Define.PerCheck(gimic_jud)) {
                // A ROCKET holder with a passing roll gets type _0. Such a horse is never rolled
                // for START_DASH, and a failed roll falls through to the loop.
                return CStart.JudgeType._0;
            }
        } else if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.START_DASH)) {
            // 当たれば
            if (Define.PerCheck(gimic_jud)) {
                // START_DASH holders get _1 on a passing roll.
                return CStart.JudgeType._1;
            }
        }

        // スタート判定2〜9の乱数
        for (int ii = 2; ii < 10; ii++) {
            // 当たるまで。
            if (Define.PerCheck(gimic_jud)) {
                // Rolls 2 to 9 in turn and stops at the first pass. With a pass chance of one half
                // per roll, _2 comes half the time and _3 a quarter, and _9 also comes when all
                // eight rolls fail.
                return (CStart.JudgeType) ii;
            }
        }

        // 全てはずれなら判定９
        return CStart.JudgeType._9;
    }

    // 馬の巡航目標速度を取得。
    float InitDashTargetSpd(int horse_no)
    {
        float tar_dash_spd = 0f;

        // レース距離でテーブルを補間
        int race_dist = (int)m_inInitData.GetDist();
        // Ground info selects the table row and must be 0 or 1.
        int ground_info = m_inInitData.GetGroundInfo();
        // Uses the same 200-step bucketing as GetSpartCorDist, but the correction is a float, so
        // nothing is lost to truncation. A distance of 2100 lands halfway between entries 5 and 6.
        int idx = (race_dist - 1000)/200;
        if ((idx < 0) || (16 <= idx)) {
            tar_dash_spd = m_fDashTargetSpdTbl[ground_info, 0];
        }
        else if (idx == 15) {
            tar_dash_spd = m_fDashTargetSpdTbl[ground_info, 15];
        }
        else {
            int surplus = (race_dist - 1000)%200;
            float corr = m_fDashTargetSpdTbl[ground_info, idx+1] -
                            m_fDashTargetSpdTbl[ground_info, idx];
            tar_dash_spd = m_fDashTargetSpdTbl[ground_info, idx] + corr/200*surplus;
        }

        // 性格による加算
        HorseAttribute.HabitDetail	habit = m_inInitData.getHorseAtt(horse_no).habitDetail;
        // Indexes the 14 columns by HabitDetail value. Ground 0 with detail 3 adds -480, and a
        // pace value of 20 then gives 6302.9 - 480 + 20 = 5842.9.
        tar_dash_spd += m_fDashHabitCorTbl[ground_info, (int)habit];

        // ペース予想による加算
        tar_dash_spd += m_iPaceInf[horse_no];

        return tar_dash_spd;
    }

    // 馬の基本走行時目標速度を取得。
    float InitBaseTargetSpd(int horse_no)
    {
        float base_target_spd = 0f;

        // Bucketed and interpolated exactly like InitDashTargetSpd, but from m_fBaseTargetSpdTbl.
        int race_dist = (int)m_inInitData.GetDist();
        int ground_info = m_inInitData.GetGroundInfo();
        int idx = (race_dist - 1000)/200;
        if ((idx < 0) || (16 <= idx)) {
            base_target_spd = m_fBaseTargetSpdTbl[ground_info, 0];
        }
        else if (idx == 15) {
            base_target_spd = m_fBaseTargetSpdTbl[ground_info, 15];
        }
        else {
            int surplus = (race_dist - 1000)%200;
            float corr = m_fBaseTargetSpdTbl[ground_info,idx + 1] -
                                m_fBaseTargetSpdTbl[ground_info, idx];
            base_target_spd = m_fBaseTargetSpdTbl[ground_info, idx] + corr/200 * surplus;
        }

        // 巡航目標速度と同じくペース予想による加算
        base_target_spd += m_iPaceInf[horse_no];

        // 逃げ系能力持ちなら加算
        CAbility ability = CAbility.Instance();
        if (ability.isAbiHave(horse_no, HorseTable.ABI.TANKINIGE)
            || ability.isAbiHave(horse_no, HorseTable.ABI.ONSOKU)) {
            // Ability bonuses stack: a horse with one ability from each group gets 180.
            base_target_spd += 80f;
        }

        if (ability.isAbiHave(horse_no, HorseTable.ABI.OONIGE)
            || ability.isAbiHave(horse_no, HorseTable.ABI.BAKUNIGE)) {
            base_target_spd += 100f;
        }

        return base_target_spd;
    }

    // 馬の位置取り実行フラグを取得。
    bool InitItidoriOn(int horse_no)
    {
        bool itidoriOn = true;

        // 騎手情報から位置取り可否
        int gimic_jud = m_inInitData.GetJkyPositioning(horse_no);
        // A single jockey positioning roll decides whether DOTYU position correction runs for this
        // horse.
        itidoriOn = Define.PerCheck(gimic_jud) ? true : false;
        return itidoriOn;
    }

    //==============================================
    // 各ステートの制御処理

    // 巡航中の制御
    void CtrlDashThink(int horse_no)
    {
        // 出ムチを打つ
        CAbility ability = CAbility.Instance();
        // The whip is issued while the horse has a DEMUTI ability and neither ability reports
        // gone.
        if ((ability.isAbiHave(horse_no, HorseTable.ABI.DEMUTI)
            || ability.isAbiHave(horse_no, HorseTable.ABI.DEMUTI_HYPER))) {
            if (!ability.isGone(horse_no, HorseTable.ABI.DEMUTI)
                && !ability.isGone(horse_no, HorseTable.ABI.DEMUTI_HYPER))
                m_eComActSta[horse_no] = CActionStatus.ACT_STA.WHIP;
        }

        // 巡航目標速度まで手応えを上げる
        float target_spd = m_inHorseSpeed.GetTarSpd(horse_no);
        // Below the dash target, the whip above is replaced by SIGOKI_S. Reaching the target moves
        // the horse on to ITIDORI from the next think tick.
        if (target_spd < m_fDashTargetSpd[horse_no]) {
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
        }
        else {
            m_eComSta[horse_no] = COM_STA_ITIDORI;
        }

        // 300m走ったら位置取りへ
        if (300f < m_inHorseMove.GetDist(horse_no)) {
            // After 300 of distance the horse moves on even if it never reached the dash target.
            m_eComSta[horse_no] = COM_STA_ITIDORI;
        }
    }

    /// <summary>
    /// Handles the position-taking phase. KAKARI overrides everything with a hold. Otherwise a
    /// horse in the rough range first tries course-taking; then, after its cooldown, it is pushed
    /// or held toward the average speed band and its planned position, and once at base speed it
    /// moves to DOTYU. STRESS strips any hold, and course-taking runs last only when no instruction
    /// is pending.
    /// </summary>
    void CtrlItidoriThink(int horse_no)
    {
        // 走行距離で道中に移行
        if (TO_DOTYU_STA_FORCE < m_inHorseMove.GetDist(horse_no)) {
            // The state changes, but the rest of this tick still runs, so an instruction can still
            // be issued.
            m_eComSta[horse_no] = COM_STA_DOTYU;
        }

        // かかっていたら押さえる
        CHorseCondition.COND cond = m_inHorseCondition.GetNowCond(horse_no);
        if (cond == CHorseCondition.COND.KAKARI) {
            // KAKARI gets a hold and nothing else, not even a path search.
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
        }
        else {
            // 荒れた範囲を走っているとき
            if (m_inHorseMove.GetX_far(horse_no) <= m_inGene.GetRoughRange()) {
                // コース取り戦術
                CtrlCourseRobThink(horse_no);

                // ストレス状態で押さえが入ってたら無し
                if (cond == CHorseCondition.COND.STRESS) {
                    // STRESS never keeps a hold; the same filter is repeated after each step that
                    // can set one.
                    if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_S ||
                        m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_L) {
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
                    }
                }

                // 指示があれば終了
                if (m_eComPullSta[horse_no] != CActionStatus.ACT_LR_PULL.NON
                    || m_eComActSta[horse_no] != CActionStatus.ACT_STA.NON) {
                    // Leaving here skips the speed cooldown, so m_iItidoriUpdownCnt does not count
                    // down on this tick.
                    return;
                }
            }

            // UPDOWN間隔待ち
            if (0 < m_iItidoriUpdownCnt[horse_no]) {
                // The cooldown only delays the speed and position checks; path search and
                // course-taking below still run.
                m_iItidoriUpdownCnt[horse_no]--;
            }
            else {
                float base_target = GetBaseTargetSpd(horse_no);
                float target_spd = m_inHorseSpeed.GetTarSpd(horse_no);
                // 目標速度が平均から大きく外れていたら補正
                if (target_spd >= m_fAveBaseTargetSpd + TO_SPART_STA_FORCE) {
                    // Checked against the field average, not the horse's own base speed.
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                }
                else if (target_spd < m_fAveBaseTargetSpd - TO_SPART_STA_FORCE) {
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                }

                // 補正が無ければ位置取り
                if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.NON) {
                    HorseAttribute att = m_inInitData.getHorseAtt(horse_no);

                    // 自然な位置取り
                    CItidori.Itidori nat_itidori =
                        m_inItidori.GetItidoriFromDetails(horse_no, m_eComItidori[horse_no]);
                    // Itidori values are compared as enums below; a current value larger than the
                    // planned one is treated as being behind.
                    CItidori.Itidori ok_itidori = m_inItidori.GetItidori(horse_no);
                    CItidori.ItidoriDetails ok_itidori_detail = m_inItidori.GetItidoriDetails(horse_no);

                    // 特殊逃げ馬が大逃げ位置にいなければ上げ
                    if (att.isSpecialHead() && ok_itidori_detail != CItidori.ItidoriDetails.OONIGE) {
                        // A special head horse is pushed until it holds OONIGE, before any
                        // natural-position check.
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                        m_iItidoriUpdownCnt[horse_no] = ITIDORI_WAIT_CNT;
                    }
                    // 特殊追込馬が大後方位置にいなければ下げ
                    else if (att.isSpecialTail() && ok_itidori_detail != CItidori.ItidoriDetails.OOREAR) {
                        // A special tail horse is held until it reaches OOREAR.
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                        m_iItidoriUpdownCnt[horse_no] = ITIDORI_WAIT_CNT;
                    }
                    // 現在位置が自然位置より後ろで
                    else if (nat_itidori > ok_itidori) {
                        // Behind the planned position: push, and start the cooldown.
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                        m_iItidoriUpdownCnt[horse_no] = ITIDORI_WAIT_CNT;
                    }
                    // 現在位置が自然位置より前で、目標速度を超えていたら
                    else if (nat_itidori < ok_itidori && target_spd > base_target) {
                        // Being ahead of plan only matters when the horse is also faster than
                        // base; otherwise it stays put.
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                        m_iItidoriUpdownCnt[horse_no] = ITIDORI_WAIT_CNT;
                    }
                }

                // 基本走行ペースを決める処理
                if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.NON) {
                    if (target_spd > base_target) {
                        // With no position correction, a horse above its base target is held; at
                        // or below it, the horse moves to DOTYU.
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                    }
                    else {
                        m_eComSta[horse_no] = COM_STA_DOTYU;
                    }
                }
            }

            // 進路判定
            if (m_eComActSta[horse_no] != CActionStatus.ACT_STA.NON) {
                // SearchMoveAble may set a side demand or, when both sides are blocked, drop the
                // action back to NON.
                SearchMoveAble(horse_no);
            }

            // ストレス状態で押さえが入ってたら無し
            if (cond == CHorseCondition.COND.STRESS) {
                if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_S ||
                    m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_L) {
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
                }
            }

            // 指示があれば終了
            if (m_eComPullSta[horse_no] != CActionStatus.ACT_LR_PULL.NON
                || m_eComActSta[horse_no] != CActionStatus.ACT_STA.NON) {
                // An issued action or pull ends the tick; course-taking below only runs when
                // nothing else was chosen.
                return;
            }

            // コース取り戦術
            CtrlCourseRobThink(horse_no);

            // ストレス状態で押さえが入ってたら無し
            if (cond == CHorseCondition.COND.STRESS) {
                if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_S ||
                    m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_L) {
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
                }
            }
        }
    }

    /// <summary>
    /// Handles the mid-race phase. The spurt check comes first and wins over BAGUNDUME. Otherwise
    /// it handles KAKARI, turns course-taking on once, keeps the target speed within 30 of base
    /// under a five-tick cooldown, and, while speed is in range and position-taking is on, corrects
    /// toward the habit position.
    /// </summary>
    void CtrlDotyuThink(int horse_no)
    {
        // まずはスパート判定
        m_fSpartChkDist[horse_no] = GetSpartDist(horse_no);
        if (isSpartTiming(horse_no)) {
            m_eComSta[horse_no] = COM_STA_SPART;
            // Records the rest distance at the moment of the switch, for GetSpartedDist.
            m_fSpartDist[horse_no] = m_inGene.GetRestDist(horse_no);
            return;
        }
        else if (isBagundumeTiming(horse_no)) {
            // Entering BAGUNDUME has already fixed m_fBagundumeSpd inside isBagundumeTiming.
            m_eComSta[horse_no] = COM_STA_BAGUNDUME;
            return;
        }

        // かかっていたら押さえる
        CHorseCondition.COND cond = m_inHorseCondition.GetNowCond(horse_no);
        if (cond == CHorseCondition.COND.KAKARI) {
            // As in ITIDORI, KAKARI only gets a hold.
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
        }
        else {
            float base_dist = m_inHorseMove.GetDist(horse_no);
            float horse_spd = m_inHorseSpeed.GetTarSpd(horse_no);
            float base_target = GetBaseTargetSpd(horse_no);
            if (!m_bCourseRobFlg[horse_no]) {
                // 500m走ったらコース取りを始める
                if (TO_DOTYU_STA_FORCE <= base_dist) {
                    // Either condition switches course-taking on for the rest of the race.
                    m_bCourseRobFlg[horse_no] = true;
                }
                // 目標速度が基本目標速度+20未満
                else if (horse_spd < (base_target + 20f)) {
                    // Example: with a base of 6250 it turns on once the target speed drops below
                    // 6270.
                    m_bCourseRobFlg[horse_no] = true;
                }
            }

            // コース取り戦術(コンピュータのみ)
            if (m_bCourseRobFlg[horse_no] && m_inGene.isCom(horse_no)) {
                // Player horses in DOTYU never run course-taking here.
                CtrlCourseRobThink(horse_no);
            }

            // ストレス状態で押さえが入ってたら無し
            if (cond == CHorseCondition.COND.STRESS) {
                if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_S ||
                    m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_L) {
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
                }
            }

            // まずは速度制御
            if (0 < m_iDotyuUpdownCnt[horse_no]) {
                // During the cooldown no new speed or position correction is chosen, but an action
                // from course-taking still gets a path search.
                m_iDotyuUpdownCnt[horse_no]--;
            }
            // 目標速度を下回っていたら
            else if ((base_target - 30f) > horse_spd) {
                // Band of ±30 around base: with a base of 6250 the horse is pushed below 6220 and
                // held above 6280.
                m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
            }
            // 目標速度を超えていたら
            else if ((base_target + 30f) < horse_spd) {
                m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
            }
            else {
                // 指示があれば終了
                if (m_eComPullSta[horse_no] != CActionStatus.ACT_LR_PULL.NON
                    || m_eComActSta[horse_no] != CActionStatus.ACT_STA.NON) {
                    // A course-taking instruction ends the tick before any position correction.
                    return;
                }

                // 位置取り実行時のみ
                if (m_bItidoriOnFlg[horse_no]) {
                    CItidori.Itidori ok_itidori = m_inItidori.GetItidori(horse_no);
                    CItidori.ItidoriDetails ok_itidori_detail = m_inItidori.GetItidoriDetails(horse_no);
                    HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;

                    // 特殊逃げ馬が大逃げ位置にいない
                    if (m_inInitData.getHorseAtt(horse_no).isSpecialHead() && ok_itidori_detail != CItidori.ItidoriDetails.OONIGE) {
                        // With several special head horses, one not at OONIGE stops
                        // position-taking for good and is held; a lone one is pushed instead.
                        if (m_SpecialHeadNum > 1) {
                            m_bItidoriOnFlg[horse_no] = false;
                            m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                            m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
                        }
                        else {
                            m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                            m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
                        }
                    }
                    // 特殊追込馬が大後方位置にいない
                    else if (m_inInitData.getHorseAtt(horse_no).isSpecialTail() && ok_itidori_detail != CItidori.ItidoriDetails.OOREAR) {
                        // Mirror rule for special tail horses: with several, one not at OOREAR
                        // stops position-taking and is pushed; a lone one is held.
                        if (m_SpecialTailNum > 1) {
                            m_bItidoriOnFlg[horse_no] = false;
                            m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                            m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
                        }
                        else {
                            m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                            m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
                        }
                    }
                    else if ((int)ok_itidori > (int)habit) {
                        // Compares the current Itidori value with the Habit value as integers: a
                        // larger Itidori value gets a hold, a smaller one a push, and equal values
                        // get nothing.
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                        m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
                    }
                    else if ((int)ok_itidori < (int)habit) {
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                        m_iDotyuUpdownCnt[horse_no] = DOTYU_WAIT_CNT;
                    }
                }
            }

            // 進路判定
            if (m_eComActSta[horse_no] != CActionStatus.ACT_STA.NON) {
                SearchMoveAble(horse_no);
            }

            // ストレス状態で押さえが入ってたら無し
            if (cond == CHorseCondition.COND.STRESS) {
                if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_S ||
                    m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_L) {
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
                }
            }
        }
    }

    /// <summary>
    /// Handles BAGUNDUME. The spurt check switches state but does not return, so dodging and the
    /// speed rule still run this tick. Dodging takes precedence; otherwise the horse is pushed
    /// while below m_fBagundumeSpd.
    /// </summary>
    void CtrlBagundumeThink(int horse_no)
    {
        // スパート判定
        m_fSpartChkDist[horse_no] = GetSpartDist(horse_no);
        if (isSpartTiming(horse_no)) {
            m_eComSta[horse_no] = COM_STA_SPART;
            m_fSpartDist[horse_no] = m_inGene.GetRestDist(horse_no);
        }

        // 前走馬判定
        CtrlDodgeThink(horse_no);

        // 指示があれば終了
        if (m_eComPullSta[horse_no] != CActionStatus.ACT_LR_PULL.NON
                || m_eComActSta[horse_no] != CActionStatus.ACT_STA.NON) {
            return;
        }

        // 速度制御
        float horse_spd = m_inHorseSpeed.GetTarSpd(horse_no);

        // ばぐんだめ速度に届いていなければ
        if (m_fBagundumeSpd[horse_no] > horse_spd) {
            // Compares the target speed, not the running speed, with the value stored on entry.
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
        }
        else {
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
        }
    }

    /// <summary>
    /// Handles SPART for computer horses only. Below the sigoki limit minus 20 it pushes. At speed
    /// it alternates a whip phase of RandRange(1, 3) whips with six SIGOKI_S ticks, and dodging
    /// runs after either case.
    /// </summary>
    void CtrlSpartThink(int horse_no)
    {
        // プレイヤー馬はコンピュータで指示はしない
        if (m_inGene.isPlayer(horse_no)) return;

        // しごき限界速度-20まではしごく
        float hors_spd = CHorseSpeed.Instance().GetRunSpd(horse_no);
        float target_spd = CHorseSpeed.Instance().GetSigokiLimitSpd(horse_no);

        // Example: with a limit of 6500, a running speed under 6480 gets a plain push and the
        // cycle counters stay as they are.
        if (hors_spd < (target_spd - 20f)) {
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
        }
        else {
            // スパートを掛け続けるために、しごきとムチを交互に
            if (m_iShigokiCnt[horse_no] == 0 && m_iWhipCnt[horse_no] == -1) {
                // Shigoki 0 with whip -1 opens a whip phase: shigoki goes inactive and the whip
                // count is drawn.
                m_iShigokiCnt[horse_no] = -1;
                m_iWhipCnt[horse_no] = Define.RandRange(1, 3);
            }
            else if (m_iShigokiCnt[horse_no] == -1 && m_iWhipCnt[horse_no] == 0) {
                // Once the whip count is used up, six push ticks follow, and then the first branch
                // opens a new whip phase.
                m_iShigokiCnt[horse_no] = 6;
                m_iWhipCnt[horse_no] = -1;
            }

            if (0 < m_iShigokiCnt[horse_no]) {
                m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                m_iShigokiCnt[horse_no]--;
            }
            else if (0 < m_iWhipCnt[horse_no]) {
                m_eComActSta[horse_no] = CActionStatus.ACT_STA.WHIP;
                m_iWhipCnt[horse_no]--;
            }
            else {
                // Unreachable while the counters follow the cycle above and RandRange(1, 3)
                // returns at least 1, since one counter is then positive after either reset.
                Assertion.Assert(false);
            }
        }

        // 前走馬判定
        CtrlDodgeThink(horse_no);
    }
    /// <summary>
    /// Answers a sideways drift with a small pull: a left drift gets MIGIHIKI_S and a right drift
    /// HIDARIHIKI_S. Returning true makes MainOnFrame skip the state logic, so the action stays NON
    /// on that tick.
    /// </summary>
    bool ThinkYoreRecovery(int horse_no) {
        CHorseCondition.YORE yore = m_inHorseCondition.GetNowYore(horse_no);
        if (yore == CHorseCondition.YORE.LEFT_L || yore == CHorseCondition.YORE.LEFT_S) {
            m_eComPullSta[horse_no] = CActionStatus.ACT_LR_PULL.MIGIHIKI_S;
            return true;
        }
        if (yore == CHorseCondition.YORE.RIGHT_L || yore == CHorseCondition.YORE.RIGHT_S) {
            m_eComPullSta[horse_no] = CActionStatus.ACT_LR_PULL.HIDARIHIKI_S;
            return true;
        }
        return false;
    }
    //==============================================
    // コース取り・進路移動



    // コース取り戦術
    void CtrlCourseRobThink(int horse_no)
    {
        // 直線ではコース取りしない
        if (m_inGene.isStraight()) return;

        // 進路探索中は飛ばす
        if (0 < m_iSearchCnt[horse_no]) {
            // While a path search runs, course-taking only counts down.
            m_iSearchCnt[horse_no]--;
            return;
        }

        // 最後の直線に入っていたら
        if (m_inGene.GetRestDist(horse_no) <= m_inGene.GetStraightDist()) {
            // No course-taking once the remaining distance fits within the final straight.
            return;
        }

        // 目指すX_far
        float targetXfar = 0f;
        float x_far = m_inHorseMove.GetX_far(horse_no);
        // Every target starts at the rough range plus 0.091, and the tactic then adds an offset.
        targetXfar += m_inGene.GetRoughRange() + 0.091f;
        // コース取り戦術
        switch (m_eTactCrsRob[horse_no]) {
            case TACT_CRS_ROB_NO_ADHERE:
                // Example: a rough range of 0.5 puts the NO_ADHERE target at 0.591 + 0.91 = 1.501.
                targetXfar += 2.73f/3f;		// 1ライン幅
                break;
            case TACT_CRS_ROB_TO_IN:
                break;
            case TACT_CRS_ROB_TO_HERD:
                // TO_HERD adds half that width, about 0.455.
                targetXfar += (2.73f/3f)/2f; // 1ライン幅の半分
                break;
            case TACT_CRS_ROB_TO_OUT:
                // TO_OUT adds the outermost nearby X_far, which GetX_farCrsTactOut clamps to
                // between 0.91 and 2.275.
                targetXfar += GetX_farCrsTactOut(horse_no);
                break;
            case TACT_CRS_ROB_NON:
            default:
                // NON and unknown codes hit the assertion and keep only the base target.
                Assertion.Assert(false);
                break;
        }
        // 外向き要求を決定
        m_eComSideDemand[horse_no] = GetSideDemandFromTargetX_far(horse_no, targetXfar);

        // 目標位置との差
        float diffX_far = x_far - targetXfar;

        // 外向き要求から引き指示
        m_eComPullSta[horse_no] = GetPullStaFromSideDemand(horse_no, diffX_far);
    }

    // 加速・押さえの際の進路探索
    void SearchMoveAble(int horse_no)
    {
        // 直線では探索しない
        if (m_inGene.isStraight()) return;

        //==================================
        // 進路探索中かどうか

        if (0 < m_iSearchCnt[horse_no]) {
            //-----------------------------
            // 探索中
            m_iSearchCnt[horse_no]--;

            // During a search the surroundings are rechecked on each call, and the demand is
            // dropped when the way ahead clears or the chosen side fills.
            m_inGene.GetAroundInfo(horse_no, 2.73f, 2.73f, 2.73f/3f, 2.73f/3f);

            // 前に馬がいなければ外向き要求中止
            if (CGeneralPurpose.count_buf[1] == 0) {
                // Bucket 1 is treated as the space ahead throughout this class.
                m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
            }

            // 寄せる方向に馬がいたら中止
            if (m_eComSideDemand[horse_no] == SIDE_DEMAND_IN) {
                // Buckets 3, 5 and 7 are the inner side and 4, 6 and 8 the outer side in every
                // check below.
                if (0 < CGeneralPurpose.count_buf[3] || 0 < CGeneralPurpose.count_buf[5] || 0 < CGeneralPurpose.count_buf[7]) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                }
            }
            else if (m_eComSideDemand[horse_no] == SIDE_DEMAND_OUT) {
                if (0 < CGeneralPurpose.count_buf[4] || 0 < CGeneralPurpose.count_buf[6] || 0 < CGeneralPurpose.count_buf[8]) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                }
            }
        }
        else if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.WHIP
                || m_eComActSta[horse_no] == CActionStatus.ACT_STA.SIGOKI_S
                || m_eComActSta[horse_no] == CActionStatus.ACT_STA.SIGOKI_M
                || m_eComActSta[horse_no] == CActionStatus.ACT_STA.SIGOKI_L) {
            //-----------------------------
            // 加速するならば前を見る
            m_inGene.GetAroundInfo(horse_no, 2.73f, 2.73f + 2.73f/3f, 2.73f/3f/2f, 2.73f/3f/2f);
            // Only pushing actions look ahead; with nothing in bucket 1, no sideways move is
            // needed.
            if (CGeneralPurpose.count_buf[1] == 0) {
                m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
            }
            else {
                // 空いている方へ外向き要求
                m_inGene.GetAroundInfo(horse_no, 2.73f, 2.73f*2f, 2.73f/3/2f, 2.73f/3f/2f);
                // The inside is preferred when its buckets are empty and isLeaveX_far(2.5) holds;
                // the outside is the fallback.
                if (CGeneralPurpose.count_buf[3] == 0 && CGeneralPurpose.count_buf[5] == 0 &&
                    CGeneralPurpose.count_buf[7] == 0 && m_inGene.isLeaveX_far(horse_no, 2.5f)) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_IN;
                    // Starts a four-tick search during which the demand is kept and course-taking
                    // pauses.
                    m_iSearchCnt[horse_no] = SEARCH_CNT;
                }
                else if (CGeneralPurpose.count_buf[4] == 0 && CGeneralPurpose.count_buf[6] == 0 &&
                         CGeneralPurpose.count_buf[8] == 0) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_OUT;
                    m_iSearchCnt[horse_no] = SEARCH_CNT;
                }
                else {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                    // Boxed in on both sides: the push itself is cancelled along with the side
                    // demand.
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
                }
            }
        }
        else if (m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_S
                 || m_eComActSta[horse_no] == CActionStatus.ACT_STA.OSAE_L) {
            //-----------------------------
            // 押さえるならば後ろを見る
            m_inGene.GetAroundInfo(horse_no, 2.73f, 2.73f, 2.73f/3f, 2.73f/3f);
            // Holding looks at bucket 2 instead; if it is empty, nothing needs to move aside.
            if (CGeneralPurpose.count_buf[2] == 0) {
                m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
            }
            else {
                // 空いている方へ外向き要求
                m_inGene.GetAroundInfo(horse_no, 2.73f/3f*5f, 2.73f, 2.73f/3f, 2.73f/3f);
                // The same inside-first choice as for pushing, but with a wider first range of
                // 2.73/3*5.
                if (CGeneralPurpose.count_buf[3] == 0 && CGeneralPurpose.count_buf[5] == 0
                        && CGeneralPurpose.count_buf[7] == 0
                        && m_inGene.isLeaveX_far(horse_no, 2.5f)) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_IN;
                    m_iSearchCnt[horse_no] = SEARCH_CNT;
                }
                else if (CGeneralPurpose.count_buf[4] == 0 && CGeneralPurpose.count_buf[6] == 0
                        && CGeneralPurpose.count_buf[8] == 0) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_OUT;
                    m_iSearchCnt[horse_no] = SEARCH_CNT;
                }
                else {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                    // Boxed in while holding: the hold is cancelled too.
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.NON;
                }
            }
        }

        //==================================
        // X移動指示

        m_eComPullSta[horse_no] = GetPullStaFromSideDemand(horse_no, 2.73f/3/2f);
    }

    // 前走馬判定
    void CtrlDodgeThink(int horse_no)
    {
        // 直線では避けない
        if (m_inGene.isStraight()) return;

        // 現在の速度を取得
        float horse_spd = CHorseSpeed.Instance().GetRealSpd(horse_no);

        // 外向き要求中なら見直し
        if (m_eComSideDemand[horse_no] != SIDE_DEMAND_NON) {
            // An existing demand is only rechecked here, never replaced by a new direction.
            m_eComSideDemand[horse_no] = CheckSideDemandReset(horse_no);
        }
        else {
            // 要求がなければ前を探す
            m_inGene.GetAroundInfo(horse_no, 2.73f, 7.2799997f, 0.6825f, 1.0237501f);
            // Something is ahead: find which horse it is and compare speeds.
            if (0 < CGeneralPurpose.count_buf[1]) {
                int around_horse_no = 0;

                int ii;
                // 前の馬番を取得
                for (ii = 0; ii < m_inGene.GetHorseNum(); ii++){
                    if (m_inGene.isCancel(ii)) continue;
                    // Takes the lowest-numbered horse in area 1; if none matches, horse 0 is
                    // compared.
                    if (CGeneralPurpose.area_buf[ii] == 1) {
                        around_horse_no = ii;
                        break;
                    }
                }

                // 前の馬が自身より速ければ無し
                float ahead_horse_spd = CHorseSpeed.Instance().GetRealSpd(around_horse_no);
                // Only a horse at least as fast as the one ahead tries to go around it.
                if (horse_spd >= ahead_horse_spd) {
                    if (0 < CGeneralPurpose.count_buf[3] && 0 < CGeneralPurpose.count_buf[4]) {
                        // Both immediate sides are occupied: stay in line.
                        m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                    }
                    else if (CGeneralPurpose.count_buf[4] == 0 && 0 < CGeneralPurpose.count_buf[3]) {
                        // Outer side clear and inner side taken: go out.
                        m_eComSideDemand[horse_no] = SIDE_DEMAND_OUT;
                    }
                    else if (CGeneralPurpose.count_buf[3] == 0 && 0 < CGeneralPurpose.count_buf[4]) {
                        if (m_inGene.isLeaveX_far(horse_no, 1f)) {
                            m_eComSideDemand[horse_no] = SIDE_DEMAND_IN;
                        }
                        else {
                            m_eComSideDemand[horse_no] = SIDE_DEMAND_IN;
                        }
                    }
                    else {
                        // 両側の混み具合で見極める
                        m_inGene.GetAroundInfo(horse_no, 2.73f, 7.2799997f, 2.73f/3f, 2.73f/3f);
                        // Both immediate sides are clear: compare crowding with a wider lateral
                        // range.
                        int num_in = CGeneralPurpose.count_buf[3] + CGeneralPurpose.count_buf[5];
                        int num_out = CGeneralPurpose.count_buf[4] + CGeneralPurpose.count_buf[6];
                        // Outside is chosen unless the outer side has at least 4 more horses; 1
                        // inside and 3 outside gives 5 > 3, so OUT.
                        if (num_in + 4 > num_out) {
                            m_eComSideDemand[horse_no] = SIDE_DEMAND_OUT;
                        }
                        else if (num_in < num_out && m_inGene.isLeaveX_far(horse_no, 2f)) {
                            // When this test is reached, num_in is already at least 4 below
                            // num_out, so the outcome depends only on isLeaveX_far(2).
                            m_eComSideDemand[horse_no] = SIDE_DEMAND_IN;
                        }
                        else if (3 >= m_inHorseMove.GetX_farOrder(horse_no) && m_inGene.isLeaveX_far(horse_no, 3f)) {
                            // Otherwise a horse whose X_far order is 3 or less, with room of 3,
                            // goes in; anything else goes out.
                            m_eComSideDemand[horse_no] = SIDE_DEMAND_IN;
                        }
                        else {
                            m_eComSideDemand[horse_no] = SIDE_DEMAND_OUT;
                        }
                    }
                }
            }
        }

        // セットした要求に合わせて引き指示
        m_eComPullSta[horse_no] = GetPullStaFromSideDemand(horse_no, 0f);
    }

    // アウトコース取り戦術の目標X_farを求める
    float GetX_farCrsTactOut(int horse_no)
    {
        // Starts at 0, so with no horse in areas 1 or 6 the clamp below returns its minimum of
        // 0.91.
        float x_far = 0f;

        // 周囲の馬の最も外のX_farを狙う
        m_inGene.GetAroundInfo(horse_no, 2.73f, 5.46f, 2.2749999f, 2.2749999f);
        for (int ii = 0; ii < m_inGene.GetHorseNum(); ii++){
            if (m_inGene.isCancel(ii)) continue;

            // Areas 1 and 6 are the ones scanned for the outermost X_far.
            if (CGeneralPurpose.area_buf[ii] == 1 || CGeneralPurpose.area_buf[ii] == 6) {
                if (m_inHorseMove.GetX_far(ii) > x_far) {
                    x_far = m_inHorseMove.GetX_far(ii);
                }
            }
        }

        // 範囲制限
        x_far = Define.LimitRange(x_far, 2.73f/3f, 2.2749999f);
        return x_far;
    }

    // 外向き要求の見直し
    int CheckSideDemandReset(int horse_no)
    {
        // 要求を仮置き
        int tmpSideDemand = m_eComSideDemand[horse_no];

        // 寄せる方向に馬がいれば解除
        m_inGene.GetAroundInfo(horse_no, 2.73f, 2.73f, 0.6825f, 0.6825f);
        // First drops the demand if the side it points to is occupied at close range.
        if (m_eComSideDemand[horse_no] == SIDE_DEMAND_IN) {
            if (0 < CGeneralPurpose.count_buf[3] || 0 < CGeneralPurpose.count_buf[5] || 0 < CGeneralPurpose.count_buf[7]) {
                tmpSideDemand = SIDE_DEMAND_NON;
            }
        }
        else if (m_eComSideDemand[horse_no] == SIDE_DEMAND_OUT) {
            if (0 < CGeneralPurpose.count_buf[4] || 0 < CGeneralPurpose.count_buf[6] || 0 < CGeneralPurpose.count_buf[8]) {
                tmpSideDemand = SIDE_DEMAND_NON;
            }
        }


        // 外向き要求が残っていれば前を見極める
        if (tmpSideDemand != SIDE_DEMAND_NON) {
            // A demand that survives looks further ahead, with a range of 9.1.
            m_inGene.GetAroundInfo(horse_no, 2.73f, 9.099999f, 2.73f/3f, 2.73f/3f);
            if (CGeneralPurpose.count_buf[1] == 0) {
                // いなければ
                tmpSideDemand = SIDE_DEMAND_NON;
            }
            else {
                // 前の馬番を取得
                int around_horse_no = 0;
                int ii;
                for (ii = 0; ii < m_inGene.GetHorseNum(); ii++){
                    if (m_inGene.isCancel(ii)) continue;
                    // Unlike CtrlDodgeThink, this keeps the last, highest-numbered horse in area
                    // 1.
                    if (CGeneralPurpose.area_buf[ii] == 1) around_horse_no = ii;
                }

                // 前の馬が自身より速ければ解除
                float my_horse_spd = CHorseSpeed.Instance().GetRealSpd(horse_no);
                float ahead_horse_spd=CHorseSpeed.Instance().GetRealSpd(around_horse_no);
                // If this horse is not faster than the horse ahead, there is no reason to pull
                // out.
                if (my_horse_spd <= ahead_horse_spd) {
                    tmpSideDemand = SIDE_DEMAND_NON;
                }
                else {
                    if (tmpSideDemand == SIDE_DEMAND_IN) {
                        // イン側の先に速い馬がいれば解除
                        if (0 < CGeneralPurpose.count_buf[7]) {
                            int xfar_horse_no = 0;
                            for (ii = 0; ii < m_inGene.GetHorseNum(); ii++){
                                if (m_inGene.isCancel(ii)) continue;
                                if (CGeneralPurpose.area_buf[ii] == 7) xfar_horse_no = ii;
                            }
                            my_horse_spd = CHorseSpeed.Instance().GetRealSpd(horse_no);
                            float outside_horse_spd=CHorseSpeed.Instance().GetRealSpd(xfar_horse_no);
                            // A horse in area 7 that is at least 50 faster cancels an inward move;
                            // at 6000 against 6050 the demand is dropped.
                            if (my_horse_spd + 50f <= outside_horse_spd) {
                                tmpSideDemand = SIDE_DEMAND_NON;
                            }
                        }
                    }
                    else if (tmpSideDemand == SIDE_DEMAND_OUT) {
                        // アウト側の先に速い馬がいれば解除
                        if (0 < CGeneralPurpose.count_buf[8]) {
                            int xsfar_horse_no = 0;
                            for (ii = 0; ii < m_inGene.GetHorseNum(); ii++){
                                if (m_inGene.isCancel(ii)) continue;
                                if (CGeneralPurpose.area_buf[ii] == 8) xsfar_horse_no = ii;
                            }
                            my_horse_spd = CHorseSpeed.Instance().GetRealSpd(horse_no);
                            float inside_horse_spd=CHorseSpeed.Instance().GetRealSpd(xsfar_horse_no);
                            // The same margin of 50 applies to a horse in area 8 against an
                            // outward move.
                            if (my_horse_spd + 50f <= inside_horse_spd) {
                                tmpSideDemand = SIDE_DEMAND_NON;
                            }
                        }
                    }
                }
            }
            // 内ラチ際ならアウト寄り要求に
            if (tmpSideDemand != SIDE_DEMAND_NON && 0.3f > m_inHorseMove.GetX_far(horse_no)) {
                // Closer than 0.3 to the inside, any remaining demand becomes OUT.
                tmpSideDemand = SIDE_DEMAND_OUT;
            }
        }

        return tmpSideDemand;
    }

    // 目標X_farから外向き要求を取得
    int GetSideDemandFromTargetX_far(int horse_no, float fTargetX_far)
    {
        // 要求状態は変更しない
        int ret_sideDemand = m_eComSideDemand[horse_no];

        // 目標X_farを現在X_farと比較して寄せる
        float x_far = m_inHorseMove.GetX_far(horse_no);

        // 荒れた範囲を走っているなら避けることのみ考える
        if (m_inGene.isRoughRangeRun(horse_no)) {
            // In the rough range, avoidance decides the demand and the target is ignored.
            ret_sideDemand = GetSideDemandAvoidAre(horse_no);
        }
        else if ((fTargetX_far + 2.73f/3f/2f) < x_far) {
            // 目標位置より外にいたら、イン側が空いていれば寄せる
            m_inGene.GetAroundInfo(horse_no, LR_DIST_RANGE,
                                     LR_DIST_RANGE,
                                     2.73f/3f, 2.73f/3f);
            // More than half a line (0.455) outside the target: ask for IN only if the inner
            // buckets are clear, otherwise keep the current demand. A target of 1.5 with X_far 2.2
            // gives IN.
            if (CGeneralPurpose.count_buf[3] == 0 && CGeneralPurpose.count_buf[5] == 0 && CGeneralPurpose.count_buf[7] == 0) {
                ret_sideDemand = SIDE_DEMAND_IN;
            }
        }
        else if ((fTargetX_far - 2.73f/3f/2f) > x_far) {
            // 目標位置より内にいたら、アウト側が空いていれば寄せる
            m_inGene.GetAroundInfo(horse_no, LR_DIST_RANGE,
                                     LR_DIST_RANGE,
                                     2.73f/3/2f*2f, 2.73f/3/2f*2f);
            if (CGeneralPurpose.count_buf[4] == 0 && CGeneralPurpose.count_buf[6] == 0 && CGeneralPurpose.count_buf[8] == 0) {
                // The same rule mirrored: more than 0.455 inside the target asks for OUT if the
                // outer buckets are clear.
                ret_sideDemand = SIDE_DEMAND_OUT;
            }
        }
        else {
            // Within ±0.455 of the target the demand is reset, so the horse settles once it is
            // close.
            ret_sideDemand = SIDE_DEMAND_NON;
        }
        return ret_sideDemand;
    }

    // 荒れた範囲を避ける
    int GetSideDemandAvoidAre(int horse_no)
    {
        // 0 equals SIDE_DEMAND_NON, the result whenever outer bucket 4 is taken; in that case any
        // push or hold goes straight into m_eComActSta instead.
        int ret_sideDemand = 0;

        m_inGene.GetAroundInfo(horse_no, 2.73f + 2.73f/3f, 2.73f + 2.73f/3f, 2.73f/3f, 2.73f/3f);

        // アウト側が空いていたら
        if (CGeneralPurpose.count_buf[4] == 0) {
            // Outer bucket clear: just move out.
            ret_sideDemand = SIDE_DEMAND_OUT;
        }
        else {
            // 待ち
            if (0 < m_iAreWaitCnt[horse_no]) {
                m_iAreWaitCnt[horse_no]--;
                return ret_sideDemand;
            }

            // アウト側の馬番を取得
            int around_horse_no= 0;
            int ii;
            for (ii = 0; ii < m_inGene.GetHorseNum(); ii++){
                if (m_inGene.isCancel(ii)) continue;
                // Takes the first horse in area 4 to compare speeds with; if none is found, horse
                // 0 is used.
                if (CGeneralPurpose.area_buf[ii] == 4) {
                    around_horse_no = ii;
                    break;
                }
            }
            // 外の馬と速度を比べる用
            float my_horse_spd = CHorseSpeed.Instance().GetRealSpd(horse_no);
            float buf_horse_spd = CHorseSpeed.Instance().GetRealSpd(around_horse_no);

            // With buckets 6 and 8 both clear, the horse's habit and rank decide whether it gets
            // ahead of that horse or drops behind it.
            if (CGeneralPurpose.count_buf[6] == 0 && CGeneralPurpose.count_buf[8] == 0) {

                // 脚質と順位で前に出るか後ろに下がるか決める
                HorseAttribute.Habit att = m_inInitData.getHorseAtt(horse_no).habit;
                bool ahead_wait = true;
                if (att == HorseAttribute.Habit.HEAD) {
                    ahead_wait = true;
                }
                else if (att == HorseAttribute.Habit.PRECEDE) {
                    int rank = m_inHorseMove.GetRank(horse_no);
                    // PRECEDE goes ahead only with a rank value of 3 or less.
                    if (rank <= 3) {
                        ahead_wait = true;
                    }
                    else {
                        ahead_wait = false;
                    }
                }
                else if (att == HorseAttribute.Habit.BEHIND) {
                    int cnt_horse_num = m_inGene.GetHorseNumExcCancel();
                    int rank = m_inHorseMove.GetRank(horse_no);
                    // BEHIND drops back when its rank falls within the last three of the
                    // non-cancelled count, for example rank 9 or more in a 12-horse field. HEAD
                    // always goes ahead, and TAIL or any other habit always drops back.
                    if ((cnt_horse_num - 3) <= rank) {
                        ahead_wait = false;
                    }
                    else {
                        ahead_wait = true;
                    }
                }
                else {
                    ahead_wait = false;
                }

                if (ahead_wait) {
                    // Going ahead pushes unless the horse is already more than 1 faster than the
                    // outer horse.
                    if (my_horse_spd < buf_horse_spd + 1f) {
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                        m_iAreWaitCnt[horse_no] = ARE_WAIT_CNT;
                    }
                }
                else {
                    // Dropping back holds unless the horse is already more than 1 slower.
                    if (my_horse_spd > buf_horse_spd - 1f) {
                        m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                        m_iAreWaitCnt[horse_no] = ARE_WAIT_CNT;
                    }
                }
            }
            else if (CGeneralPurpose.count_buf[6] == 0) {
                // Only bucket 6 is clear: push past.
                if (my_horse_spd < buf_horse_spd + 1f) {
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.SIGOKI_S;
                    m_iAreWaitCnt[horse_no] = ARE_WAIT_CNT;
                }
            }
            else if (CGeneralPurpose.count_buf[8] == 0) {
                // Only bucket 8 is clear: hold back.
                if (my_horse_spd > buf_horse_spd - 1f) {
                    m_eComActSta[horse_no] = CActionStatus.ACT_STA.OSAE_S;
                    m_iAreWaitCnt[horse_no] = ARE_WAIT_CNT;
                }
            }
        }
        return ret_sideDemand;
    }


    // 外向き要求から引き指示を取得
    CActionStatus.ACT_LR_PULL GetPullStaFromSideDemand(int horse_no, float fX_farDiff)
    {
        //==============================
        // 引くか、引かないか確認する場所
        //==============================

        // 外向き要求があれば
        if (m_eComSideDemand[horse_no] != SIDE_DEMAND_NON) {
            // First validates the demand at close range. Any failed check resets it to NON and
            // returns no pull, so a blocked demand does not linger.
            m_inGene.GetAroundInfo(horse_no, LR_DIST_RANGE,
                                     LR_DIST_RANGE,
                                     0.6825f, 0.6825f);
            if (m_eComSideDemand[horse_no] == SIDE_DEMAND_IN) {
                // 寄せようとしている方向に馬がいたら無し
                if (0 < CGeneralPurpose.count_buf[3] || 0 < CGeneralPurpose.count_buf[5] || 0 < CGeneralPurpose.count_buf[7]) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                    return CActionStatus.ACT_LR_PULL.NON;
                }

                // 荒れた範囲に入るなら無し
                float x_far = m_inHorseMove.GetX_far(horse_no);
                float rough_range = m_inGene.GetRoughRange();
                // An inward move that would bring X_far within the rough range plus 0.091 is
                // refused.
                if (x_far <= rough_range + 0.091f) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                    return CActionStatus.ACT_LR_PULL.NON;
                }
            }
            else if (m_eComSideDemand[horse_no] == SIDE_DEMAND_OUT) {
                // 寄せようとしている方向に馬がいたら無し
                if (0 < CGeneralPurpose.count_buf[4] || 0 < CGeneralPurpose.count_buf[6] || 0 < CGeneralPurpose.count_buf[8]) {
                    m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                    return CActionStatus.ACT_LR_PULL.NON;
                }
            }

            // コースの端では無し
            float my_x_far = m_inHorseMove.GetX_far(horse_no);
            // Near either edge, within 0.455 of 0 or of GetCourseAxis, no sideways pull is given.
            if ((2.73f/3f/2f)>= my_x_far || my_x_far >= (m_inInitData.GetCourseAxis() - 2.73f/3f/2f)) {
                m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                return CActionStatus.ACT_LR_PULL.NON;
            }
        }

        //==============================
        // 引く場合どっちなのか確認する場所
        //==============================

        CActionStatus.ACT_LR_PULL ret_pullSta = CActionStatus.ACT_LR_PULL.NON;

        // 回転方向情報取得
        int rotate_info = m_inInitData.GetRotateInfo();

        // The pull side depends on rotation: with rotate info 1, IN maps to MIGIHIKI_S and OUT to
        // HIDARIHIKI_S; any other value swaps them.
        if (m_eComSideDemand[horse_no] == SIDE_DEMAND_IN) {
            float x_far = m_inHorseMove.GetX_far(horse_no);
            float rough_range = m_inGene.GetRoughRange();
            // 荒れた範囲に入るなら無し
            if (x_far <= rough_range + 0.091f) {
                m_eComSideDemand[horse_no] = SIDE_DEMAND_NON;
                return CActionStatus.ACT_LR_PULL.NON;
            }

            if (LR_PULL_SorL * 2.73f/3/2f <= fX_farDiff) {
                if (rotate_info == 1) {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.MIGIHIKI_S;
                }
                else {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.HIDARIHIKI_S;
                }
            }
            else {
                if (rotate_info == 1) {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.MIGIHIKI_S;
                }
                else {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.HIDARIHIKI_S;
                }
            }
        }
        else if (m_eComSideDemand[horse_no] == SIDE_DEMAND_OUT) {
            if (LR_PULL_SorL * 2.73f/3/2f <= fX_farDiff) {
                if (rotate_info == 1) {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.HIDARIHIKI_S;
                }
                else {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.MIGIHIKI_S;
                }
            }
            else {
                if (rotate_info == 1) {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.HIDARIHIKI_S;
                }
                else {
                    ret_pullSta = CActionStatus.ACT_LR_PULL.MIGIHIKI_S;
                }
            }
        }
        else {
            ret_pullSta = CActionStatus.ACT_LR_PULL.NON;
        }

        // 強い引きは騎手指示にも反映
        if (ret_pullSta == CActionStatus.ACT_LR_PULL.HIDARIHIKI_L) {
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.HIDARIHIKI;
        }
        else if (ret_pullSta == CActionStatus.ACT_LR_PULL.MIGIHIKI_L) {
            m_eComActSta[horse_no] = CActionStatus.ACT_STA.MIGIHIKI;
        }
        return ret_pullSta;
    }

    // 基本走行時目標速度を取得
    public float GetBaseTargetSpd(int horse_no)
    {
        // Returns the stored base speed, plus the habit correction during the first 400; ground 1
        // with Habit column 3 adds 20.
        float base_target_spd = m_fBaseTargetSpd[horse_no];

        // 走行距離400m以下なら脚質による加算
        if (m_inHorseMove.GetDist(horse_no) <= 400f) {
            int ground_info = m_inInitData.GetGroundInfo();
            HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;
            base_target_spd += m_fBaseHabitCorTbl[ground_info, (int)habit];
        }

        return base_target_spd;
    }

    //==============================================
    // 条件判定系(bool)

    // スパートを出す条件
    private bool isSpartTiming(int horse_no)
    {
        int horse_rest_dist = (int)m_inGene.GetRestDist(horse_no);
        // Nothing happens while more than 800 remain.
        if (START_SPART_TIMING_DIST < horse_rest_dist) return false;
        // Example: a GetSpartDist of 525 and a corner addition of 0 start the spurt at 525
        // remaining.
        int spart_dist = GetSpartDist(horse_no) + m_iSpartCorDist;
        return (horse_rest_dist <= spart_dist);
    }

    // ばぐんだめ走りを出す条件
    private bool isBagundumeTiming(int horse_no)
    {
        float horse_rest_dist = m_inGene.GetRestDist(horse_no);
        if (START_BAGUNDUME_TIMING_DIST < horse_rest_dist) return false;

        // Rest distance of rank 0, the leader.
        float senkou_rest_dist = m_inGene.GetRestDist(m_inGene.GetHorseNoFromRank(0));

        float horse_spd = m_inHorseSpeed.GetHerdSpd(horse_no);
        // Time the leader needs to reach 300 remaining at this horse's herd speed; it turns
        // negative once the leader is inside 300.
        float wait_dash_time = (senkou_rest_dist - 300f) / horse_spd;
        // Time to close the gap to the leader at the extra 0.9 per cent; it is 0 for the leader
        // itself.
        float run_dash_time = (horse_rest_dist - senkou_rest_dist) /
                                (horse_spd * BAGUNDUME_SPD - horse_spd);

        // Example: leader at 800, this horse at 850, speed 6000. Waiting takes 500/6000 ≈ 0.083,
        // which is less than the 50/54 ≈ 0.93 needed to close the gap, so BAGUNDUME starts with a
        // target of 6054.
        if (wait_dash_time < run_dash_time) {
            m_fBagundumeSpd[horse_no] = horse_spd * BAGUNDUME_SPD;
            return true;
        }
        return false;
    }

}
