/*
 * Runs the per-frame lifecycle of each horse's nine race ability slots. MainOnFrame asks
 * AbiChecker, which dispatches by HorseTable.ABI to one AbiCheck routine, whether a waiting slot
 * shows or misses. It then moves the slot through GO_DISP or MISS_DISP to GO or MISSED and from GO
 * to FINISH, and sums the GO slots into speed and tegotae bonuses for CHorseSpeed and
 * CHorseTegotae. The static m_AbilityData table, indexed by the ABI value, gives each ability's
 * group, tier, effects, category and end rule. Checks keep per-horse memory across frames, using
 * -1 for not measured and -2 for ruled out. The lazy singleton reads the slots once, so Destroy
 * must come before a new field is used.
 */
using System;
using UnityEngine;
using static RaceEnum;
using TalnerixResourceLoad;

/*======================================================================
    ファイル名      : CAbility.cs
    システム名      : レース再現
    機能概要        : 芸能
    ======================================================================*/

class CAbility
{
    /// <summary>
    /// References to the other race singletons, taken once in the constructor. Most checks read
    /// course, horse and pace data through them, though several calls go through Instance()
    /// directly, for example CHorseMove, CHorseSpeed and CMotionStatus.
    /// </summary>
    CRsRaceInitData m_inInitData;
    CGeneralPurpose m_inGene;
    CHorseCondition m_inHorseCondition;
    CHorseMove m_inHorseMove;
    CHorseSpeed m_inHorseSpeed;
    CHorseTegotae m_inHorseTegotae;
    CItidori m_inItidori;
    COdds m_inOdds;
    CPace m_inPace;
    CProcessUnit m_inProcessUnit;
    CStart m_inStart;
    CRideGrading m_inRideGrading;
    CTime m_inTime;


    /// <summary>
    /// Ownership table per horse (18) and ability ID (143), filled in the constructor by scanning
    /// the nine slots. isAbiHave reads it so the straight-ability checks can cheaply ask whether a
    /// horse also holds a rival ability. An ID outside 0..142 indexes past the second dimension and
    /// throws.
    /// </summary>
    bool[,] m_bAbiHave = new bool[18, 143];	// 所有してる芸能
    /// <summary>
    /// Looked up lazily on the first MainOnFrame call where CommonObject and its GameInformation
    /// exist. While it is still null, MainOnFrame skips the tutorial gate and processes only player
    /// horses.
    /// </summary>
    GameInfo gameInfo = null;

    /// <summary>
    /// 芸能の状態
    /// </summary>
    public enum ABI_STA : uint
    {
        /// <summary>
        /// Lifecycle driven by MainOnFrame. A slot stays NON until its check succeeds, then sits in
        /// GO_DISP or MISS_DISP while the presentation is published, then becomes GO or MISSED, and
        /// GO turns into FINISH once isAbiFinish reports the effect is over. The numeric order
        /// matches the AbiStaStr labels.
        /// </summary>
        NON = 0,     //未整理
        GO_DISP,     //発動表示
        MISS_DISP,   //不発表示
        GO,          //発動中
        FINISH,      //終了
        MISSED,      //不発
        /// <summary>
        /// Count marker, not a state a slot takes. The default branch of MainOnFrame asserts on any
        /// value it does not handle.
        /// </summary>
        NUM
    };
    /// <summary>
    /// State of each horse's nine slots. Slot k here belongs to CRsRaceInitData.GetAbiID(horse, k),
    /// so both indexings must stay aligned. It is written only through the constructor,
    /// MainOnFrame, GoAbility and MissAbility.
    /// </summary>
    CAbility.ABI_STA[,] m_eAbiSta = new CAbility.ABI_STA[18, 9];  //芸能の状態
    /// <summary>
    /// Rank recorded by AbiCheckKinukiguse on the first frame the horse reaches the straight. -1
    /// means not recorded yet and 0 is the leader.
    /// </summary>
    int[] m_iRankInStraight = new int[18];				//直線入口での馬の順位
    /// <summary>
    /// Metres on rough ground counted by AbiCheckArebaba_batu, one per meter tick. The rough-ground
    /// abilities show once it reaches 200.
    /// </summary>
    float[] m_fAreRunDist = new float[18];            	//荒れ馬場走行距離(m)
    /// <summary>
    /// Lead over second place, in lengths, taken by AbiCheckNimai_goshi at 300 m to go. -1 means
    /// not taken yet and -2 means the horse was not leading then.
    /// </summary>
    float[] m_fBasinDiffRest300m = new float[18];			//残り300m地点での馬の差
    /// <summary>
    /// Lead over second place, in lengths, taken by AbiCheckNinoasi at straight entry. -1 means not
    /// taken yet and -2 means the horse was not leading at entry.
    /// </summary>
    float[] m_fBasinDiffInStraight = new float[18];		//直線に入った時の馬の差
    /// <summary>
    /// Gap to the leader, in lengths, taken by AbiCheckOomakuri once the third-corner point is
    /// reached. -1 means not taken yet and -2 means the horse was itself leading.
    /// </summary>
    float[] m_fBasinDiffStraight600mBef = new float[18];	//直線だけの距離が600mになったときの馬の差
    /// <summary>
    /// Best run speed seen while leading inside the AbiCheckPace_down window. It is set back to 0
    /// whenever the horse is not leading, which also disarms the trigger.
    /// </summary>
    float[] m_fMaxSpdOfTop = new float[18];             	//先頭時の最高スピード
    /// <summary>
    /// Metres spent beside the marked horse, counted by AbiCheckManmark on meter ticks. 200 is the
    /// threshold.
    /// </summary>
    float[] m_fMarkDist = new float[18];            		//マーク間走行距離(m)
    /// <summary>
    /// Set once the straight-entry leader test of AbiCheck4kakusento has run, so that test happens
    /// a single time per horse.
    /// </summary>
    bool[] m_bCheckFlg4kakusento = new bool[18];			//４角先頭者をチェックしたかフラグ
    /// <summary>
    /// Seconds accumulated by AbiCheckSunakaburi_batu while a horse is inside the far forward zone
    /// but none is inside the near one. 5 seconds triggers the ability.
    /// </summary>
    double[] m_dSunakaburiTime = new double[18];			//砂かぶり時間(sec)
    /// <summary>
    /// Race distance where the whip-at-start ability fired. -1 until then. isAbiFinishGoOn100m
    /// counts its 100 m duration from here.
    /// </summary>
    float[] m_fDemuti = new float[18];					//出ﾑﾁ発動場所
    /// <summary>
    /// Race distance where OONIGE or BAKUNIGE fired, used as the base of their 100 m duration.
    /// </summary>
    float[] m_fOonige = new float[18];					//大逃げ発動場所
    /// <summary>
    /// Race distance where SYUNKAN_HANNOU or KOUSOKU_HANNOU fired, used as the base of their 100 m
    /// duration.
    /// </summary>
    float[] m_fSyunkanHannou = new float[18];				//瞬間の反応発動場所
    /// <summary>
    /// Race distance where NINOASI or SANNOASI fired, used as the base of their 100 m duration.
    /// </summary>
    float[] m_fNinoasi = new float[18];					//二の脚発動場所
    /// <summary>
    /// Latest BAD-category ability that reached GO for each horse. NOTHING until one does, and a
    /// later one overwrites the earlier.
    /// </summary>
    HorseTable.ABI[] m_eGoBadAbiID = new HorseTable.ABI[18];	//発動した良くない芸能ID

    /// <summary>
    /// Private so Instance is the only way to create it. It captures the other singletons and
    /// prepares the state of every non-cancelled horse index below GetHorseNum. Cancelled horses
    /// keep default array values (false, NON, 0) and are skipped everywhere else.
    /// </summary>
    private CAbility()
    {
        m_inInitData = CRsRaceInitData.Instance();
        m_inGene = CGeneralPurpose.Instance();
        m_inHorseCondition = CHorseCondition.Instance();
        m_inHorseMove = CHorseMove.Instance();
        m_inHorseSpeed = CHorseSpeed.Instance();
        m_inHorseTegotae = CHorseTegotae.Instance();
        m_inItidori = CItidori.Instance();
        m_inOdds = COdds.Instance();
        m_inPace = CPace.Instance();
        m_inProcessUnit = CProcessUnit.Instance();
        m_inStart = CStart.Instance();
        m_inRideGrading = CRideGrading.Instance();
        m_inTime = CTime.Instance();

        // GetHorseNum must not exceed 18, the first dimension of every per-horse array here, or
        // the indexing throws.
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            // Cancelled horses are also skipped by MainOnFrame, so their rows are never read.
            if (m_inGene.isCancel(i)) continue;

            // 所有してる対象芸能を書き出し
            for (int j = 0; j < 143; j++)
            {
                // Each ID 0..142 is tested against the nine slots. An ID held in two slots still
                // gives one true, and empty slots with a negative ID never match.
                m_bAbiHave[i, j] = InitAbiHave(i, (HorseTable.ABI)j);
            }

            // 芸能状況
            for (int k = 0; k < 9; k++)
            {
                // Each slot starts waiting for its check, whatever happened in a previous race
                // held by an earlier instance.
                m_eAbiSta[i, k] = CAbility.ABI_STA.NON;
                // The shared display state is reset too, so SetAbiStaForBelnelinData finds NON and
                // is allowed to write the first presentation state.
                m_inInitData.SetAbiState(i, k, ABI_STATE.NON);	// AbiTest用
            }

            // 変数初期化
            m_iRankInStraight[i] = -1;
            m_fAreRunDist[i] = 0f;
            // -1 marks a margin as not measured yet. The checks write -2 once a horse is ruled out
            // and compare real values only after both sentinels are excluded.
            m_fBasinDiffRest300m[i] = -1f;
            m_fBasinDiffInStraight[i] = -1f;
            m_fBasinDiffStraight600mBef[i] = -1f;
            // 0 means no best speed recorded; AbiCheckPace_down treats 0 as disarmed.
            m_fMaxSpdOfTop[i] = 0f;
            m_fMarkDist[i] = 0f;
            m_bCheckFlg4kakusento[i] = false;
            m_dSunakaburiTime[i] = 0d;
            // -1 means the ability has not fired. isAbiFinishGoOn100m asserts if it still finds a
            // negative base distance while the ability is GO.
            m_fDemuti[i] = -1f;
            m_fOonige[i] = -1f;
            m_fSyunkanHannou[i] = -1f;
            m_fNinoasi[i] = -1f;
            // NOTHING tells GetGoBadAbiID callers that no BAD ability has gone active yet.
            m_eGoBadAbiID[i] = HorseTable.ABI.NOTHING;
        }
    }

    /// <summary>
    /// 芸能の表示状況
    /// </summary>
    public static string[] AbiStaStr =
    {
        "(未)",     //NON = 0,     //未整理
        "(発表)",   //GO_DISP,     //発動表示
        "(不表)",   //MISS_DISP,   //不発表示
        "(中)",     //GO,          //発動中
        "(済)",     //FINISH,      //終了
        "(不)"      //MISSED,      //不発
    };


    /// <summary>
    /// How a shown ability becomes active. AUTO goes to GO on the next MainOnFrame pass whatever
    /// the presentation is doing. TAP waits until the display state leaves the directing states and
    /// then goes to GO only if it reads GONE.
    /// </summary>
    public enum GoType
    {
        NONE,
        TAP,
        AUTO,
        NUM,
    }

    /// <summary>
    /// How long a GO ability lasts, as decided by isAbiFinish. NONE and ONCE end at the next check,
    /// M100 ends 100 m past its firing point or at the goal, and GOAL ends when the horse finishes.
    /// </summary>
    public enum GoonType
    {
        NONE,
        ONCE,
        M100,
        GOAL,
        NUM,
    }

    /// <summary>
    /// Tier inside a group. When two GO slots share a group, getSameGroupSpeedInf and
    /// getSameGroupTegotaeInf combine their effects according to the pair of tiers.
    /// </summary>
    public enum Level
    {
        NORMAL = 0,    // 通常
        EVOLUTIVE,     // 進化
        MINUS,         // マイナス
        NUM,
    }

    /// <summary>
    /// Category of an ability. BAD makes IsGoodAbi false and records the ID in m_eGoBadAbiID when
    /// it goes active, and GetAbiSE chooses a sound per category.
    /// </summary>
    public enum System
    {
        SPEED = 0,    // スピード系
        TEMPER,       // 機嫌系
        FIRE,         // 闘志系
        BOMB,         // 爆発系
        BAD,          // 良くない系
        NUM,
    }

    /// <summary>
    /// One row of the static table: effect sizes, grouping and behaviour settings for one
    /// HorseTable.ABI value.
    /// </summary>
    public class AbilityData
    {
        /// <summary>
        /// Rows sharing this ID are tiers of one ability. Two GO slots of the same group are
        /// combined by the same-group formulas instead of simply added.
        /// </summary>
        public int groupID = -1; // 同一群ID

        /// <summary>
        /// Speed bonus applied while the slot is GO, summed over slots by GetAbiEffectToSpeed.
        /// Negative values act as penalties.
        /// </summary>
        public float speed = 0.0f;
        /// <summary>
        /// Tegotae bonus applied while the slot is GO. It is an integer, so the same-group formulas
        /// truncate when they divide.
        /// </summary>
        public int tegotae = 0;

        public CAbility.System system;
        public CAbility.Level level;

        public CAbility.GoType goType;
        public CAbility.GoonType goonType;

        /// <summary>
        /// ID of the next tier up. The EVOLUTIVE and MINUS rows of the table hold NOTHING.
        /// </summary>
        public HorseTable.ABI evolution = HorseTable.ABI.NOTHING;

        public string name = string.Empty; // 芸能名称

        /// <summary>
        /// The default values double as the fallback row for out-of-range IDs: group -1, no effect,
        /// an empty name, and enum fields at their zero members (SPEED, NORMAL, NONE, NONE).
        /// </summary>
        public AbilityData()
        {
        }

        public AbilityData(int groupID, float speed, int tegotae,
                CAbility.System system, CAbility.Level level, CAbility.GoType goType, CAbility.GoonType goonType, HorseTable.ABI evolution, string name)
        {
            this.groupID = groupID;
            this.speed = speed;
            this.tegotae = tegotae;
            this.system = system;
            this.level = level;
            this.goType = goType;
            this.goonType = goonType;
            this.evolution = evolution;
            this.name = name;
        }
    };

    /// <summary>
    /// Returned by getAbiData for an invalid ID. Its category is SPEED, so IsGoodAbi treats such
    /// IDs as good, and its GoonType is NONE, so isAbiFinish ends them at the first check. It is
    /// shared, so callers must not change its fields.
    /// </summary>
    private static AbilityData m_DummyAbilityData = new AbilityData();

    /// <summary>
    /// Indexed directly by (int)HorseTable.ABI, so the row order must follow the enum order
    /// exactly. Tiers of one group sit side by side with NORMAL directly before EVOLUTIVE, which
    /// the same-group formulas rely on when they step to abi+1 or abi-1.
    /// </summary>
    private static AbilityData[] m_AbilityData = new AbilityData[]{
        new AbilityData(-1,  0.0f,      0, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "出遅れ癖"),
        new AbilityData( 0, 90.0f,      0, System.SPEED,   Level.NORMAL,      GoType.AUTO, GoonType.M100, HorseTable.ABI.ROCKET        , "ｽﾀｰﾄﾀﾞｯｼｭ"),
        new AbilityData( 0,100.0f,      0, System.SPEED,   Level.EVOLUTIVE,   GoType.AUTO, GoonType.M100, HorseTable.ABI.NOTHING       , "ﾛｹｯﾄｽﾀｰﾄ"),
        new AbilityData( 1, 90.0f,      0, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.M100, HorseTable.ABI.DEMUTI_HYPER  , "出ﾑﾁ"),
        new AbilityData( 1,100.0f,      0, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.M100, HorseTable.ABI.NOTHING       , "出ﾑﾁﾊｲﾊﾟｰ"),
        new AbilityData( 2, 50.0f,  40000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.ONSOKU        , "単騎逃げ"),
        new AbilityData( 2, 80.0f,  50000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "音速の逃亡者"),
        new AbilityData( 3,120.0f,      0, System.SPEED,   Level.NORMAL,      GoType.AUTO, GoonType.M100, HorseTable.ABI.BAKUNIGE      , "大逃げ"),
        new AbilityData( 3,150.0f,      0, System.SPEED,   Level.EVOLUTIVE,   GoType.AUTO, GoonType.M100, HorseTable.ABI.NOTHING       , "爆逃げ"),
        new AbilityData( 4,  0.0f,  40000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.SIFT_DOWN     , "ﾍﾟｰｽﾀﾞｳﾝ"),
        new AbilityData( 4,  0.0f,  50000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ｼﾌﾄﾀﾞｳﾝ"),
        new AbilityData( 5,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "融通性無し"),
        new AbilityData( 5,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HENGENJIZAI   , "自由自在"),
        new AbilityData( 5,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "変幻自在"),
        new AbilityData( 6,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ﾊｲﾍﾟｰｽ×"),
        new AbilityData( 6,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HIGH_MARUMARU , "ﾊｲﾍﾟｰｽ○"),
        new AbilityData( 6,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ﾊｲﾍﾟｰｽ◎"),
        new AbilityData( 7,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ｽﾛｰﾍﾟｰｽ×"),
        new AbilityData( 7,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.SLOW_MARUMARU , "ｽﾛｰﾍﾟｰｽ○"),
        new AbilityData( 7,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ｽﾛｰﾍﾟｰｽ◎"),
        new AbilityData( 8,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "馬込み苦手"),
        new AbilityData( 8,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.BAGUNDAISUKI  , "馬群好き"),
        new AbilityData( 8,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "馬群大好き"),
        new AbilityData( 9,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "多頭数×"),
        new AbilityData(10,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "荒れ馬場×"),
        new AbilityData(10,  0.0f,  20000, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.AREBABA_MARUMARU, "荒れ馬場○"),
        new AbilityData(10,  0.0f,  30000, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "荒れ馬場◎"),
        new AbilityData(11,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "繊細な体"),
        new AbilityData(11,  0.0f,  10000, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HAGANE        , "頑丈な体"),
        new AbilityData(11,  0.0f,  15000, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "鋼の馬体"),
        new AbilityData(12,  0.0f,      0, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "かかり癖"),
        new AbilityData(13,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.ORIAI_BEST    , "折り合い抜群"),
        new AbilityData(13,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "折り合い絶好"),
        new AbilityData(14,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "砂かぶり×"),
        new AbilityData(15, 90.0f,      0, System.SPEED,   Level.NORMAL,      GoType.AUTO, GoonType.M100, HorseTable.ABI.KOUSOKU_HANNOU, "瞬間の反応"),
        new AbilityData(15,100.0f,      0, System.SPEED,   Level.EVOLUTIVE,   GoType.AUTO, GoonType.M100, HorseTable.ABI.NOTHING       , "光速の反応"),
        new AbilityData(16,100.0f,      0, System.SPEED,   Level.NORMAL,      GoType.AUTO, GoonType.M100, HorseTable.ABI.SANNOASI      , "二の脚"),
        new AbilityData(16,120.0f,      0, System.SPEED,   Level.EVOLUTIVE,   GoType.AUTO, GoonType.M100, HorseTable.ABI.NOTHING       , "三の脚"),
        new AbilityData(17,  0.0f,  40000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.LONG_SPART    , "４角先頭"),
        new AbilityData(17,  0.0f,  50000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ﾛﾝｸﾞｽﾊﾟｰﾄ"),
        new AbilityData(18,  0.0f,  60000, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.OUGON         , "大まくり"),
        new AbilityData(18,  0.0f,  70000, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "黄金のまくり"),
        new AbilityData(19, 60.0f,      0, System.BOMB,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.INKYOSYU      , "経済ｺｰｽ"),
        new AbilityData(19, 70.0f,      0, System.BOMB,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "ｲﾝ強襲"),
        new AbilityData(20, 60.0f,      0, System.BOMB,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.BAGUN_TOPPA   , "馬群割り"),
        new AbilityData(20, 70.0f,      0, System.BOMB,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "馬群突破"),
        new AbilityData(21, 60.0f,      0, System.BOMB,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.KOUSOKU       , "直一気"),
        new AbilityData(21, 70.0f,      0, System.BOMB,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "光速の末脚"),
        new AbilityData(22, 70.0f,      0, System.BOMB,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.GOUKYAKU_KYOSYU, "大外一気"),
        new AbilityData(22, 80.0f,      0, System.BOMB,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "豪脚強襲"),
        new AbilityData(23, 80.0f,      0, System.BOMB,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.DOTOU        , "殿一気"),
        new AbilityData(23, 90.0f,      0, System.BOMB,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "怒濤の追込"),
        new AbilityData(24, 80.0f,      0, System.SPEED,   Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.KOUSOKUNOKIRE , "一瞬の切れ"),
        new AbilityData(24, 90.0f,      0, System.SPEED,   Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "光速の切れ"),
        new AbilityData(25,120.0f,      0, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.SANMAI_GOSHI  , "二枚腰"),
        new AbilityData(25,150.0f,      0, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "三枚腰"),
        new AbilityData(26,  0.0f,      0, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.TOUGHNESS     , "強心臓"),
        new AbilityData(26,  0.0f,      0, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "ﾀﾌﾈｽ"),
        new AbilityData(27,  0.0f,  40000, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.FUKUTU        , "ど根性"),
        new AbilityData(27,  0.0f,  50000, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "不屈の闘志"),
        new AbilityData(28,-50.0f,      0, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "接戦×"),
        new AbilityData(28, 60.0f,      0, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.GOAL, HorseTable.ABI.SESSEN_MARUMARU, "接戦○"),
        new AbilityData(28, 70.0f,      0, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "接戦◎"),
        new AbilityData(29,  0.0f,      0, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "遊び癖"),
        new AbilityData(30,  0.0f,      0, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ささり癖"),
        new AbilityData(31,-80.0f,      0, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.GOAL, HorseTable.ABI.NOTHING       , "気抜き癖"),
        new AbilityData(32,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "内枠×"),
        new AbilityData(32,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.UTIWAKU_MARUMARU, "内枠○"),
        new AbilityData(32,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "内枠◎"),
        new AbilityData(33,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "外枠×"),
        new AbilityData(33,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.SOTOWAKU_MARUMARU, "外枠○"),
        new AbilityData(33,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "外枠◎"),
        new AbilityData(34,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "斤量×"),
        new AbilityData(34,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.KINRYO_MARUMARU, "斤量○"),
        new AbilityData(34,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "斤量◎"),
        new AbilityData(35,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "坂×"),
        new AbilityData(35,  0.0f,  40000, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.SLOPE_MARUMARU, "坂○"),
        new AbilityData(35,  0.0f,  50000, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "坂◎"),
        new AbilityData(36,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "雨×"),
        new AbilityData(36,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.RAIN_MARUMARU , "雨○"),
        new AbilityData(36,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "雨◎"),
        new AbilityData(37,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "雪×"),
        new AbilityData(37,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.SNOW_MARUMARU , "雪○"),
        new AbilityData(37,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "雪◎"),
        new AbilityData(38,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "大ﾚｰｽ×"),
        new AbilityData(38,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.BIG_RACE_MARUMARU, "大ﾚｰｽ○"),
        new AbilityData(38,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "大ﾚｰｽ◎"),
        new AbilityData(39,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "混合戦×"),
        new AbilityData(39,  0.0f,  20000, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.MARE_MARUMARU , "牝馬限定戦○"),
        new AbilityData(39,  0.0f,  30000, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "牝馬限定戦◎"),
        new AbilityData(40,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "小回り×"),
        new AbilityData(40,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.TURN_MARUMARU , "小回り○"),
        new AbilityData(40,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "小回り◎"),
        new AbilityData(41,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "直線×"),
        new AbilityData(41,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.STRAIGHT_MARUMARU, "直線○"),
        new AbilityData(41,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "直線◎"),
        new AbilityData(42,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "東京×"),
        new AbilityData(42,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.TOKYO_MARUMARU, "東京○"),
        new AbilityData(42,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "東京◎"),
        new AbilityData(43,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "中山×"),
        new AbilityData(43,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NAKAYAMA_MARUMARU, "中山○"),
        new AbilityData(43,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "中山◎"),
        new AbilityData(44,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "阪神×"),
        new AbilityData(44,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HANSIN_MARUMARU, "阪神○"),
        new AbilityData(44,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "阪神◎"),
        new AbilityData(45,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "京都×"),
        new AbilityData(45,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.KYOTO_MARUMARU, "京都○"),
        new AbilityData(45,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "京都◎"),
        new AbilityData(46,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "中京×"),
        new AbilityData(46,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.TYUKYO_MARUMARU, "中京○"),
        new AbilityData(46,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "中京◎"),
        new AbilityData(47,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "新潟×"),
        new AbilityData(47,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NIIGATA_MARUMARU, "新潟○"),
        new AbilityData(47,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "新潟◎"),
        new AbilityData(48,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "小倉×"),
        new AbilityData(48,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.KOKURA_MARUMARU, "小倉○"),
        new AbilityData(48,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "小倉◎"),
        new AbilityData(49,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "福島×"),
        new AbilityData(49,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HUKUSIMA_MARUMARU, "福島○"),
        new AbilityData(49,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "福島◎"),
        new AbilityData(50,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "札幌×"),
        new AbilityData(50,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.SAPPORO_MARUMARU, "札幌○"),
        new AbilityData(50,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "札幌◎"),
        new AbilityData(51,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "函館×"),
        new AbilityData(51,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HAKODATE_MARUMARU, "函館○"),
        new AbilityData(51,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "函館◎"),
        new AbilityData(52,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "地方×"),
        new AbilityData(52,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.LOCAL_MARUMARU, "地方○"),
        new AbilityData(52,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "地方◎"),
        new AbilityData(53,  0.0f,  40000, System.FIRE,    Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HARDMARK      , "ﾏﾝﾏｰｸ"),
        new AbilityData(53,  0.0f,  50000, System.FIRE,    Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "ﾊｰﾄﾞﾏｰｸ"),
        new AbilityData(54,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "海外×"),
        new AbilityData(54,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.KAIGAI_MARUMARU, "海外○"),
        new AbilityData(54,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "海外◎"),
        new AbilityData(55,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "重馬場×"),
        new AbilityData(55,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.OMOBABA_MARUMARU, "重馬場○"),
        new AbilityData(55,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "重馬場◎"),
        new AbilityData(56,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "右回り×"),
        new AbilityData(56,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.MIGIMAWARI_MARUMARU, "右回り○"),
        new AbilityData(56,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "右回り◎"),
        new AbilityData(57,  0.0f, -30000, System.BAD,     Level.MINUS,       GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "左回り×"),
        new AbilityData(57,  0.0f,  20000, System.TEMPER,  Level.NORMAL,      GoType.AUTO, GoonType.ONCE, HorseTable.ABI.HIDARIMAWARI_MARUMARU, "左回り○"),
        new AbilityData(57,  0.0f,  30000, System.TEMPER,  Level.EVOLUTIVE,   GoType.AUTO, GoonType.ONCE, HorseTable.ABI.NOTHING       , "左回り◎"),
    };

    /// <summary>
    /// Single shared instance, created on demand and cleared by Destroy.
    /// </summary>
    private static CAbility pInstance = null;
    /// <summary>
    /// The first call builds the instance from the ability slots in CRsRaceInitData at that moment.
    /// Later calls return the same object, even if the field has changed since.
    /// </summary>
    static public CAbility Instance() //インスタンスを取得 
    {
        // Creation is deferred to this check so the constructor reads the slots only after the
        // race data has been set up by the caller.
        if (pInstance == null)
        {
            pInstance = new CAbility();
        }
        return pInstance;
    }

    /// <summary>
    /// Drops the instance so the next Instance call rebuilds all per-horse state from the current
    /// CRsRaceInitData. Call it between races so measurements and states from one race do not leak
    /// into the next.
    /// </summary>
    static public void Destroy()
    {
        if (pInstance != null)
        {
            pInstance.OnDestroy();
        }
        pInstance = null;
    }

    /// <summary>
    /// Holds no cleanup. The instance simply becomes unreachable once Destroy clears pInstance.
    /// </summary>
    public void OnDestroy()
    {
    }

    /*----------------------------------------------------------------------------
        処理概要 : フレーム毎処理
        引数     : なし
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    public void MainOnFrame()
    {

        // GameInformation may not exist yet when the race starts, so it is looked up on each frame
        // until it is found and then kept.
        if (gameInfo == null && SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
        {
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        // In the first race while the tutorial is incomplete, the whole frame's ability work is
        // skipped: no state changes, no effect totals and no display updates.
        if (gameInfo != null && !TutorialController.CheckTutorialComplete() && gameInfo.Racenum == 0)
            return;

        // Each horse is processed independently; per-horse arrays and slots are only read and
        // written for horse i in this pass.
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if (m_inGene.isCancel(i)) continue;
            // Non-player horses are processed only when GameInformation is known and IsWinFiveRace
            // or IsDebugRace is true. Otherwise only the player's horse runs abilities, and other
            // horses' slots stay NON with no bonuses pushed.
            if ((gameInfo == null || (gameInfo.IsWinFiveRace() == false && gameInfo.IsDebugRace() == false)) && (m_inGene.isPlayer(i) == false)) continue;

            for (int j = 0; j < 9; j++)
            {
                // 芸能IDに問題があるなら飛ばす
                HorseTable.ABI eAbiID = m_inInitData.GetAbiID(i, j);
                // Empty slots carry a negative ID and are skipped here, by the effect sums and by
                // the display update.
                if ((int)eAbiID <= -1) continue;

                // org is the display state saved at the end of the previous frame and cur is the
                // live one. A change from a directing value to a non-directing value between them
                // means the presentation ended.
                ABI_STATE org = m_inInitData.GetAbiStateBackup(i, j);
                ABI_STATE cur = m_inInitData.GetAbiState(i, j);

                switch (m_eAbiSta[i, j])
                {
                    case ABI_STA.NON:
                        {
                            // A check that returns NON leaves the slot waiting, so it is run again
                            // on every frame until it returns something else. Checks that store
                            // measurements rely on this repeated calling.
                            m_eAbiSta[i, j] = AbiChecker(i, eAbiID);

                            // com芸能発動チェック
                            if (m_inGene.isCom(i))
                            {
                                // Computer horses get no presentation, so a shown result is
                                // resolved in this same frame. Player horses stay in the _DISP
                                // state until SetAbiStaForBelnelinData has published it and the
                                // next frame resolves it.
                                if (m_eAbiSta[i, j] == CAbility.ABI_STA.GO_DISP)
                                {
                                    GoAbility(i, j);
                                }
                                else if (m_eAbiSta[i, j] == CAbility.ABI_STA.MISS_DISP)
                                {
                                    MissAbility(i, j);
                                }
                            }
                        }
                        break;

                    case ABI_STA.GO_DISP:
                        // AUTO entries go active on the frame after they were shown, without
                        // waiting for the presentation to finish.
                        if (getAbiData(i, j).goType == GoType.AUTO)
                        {
                            GoAbility(i, j);
                        }
                        else if (isDirecting(org) && !isDirecting(cur))
                        {
                            // For TAP entries, once the presentation has ended, GONE in the
                            // display state means the tap succeeded. Any other value is treated as
                            // a miss.
                            if (m_inInitData.GetAbiState(i, j) == ABI_STATE.GONE)
                            {
                                GoAbility(i, j);
                            }
                            else
                            {
                                MissAbility(i, j);
                            }
                        }
                        break;

                    case ABI_STA.MISS_DISP:
                        // The miss is committed only after its presentation ends, so the MISSED
                        // state follows what the player saw.
                        if (isDirecting(org) && !isDirecting(cur))
                        {
                            MissAbility(i, j);
                        }
                        break;

                    case ABI_STA.GO:
                        // Checked once per frame after the slot became GO. ONCE and NONE abilities
                        // therefore stay GO for the single frame in which they became active and
                        // add their bonus to that frame's totals only.
                        if (isAbiFinish(i, eAbiID))
                        {
                            m_eAbiSta[i, j] = CAbility.ABI_STA.FINISH;
                        }
                        break;

                    // Both are terminal: nothing moves a slot out of them for the rest of the
                    // race.
                    case ABI_STA.FINISH:
                    case ABI_STA.MISSED:
                        break;

                    default:
                        // Any other value is an unexpected state; it is logged with horse and slot
                        // and asserted.
                        Define.PRINT("m_eAbiSta[%d , %d] = %d\n", i, j, m_eAbiSta[i, j]);
                        Assertion.Assert(false);
                        break;
                }
            }

            // 芸能の各パラメータ用の変数に効果を設定する	
            float fAbiEffToSpeed = GetAbiEffectToSpeed(i);
            // Totals are taken after the state updates above, so a slot that became GO this frame
            // already counts and one that became FINISH no longer does.
            int iAbiEffToTegotae = GetAbiEffectToTegotae(i);

            // The totals are pushed every frame, including 0 when nothing is GO, so bonuses vanish
            // as soon as their slots leave GO.
            m_inHorseSpeed.SetAbiEff(i, fAbiEffToSpeed);
            m_inHorseTegotae.SetAbiEff(i, iAbiEffToTegotae);

            //芸能の表示状態をテコにデータを作る
            SetAbiStaForBelnelinData(i);
        }
    }

    /// <summary>
    /// Makes a slot active. A BAD ability is also recorded for GetGoBadAbiID. The log shows the
    /// horse number counted from 1.
    /// </summary>
    private void GoAbility(int horse_no, int abi_index)
    {
        HorseTable.ABI eAbiID = m_inInitData.GetAbiID(horse_no, abi_index);

        // From here GetAbiEffectToSpeed and GetAbiEffectToTegotae include this slot, and
        // isStraightAbiGo sees it if it is a straight ability.
        m_eAbiSta[horse_no, abi_index] = CAbility.ABI_STA.GO;

        if (!IsGoodAbi(eAbiID))
        {
            m_eGoBadAbiID[horse_no] = eAbiID;
        }

        Define.PRINT("[%d] %s 発動!!\n", horse_no + 1, getAbiData(eAbiID).name);
    }

    /// <summary>
    /// Marks a slot as missed. MISSED is terminal, so the slot is never checked again in this race.
    /// </summary>
    private void MissAbility(int horse_no, int abi_index)
    {
        m_eAbiSta[horse_no, abi_index] = CAbility.ABI_STA.MISSED;

        Define.PRINT("[%d] %s 不発...\n", horse_no + 1, getAbiData(horse_no, abi_index).name);
    }

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能者判定
        引数     : (I)  horse_no      馬番
                  (I)  abi_id        芸能番号
        戻り値   : 芸能の状態
    ------------------------------------------------------------------------------*/
    public CAbility.ABI_STA AbiChecker(int horse_no, HorseTable.ABI abi_id)
    {
        Assertion.Assert(0 <= horse_no || horse_no < 18);

        if (0 > (int)abi_id && 143 <= (int)abi_id)
        {
            Assertion.Assert(false);
            return ABI_STA.NON;
        }

        // Each ABI value maps to its own check. Evolved tiers and many of the ○ and ◎ variants
        // call the same routine as the base one, so they share one trigger rule and differ only in
        // their table row. Values without a case, NOTHING included, return NON and the slot keeps
        // waiting.
        switch (abi_id)
        {
            case HorseTable.ABI.NOTHING:
                return AbiCheckNothing(horse_no);
            case HorseTable.ABI.DEOKUREGUSE:
                return AbiCheckDeokureguse(horse_no);
            case HorseTable.ABI.START_DASH:
                return AbiCheckStart_dash(horse_no);
            case HorseTable.ABI.ROCKET:
                return AbiCheckRocket(horse_no);
            case HorseTable.ABI.DEMUTI:
                return AbiCheckDemuti(horse_no);
            case HorseTable.ABI.DEMUTI_HYPER:
                return AbiCheckDemuti_hyper(horse_no);
            case HorseTable.ABI.TANKINIGE:
                return AbiCheckTankinige(horse_no);
            case HorseTable.ABI.ONSOKU:
                return AbiCheckOnsoku(horse_no);
            case HorseTable.ABI.OONIGE:
                return AbiCheckOonige(horse_no);
            case HorseTable.ABI.BAKUNIGE:
                return AbiCheckBakunige(horse_no);
            case HorseTable.ABI.PACE_DOWN:
                return AbiCheckPace_down(horse_no);
            case HorseTable.ABI.SIFT_DOWN:
                return AbiCheckSift_down(horse_no);
            case HorseTable.ABI.YUZUSEI_NASI:
                return AbiCheckYuzusei_nasi(horse_no);
            case HorseTable.ABI.JIYUJIZAI:
                return AbiCheckJiyujizai(horse_no);
            case HorseTable.ABI.HENGENJIZAI:
                return AbiCheckHengenjizai(horse_no);
            case HorseTable.ABI.HIGH_BATU:
                return AbiCheckHigh_batu(horse_no);
            case HorseTable.ABI.HIGH_MARU:
                return AbiCheckHigh_maru(horse_no);
            case HorseTable.ABI.HIGH_MARUMARU:
                return AbiCheckHigh_marumaru(horse_no);
            case HorseTable.ABI.SLOW_BATU:
                return AbiCheckSlow_batu(horse_no);
            case HorseTable.ABI.SLOW_MARU:
                return AbiCheckSlow_maru(horse_no);
            case HorseTable.ABI.SLOW_MARUMARU:
                return AbiCheckSlow_marumaru(horse_no);
            case HorseTable.ABI.UMAGOMINIGATE:
                return AbiCheckUmagominigate(horse_no);
            case HorseTable.ABI.BAGUNZUKI:
                return AbiCheckBagunzuki(horse_no);
            case HorseTable.ABI.BAGUNDAISUKI:
                return AbiCheckBagundaisuki(horse_no);
            case HorseTable.ABI.TATOSU:
                return AbiCheckTatosu(horse_no);
            case HorseTable.ABI.AREBABA_BATU:
                return AbiCheckArebaba_batu(horse_no);
            case HorseTable.ABI.AREBABA_MARU:
                return AbiCheckArebaba_maru(horse_no);
            case HorseTable.ABI.AREBABA_MARUMARU:
                return AbiCheckArebaba_marumaru(horse_no);
            case HorseTable.ABI.SENSAI:
                return AbiCheckSensai(horse_no);
            case HorseTable.ABI.GANJO:
                return AbiCheckGanjo(horse_no);
            case HorseTable.ABI.HAGANE:
                return AbiCheckHagane(horse_no);
            case HorseTable.ABI.KAKARIGUSE:
                return AbiCheckKakariguse(horse_no);
            case HorseTable.ABI.ORIAI_GOOD:
                return AbiCheckOriai_good(horse_no);
            case HorseTable.ABI.ORIAI_BEST:
                return AbiCheckOriai_best(horse_no);
            case HorseTable.ABI.SUNAKABURI_BATU:
                return AbiCheckSunakaburi_batu(horse_no);
            case HorseTable.ABI.SYUNKAN_HANNOU:
                return AbiCheckSyunkan_hannou(horse_no);
            case HorseTable.ABI.KOUSOKU_HANNOU:
                return AbiCheckKousoku_hannou(horse_no);
            case HorseTable.ABI.NINOASI:
                return AbiCheckNinoasi(horse_no);
            case HorseTable.ABI.SANNOASI:
                return AbiCheckSannoasi(horse_no);
            case HorseTable.ABI.FOUR_KAKUSENTO:
                return AbiCheck4kakusento(horse_no);
            case HorseTable.ABI.LONG_SPART:
                return AbiCheckLong_spart(horse_no);
            case HorseTable.ABI.OOMAKURI:
                return AbiCheckOomakuri(horse_no);
            case HorseTable.ABI.OUGON:
                return AbiCheckOugon(horse_no);
            case HorseTable.ABI.KEIZAI_COURSE:
                return AbiCheckKeizai_course(horse_no);
            case HorseTable.ABI.INKYOSYU:
                return AbiCheckInkyosyu(horse_no);
            case HorseTable.ABI.BAGUN_WARI:
                return AbiCheckBagun_wari(horse_no);
            case HorseTable.ABI.BAGUN_TOPPA:
                return AbiCheckBagun_toppa(horse_no);
            case HorseTable.ABI.CHOKUIKKI:
                return AbiCheckChokuikki(horse_no);
            case HorseTable.ABI.KOUSOKU:
                return AbiCheckKousoku(horse_no);
            case HorseTable.ABI.OOSOTOIKKI:
                return AbiCheckOosotoikki(horse_no);
            case HorseTable.ABI.GOUKYAKU_KYOSYU:
                return AbiCheckGoukyaku_kyosyu(horse_no);
            case HorseTable.ABI.SINNGARIIKKI:
                return AbiCheckSinngariikki(horse_no);
            case HorseTable.ABI.DOTOU:
                return AbiCheckDotou(horse_no);
            case HorseTable.ABI.ISSHUNNOKIRE:
                return AbiCheckIsshunnokire(horse_no);
            case HorseTable.ABI.KOUSOKUNOKIRE:
                return AbiCheckKousokunokire(horse_no);
            case HorseTable.ABI.NIMAI_GOSHI:
                return AbiCheckNimai_goshi(horse_no);
            case HorseTable.ABI.SANMAI_GOSHI:
                return AbiCheckSanmai_goshi(horse_no);
            case HorseTable.ABI.KYOSINZO:
                return AbiCheckKyosinzo(horse_no);
            case HorseTable.ABI.TOUGHNESS:
                return AbiCheckToughness(horse_no);
            case HorseTable.ABI.DOKONJO:
                return AbiCheckDokonjo(horse_no);
            case HorseTable.ABI.FUKUTU:
                return AbiCheckFukutu(horse_no);
            case HorseTable.ABI.SESSEN_BATU:
                return AbiCheckSessen_batu(horse_no);
            case HorseTable.ABI.SESSEN_MARU:
                return AbiCheckSessen_maru(horse_no);
            case HorseTable.ABI.SESSEN_MARUMARU:
                return AbiCheckSessen_marumaru(horse_no);
            case HorseTable.ABI.ASOBIGUSE:
                return AbiCheckAsobiguse(horse_no);
            case HorseTable.ABI.SASARIGUSE:
                return AbiCheckSasariguse(horse_no);
            case HorseTable.ABI.KINUKIGUSE:
                return AbiCheckKinukiguse(horse_no);
            case HorseTable.ABI.UTIWAKU_BATU:
                return AbiCheckUtiwaku_batu(horse_no);
            case HorseTable.ABI.UTIWAKU_MARU:
                return AbiCheckUtiwaku_maru(horse_no);
            case HorseTable.ABI.UTIWAKU_MARUMARU:
                return AbiCheckUtiwaku_marumaru(horse_no);
            case HorseTable.ABI.SOTOWAKU_BATU:
                return AbiCheckSotowaku_batu(horse_no);
            case HorseTable.ABI.SOTOWAKU_MARU:
                return AbiCheckSotowaku_maru(horse_no);
            case HorseTable.ABI.SOTOWAKU_MARUMARU:
                return AbiCheckSotowaku_marumaru(horse_no);
            case HorseTable.ABI.SLOPE_BATU:
                return AbiCheckSlope_batu(horse_no);
            case HorseTable.ABI.SLOPE_MARU:
                return AbiCheckSlope_maru(horse_no);
            case HorseTable.ABI.SLOPE_MARUMARU:
                return AbiCheckSlope_marumaru(horse_no);
            case HorseTable.ABI.RAIN_BATU:
                return AbiCheckRain_batu(horse_no);
            case HorseTable.ABI.RAIN_MARU:
                return AbiCheckRain_maru(horse_no);
            case HorseTable.ABI.RAIN_MARUMARU:
                return AbiCheckRain_marumaru(horse_no);
            case HorseTable.ABI.SNOW_BATU:
                return AbiCheckSnow_batu(horse_no);
            case HorseTable.ABI.SNOW_MARU:
                return AbiCheckSnow_maru(horse_no);
            case HorseTable.ABI.SNOW_MARUMARU:
                return AbiCheckSnow_marumaru(horse_no);
            case HorseTable.ABI.BIG_RACE_BATU:
                return AbiCheckBig_race_batu(horse_no);
            case HorseTable.ABI.BIG_RACE_MARU:
                return AbiCheckBig_race_maru(horse_no);
            case HorseTable.ABI.BIG_RACE_MARUMARU:
                return AbiCheckBig_race_marumaru(horse_no);
            case HorseTable.ABI.KONGOU_BATU:
                return AbiCheckKongou_batu(horse_no);
            case HorseTable.ABI.MARE_MARU:
                return AbiCheckMare_maru(horse_no);
            case HorseTable.ABI.MARE_MARUMARU:
                return AbiCheckMare_marumaru(horse_no);
            case HorseTable.ABI.TURN_BATU:
                return AbiCheckTurn_batu(horse_no);
            case HorseTable.ABI.TURN_MARU:
                return AbiCheckTurn_maru(horse_no);
            case HorseTable.ABI.TURN_MARUMARU:
                return AbiCheckTurn_marumaru(horse_no);
            case HorseTable.ABI.STRAIGHT_BATU:
                return AbiCheckStraight_batu(horse_no);
            case HorseTable.ABI.STRAIGHT_MARU:
                return AbiCheckStraight_maru(horse_no);
            case HorseTable.ABI.STRAIGHT_MARUMARU:
                return AbiCheckStraight_marumaru(horse_no);
            case HorseTable.ABI.TOKYO_BATU:
                return AbiCheckTokyo_batu(horse_no);
            case HorseTable.ABI.TOKYO_MARU:
                return AbiCheckTokyo_maru(horse_no);
            case HorseTable.ABI.TOKYO_MARUMARU:
                return AbiCheckTokyo_marumaru(horse_no);
            case HorseTable.ABI.NAKAYAMA_BATU:
                return AbiCheckNakayama_batu(horse_no);
            case HorseTable.ABI.NAKAYAMA_MARU:
                return AbiCheckNakayama_maru(horse_no);
            case HorseTable.ABI.NAKAYAMA_MARUMARU:
                return AbiCheckNakayama_marumaru(horse_no);
            case HorseTable.ABI.HANSIN_BATU:
                return AbiCheckHansin_batu(horse_no);
            case HorseTable.ABI.HANSIN_MARU:
                return AbiCheckHansin_maru(horse_no);
            case HorseTable.ABI.HANSIN_MARUMARU:
                return AbiCheckHansin_marumaru(horse_no);
            case HorseTable.ABI.KYOTO_BATU:
                return AbiCheckKyoto_batu(horse_no);
            case HorseTable.ABI.KYOTO_MARU:
                return AbiCheckKyoto_maru(horse_no);
            case HorseTable.ABI.KYOTO_MARUMARU:
                return AbiCheckKyoto_marumaru(horse_no);
            case HorseTable.ABI.TYUKYO_BATU:
                return AbiCheckTyukyo_batu(horse_no);
            case HorseTable.ABI.TYUKYO_MARU:
                return AbiCheckTyukyo_maru(horse_no);
            case HorseTable.ABI.TYUKYO_MARUMARU:
                return AbiCheckTyukyo_marumaru(horse_no);
            case HorseTable.ABI.NIIGATA_BATU:
                return AbiCheckNiigata_batu(horse_no);
            case HorseTable.ABI.NIIGATA_MARU:
                return AbiCheckNiigata_maru(horse_no);
            case HorseTable.ABI.NIIGATA_MARUMARU:
                return AbiCheckNiigata_marumaru(horse_no);
            case HorseTable.ABI.KOKURA_BATU:
                return AbiCheckKokura_batu(horse_no);
            case HorseTable.ABI.KOKURA_MARU:
                return AbiCheckKokura_maru(horse_no);
            case HorseTable.ABI.KOKURA_MARUMARU:
                return AbiCheckKokura_marumaru(horse_no);
            case HorseTable.ABI.HUKUSIMA_BATU:
                return AbiCheckHukusima_batu(horse_no);
            case HorseTable.ABI.HUKUSIMA_MARU:
                return AbiCheckHukusima_maru(horse_no);
            case HorseTable.ABI.HUKUSIMA_MARUMARU:
                return AbiCheckHukusima_marumaru(horse_no);
            case HorseTable.ABI.SAPPORO_BATU:
                return AbiCheckSapporo_batu(horse_no);
            case HorseTable.ABI.SAPPORO_MARU:
                return AbiCheckSapporo_maru(horse_no);
            case HorseTable.ABI.SAPPORO_MARUMARU:
                return AbiCheckSapporo_marumaru(horse_no);
            case HorseTable.ABI.HAKODATE_BATU:
                return AbiCheckHakodate_batu(horse_no);
            case HorseTable.ABI.HAKODATE_MARU:
                return AbiCheckHakodate_maru(horse_no);
            case HorseTable.ABI.HAKODATE_MARUMARU:
                return AbiCheckHakodate_marumaru(horse_no);
            case HorseTable.ABI.LOCAL_BATU:
                return AbiCheckLocal_batu(horse_no);
            case HorseTable.ABI.LOCAL_MARU:
                return AbiCheckLocal_maru(horse_no);
            case HorseTable.ABI.LOCAL_MARUMARU:
                return AbiCheckLocal_marumaru(horse_no);
            case HorseTable.ABI.MANMARK:
                return AbiCheckManmark(horse_no);
            case HorseTable.ABI.HARDMARK:
                return AbiCheckHardmark(horse_no);
            case HorseTable.ABI.KAIGAI_BATU:
                return AbiCheckKaigai_batu(horse_no);
            case HorseTable.ABI.KAIGAI_MARU:
                return AbiCheckKaigai_maru(horse_no);
            case HorseTable.ABI.KAIGAI_MARUMARU:
                return AbiCheckKaigai_marumaru(horse_no);
            case HorseTable.ABI.OMOBABA_BATU:
                return AbiCheckOmobaba_batu(horse_no);
            case HorseTable.ABI.OMOBABA_MARU:
                return AbiCheckOmobaba_maru(horse_no);
            case HorseTable.ABI.OMOBABA_MARUMARU:
                return AbiCheckOmobaba_marumaru(horse_no);
            case HorseTable.ABI.MIGIMAWARI_BATU:
                return AbiCheckMigimawari_batu(horse_no);
            case HorseTable.ABI.MIGIMAWARI_MARU:
                return AbiCheckMigimawari_maru(horse_no);
            case HorseTable.ABI.MIGIMAWARI_MARUMARU:
                return AbiCheckMigimawari_marumaru(horse_no);
            case HorseTable.ABI.HIDARIMAWARI_BATU:
                return AbiCheckHidarimawari_batu(horse_no);
            case HorseTable.ABI.HIDARIMAWARI_MARU:
                return AbiCheckHidarimawari_maru(horse_no);
            case HorseTable.ABI.HIDARIMAWARI_MARUMARU:
                return AbiCheckHidarimawari_marumaru(horse_no);
            default:
                // NON keeps the slot waiting, so an ID with no dedicated check never leaves NON.
                return ABI_STA.NON;
        }
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能が終了したか確認
        引数     : (I)  horse_no      馬番
                  (I)  abi_id        芸能番号
        戻り値   : 終了していればtrue
    ------------------------------------------------------------------------------*/
    public bool isAbiFinish(int horse_no, HorseTable.ABI abi_id)
    {
        // Reports whether a GO ability has ended, using its GoonType from the table. MainOnFrame
        // calls it only for slots in GO.
        bool flg = false;

        switch (getAbiData(abi_id).goonType)
        {
            // NONE and ONCE end at the first check after activation, which gives them one frame of
            // effect.
            case GoonType.NONE:
                flg = true;
                break;

            case GoonType.ONCE:
                flg = true;
                break;

            case GoonType.M100:
                // Duration measured in race distance from the recorded firing point.
                flg = isAbiFinishGoOn100m(horse_no, abi_id);
                break;

            case GoonType.GOAL:
                // GOAL abilities keep their bonus until the horse has finished.
                if (m_inGene.isGoal(horse_no))
                {
                    flg = true;
                }
                break;
            default:
                // An unknown GoonType asserts and reports not finished, so the slot would stay GO.
                Assertion.Assert(false);
                break;

        } /* ENDSWITCH */

        return flg;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 良い芸能が発動したかチェック
        引数     : なし
        戻り値   : 発動権利がある場合はtrue、無い時はfalse
    ------------------------------------------------------------------------------*/
    public bool isGoodAbiGoOnce(int horse_no)
    {
        // True as soon as any good ability slot has left NON. Shown, missed and finished slots
        // count as well as active ones.
        for (int abi_index = 0; abi_index < 9; abi_index++)
        {
            HorseTable.ABI eAbiID = m_inInitData.GetAbiID(horse_no, abi_index);

            if ((int)eAbiID <= -1) continue;

            // Good means any category other than BAD in the table.
            if (IsGoodAbi(eAbiID))
            {
                if (m_eAbiSta[horse_no, abi_index] != ABI_STA.NON)
                {
                    return true;
                }
            }
        }
        return false;
    } /*  Function End. */


    /*----------------------------------------------------------------------------
        処理概要 : 良くない芸能が発動したかチェック
        引数     : なし
        戻り値   : 発動権利がある場合はtrue、無い時はfalse
    ------------------------------------------------------------------------------*/
    public bool isBadAbiGoOnce(int horse_no)
    {
        // Mirror of isGoodAbiGoOnce for BAD-category abilities: any such slot that has left NON,
        // missed included, makes it true.
        for (int abi_index = 0; abi_index < 9; abi_index++)
        {
            HorseTable.ABI eAbiID = m_inInitData.GetAbiID(horse_no, abi_index);

            if ((int)eAbiID <= -1) continue;

            if (!IsGoodAbi(eAbiID))
            {
                if (m_eAbiSta[horse_no, abi_index] != ABI_STA.NON)
                {
                    return true;
                }
            }
        }
        return false;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能が伸びしろ判定かどうか判定
        引数     : なし
        戻り値   : 判定権利がある場合はtrue、無い時はfalse
    ------------------------------------------------------------------------------*/
    public bool isAbiGrow(int horse_no, int index)
    {
        // Checks one slot index, which must be within 0..8.
        if (Define.isOutside(index, 0, 9))
        {
            Assertion.Assert(false);
        }

        bool is_flg = false;

        HorseTable.ABI eAbiID = m_inInitData.GetAbiID(horse_no, index);

        if ((int)eAbiID <= -1) return false;

        // Only good abilities that ran all the way to FINISH qualify. Missed, still-active,
        // waiting and BAD slots return false.
        if (IsGoodAbi(eAbiID))
        {
            if (m_eAbiSta[horse_no, index] == ABI_STA.FINISH)
            {
                is_flg = true;
            }
        }

        return is_flg;
    }

    //--------------------------------------
    //--------------------------------------
    private bool InitAbiHave(int horse_no, HorseTable.ABI abi_id)
    {
        // Linear scan over the nine slots of this horse; used only to build m_bAbiHave.
        for (int i = 0; i < 9; ++i)
        {
            if (abi_id == m_inInitData.GetAbiID(horse_no, i))
                return true;
        }
        return false;
    }

    //--------------------------------------
    //--------------------------------------
    private bool isAbiFinishGoOn100m(int horse_no, HorseTable.ABI abi_id)
    {
        // Base distance is the race distance where the ability fired. The start abilities count
        // from the start line, so they end once the horse has run 100 m.
        float base_dist = -1f;
        switch (abi_id)
        {
            case HorseTable.ABI.START_DASH:             // スタートダッシュ
            case HorseTable.ABI.ROCKET:                 // ロケットスタート
                base_dist = 0f;
                break;
            case HorseTable.ABI.DEMUTI:                 // 出ムチ
            case HorseTable.ABI.DEMUTI_HYPER:           // 出ムチハイパー
                base_dist = m_fDemuti[horse_no];
                break;
            case HorseTable.ABI.OONIGE:                 // 大逃げ
            case HorseTable.ABI.BAKUNIGE:               // 爆逃げ
                base_dist = m_fOonige[horse_no];
                break;
            case HorseTable.ABI.SYUNKAN_HANNOU:			// 瞬間の反応
            case HorseTable.ABI.KOUSOKU_HANNOU:		    // 光速の反応
                base_dist = m_fSyunkanHannou[horse_no];
                break;

            case HorseTable.ABI.NINOASI:                // 二の脚
            case HorseTable.ABI.SANNOASI:               // 三の脚
                base_dist = m_fNinoasi[horse_no];
                break;

            default:
                break;
        }
        // A negative base means the firing point was never stored, and a base beyond the race
        // distance cannot occur; both cases assert.
        if (0f > base_dist || m_inInitData.GetDist() < base_dist)
        {
            Assertion.Assert(false);
        }

        // 終了条件その１（着外）
        if (m_inGene.isGoal(horse_no))
        {
            return true;
        }
        // 終了条件その２（発動から100m）
        else if (CHorseMove.Instance().GetDist(horse_no) > base_dist + 100f)
        {
            // Example: fired at 40 m, so it ends on the first frame the horse's distance exceeds
            // 140 m.
            return true;
        }

        return false;
    }

    //--------------------------------------
    //--------------------------------------
    private float GetAbiEffectToSpeed(int horse_no)
    {
        // Sums speed bonuses of GO slots. A slot sharing its group with another GO slot adds half
        // of the combined group value, and the partner adds its half too, so the pair contributes
        // the combined value once.
        float fAbiEffectToSpeed = 0.0f;

        //スピード系芸能の処理
        for (int i = 0; i < 9; i++)
        {
            if (m_eAbiSta[horse_no, i] != ABI_STA.GO) continue;

            //同じ群の芸はあるかチェックする
            bool isSameGroupChek = false;
            // Only the first matching partner is used. With three GO slots of one group, each
            // pairs with the first other one found.
            for (int j = 0; j < 9; j++)
            {
                if (m_eAbiSta[horse_no, j] != ABI_STA.GO) continue;
                if (i == j) continue;
                if (getAbiData(horse_no, i).groupID != getAbiData(horse_no, j).groupID)
                {
                    continue;
                }
                HorseTable.ABI eInAbiID = m_inInitData.GetAbiID(horse_no, i);
                HorseTable.ABI eCkAbiID = m_inInitData.GetAbiID(horse_no, j);
                // Example: START_DASH (NORMAL, 90) and ROCKET (EVOLUTIVE, 100) both GO. Each slot
                // gets 100 + (100 - 90) / 3 = 103.33, halved to 51.67, so 103.33 is added in total
                // instead of 190.
                fAbiEffectToSpeed += getSameGroupSpeedInf(eInAbiID, eCkAbiID) / 2.0f;
                isSameGroupChek = true;
                break;
            }

            if (!isSameGroupChek)
            {
                HorseTable.ABI eInAbiID = m_inInitData.GetAbiID(horse_no, i);
                // A slot with no GO partner adds its table speed unchanged.
                fAbiEffectToSpeed += GetSpeedInf(horse_no, eInAbiID);
            }
        }

        return fAbiEffectToSpeed;
    }

    //--------------------------------------
    //--------------------------------------
    public float GetSpeedInf(int horse_no, HorseTable.ABI eAbiID)
    {
        // Plain table lookup. horse_no does not affect the value, which is the same for every
        // horse holding the ability.
        float fEffectToSpeed = getAbiData(eAbiID).speed;

        return fEffectToSpeed;
    }


    //--------------------------------------
    //--------------------------------------
    private int GetAbiEffectToTegotae(int horse_no)
    {
        // Integer counterpart of GetAbiEffectToSpeed, with the same pairing rule for slots sharing
        // a group.
        int iAbiEffectToTegotae = 0;

        //テゴタエ系芸能の処理
        for (int i = 0; i < 9; i++)
        {
            if (m_eAbiSta[horse_no, i] != ABI_STA.GO) continue;

            //同じ群の芸はあるかチェックする
            bool isSameGroupChek = false;
            for (int j = 0; j < 9; j++)
            {
                if (m_eAbiSta[horse_no, j] != ABI_STA.GO) continue;
                if (i == j) continue;
                if (getAbiData(horse_no, i).groupID != getAbiData(horse_no, j).groupID)
                {
                    continue;
                }
                HorseTable.ABI eInAbiID = m_inInitData.GetAbiID(horse_no, i);
                HorseTable.ABI eCkAbiID = m_inInitData.GetAbiID(horse_no, j);
                // Integer division truncates twice. Example: JIYUJIZAI (20000) and HENGENJIZAI
                // (30000) both GO; each slot gets (30000 + 10000 / 3) / 2 = 33333 / 2 = 16666, so
                // 33332 is added.
                iAbiEffectToTegotae += getSameGroupTegotaeInf(eInAbiID, eCkAbiID) / 2;
                isSameGroupChek = true;
                break;
            }

            if (!isSameGroupChek)
            {
                HorseTable.ABI eInAbiID = m_inInitData.GetAbiID(horse_no, i);
                // A lone GO slot adds its table tegotae unchanged; BAD rows hold negative values
                // here.
                iAbiEffectToTegotae += GetTegotaeInf(horse_no, eInAbiID);
            }
        }

        return iAbiEffectToTegotae;
    }

    //--------------------------------------
    //--------------------------------------
    public int GetTegotaeInf(int horse_no, HorseTable.ABI eAbiID)
    {
        // Table lookup only; horse_no does not change the result.
        int iEffectToTegotae = getAbiData(eAbiID).tegotae;

        return iEffectToTegotae;
    }


    /*----------------------------------------------------------------------------
    処理概要 : 直線用の芸能が発動してるかどうかを返す
        引数     : (I)  horse_no      馬番
        戻り値   : 発動しているか？bool値
    ------------------------------------------------------------------------------*/	
    private bool isStraightAbiGo(int horse_no)
    {
        // True if any of the ten straight abilities, both tiers of KEIZAI_COURSE, BAGUN_WARI,
        // CHOKUIKKI, OOSOTOIKKI and SINNGARIIKKI, is GO for this horse. Their checks test it so
        // that none of them starts while another is already active.
        if (isAbiGo(horse_no, HorseTable.ABI.KEIZAI_COURSE) || isAbiGo(horse_no, HorseTable.ABI.INKYOSYU) ||
            isAbiGo(horse_no, HorseTable.ABI.BAGUN_WARI) || isAbiGo(horse_no, HorseTable.ABI.BAGUN_TOPPA) ||
            isAbiGo(horse_no, HorseTable.ABI.CHOKUIKKI) || isAbiGo(horse_no, HorseTable.ABI.KOUSOKU) ||
            isAbiGo(horse_no, HorseTable.ABI.OOSOTOIKKI) || isAbiGo(horse_no, HorseTable.ABI.GOUKYAKU_KYOSYU) ||
            isAbiGo(horse_no, HorseTable.ABI.SINNGARIIKKI) || isAbiGo(horse_no, HorseTable.ABI.DOTOU))
        {
            return true;
        }
        return false;
    }

    /*----------------------------------------------------------------------------
        処理概要 : 発動しない状態の良くない芸能かどうか判別する
        引数     : (I)  horse_no      馬番
                  (I)  abi_id        芸能番号
        戻り値   : 発動しない状態か、判別の結果
    ------------------------------------------------------------------------------*/	
    private bool isBadAbiGo(int horse_no, int abi_id)
    {
        // Takes a raw ability number and returns false when the race conditions rule that ability
        // out, true otherwise. Numbers with no case always return true.
        switch (abi_id)
        {
            case 11:		//かかり癖
                // Number 11 is ruled out for races under 1400 m.
                if (1400f > m_inInitData.GetDist()) return false;
                break;
            case 23:	//多頭数×
                // Number 23 needs 15 or more runners after cancellations.
                if (15 > m_inGene.GetHorseNumExcCancel()) return false;
                break;
            case 33:		//荒れ馬場×
                // Number 33 is ruled out when the ground info is 0.
                if (0 == m_inInitData.GetGroundInfo()) return false;
                break;
            case 63:
                // Number 63 is ruled out for races under 1600 m.
                if (1600f > m_inInitData.GetDist()) return false;
                break;
            case 66:		//内枠×
                // Number 66 needs frame value 0 from GetWakuNo for this field size; number 69
                // below needs 7.
                if (0 != m_inGene.GetWakuNo(horse_no, m_inGene.GetHorseNum())) return false;
                break;
            case 69:		//外枠×
                if (7 != m_inGene.GetWakuNo(horse_no, m_inGene.GetHorseNum())) return false;
                break;
            case 75:		//坂×
                // Number 75 needs a course maximum slope of at least 0.01.
                if (0.01f > m_inGene.GetMaxSlope()) return false;
                break;
            case 78:		//雨×
                // Number 78 needs weather value 4 or 2; number 81 below needs 3.
                if (4 != m_inInitData.GetWeather() && 2 != m_inInitData.GetWeather()) return false;
                break;
            case 81:		//雪×
                if (3 != m_inInitData.GetWeather()) return false;
                break;
            case 87:		//混合戦×
                // Counts non-cancelled runners whose sex value is 0 or 2.
                int iNumMares = 0;
                for (int i = 0; i < m_inGene.GetHorseNum(); i++)
                {
                    if (m_inGene.isCancel(i)) continue;
                    int iSex = m_inInitData.getHorseAtt(i).sex;
                    if (iSex == 0 || iSex == 2)
                    {
                        iNumMares++;
                    }
                }
                // Number 87 applies only to a horse with sex value 1 in a field containing at
                // least one runner with sex value 0 or 2.
                if (1 != m_inInitData.getHorseAtt(horse_no).sex || 0 == iNumMares) return false;
                break;
            case 90:		//小回り×
                // Number 90 is ruled out when the course's maximum curve value is above 0.995.
                if (0.995f < m_inGene.GetMaxCurve()) return false;
                break;
            case 93:		//直線×
                // Number 93 is ruled out while isStraight holds.
                if (m_inGene.isStraight()) return false;
                break;
            case 96:		//東京×
                // The track cases compare GetRaceTrackID with fixed IDs; several accept two IDs,
                // such as 0 or 42 here.
                if (0 != m_inInitData.GetRaceTrackID() && 42 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 99:		//中山×
                if (1 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 102:		//阪神×
                if (2 != m_inInitData.GetRaceTrackID() && 49 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 105:		//京都×
                if (3 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 108:		//中京×
                if (4 != m_inInitData.GetRaceTrackID() && 50 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 111:		//新潟×
                if (5 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 114:		//小倉×
                if (6 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 117:	//福島×
                if (7 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 120:		//札幌×
                if (8 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 123:	//函館×
                if (9 != m_inInitData.GetRaceTrackID()) return false;
                break;
            case 126:		//地方×
                // Numbers 126 and 131 compare the race track type from CGeneralPurpose instead of
                // a track ID.
                if (CGeneralPurpose.RT_TYPE.LOCAL != m_inGene.GetRaceTrackType()) return false;
                break;
            case 131:		//海外×
                if (CGeneralPurpose.RT_TYPE.FOREIGN != m_inGene.GetRaceTrackType()) return false;
                break;
            case 134:		//重馬場×
                // Number 134 needs track state 2 or 3.
                if (2 != m_inInitData.GetRaceTrackState() && 3 != m_inInitData.GetRaceTrackState()) return false;
                break;
            case 137:	//右回り×
                // Numbers 137 and 140 need rotation info 1 and 0 respectively.
                if (1 != m_inInitData.GetRotateInfo()) return false;
                break;
            case 140:	//左回り×
                if (0 != m_inInitData.GetRotateInfo()) return false;
                break;
            default:
                break;
        }
        // Reached when no rule excluded the ability.
        return true;
    } /*  Function End. */


    /*----------------------------------------------------------------------------
    処理概要 : 常時芸能
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    -----------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNothing(int horse_no)
    {
        horse_no = 0;	// entry free parameter.
        // Returning NON keeps a NOTHING slot waiting for the whole race.
        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
    処理概要 : 芸能発動可能性 = 出遅れ癖(バッド)
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    -----------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckDeokureguse(int horse_no)
    {
        // Only evaluated while the race is running. The late-start decision itself comes from
        // CStart.
        if (!m_inGene.isRace()) return CAbility.ABI_STA.NON;

        if (m_inStart.isDeokureguse(horse_no))
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
    処理概要 : 芸能発動可能性 = スタートダッシュ可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    -----------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckStart_dash(int horse_no)
    {
        if (!m_inGene.isRace())
        {
            return CAbility.ABI_STA.NON;
        }
        // Any start judgement at or below START_JUDGE.ERR in enum order shows the ability, on the
        // first running frame where it holds.
        if (START_JUDGE.ERR >= m_inStart.GetStartJudge(horse_no))
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 ＝ ロケットスタート可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckRocket(int horse_no)
    {
        // ROCKET uses the same start test; only its table row, a higher speed, differs.
        return AbiCheckStart_dash(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 出ムチ可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckDemuti(int horse_no)
    {
        // Only the first 100 m of the race qualify; past that the slot stays NON for good.
        if (100f < CHorseMove.Instance().GetDist(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        // The whip must be in use on the checked frame. The firing distance is stored because the
        // 100 m duration in isAbiFinishGoOn100m counts from it.
        if (CMotionStatus.Instance().isExecWhip(horse_no))
        {
            // 発動場所を覚える
            m_fDemuti[horse_no] = CHorseMove.Instance().GetDist(horse_no);

            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 出ムチハイパー可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckDemuti_hyper(int horse_no)
    {
        // Same trigger as DEMUTI, and the same stored firing point.
        return AbiCheckDemuti(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
    処理概要 : 芸能発動可能性 = 単騎逃げ可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    -----------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTankinige(int horse_no)
    {

        // Not in the last 500 m, and not for a horse CStart flags as a late starter.
        if (500f > m_inGene.GetRestDist(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        if (m_inStart.isLateStart(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }


        float ret_dist = m_inHorseMove.GetTankinigeDist(horse_no);
        // Fires once the distance that CHorseMove reports for this running style reaches 200 m. No
        // firing point is stored because this is a ONCE ability.
        if (ret_dist >= 200.0f)
        {
            return CAbility.ABI_STA.GO_DISP;
        }


        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 音速の逃亡者可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOnsoku(int horse_no)
    {
        // ONSOKU shares the TANKINIGE trigger.
        return AbiCheckTankinige(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 大逃げ可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOonige(int horse_no)
    {
        // Same gates as TANKINIGE: at least 500 m left and not a late starter.
        if (500f > m_inGene.GetRestDist(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        if (m_inStart.isLateStart(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }


        float ret_dist = m_inHorseMove.GetOonigeDist(horse_no);
        if (ret_dist >= 200.0f)
        {
            // 発動場所を覚える
            m_fOonige[horse_no] = CHorseMove.Instance().GetDist(horse_no);
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 爆逃げ可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBakunige(int horse_no)
    {
        // BAKUNIGE shares the OONIGE trigger and its stored firing point.
        return AbiCheckOonige(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ペースダウン可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckPace_down(int horse_no)
    {
        // Needs a race of at least 1400 m.
        if (1400f > m_inInitData.GetDist())
        {
            return CAbility.ABI_STA.NON;
        }

        float pass_dist = CHorseMove.Instance().GetDist(horse_no);
        float rest_dist = m_inGene.GetRestDist(horse_no);

        // Window of at least 400 m run and at least 600 m left. Outside it the check returns NON
        // at once and leaves the stored speed as it was.
        if ((400f <= pass_dist) && (600f <= rest_dist))
        {
            // While leading, the best speed seen is kept. Losing the lead resets it to 0, which
            // disarms the trigger below until the horse leads again.
            if (CHorseMove.Instance().GetRank(horse_no) == 0)
            {
                float cur_spd = CHorseSpeed.Instance().GetRunSpd(horse_no);
                if (cur_spd > m_fMaxSpdOfTop[horse_no])
                {
                    m_fMaxSpdOfTop[horse_no] = cur_spd;	//先頭なら最高速を記録
                }
            }
            else
            {
                // 先頭じゃなかったらリセット
                m_fMaxSpdOfTop[horse_no] = 0.0f;
            }
        }
        else
        {
            return CAbility.ABI_STA.NON;
		}

		if (m_fMaxSpdOfTop[horse_no] != 0.0f)
        {
            float cur_spd = CHorseSpeed.Instance().GetRunSpd(horse_no);
            // Example: best 1100 while leading and 900 now gives 1100 - 200 = 900 >= 900, so the
            // ability shows; a drop of less than 200 does not.
            if (m_fMaxSpdOfTop[horse_no] - 200f >= cur_spd)
            {
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = シフトダウン可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSift_down(int horse_no)
    {
        // SIFT_DOWN shares the PACE_DOWN trigger and the same stored best speed.
        return AbiCheckPace_down(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 融通性無し可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckYuzusei_nasi(int horse_no)
    {
        // Nothing fires in the last 500 m.
        if (500f >= m_inGene.GetRestDist(horse_no))	//レース終盤はここでは抜ける
        {
            return CAbility.ABI_STA.NON;
        }

        float notHabitRunDist = m_inHorseMove.GetNotHabitRunDist(horse_no);
        // Fires once CHorseMove reports 200 m or more run outside the horse's habitual style.
        if (notHabitRunDist >= 200f)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 自由自在可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckJiyujizai(int horse_no)
    {
        // Nothing fires in the last 500 m.
        if (500f >= m_inGene.GetRestDist(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        float unfinishedRunDist = m_inHorseMove.GetUnfinishedRunDist(horse_no);
        // Fires once GetUnfinishedRunDist reaches 200 m.
        if (unfinishedRunDist >= 200f)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 変幻自在可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHengenjizai(int horse_no)
    {
        // HENGENJIZAI shares the JIYUJIZAI trigger.
        return AbiCheckJiyujizai(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ハイペース×可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHigh_batu(int horse_no)
    {
        // Depends only on the race pace, so every holder shows on the first frame the pace reads
        // HIGH.
        if (PACE.HIGH != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.NON;
        }

        // ハイペースかどうかはPace計算時に判定されていたはず。
        return CAbility.ABI_STA.GO_DISP;

    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ハイペース○可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHigh_maru(int horse_no)
    {
        // Same rule as HIGH_BATU; only the table row decides whether the result is a penalty or a
        // bonus.
        if (PACE.HIGH != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.NON;
        }

        // ハイペースかどうかはPace計算時に判定されていたはず。
        return CAbility.ABI_STA.GO_DISP;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ハイペース◎可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHigh_marumaru(int horse_no)
    {
        // Evolved tier with the same trigger.
        return AbiCheckHigh_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = スローペース×可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSlow_batu(int horse_no)
    {
        // Race-wide test: every holder shows on the first frame the pace reads SLOW.
        if (PACE.SLOW != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.NON;
        }

        // スローペースかどうかはPace計算時に判定されていたはず。
        return CAbility.ABI_STA.GO_DISP;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = スローペース○可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSlow_maru(int horse_no)
    {
        // Same rule as SLOW_BATU with a bonus row instead of a penalty.
        if (PACE.SLOW != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.NON;
        }

        // スローペースかどうかはPace計算時に判定されていたはず。
        return CAbility.ABI_STA.GO_DISP;

    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = スローペース◎可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSlow_marumaru(int horse_no)
    {
        // Evolved tier with the same trigger.
        return AbiCheckSlow_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 馬込み苦手可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckUmagominigate(int horse_no)
    {
        // Only once the remaining distance is more than 100 m below the pace judgement distance.
        // Then a GetTutumareTime of 2 or more shows the ability.
        if (m_inPace.GetJudgeDist() - 100f > m_inGene.GetRestDist(horse_no))
        {
            if (2d <= m_inHorseCondition.GetTutumareTime(horse_no))
            {
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 馬群好き可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBagunzuki(int horse_no)
    {
        // BAGUNZUKI shares this trigger; only its table row turns the result into a bonus.
        return AbiCheckUmagominigate(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 馬群大好き可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBagundaisuki(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckUmagominigate(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 多頭数×可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTatosu(int horse_no)
    {
        // Needs 15 or more runners after cancellations.
        if (15 > m_inGene.GetHorseNumExcCancel())
        {
            return CAbility.ABI_STA.NON;
        }

        // An itidori point of 80 or more from CRideGrading blocks it.
        if (80 <= m_inRideGrading.GetItidoriPoint(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        float dRestDist = m_inInitData.GetDist() / 2f;

        //中間地点で発動
        if (dPassDist > dRestDist && dPassDist < (dRestDist + 2.0f))
        {
            // The check fires only on a frame where the horse's distance lies strictly inside a 2
            // m band just past halfway. Example: in a 2000 m race, between 1000 m and 1002 m.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 荒れ馬場×可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckArebaba_batu(int horse_no)
    {
        // 荒れ地走行距離のカウント
        float pass_dist = CHorseMove.Instance().GetDist(horse_no);
        float rest_dist = m_inGene.GetRestDist(horse_no);

        // Counting window: at least 200 m run and at least 800 m left.
        if ((200f <= pass_dist) && (800f <= rest_dist))
        {

            // Counted only on meter-tick frames while on the rough range, so each count stands for
            // one metre.
            if (m_inProcessUnit.isMeterProcessTiming(horse_no) &&
                m_inGene.isRoughRangeRun(horse_no))
            {
                // The counter is per horse, not per slot, so every call for this horse on a tick
                // adds to it.
                m_fAreRunDist[horse_no] += 1;
                if (m_inGene.isPlayer(horse_no))
                {
                    // Player-only debug output of the running total.
                    Debug.Log("荒れ馬場走行距離" + m_fAreRunDist[horse_no] + "ｍ");
                }
            }
        }

        // Nothing shows in the last 500 m, although metres were already counted above on this
        // frame.
        if (500f >= m_inGene.GetRestDist(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        // Example: 200 ticks on rough ground within the window show the ability on the next
        // checked frame.
        if (200f <= m_fAreRunDist[horse_no])
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 荒れ馬場○可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckArebaba_maru(int horse_no)
    {
        // Same counter and threshold; only the table row gives a bonus instead of a penalty.
        return AbiCheckArebaba_batu(horse_no);
    }

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 荒れ馬場◎可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckArebaba_marumaru(int horse_no)
    {
        // Evolved tier sharing the counter.
        return AbiCheckArebaba_batu(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 繊細な体可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSensai(int horse_no)
    {
        // Shows after one or more continuous hits as counted by CHorseCondition.
        if (1 <= m_inHorseCondition.GetContinuousHitNum(horse_no))
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 頑丈な体可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckGanjo(int horse_no)
    {
        // GANJO shares the SENSAI trigger; its table row gives a bonus.
        return AbiCheckSensai(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 鋼の馬体可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHagane(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckSensai(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = かかり癖可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKakariguse(int horse_no)
    {
        // Shows on the first frame the horse's current condition is KAKARI.
        CHorseCondition.COND eCond = m_inHorseCondition.GetNowCond(horse_no);
        if (CHorseCondition.COND.KAKARI == eCond)
        {
            return CAbility.ABI_STA.GO_DISP;
        }
        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 折り合い抜群可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOriai_good(int horse_no)
    {
        // Needs a race of at least 1600 m.
        if (1600f > m_inInitData.GetDist()) return CAbility.ABI_STA.NON;

        // 中間地点で判定
        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        float dRestDist = m_inInitData.GetDist() / 2f;

        if (dPassDist > dRestDist && dPassDist < (dRestDist + 2.0f))
        {
            // At the halfway band, GetKakariTime and GetYarukinasiTime must both be exactly 0,
            // meaning the horse spent no time in either condition so far.
            double dKakariTime = m_inHorseCondition.GetKakariTime(horse_no);
            double dYarukinasiTime = m_inHorseCondition.GetYarukinasiTime(horse_no);

            if (0 == dKakariTime && 0 == dYarukinasiTime)
            {
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 折り合い絶好可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOriai_best(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckOriai_good(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 砂かぶり×可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSunakaburi_batu(int horse_no)
    {
        // Ground type 1 only, and not in the last 600 m.
        if (1 != m_inInitData.GetGroundInfo()) return CAbility.ABI_STA.NON;
        if (600f >= m_inGene.GetRestDist(horse_no)) return CAbility.ABI_STA.NON;

        // 先行判定(予定基準)
        if (m_inGene.GetRestDist(horse_no) > (m_inPace.GetJudgeDist() - 100f)) return CAbility.ABI_STA.NON;

        /************
        * 前に馬がいて、すぐ前にはいない時間を砂かぶりとして数える
        ************/
        m_inGene.GetAroundInfo(horse_no, 1.82f, 5.46f, 0.6825f, 0.6825f);
        // GetAroundInfo writes into the static CGeneralPurpose.count_buf. The wider forward zone
        // (5.46) must have a horse in bucket 1, and the narrower one (3.64), which overwrites the
        // buffer, must have none there.
        if (0 < CGeneralPurpose.count_buf[1])
        {
            m_inGene.GetAroundInfo(horse_no, 1.82f, 3.64f, 0.6825f, 0.6825f);
            if (CGeneralPurpose.count_buf[1] == 0)
            {
                    // Frame time is added, so the 5-second threshold is elapsed time whatever the
                    // frame rate.
                    m_dSunakaburiTime[horse_no] += m_inTime.GetFrameTime();
            }
        }

        // Accumulation only happens on frames past the pace judgement point, so time before it
        // does not count.
        if (5d <= m_dSunakaburiTime[horse_no])
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 瞬間の反応可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSyunkan_hannou(int horse_no)
    {
        // The window is measured against the straight length: remaining distance between straight
        // length and straight length minus 100.
        float rest_dist = m_inGene.GetRestDist(horse_no);
        int straight_dist = m_inGene.GetStraightDist();

        // 直線入口から100mを過ぎたら発動しない
        if (rest_dist <= straight_dist - 100)
        {
            // Past 100 m into the straight the chance is gone. During the tutorial a miss is
            // shown; otherwise the slot stays NON and keeps being checked.
            if (TutorialController.CheckTutorialComplete() == false)
                return CAbility.ABI_STA.MISS_DISP;
            else
                return CAbility.ABI_STA.NON;
        }

        // 一位なら発動しない
        if (0 == CHorseMove.Instance().GetRank(horse_no))
        {
            // The leader never fires it.
            return CAbility.ABI_STA.NON;
        }

        // 先頭馬との間隔（mで計算）
        float top_dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
        float diff_from_top = top_dist - CHorseMove.Instance().GetDist(horse_no);
        float diffBaFromTop = diff_from_top / 1.82f;	//先頭との差を馬身に変換
        // Dividing by 1.82 turns metres into lengths. More than 4 lengths behind the leader blocks
        // it; 7.28 m is exactly 4 and still passes.
        if (4f < diffBaFromTop)
        {
            return CAbility.ABI_STA.NON;
        }

        // 発動場所か確認
        if (rest_dist <= straight_dist &&
            rest_dist >= straight_dist - 100.0f)
        {
            // 操作したかどうかのチェック
            if (CMotionStatus.Instance().isExecWhip(horse_no) ||
                CMotionStatus.Instance().isExecShigokiL(horse_no) ||
                CMotionStatus.Instance().isExecShigokiM(horse_no))
            {
                // 発動場所を覚える
                m_fSyunkanHannou[horse_no] = CHorseMove.Instance().GetDist(horse_no);

                // Needs a whip, ShigokiL or ShigokiM action inside the window. Example: with a 400
                // m straight, remaining 300 to 400 m. The firing point is stored for the 100 m
                // duration.
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 光速の反応可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKousoku_hannou(int horse_no)
    {
        // Evolved tier sharing the trigger and the stored firing point.
        return AbiCheckSyunkan_hannou(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 二の脚可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNinoasi(int horse_no)
    {
        // 直線にはいってたらだめ
        if (m_inGene.isStraight())
        {
            // isStraight is a race-wide flag; once it holds, this check returns NON at once.
            return CAbility.ABI_STA.NON;
        }

        // 直線までの距離
        float rest_dist = m_inGene.GetRestDist(horse_no);
        int straight_dist = m_inGene.GetStraightDist();

        // 先頭馬との馬身差をとる
        if (-1.0f == m_fBasinDiffInStraight[horse_no])
        {
            // 直線入口にきたら後続馬との馬身差をとる
            if (m_inGene.GetStraightDist() >= m_inGene.GetRestDist(horse_no))
            {
                // 馬順が先頭でなければ発動できない
                if (0 != CHorseMove.Instance().GetRank(horse_no))
                {
                    // First phase at straight entry: a horse not leading is ruled out with -2 for
                    // the rest of the race.
                    m_fBasinDiffInStraight[horse_no] = -2f;	//発動できない馬は-2
                }
                else
                {
                    // 2番手の距離
                    float dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(1));

                    // 2番手との距離
                    float diff_dist = CHorseMove.Instance().GetDist(horse_no) - dist;

                    // 馬身を算出
                    m_fBasinDiffInStraight[horse_no] = diff_dist / 1.82f;
                }
            }

            // The measuring frame never fires; firing is decided on later frames.
            return CAbility.ABI_STA.NON;
        }
        else
        {
            //終盤だめ
            if (100f > m_inGene.GetRestDist(horse_no))
            {
                // Nothing fires with under 100 m left.
                return CAbility.ABI_STA.NON;
            }

            // 発動チェック
            if (m_fBasinDiffInStraight[horse_no] == -2.0f)
            {
                return CAbility.ABI_STA.NON;
            }

            if (rest_dist <= straight_dist &&
                rest_dist >= straight_dist - 150.0f)
            {
                // 2番手との馬身差算出
                float dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(1));
                float diff_dist = CHorseMove.Instance().GetDist(horse_no) - dist;
                float diffBa = diff_dist / 1.82f;
                // The lead must grow by 0.1 length within the first 150 m of the straight.
                // Example: 1.00 length at entry, later 2.0 m ahead of second is 1.10 lengths, and
                // 1.00 + 0.10 <= 1.10 passes.
                if (m_fBasinDiffInStraight[horse_no] + 0.1f <= diffBa)
                {
                    //操作したかどうかのチェック
                    if (CMotionStatus.Instance().isExecWhip(horse_no) ||
                        CMotionStatus.Instance().isExecShigokiL(horse_no) ||
                        CMotionStatus.Instance().isExecShigokiM(horse_no))
                    {
                        // 発動場所を覚える
                        m_fNinoasi[horse_no] = CHorseMove.Instance().GetDist(horse_no);

                        // The firing point is stored for the 100 m duration.
                        return CAbility.ABI_STA.GO_DISP;
                    }
                }
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 三の脚可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSannoasi(int horse_no)
    {
        // Evolved tier sharing the measurement and firing point.
        return AbiCheckNinoasi(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ４角先頭可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheck4kakusento(int horse_no)
    {
        // 直線に入ってたらだめ
        if (m_inGene.isStraight())
        {
            // Race-wide straight flag; once set, the check is over.
            return CAbility.ABI_STA.NON;
        }

        // 直線入口になって初めてのチェック
        if (!m_bCheckFlg4kakusento[horse_no] &&
            m_inGene.GetRestDist(horse_no) <= m_inGene.GetStraightDist() &&
            m_inGene.GetRestDist(horse_no) >= m_inGene.GetStraightDist() - 10.0f)
        {
            // The flag is set on the first frame inside the last 10 m before straight entry, so
            // only that frame's rank counts. A horse taking the lead a frame later does not
            // qualify.
            m_bCheckFlg4kakusento[horse_no] = true;

            //先頭だったら
            if (0 == CHorseMove.Instance().GetRank(horse_no))
            {
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ロングスパート可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckLong_spart(int horse_no)
    {
        // Evolved tier with the same one-shot test.
        return AbiCheck4kakusento(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 大まくり可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOomakuri(int horse_no)
    {
        // 短い距離では発動しない
        if (1800f > m_inInitData.GetDist())
        {
            // Needs a race of at least 1800 m.
            return CAbility.ABI_STA.NON;
        }

        // 外に出ていなければ発動しない
        if (3.185f > CHorseMove.Instance().GetX_far(horse_no))
        {
            // X_far must be at least 3.185. On frames where it is smaller the check returns early,
            // so the third-corner measurement also waits for such a frame.
            return CAbility.ABI_STA.NON;
        }

        // 直線までの距離
        int straight_dist = m_inGene.GetStraightDist();
        // Past straight entry the chance is gone: a miss is shown during the tutorial, otherwise
        // NON.
        if (m_inGene.GetRestDist(horse_no) <= straight_dist)
        {
            if (TutorialController.CheckTutorialComplete() == false)
                return CAbility.ABI_STA.MISS_DISP;
            else
                return CAbility.ABI_STA.NON;
        }

        // 3コーナーに来て、先頭馬との差を取っていなければ差をとる
        if (-1.0f == m_fBasinDiffStraight600mBef[horse_no])
        {
            // Measurement happens once the remaining distance is at or below Get3CornerDist.
            if (m_inGene.Get3CornerDist() >= m_inGene.GetRestDist(horse_no))
            {
                // 馬順が先頭なら発動できない
                if (0 == CHorseMove.Instance().GetRank(horse_no))
                {
                    // A horse already leading at that point is ruled out with -2.
                    m_fBasinDiffStraight600mBef[horse_no] = -2f;	//発動できない馬は-2
                }
                else
                {
                    // 先頭馬との距離
                    float dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
                    float diff_dist = dist - CHorseMove.Instance().GetDist(horse_no);	//先頭馬との距離

                    // 馬身算出
                    m_fBasinDiffStraight600mBef[horse_no] = diff_dist / 1.82f;
                }
            }

            // The measuring frame never fires.
            return CAbility.ABI_STA.NON;
        }
        else
        {
            // Only horses at least 6 lengths behind at the corner qualify.
            if (m_fBasinDiffStraight600mBef[horse_no] == -2f ||		//発動できない馬
                6f > m_fBasinDiffStraight600mBef[horse_no])	//発動させないための馬身
            {
                return CAbility.ABI_STA.NON;
            }

            float dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
            float diff_dist = dist - CHorseMove.Instance().GetDist(horse_no);		//先頭馬との距離
            float absBa = diff_dist / 1.82f;	//先頭馬との馬身を算出
            // Example: 12 m back at the corner is 6.59 lengths, so it qualifies; once the gap
            // closes to 4.5 m, or 2.47 lengths, it shows.
            if (absBa <= 2.5f)
            {
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 黄金のまくり可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOugon(int horse_no)
    {
        // Evolved tier, same measurement and trigger.
        return AbiCheckOomakuri(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 経済コース可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKeizai_course(int horse_no)
    {
        //直線に入ってたらだめ
        if (m_inGene.isStraight())
        {
            // Race-wide straight flag ends the chance.
            return CAbility.ABI_STA.NON;
        }

        //馬を操作しているかどうか判定
        if (!CMotionStatus.Instance().isExecWhip(horse_no))	//現時点ではムチ入れてるかどうか見てます
        {
            // The whip must be in use on the checked frame.
            return CAbility.ABI_STA.NON;
        }

        //直線入口150m地点前で発動可能
        float restDist = m_inGene.GetRestDist(horse_no);
        int straightDist = m_inGene.GetStraightDist();
        // Window: from straight entry down to 150 m remaining.
        if (straightDist < restDist || 150.0f > restDist)		//150〜直線入口まで
        {
            return CAbility.ABI_STA.NON;
        }

        // Another straight ability already GO blocks this one.
        if (isStraightAbiGo(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        // 先頭馬との差（m）を測る
        float topDist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
        float diff_from_top = topDist - CHorseMove.Instance().GetDist(horse_no);
        float diffBaFromTop = diff_from_top / 1.82f;	//先頭との差を馬身に変換
        // At least 3 lengths behind the leader.
        if (3f > diffBaFromTop)		//先頭馬と3馬身以上なければ
        {
            return CAbility.ABI_STA.NON;
        }

        // 横の制限
        if (2.275f < CHorseMove.Instance().GetX_far(horse_no))
        {
            // X_far at most 2.275.
            return CAbility.ABI_STA.NON;
        }

        // ペースでもチェック
        if ((m_inHorseSpeed.GetHerdSpdForAbi(horse_no) - 25f) <= CHorseSpeed.Instance().GetRunSpd(horse_no))
        {
            //他に発動中の直線アビリティがないかチェック
            if (isAbiHave(horse_no, HorseTable.ABI.BAGUN_WARI) && AbiCheckBagun_wari(horse_no) != CAbility.ABI_STA.NON)
            {
                // Run speed must be at least herd speed minus 25. A held BAGUN_WARI, CHOKUIKKI,
                // OOSOTOIKKI or SINNGARIIKKI tier whose own check would not return NON takes
                // priority. Those checks are called for their result; the BAGUN_WARI one also
                // refreshes the shared around-info buffers.
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.BAGUN_TOPPA) && AbiCheckBagun_toppa(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.CHOKUIKKI) && AbiCheckChokuikki(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.KOUSOKU) && AbiCheckKousoku(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.OOSOTOIKKI) && AbiCheckOosotoikki(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.GOUKYAKU_KYOSYU) && AbiCheckGoukyaku_kyosyu(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.SINNGARIIKKI) && AbiCheckSinngariikki(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.DOTOU) && AbiCheckDotou(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            // Lowest in the straight precedence chain; it shows only when no held rival would fire
            // now.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = イン強襲可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckInkyosyu(int horse_no)
    {
        // Evolved tier with the same trigger and precedence.
        return AbiCheckKeizai_course(horse_no);
    } /*  Function End. */



    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 馬群割り可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBagun_wari(int horse_no)
    {
        //１５０ｍ前で抜けさせる
        if (150.0f > m_inGene.GetRestDist(horse_no))
        {
            // Under 150 m remaining the chance is gone: a miss is shown during the tutorial,
            // otherwise NON.
            if (TutorialController.CheckTutorialComplete() == false)
                return CAbility.ABI_STA.MISS_DISP;
            return CAbility.ABI_STA.NON;
        }

        //馬を操作しているかどうか判定
        if (!CMotionStatus.Instance().isExecWhip(horse_no))	//現時点ではムチ入れてるかどうか見てます
        {
            // Whip must be in use.
            return CAbility.ABI_STA.NON;
        }

        //直線入口150m地点前で発動可能
        float restDist = m_inGene.GetRestDist(horse_no);
        int straightDist = m_inGene.GetStraightDist();
        if (straightDist < restDist || 150.0f > restDist)		//150〜直線入口まで
        {
            // Window: from straight entry down to 150 m remaining.
            return CAbility.ABI_STA.NON;
        }

        if (isStraightAbiGo(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        // 先頭馬との差（m）を測る
        float topDist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
        float diff_from_top = topDist - CHorseMove.Instance().GetDist(horse_no);
        float diffBaFromTop = diff_from_top / 1.82f;	//先頭との差を馬身に変換
        // At least 1 length behind the leader.
        if (1f > diffBaFromTop)						//先頭馬と1馬身以上なければ
        {
            return CAbility.ABI_STA.NON;
        }

        // 横の制限
        if (1.82f > CHorseMove.Instance().GetX_far(horse_no) ||
            7.28f < CHorseMove.Instance().GetX_far(horse_no))
        {
            // X_far must lie between 1.82 and 7.28.
            return CAbility.ABI_STA.NON;
        }

        //芸能の処理
        m_inGene.GetAroundInfo(horse_no, 2.73f, 7.28f, 1.365f, 1.365f);
        // Buckets 3 to 6 of the around-info result are summed; together they must hold at least
        // two horses.
        int count_add1 = CGeneralPurpose.count_buf[3] + CGeneralPurpose.count_buf[5];
        int count_add2 = CGeneralPurpose.count_buf[4] + CGeneralPurpose.count_buf[6];

        // ペースでもチェック
        if (count_add1 + count_add2 >= 2 &&
            (m_inHorseSpeed.GetHerdSpdForAbi(horse_no) - 25f) < CHorseSpeed.Instance().GetRunSpd(horse_no))
        {
            //他に発動中の直線アビリティがないかチェック
            if (isAbiHave(horse_no, HorseTable.ABI.CHOKUIKKI) && AbiCheckChokuikki(horse_no) != CAbility.ABI_STA.NON)
            {
                // Speed must be strictly above herd speed minus 25. Then CHOKUIKKI, OOSOTOIKKI and
                // SINNGARIIKKI tiers that would fire take priority over this one.
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.KOUSOKU) && AbiCheckKousoku(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.OOSOTOIKKI) && AbiCheckOosotoikki(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.GOUKYAKU_KYOSYU) && AbiCheckGoukyaku_kyosyu(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.SINNGARIIKKI) && AbiCheckSinngariikki(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.DOTOU) && AbiCheckDotou(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            // Shows when no higher-precedence straight ability the horse holds would fire now.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 馬群突破可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBagun_toppa(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckBagun_wari(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 直一気可否
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckChokuikki(int horse_no)
    {
        //馬を操作しているかどうか判定
        if (!CMotionStatus.Instance().isExecWhip(horse_no))	//現時点ではムチ入れてるかどうか見てます
        {
            // Whip must be in use.
            return CAbility.ABI_STA.NON;
        }
        float restDist = m_inGene.GetRestDist(horse_no);
        int straightDist = m_inGene.GetStraightDist();
        if (straightDist < restDist || 200.0f > restDist)		//200〜直線入口まで
        {
            // Window: from straight entry down to 200 m remaining. Unlike the other straight
            // checks, there is no isStraight test here.
            return CAbility.ABI_STA.NON;
        }

        // 先頭馬との差（m）を測る
        float topDist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
        float diff_from_top = topDist - CHorseMove.Instance().GetDist(horse_no);
        float diffBaFromTop = diff_from_top / 1.82f;	//先頭との差を馬身に変換
        if (4f > diffBaFromTop)		//先頭馬と4馬身以上なければ
        {
            // At least 4 lengths behind the leader.
            return CAbility.ABI_STA.NON;
        }

        if (isStraightAbiGo(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        //他に発動中の直線アビリティがないかチェック
        if (isAbiHave(horse_no, HorseTable.ABI.OOSOTOIKKI) && AbiCheckOosotoikki(horse_no) != CAbility.ABI_STA.NON)
        {
            // OOSOTOIKKI and SINNGARIIKKI tiers that would fire take priority over this one.
            return CAbility.ABI_STA.NON;
        }
        if (isAbiHave(horse_no, HorseTable.ABI.GOUKYAKU_KYOSYU) && AbiCheckGoukyaku_kyosyu(horse_no) != CAbility.ABI_STA.NON)
        {
            return CAbility.ABI_STA.NON;
        }
        if (isAbiHave(horse_no, HorseTable.ABI.SINNGARIIKKI) && AbiCheckSinngariikki(horse_no) != CAbility.ABI_STA.NON)
        {
            return CAbility.ABI_STA.NON;
        }
        if (isAbiHave(horse_no, HorseTable.ABI.DOTOU) && AbiCheckDotou(horse_no) != CAbility.ABI_STA.NON)
        {
            return CAbility.ABI_STA.NON;
        }
        // Shows when neither higher-precedence ability the horse holds would fire now.
        return CAbility.ABI_STA.GO_DISP;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 光速の末脚
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKousoku(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckChokuikki(horse_no);
    } /*  Function End. */
    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 大外一気
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOosotoikki(int horse_no)
    {
        //直線に入ってたらだめ
        if (m_inGene.isStraight())
        {
            // Race-wide straight flag ends the chance.
            return CAbility.ABI_STA.NON;
        }

        //馬を操作しているかどうか判定
        if (!CMotionStatus.Instance().isExecWhip(horse_no))	//現時点ではムチ入れてるかどうか見てます
        {
            return CAbility.ABI_STA.NON;
        }

        //直線入口200m地点前で発動可能
        float restDist = m_inGene.GetRestDist(horse_no);
        int straightDist = m_inGene.GetStraightDist();
        if (straightDist < restDist || 200.0f > restDist)
        {
            // Window: from straight entry down to 200 m remaining.
            return CAbility.ABI_STA.NON;
        }

        // 先頭馬との差（m）を測る
        float topDist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
        float diff_from_top = topDist - CHorseMove.Instance().GetDist(horse_no);
        float diffBaFromTop = diff_from_top / 1.82f;	//先頭との差を馬身に変換
        if (5f > diffBaFromTop)		//先頭馬と5馬身以上なければ
        {
            // At least 5 lengths behind the leader.
            return CAbility.ABI_STA.NON;
        }

        if (isStraightAbiGo(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        // 横の制限
        if (6.825f <= CHorseMove.Instance().GetX_far(horse_no))
        {
            //他に発動中の直線アビリティがないかチェック
            if (isAbiHave(horse_no, HorseTable.ABI.SINNGARIIKKI) && AbiCheckSinngariikki(horse_no) != CAbility.ABI_STA.NON)
            {
                // Requires X_far of at least 6.825. Only SINNGARIIKKI and DOTOU that would fire
                // take priority.
                return CAbility.ABI_STA.NON;
            }
            if (isAbiHave(horse_no, HorseTable.ABI.DOTOU) && AbiCheckDotou(horse_no) != CAbility.ABI_STA.NON)
            {
                return CAbility.ABI_STA.NON;
            }
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 豪脚強襲
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckGoukyaku_kyosyu(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckOosotoikki(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 殿一気
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSinngariikki(int horse_no)
    {
        //馬を操作しているかどうか判定
        if (!CMotionStatus.Instance().isExecWhip(horse_no))	//現時点ではムチ入れてるかどうか見てます
        {
            // Whip must be in use.
            return CAbility.ABI_STA.NON;
        }

        //直線入口200m地点前で発動可能
        float restDist = m_inGene.GetRestDist(horse_no);
        int straightDist = m_inGene.GetStraightDist();
        if (straightDist < restDist || 200.0f > restDist)
        {
            // Window: from straight entry down to 200 m remaining.
            return CAbility.ABI_STA.NON;
        }

        int rank = CHorseMove.Instance().GetRank(horse_no);
        int hn1 = m_inGene.GetHorseNumExcCancel();
        if (9 >= hn1)
        {
            //最下位でなければ
            if (hn1 - 1 > rank)
            {
                // With 9 or fewer runners only the last-placed horse qualifies. Example: 8
                // runners, only rank 7 in zero-based order.
                return CAbility.ABI_STA.NON;
            }
        }
        else
        {
            //10位以下でなければ
            if (9 > rank)
            {
                // With 10 or more runners any zero-based rank of 9 or more qualifies. Example: 16
                // runners, ranks 9 to 15.
                return CAbility.ABI_STA.NON;
            }
        }

        if (isStraightAbiGo(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }
        // Top of the straight precedence chain: it yields to no other held ability, only to one
        // already GO.
        return CAbility.ABI_STA.GO_DISP;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 怒濤の追込
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckDotou(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckSinngariikki(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 一瞬の切れ
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckIsshunnokire(int horse_no)
    {
        //一位なら発動しない
        if (0 == CHorseMove.Instance().GetRank(horse_no))
        {
            // The leader never fires it.
            return CAbility.ABI_STA.NON;
        }

        // 残り200mから100mで発動
        float restDist = m_inGene.GetRestDist(horse_no);
        if (200f < restDist || 100.0f > restDist)
        {
            // Window: 100 to 200 m remaining.
            return CAbility.ABI_STA.NON;
        }

        // トップとの馬身差取る
        float topDist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
        float diff_from_top = topDist - CHorseMove.Instance().GetDist(horse_no);
        float diffBaFromTop = diff_from_top / 1.82f;	//先頭との差を馬身に変換
        if (5f < diffBaFromTop)						//5馬身より離れていたら
        {
            // More than 5 lengths behind the leader blocks it.
            return CAbility.ABI_STA.NON;
        }

        // ペースでもチェック
        if ((CHorseSpeed.Instance().GetRunSpd(horse_no) - m_inHorseSpeed.GetHerdSpdForAbi(horse_no)) >= 25f)
        {
            // 馬を操作しているかどうか判定
            if (CMotionStatus.Instance().isExecWhip(horse_no) ||
                CMotionStatus.Instance().isExecShigokiL(horse_no) ||
                CMotionStatus.Instance().isExecShigokiM(horse_no))
            {
                // Needs run speed at least 25 above herd speed and a whip, ShigokiL or ShigokiM
                // action.
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 光速の切れ
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKousokunokire(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckIsshunnokire(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 二枚腰
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNimai_goshi(int horse_no)
    {
        if (-1.0f == m_fBasinDiffRest300m[horse_no])
        {
            // 残り300までに後続馬との馬身差をとる
            if (300.0f >= m_inGene.GetRestDist(horse_no))
            {
                // 馬順が先頭でなければ発動できない
                if (0 != CHorseMove.Instance().GetRank(horse_no))
                {
                    // Measured once, at 300 m to go; a horse not leading then is ruled out with
                    // -2.
                    m_fBasinDiffRest300m[horse_no] = -2f;	//発動できない馬は-2
                }
                else
                {
                    // 2番手との距離をだす
                    float dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(1));
                    float diff_dist = CHorseMove.Instance().GetDist(horse_no) - dist;

                    // 馬身を算出
                    m_fBasinDiffRest300m[horse_no] = diff_dist / 1.82f;
                }
            }

            // The measuring frame never fires.
            return CAbility.ABI_STA.NON;
        }
        else
        {
            //終盤だめ
            if (50f > m_inGene.GetRestDist(horse_no))
            {
                // Nothing fires with under 50 m left.
                return CAbility.ABI_STA.NON;
            }

            // 発動チェック
            if (m_fBasinDiffRest300m[horse_no] == -2f)		//発動できない馬
            {
                return CAbility.ABI_STA.NON;
            }

            if (2f > m_fBasinDiffRest300m[horse_no])	//2馬身以上空いてなければ
            {
                // The lead at 300 m to go must have been at least 2 lengths.
                return CAbility.ABI_STA.NON;
            }

            // 2番手との馬身差
            float absBa = m_inGene.GetBasinDiff(horse_no, m_inGene.GetHorseNoFromRank(1));
            if (2f <= absBa)
            {
                // The current margin to second from GetBasinDiff must have shrunk below 2.
                // Example: 2.5 lengths at 300 m, now 1.8, and a rider action fires it.
                return CAbility.ABI_STA.NON;
            }

            //操作したかどうかのチェック
            if (CMotionStatus.Instance().isExecWhip(horse_no) ||
                CMotionStatus.Instance().isExecShigokiL(horse_no) ||
                CMotionStatus.Instance().isExecShigokiM(horse_no))
            {
                return CAbility.ABI_STA.GO_DISP;
            }
        }
        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 三枚腰
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSanmai_goshi(int horse_no)
    {
        // Evolved tier, same measurement and trigger.
        return AbiCheckNimai_goshi(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 強心臓
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKyosinzo(int horse_no)
    {
        float restDist = m_inGene.GetRestDist(horse_no);

        if (100f <= restDist && 300f >= restDist)	//残り300m〜100ｍ
        {
            // 鞭の回数取得
            if (10 <= m_inHorseCondition.GetWhipCntExcStart(horse_no))
            {
                // Between 300 and 100 m remaining, 10 or more whips counted outside the start show
                // it.
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = タフネス
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckToughness(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckKyosinzo(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ど根性
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckDokonjo(int horse_no)
    {
        if (100f > m_inGene.GetRestDist(horse_no))				//１００ｍを切ったら
        {
            // Nothing fires with under 100 m left.
            return CAbility.ABI_STA.NON;
        }

        float comp = m_inHorseMove.GetCompDistRest300m(horse_no);	//残り300mから現在まで取得
        if (0.0f < comp)	//減速してなかったら
        {
            // Fires while GetCompDistRest300m, measured from 300 m to go, is above 0.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 不屈の闘志
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckFukutu(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckDokonjo(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 接戦×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSessen_batu(int horse_no)
    {
        // 残り100mから200ｍ
        float restDist = m_inGene.GetRestDist(horse_no);
        if (200f < restDist || 100f > restDist)
        {
            // Window: 100 to 200 m remaining.
            return CAbility.ABI_STA.NON;
        }

        // 先頭馬差を取る
        float abs_ba;
        // The leader measures its lead over second; everyone else measures the gap to the leader.
        if (0 == CHorseMove.Instance().GetRank(horse_no))
        {
            // 2番手との差をとる
            float dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(1));
            float diff_dist = CHorseMove.Instance().GetDist(horse_no) - dist;

            // 馬身を算出
            abs_ba = diff_dist / 1.82f;
        }
        else
        {
            float dist = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
            float diff_dist = dist - CHorseMove.Instance().GetDist(horse_no);		//先頭馬との距離

            // 馬身を算出
            abs_ba = diff_dist / 1.82f;
        }

        if (2f < abs_ba)
        {
            // The margin must be 2 lengths or less. Example: 3.2 m is 1.76 lengths and passes.
            return CAbility.ABI_STA.NON;
        }

        // ペースでもチェック
        if (Math.Abs(m_inHorseSpeed.GetHerdSpdForAbi(horse_no) - CHorseSpeed.Instance().GetRunSpd(horse_no)) <= 50f)
        {
            // 操作したかどうかのチェック
            if (CMotionStatus.Instance().isExecWhip(horse_no) ||
                CMotionStatus.Instance().isExecShigokiL(horse_no) ||
                CMotionStatus.Instance().isExecShigokiM(horse_no))
            {
                // Run speed within 50 of herd speed either way, plus a whip, ShigokiL or ShigokiM
                // action.
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 接戦○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSessen_maru(int horse_no)
    {
        // 残り100ｍ未満は発動しない
        float restDist = m_inGene.GetRestDist(horse_no);
        if (100f > restDist)
        {
            return CAbility.ABI_STA.NON;
        }

        // Same window, margin and speed rule as SESSEN_BATU; only the table row differs.
        return AbiCheckSessen_batu(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 接戦◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSessen_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckSessen_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 遊び癖
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckAsobiguse(int horse_no)
    {
        //短い距離は抜けさせる
        if (1600f > m_inInitData.GetDist())
        {
            // Needs a race of at least 1600 m.
            return CAbility.ABI_STA.NON;
        }

        float passDist = CHorseMove.Instance().GetDist(horse_no);
        float restDist = m_inGene.GetRestDist(horse_no);

        //スタートから200mを抜けて、終盤は抜ける
        if (200f >= passDist || 800f >= restDist)
        {
            // More than 200 m run and more than 800 m left.
            return CAbility.ABI_STA.NON;
        }

        // 一定タイミングでチェック
        if (!m_inProcessUnit.isMeterProcessTiming(horse_no) ||
            !m_inItidori.isItidoriNeverHabit(horse_no))
        {
            // Only on meter-tick frames, and only for horses that isItidoriNeverHabit reports
            // true.
            return CAbility.ABI_STA.NON;
        }

        // 周囲に馬が居ない
        m_inGene.GetAroundInfo(horse_no, 3.64f, 3.64f, 1.365f, 1.365f);
        // Buckets 1 to 8 of the around-info result must all be empty; one horse anywhere in them
        // blocks it.
        for (int eAbiPackLoop = 1; eAbiPackLoop < 9; eAbiPackLoop++)
        {
            if (0 < CGeneralPurpose.count_buf[eAbiPackLoop])
            {
                return CAbility.ABI_STA.NON;
            }
        }

        // 発動
        return CAbility.ABI_STA.GO_DISP;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = ささり癖
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSasariguse(int horse_no)
    {
        CHorseCondition.COND eCond = m_inHorseCondition.GetNowCond(horse_no);
        if (CHorseCondition.COND.YORE_L == eCond)
        {
            // Shows on the first frame the horse's current condition is YORE_L.
            return CAbility.ABI_STA.GO_DISP;
        }
        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 気抜き癖
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKinukiguse(int horse_no)
    {
        float restDist = m_inGene.GetRestDist(horse_no);

        // 直線入口での馬順を記録
        if (-1 == m_iRankInStraight[horse_no])
        {
            // First pass: the rank is recorded on the first frame at or past straight entry, and
            // that frame returns NON.
            int straightDist = m_inGene.GetStraightDist();

            //直線入口で馬順をチェック
            if (restDist <= straightDist)
            {
                m_iRankInStraight[horse_no] = CHorseMove.Instance().GetRank(horse_no);
            }
        }
        else
        {
            // A horse that led into the straight never fires.
            if (0 == m_iRankInStraight[horse_no])
            {
                // 直線入口で1位だったら発動しない
                return CAbility.ABI_STA.NON;
            }

            //直線内でチェック
            if (100f >= restDist)	//最終地点のちょっと手前ではやらない
            {
                // Nothing fires in the last 100 m.
                return CAbility.ABI_STA.NON;
            }

            if (0 != CHorseMove.Instance().GetRank(horse_no))	// 先頭じゃなかったら駄目
            {
                // Must be leading now.
                return CAbility.ABI_STA.NON;
            }

            // 2番手との馬身差
            float absBa = m_inGene.GetBasinDiff(horse_no, m_inGene.GetHorseNoFromRank(1));
            if (2f <= absBa)
            {
                // Example: 5th at straight entry and later leading second by 2 lengths or more
                // with over 100 m left; it shows.
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 内枠×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckUtiwaku_batu(int horse_no)
    {
        // Needs frame value 0 from GetWakuNo for this field size.
        int iWakuNum = m_inGene.GetWakuNo(horse_no, m_inGene.GetHorseNum());
        if (0 != iWakuNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            // Any pace other than NORMAL shows it. Both tests are fixed for the race, so it shows
            // on the first frame it is checked.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 内枠○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckUtiwaku_maru(int horse_no)
    {
        // Same rule as UTIWAKU_BATU with a bonus row.
        int iWakuNum = m_inGene.GetWakuNo(horse_no, m_inGene.GetHorseNum());
        if (0 != iWakuNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 内枠◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckUtiwaku_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckUtiwaku_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 外枠×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSotowaku_batu(int horse_no)
    {
        // Needs frame value 7 from GetWakuNo for this field size.
        int iWakuNum = m_inGene.GetWakuNo(horse_no, m_inGene.GetHorseNum());
        if (7 != iWakuNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            // Any pace other than NORMAL shows it.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 外枠○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSotowaku_maru(int horse_no)
    {
        // Same rule as SOTOWAKU_BATU with a bonus row.
        int iWakuNum = m_inGene.GetWakuNo(horse_no, m_inGene.GetHorseNum());
        if (7 != iWakuNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    }

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 外枠◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSotowaku_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckSotowaku_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 斤量×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKinryo_batu(int horse_no)
    {
        // Has no trigger; it returns NON.
        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 斤量○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKinryo_maru(int horse_no)
    {
        // Has no trigger; it returns NON.
        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 斤量◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKinryo_marumaru(int horse_no)
    {
        // Evolved tier, also NON.
        return AbiCheckKinryo_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 坂×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSlope_batu(int horse_no)
    {
        // Nothing fires in the last 100 m.
        if (100f > m_inGene.GetRestDist(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        float fThisPosSlope = CHorseRender.Instance().GetSlope(horse_no);
        // The slope under the horse must be 0.01 or more while the remaining distance is within
        // the straight length.
        if (0.01f <= fThisPosSlope && m_inGene.GetStraightDist() > m_inGene.GetRestDist(horse_no))         //現在の位置の坂の勾配
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 坂○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSlope_maru(int horse_no)
    {
        // 残り100ｍ未満は発動しない
        if (100f > m_inGene.GetRestDist(horse_no))
        {
            // Same trigger as SLOPE_BATU with a bonus row.
            return CAbility.ABI_STA.NON;
        }

        float fThisPosSlope = CHorseRender.Instance().GetSlope(horse_no);
        if (0.01f <= fThisPosSlope && m_inGene.GetStraightDist() > m_inGene.GetRestDist(horse_no))
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 坂◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSlope_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckSlope_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 雨×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckRain_batu(int horse_no)
    {
        int iWeatherNum = m_inInitData.GetWeather();
        // Weather value 4 or 2 is required.
        if (4 != iWeatherNum && 2 != iWeatherNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            // Any pace other than NORMAL shows it.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 雨○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckRain_maru(int horse_no)
    {
        int iWeatherNum = m_inInitData.GetWeather();
        // Same rule as RAIN_BATU with a bonus row.
        if (4 != iWeatherNum && 2 != iWeatherNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 雨◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckRain_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckRain_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 雪×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSnow_batu(int horse_no)
    {
        int iWeatherNum = m_inInitData.GetWeather();
        // Weather value 3 is required.
        if (3 != iWeatherNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            // Any pace other than NORMAL shows it.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 雪○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSnow_maru(int horse_no)
    {
        int iWeatherNum = m_inInitData.GetWeather();
        // Same rule as SNOW_BATU with a bonus row.
        if (3 != iWeatherNum)
        {
            return CAbility.ABI_STA.NON;
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 雪◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSnow_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckSnow_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ビッグレース×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBig_race_batu(int horse_no)
    {
        int iGrade = m_inInitData.GetGrade();
        // Grade value 3 is required.
        if (3 != iGrade)
        {
            return CAbility.ABI_STA.NON;
        }

        // An itidori point of 80 or more blocks the penalty.
        if (80 <= m_inRideGrading.GetItidoriPoint(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        float dRestDist = m_inInitData.GetDist() / 2f;

        //中間地点で発動
        if (dPassDist > dRestDist && dPassDist < (dRestDist + 2.0f))
        {
            // Fires only inside the 2 m band just past halfway.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ビッグレース○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBig_race_maru(int horse_no)
    {
        int iGrade = m_inInitData.GetGrade();
        if (3 != iGrade)
        {
            return CAbility.ABI_STA.NON;
        }

        // The bonus version instead needs an itidori point of at least 20.
        if (20 > m_inRideGrading.GetItidoriPoint(horse_no))
        {
            return CAbility.ABI_STA.NON;
        }

        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        float dRestDist = m_inInitData.GetDist() / 2f;

        //中間地点で発動
        if (dPassDist > dRestDist && dPassDist < (dRestDist + 2.0f))
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ビッグレース◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckBig_race_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckBig_race_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 混合戦×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKongou_batu(int horse_no)
    {
        // Only horses with sex value 1 qualify.
        if (1 != m_inInitData.getHorseAtt(horse_no).sex)
        {
            //セン馬以外は発動しない
            return CAbility.ABI_STA.NON;
        }

        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        float dRestDist = m_inInitData.GetDist() / 2f;

        //中間地点で発動
        if (dPassDist > dRestDist && dPassDist < (dRestDist + 2.0f))
        {

            // At the halfway band it shows as soon as one non-cancelled runner with sex value 0 or
            // 2 is found.
            for (int eCntHorseNum = 0; eCntHorseNum < m_inGene.GetHorseNum(); eCntHorseNum++)
            {
                if (m_inGene.isCancel(eCntHorseNum)) continue;
                int iSex = m_inInitData.getHorseAtt(eCntHorseNum).sex;
                if (0 == iSex || 2 == iSex)
                {
                    return CAbility.ABI_STA.GO_DISP;
                }
            }
        }
        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 牝馬限定○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckMare_maru(int horse_no)
    {
        // Only horses with sex value 1 qualify.
        if (1 != m_inInitData.getHorseAtt(horse_no).sex)
        {
            //セン馬以外は発動しない
            return CAbility.ABI_STA.NON;
        }

        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        float dRestDist = m_inInitData.GetDist() / 2f;

        //中間地点で発動
        if (dPassDist > dRestDist && dPassDist < (dRestDist + 2.0f))
        {
            for (int eCntHorseNum = 0; eCntHorseNum < m_inGene.GetHorseNum(); eCntHorseNum++)
            {
                if (m_inGene.isCancel(eCntHorseNum)) continue;
                int iSex = m_inInitData.getHorseAtt(eCntHorseNum).sex;
                if (0 == iSex || 2 == iSex)
                {
                    // The opposite of KONGOU_BATU: any non-cancelled runner with sex value 0 or 2
                    // blocks it, so it shows only when the field has none.
                    return CAbility.ABI_STA.NON;
                }
            }

            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 牝馬限定◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckMare_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckMare_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 小回り×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTurn_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        if (m_inInitData.IsSharpTurn())
        {
            // Shows when the course is flagged as a sharp-turn course.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 小回り○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTurn_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        // Same rule as TURN_BATU with a bonus row.
        if (m_inInitData.IsSharpTurn())
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 小回り◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTurn_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckTurn_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 直線×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckStraight_batu(int horse_no)
    {
        // Only while the race-wide straight flag holds.
        if (!m_inGene.isStraight())
        {
            return CAbility.ABI_STA.NON;
        }

        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        if (dPassDist > 100.0f && dPassDist < 102.0f)
        {
            // Fires only on a frame where the horse has run between 100 and 102 m.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 直線○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckStraight_maru(int horse_no)
    {
        if (!m_inGene.isStraight())
        {
            return CAbility.ABI_STA.NON;
        }

        float dPassDist = CHorseMove.Instance().GetDist(horse_no);
        // Same band as STRAIGHT_BATU with a bonus row.
        if (dPassDist > 100.0f && dPassDist < 102.0f)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 直線◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckStraight_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckStraight_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 東京×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTokyo_batu(int horse_no)
    {
        // Course abilities need a pace other than NORMAL; with a course match they show on the
        // first frame checked.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        if (0 == iCourceNum || 42 == iCourceNum)
        {
            // Track ID 0 or 42 matches.
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 東京○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTokyo_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same IDs as TOKYO_BATU with a bonus row.
        if (0 == iCourceNum || 42 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 東京◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTokyo_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckTokyo_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 中山×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNakayama_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 1 matches.
        if (1 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 中山○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNakayama_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same ID as NAKAYAMA_BATU with a bonus row.
        if (1 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 中山◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNakayama_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckNakayama_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 阪神×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHansin_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 2 or 49 matches.
        if (2 == iCourceNum || 49 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 阪神○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHansin_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same IDs as HANSIN_BATU with a bonus row.
        if (2 == iCourceNum || 49 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 阪神◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHansin_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckHansin_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 京都×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKyoto_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 3 matches.
        if (3 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 京都○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKyoto_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same ID as KYOTO_BATU with a bonus row.
        if (3 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 京都◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKyoto_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckKyoto_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 中京×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTyukyo_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 4 or 50 matches.
        if (4 == iCourceNum || 50 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 中京○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTyukyo_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same IDs as TYUKYO_BATU with a bonus row.
        if (4 == iCourceNum || 50 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 中京◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckTyukyo_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckTyukyo_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 新潟×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNiigata_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 5 matches.
        if (5 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 新潟○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNiigata_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same ID as NIIGATA_BATU with a bonus row.
        if (5 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 新潟◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckNiigata_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckNiigata_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 小倉×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKokura_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 6 matches.
        if (6 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 小倉○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKokura_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same ID as KOKURA_BATU with a bonus row.
        if (6 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 小倉◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKokura_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckKokura_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 福島×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHukusima_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 7 matches.
        if (7 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 福島○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHukusima_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same ID as HUKUSIMA_BATU with a bonus row.
        if (7 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 福島◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHukusima_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckHukusima_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 札幌×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSapporo_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 8 matches.
        if (8 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 札幌○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSapporo_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same ID as SAPPORO_BATU with a bonus row.
        if (8 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 札幌◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckSapporo_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckSapporo_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 函館×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHakodate_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Track ID 9 matches.
        if (9 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 函館○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHakodate_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iCourceNum = m_inInitData.GetRaceTrackID();
        // Same ID as HAKODATE_BATU with a bonus row.
        if (9 == iCourceNum)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 函館◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHakodate_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckHakodate_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 地方×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckLocal_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        CGeneralPurpose.RT_TYPE iRaceTrackType = m_inGene.GetRaceTrackType();
        // The race track type LOCAL from CGeneralPurpose matches, whatever the track ID.
        if (CGeneralPurpose.RT_TYPE.LOCAL == iRaceTrackType)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 地方○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckLocal_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        CGeneralPurpose.RT_TYPE iRaceTrackType = m_inGene.GetRaceTrackType();
        // Same rule as LOCAL_BATU with a bonus row.
        if (CGeneralPurpose.RT_TYPE.LOCAL == iRaceTrackType)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 地方◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckLocal_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckLocal_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = マンマーク
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckManmark(int horse_no)
    {
        // Needs a race of at least 1400 m.
        if (1400f > m_inInitData.GetDist()) return CAbility.ABI_STA.NON;

        // マーク対象の人気が三番人気以下なら発動しない
        int iMarkHorseNo = m_inInitData.GetMarkHorseNo();
        int iOddsRank = m_inOdds.GetPopularity(iMarkHorseNo);
        // The marked horse's popularity value from COdds must be 2 or less; a higher value blocks
        // it for the frame.
        if (2 < iOddsRank)
        {
            return CAbility.ABI_STA.NON;
        }

        // スタートから200ｍを抜けて、残り600ｍまでカウント
        if (m_inProcessUnit.isMeterProcessTiming(horse_no))
        {
            float dPassDist = CHorseMove.Instance().GetDist(horse_no);
            float dRestDist = m_inGene.GetRestDist(horse_no);
            // Counting runs only on meter-tick frames with at least 200 m run and at least 600 m
            // left.
            if (200f <= dPassDist &&
                600f <= dRestDist)
            {
                m_inGene.GetAroundInfo(horse_no, 5.46f, 0f, 0.91f, 0.91f);

                // チェック対象馬が隣接しているかどうか判別
                if (0 != CGeneralPurpose.area_buf[iMarkHorseNo])
                {
                    // A non-zero area_buf entry for the marked horse after GetAroundInfo means it
                    // is within the zone, and one metre is added for this tick.
                    m_fMarkDist[horse_no] += 1;
                }
            }

            // Player-only debug output of the mark target and the running count.
            if (m_inGene.isPlayer(horse_no))
            {
                Debug.Log("マーク番号" + iMarkHorseNo);
                Debug.Log("マーク人気" + iOddsRank);
                Debug.Log("マーク距離" + m_fMarkDist[horse_no] + "ｍ");
            }
        }

        // 行き足の有無
        if (PACE.NORMAL != m_inPace.GetPace())
        {
            // Needs 200 or more counted metres, and only while the pace is not NORMAL.
            float maxMarkDist = 200f;

            if (maxMarkDist <= m_fMarkDist[horse_no])
            {
                return CAbility.ABI_STA.GO_DISP;
            }
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = ハードマーク
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHardmark(int horse_no)
    {
        // Evolved tier sharing the count and threshold.
        return AbiCheckManmark(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 海外×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKaigai_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        CGeneralPurpose.RT_TYPE iRaceTrackType = m_inGene.GetRaceTrackType();
        // The race track type FOREIGN matches.
        if (CGeneralPurpose.RT_TYPE.FOREIGN == iRaceTrackType)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 海外○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKaigai_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        CGeneralPurpose.RT_TYPE iRaceTrackType = m_inGene.GetRaceTrackType();
        // Same rule as KAIGAI_BATU with a bonus row.
        if (CGeneralPurpose.RT_TYPE.FOREIGN == iRaceTrackType)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 海外◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckKaigai_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckKaigai_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 重馬場×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOmobaba_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iGroundState = m_inInitData.GetRaceTrackState();
        // Track state 2 or 3 matches.
        if (2 == iGroundState || 3 == iGroundState)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 重馬場○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOmobaba_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int iGroundState = m_inInitData.GetRaceTrackState();
        // Same states as OMOBABA_BATU with a bonus row.
        if (2 == iGroundState || 3 == iGroundState)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 重馬場◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckOmobaba_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckOmobaba_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 右回り×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckMigimawari_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int ret_val = m_inInitData.GetRotateInfo();
        // Rotation info 1 matches.
        if (1 == ret_val)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 右回り○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckMigimawari_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int ret_val = m_inInitData.GetRotateInfo();
        // Same value as MIGIMAWARI_BATU with a bonus row.
        if (1 == ret_val)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性  = 右回り◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckMigimawari_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckMigimawari_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 左回り×
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHidarimawari_batu(int horse_no)
    {
        // A NORMAL pace blocks it.
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int ret_val = m_inInitData.GetRotateInfo();
        // Rotation info 0 matches.
        if (0 == ret_val)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 左回り○
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHidarimawari_maru(int horse_no)
    {
        if (PACE.NORMAL == m_inPace.GetPace())
        {
            //行き足が付かないと発動しない
            return CAbility.ABI_STA.NON;
        }

        int ret_val = m_inInitData.GetRotateInfo();
        // Same value as HIDARIMAWARI_BATU with a bonus row.
        if (0 == ret_val)
        {
            return CAbility.ABI_STA.GO_DISP;
        }

        return CAbility.ABI_STA.NON;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動可能性 = 左回り◎
        引数     : (I)  horse_no      馬番
        戻り値   : なし
    ------------------------------------------------------------------------------*/
    private CAbility.ABI_STA AbiCheckHidarimawari_marumaru(int horse_no)
    {
        // Evolved tier, same trigger.
        return AbiCheckHidarimawari_maru(horse_no);
    } /*  Function End. */

    /*----------------------------------------------------------------------------
    処理概要 : 芸能の表示状態をテコデータに送る関数
        引数     : (I) horse_no      馬番
        戻り値   : なし
    -----------------------------------------------------------------------------*/
    private void SetAbiStaForBelnelinData(int horse_no)
    {
        // Publishes slot states to CRsRaceInitData for the presentation, last in each MainOnFrame
        // pass for the horse.
        for (int i = 0; i < 9; i++)
        {
            HorseTable.ABI eAbiID = m_inInitData.GetAbiID(horse_no, i);

            // 芸能IDに問題があるなら飛ばす
            if ((int)eAbiID <= -1) continue;

            ABI_STATE eState = m_inInitData.GetAbiState(horse_no, i);

            // Saves the display state as found, before this frame's write. MainOnFrame compares it
            // with the live value on the next frame to see when a presentation ended.
            m_inInitData.SetAbiStateBackup(horse_no, i, eState);

            // 芸能が使われていない場合か
            if (ABI_STATE.NON == eState)
            {
                // Only a display state of NON is overwritten, so a presentation already set is
                // left alone until something resets it to NON.
                switch (m_eAbiSta[horse_no, i])
                {
                    // 発動可能性の状態
                    case CAbility.ABI_STA.NON:
                        break;

                    // 発動表示
                    case CAbility.ABI_STA.GO_DISP:
                        // Shown states are expected only for player horses here.
                        Assertion.Assert(m_inGene.isPlayer(horse_no));
                        ABI_STATE state = ABI_STATE.NON;
                        CAbility.GoType eType = getAbiData(horse_no, i).goType;
                        // The table's GoType picks the AUTO or TAP flavour of the presentation.
                        if (eType == GoType.AUTO)
                            state = ABI_STATE.AUTO_GO;
                        else
                            state = ABI_STATE.TAP_GO;
                        m_inInitData.SetAbiState(horse_no, i, state);
                        break;

                    // 不発表示
                    case CAbility.ABI_STA.MISS_DISP:
                        // Same choice for a miss: AUTO_MISS or TAP_MISS.
                        Assertion.Assert(m_inGene.isPlayer(horse_no));
                        state = ABI_STATE.NON;
                        eType = getAbiData(horse_no, i).goType;
                        if (eType == GoType.AUTO)
                            state = ABI_STATE.AUTO_MISS;
                        else
                            state = ABI_STATE.TAP_MISS;

                        m_inInitData.SetAbiState(horse_no, i, state);
                        break;

                    // 発動中
                    case CAbility.ABI_STA.GO:
                        // A GO slot whose display state is NON is published as GONE.
                        m_inInitData.SetAbiState(horse_no, i, ABI_STATE.GONE);
                        break;
                    // 終了
                    case CAbility.ABI_STA.FINISH:
                        // Finished slots leave the display state unchanged.
                        break;

                    // 不発ですよと
                    case CAbility.ABI_STA.MISSED:
                        // A missed slot whose display state is NON is published as MISSED.
                        m_inInitData.SetAbiState(horse_no, i, ABI_STATE.MISSED);
                        break;

                    default:
                        Assertion.Assert(false);
                        break;
                }
            }
        }
    } /*  Function End. */

    // 芸能処理音管理用

    /*----------------------------------------------------------------------------
        処理概要 : 芸能のタイプより的確な音を返す
        引数     : (I) abi_id    芸能ID
        戻り値   : 効果音
    ------------------------------------------------------------------------------*/
    static public RaceEnum.eSoundEffectFileIndex GetAbiSE(HorseTable.ABI abi_id)
    {
        // The sound is chosen from the ability's category in the table; an invalid ID gets the
        // dummy row's SPEED sound.
        CAbility.System abiState = getAbiData(abi_id).system;
        switch (abiState)
        {
            case CAbility.System.SPEED:
                return eSoundEffectFileIndex.SE_INDEX_RC_ABI_SPEED;
            case CAbility.System.TEMPER:
                return eSoundEffectFileIndex.SE_INDEX_RC_ABI_SMILE;
            case CAbility.System.FIRE:
                return eSoundEffectFileIndex.SE_INDEX_RC_ABI_FIRE;
            case CAbility.System.BOMB:
                return eSoundEffectFileIndex.SE_INDEX_RC_ABI_BOMB;
            case CAbility.System.BAD:
                return eSoundEffectFileIndex.SE_INDEX_RC_ABI_BAD;
            default:
                Assertion.Assert(false);
                // An unknown category asserts and falls back to a fixed sound.
                return eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL;
        }
    }

    public static AbilityData getAbiData(HorseTable.ABI abiID)
    {

        // Valid IDs are 0..142. Others assert and receive the shared dummy row instead of
        // throwing.
        if ((int)abiID < 0 || 143 <= (int)abiID)
        {
            Assertion.AssertMessage(false, "Error: abiID = " + abiID);
            return m_DummyAbilityData;
        }

        // The cast relies on the table rows following the enum order.
        return CAbility.m_AbilityData[(int)abiID];
    }

    public AbilityData getAbiData(int horse_no, int abiIndex)
    {

        // An empty slot with a negative ID ends up on the dummy row after the assertion.
        HorseTable.ABI eAbiID = m_inInitData.GetAbiID(horse_no, abiIndex);
        return getAbiData(eAbiID);
    }
    /*----------------------------------------------------------------------------
        処理概要 : 芸能の状態より、演出中かどうかを返す
        引数     : (I) abi_state   芸能の状態
        戻り値   : 演出中ならtrue
    ------------------------------------------------------------------------------*/
    bool isDirecting(RaceEnum.ABI_STATE abi_state)
    {
        // The four AUTO/TAP GO and MISS presentation values count as directing; GONE, MISSED, NON
        // and any other value do not.
        switch (abi_state)
        {
            case ABI_STATE.AUTO_GO:
            case ABI_STATE.AUTO_MISS:
            case ABI_STATE.TAP_GO:
            case ABI_STATE.TAP_MISS:
                return true;
            default:
                return false;
        }
    }

    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動中かチェック
        引数     : (I)  horse_no      馬番
                  (I)  abi_id        芸能番号
        戻り値   : 発動中かどうかを判定（Yesならtrue、noならfalse）
    ------------------------------------------------------------------------------*/
    public bool isAbiGo(int horse_no , HorseTable.ABI abi_id)
    {
        // True if any slot holding this ID is GO for the horse.
        for (int i = 0; i < 9; i++)
        {
            if (m_inInitData.GetAbiID(horse_no, i) == abi_id && GetAbiSta(horse_no, i) == CAbility.ABI_STA.GO)
            {
                return true;
            }
        }
        return false;
    } /*  Function End. */
    /*----------------------------------------------------------------------------
        処理概要 : 芸能発動終了しているかチェック
        引数     : (I)  horse_no      馬番
                  (I)  abi_id        芸能番号
        戻り値   : 発動終了是非を判定（Yesならtrue、noならfalse）
    ------------------------------------------------------------------------------*/
	public bool isAbiFinished(int horse_no , HorseTable.ABI abi_id)
    {
        // True if any slot holding this ID has reached FINISH; missed slots do not count.
        for (int i = 0; i < 9; i++)
        {
            if (m_inInitData.GetAbiID(horse_no, i) == abi_id && GetAbiSta(horse_no, i) == CAbility.ABI_STA.FINISH)
            {
                return true;
            }
        }
        return false;
    }

    /*----------------------------------------------------------------------------
        処理概要 : 表示状態を返す
        引数     : (I)  horse_no   馬番
                  (I)  abi_id     芸能ID
        戻り値   : 表示状態
    ------------------------------------------------------------------------------*/
    public CAbility.ABI_STA GetAbiSta(int horse_no, int race_abi_id)
    {
        // race_abi_id is a slot index 0..8, not an ability ID.
        return m_eAbiSta[horse_no, race_abi_id];
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 良い芸能かどうかの分類（かかり癖など良くない芸能はfalse）
        引数     : (I)  abi_id  芸能ID
        戻り値   : 良い芸能ならtrue
    -----------------------------------------------------------------------------*/
    public static bool IsGoodAbi(HorseTable.ABI abi_id)
    {
        // Good means any category but BAD. Out-of-range IDs map to the dummy row, whose SPEED
        // category counts as good.
        bool ret = CAbility.getAbiData(abi_id).system != System.BAD ? true : false;
        return ret;
    }

    /*----------------------------------------------------------------------------
        処理概要 : 良くない芸能が発動された時の芸能IDを返す
        引数     : なし
        戻り値   : 発動した良くない芸能ID
    -----------------------------------------------------------------------------*/
    public HorseTable.ABI GetGoBadAbiID(int horse_no)
    {
        // NOTHING until a BAD ability has gone active; otherwise the most recent one.
        return m_eGoBadAbiID[horse_no];
    } /*  Function End. */

    /*----------------------------------------------------------------------------
		処理概要 : 該当馬の芸能数を返す
		引数     : なし
		戻り値   : 芸能数
	-----------------------------------------------------------------------------*/
	public int GetAbiNum(int horse_no)
	{
		int iCount = 0;

		for(int i = 0; i < 9; i++)
		{
			// Counts slots with a non-negative ID; empty slots hold a negative one.
			if(m_inInitData.GetAbiID(horse_no ,i) >= 0)
			{
				iCount++;
			}
		}
		return iCount;
	} /*  Function End. */

	/*----------------------------------------------------------------------------
		処理概要 : 想定された芸能を持っているか
		引数     : (I)  horse_no      馬番
				(I)  abi_id        芸能ID
		戻り値   : 結果
	-----------------------------------------------------------------------------*/
	public bool isAbiHave(int horse_no ,HorseTable.ABI abi_id)
	{
        // Precomputed in the constructor; the ID must lie in 0..142.
        return m_bAbiHave[horse_no, (int)abi_id];
    } /*  Function End. */	

	/*----------------------------------------------------------------------------
		処理概要 : 指定した芸能が発動済みか判定
		引数     : (I)  horse_no      馬番
				  (I)  abi_id        芸能番号
		戻り値   : 発動済みかどうかを判定（Yesならtrue、noならfalse）
	-----------------------------------------------------------------------------*/
	public bool isGone(int horse_no , HorseTable.ABI abi_id)
	{
		// A horse that does not hold the ability is reported as not gone without scanning slots.
		if(!isAbiHave(horse_no , abi_id))
		{
			return false;
		}

		for(int i = 0; i < 9; i++)
		{
			HorseTable.ABI eAbiID = m_inInitData.GetAbiID(horse_no , i);
			if(eAbiID == abi_id)
			{
				// Only the first slot holding the ID is inspected, and any state other than NON, a
				// miss included, counts as gone.
				return GetAbiSta(horse_no, i) != CAbility.ABI_STA.NON;
			}
		}

		return false;
	}
    /*----------------------------------------------------------------------------
        処理概要 : 同一群の芸能が重なった時のスピード効果の求め
        引数     : (I)  abi1   走行芸能
                  (I)  abi2   重複チェック用芸能ｉｄ
        戻り値   : スピード効果
    ------------------------------------------------------------------------------*/
    private float getSameGroupSpeedInf(HorseTable.ABI abi1, HorseTable.ABI abi2)
    {
        // Combined speed for two GO abilities of one group, looked up from the table by tier.
        // GetAbiEffectToSpeed halves the result per slot.
        AbilityData runningAbi = getAbiData(abi1);
        AbilityData defectAbi = getAbiData(abi2);

        if(runningAbi.groupID != defectAbi.groupID)
        {
            // Abilities from different groups are never combined; that case asserts and yields 0.
            Assertion.Assert(false);
            return 0.0f;
        }

        bool flg_normal_normal = false;
        bool flg_evolu_evolu = false;
        switch(runningAbi.level)
        {
            case Level.NORMAL:
                switch(defectAbi.level)
                {
                    case Level.NORMAL:
                        flg_normal_normal = true;
                        break;
                    case Level.EVOLUTIVE:
                        // NORMAL running with an EVOLUTIVE partner gives the partner's speed plus
                        // a third of the gap. Example: 90 and 100 give 100 + 10 / 3 = 103.33.
                        return defectAbi.speed + (defectAbi.speed - runningAbi.speed) / 3f;
                    case Level.MINUS:
                        // A MINUS partner is ignored and the running tier's speed stands.
                        return runningAbi.speed;
                    default:
                        Assertion.Assert(false);
                        return 0.0f;
                }
                break;
            case Level.EVOLUTIVE:
                switch(defectAbi.level)
                {
                    case Level.NORMAL:
                        // EVOLUTIVE running with a NORMAL partner gives the same 103.33 for 100
                        // and 90, so both slots agree.
                        return runningAbi.speed + (runningAbi.speed - defectAbi.speed) / 3f;
                    case Level.EVOLUTIVE:
                        flg_evolu_evolu = true;
                        break;
                    case Level.MINUS:
                        // The MINUS partner is again ignored.
                        return runningAbi.speed;
                    default:
                        Assertion.Assert(false);
                        return 0.0f;
                }
                break;
            case Level.MINUS:
                switch(defectAbi.level)
                {
                    case Level.NORMAL:
                        // A MINUS tier beside a better tier takes the partner's value, so the
                        // penalty is cancelled. Example: SESSEN_BATU (-50) with SESSEN_MARU (60):
                        // both slots yield 60, halved and summed to 60.
                        return defectAbi.speed;
                    case Level.EVOLUTIVE:
                        return defectAbi.speed;
                    case Level.MINUS:
                        // Two MINUS slots of one group assert and yield 0.
                        Assertion.Assert(false);
                        return 0.0f;
                    default:
                        Assertion.Assert(false);
                        return 0.0f;
                }
            default:
                Assertion.Assert(false);
                return 0.0f;
        }
        
        if(flg_normal_normal)
        {
            // Two NORMAL slots of one group, the same ability held twice, average with the next
            // row, the EVOLUTIVE tier. Example: DEMUTI 90 with DEMUTI_HYPER 100 gives 95.
            HorseTable.ABI eAbiID = (HorseTable.ABI)abi1 + 1;
            AbilityData abiData = getAbiData(eAbiID);//明らかに存在するので接続
            return (runningAbi.speed + abiData.speed) / 2.0f;
        }
        else if(flg_evolu_evolu)
        {
            // Two EVOLUTIVE slots use the previous row, the NORMAL tier. Example: ROCKET 100 with
            // START_DASH 90 gives 100 + 10 * 2 / 3 = 106.67.
            HorseTable.ABI eAbiID = (HorseTable.ABI)abi1 - 1;
            AbilityData abiData = getAbiData(eAbiID);
            return runningAbi.speed + (runningAbi.speed - abiData.speed) * 2f / 3f;
        }

        Assertion.Assert(false);
        return 0.0f;
    } /*  Function End. */

    /*----------------------------------------------------------------------------
        処理概要 : 同一群の芸能が重なった時のテゴタエ効果の求め
        引数     : (I)  abi1   走行芸能
                  (I)  abi2   重複チェック用芸能ｉｄ
        戻り値   : テゴタエ効果
    ------------------------------------------------------------------------------*/
    private int getSameGroupTegotaeInf(HorseTable.ABI abi1, HorseTable.ABI abi2)
    {
        // Integer counterpart of getSameGroupSpeedInf with the same tier rules. Each division
        // truncates toward zero.
        AbilityData runningAbi = getAbiData(abi1);
        AbilityData defectAbi = getAbiData(abi2);

        if(runningAbi.groupID != defectAbi.groupID)
        {
            // Abilities from different groups are never combined; that case asserts and yields 0.
            Assertion.Assert(false);
            return 0;
        }

        bool flg_normal_normal = false;
        bool flg_evolu_evolu = false;
        switch(runningAbi.level)
        {
            case Level.NORMAL:
                switch(defectAbi.level)
                {
                    case Level.NORMAL:
                        flg_normal_normal = true;
                        break;
                    case Level.EVOLUTIVE:
                        // Example: NORMAL 20000 with EVOLUTIVE 30000 gives 30000 + 10000 / 3 =
                        // 33333.
                        return defectAbi.tegotae + (defectAbi.tegotae - runningAbi.tegotae) / 3;
                    case Level.MINUS:
                        // A MINUS partner is ignored and the running tier's tegotae stands.
                        return runningAbi.tegotae;
                    default:
                        Assertion.Assert(false);
                        return 0;
                }
                break;
            case Level.EVOLUTIVE:
                switch(defectAbi.level)
                {
                    case Level.NORMAL:
                        // Mirror case: 30000 running beside 20000 also gives 33333.
                        return runningAbi.tegotae + (runningAbi.tegotae - defectAbi.tegotae) / 3;
                    case Level.EVOLUTIVE:
                        flg_evolu_evolu = true;
                        break;
                    case Level.MINUS:
                        return runningAbi.tegotae;
                    default:
                        Assertion.Assert(false);
                        return 0;
                }
                break;
            case Level.MINUS:
                switch(defectAbi.level)
                {
                    case Level.NORMAL:
                        // Example: UTIWAKU_BATU (-30000) beside UTIWAKU_MARU (20000) yields 20000
                        // for both slots, so the penalty disappears.
                        return defectAbi.tegotae;
                    case Level.EVOLUTIVE:
                        return defectAbi.tegotae;
                    case Level.MINUS:
                        Assertion.Assert(false);
                        return 0;
                    default:
                        Assertion.Assert(false);
                        return 0;
                }
            default:
                Assertion.Assert(false);
                return 0;
        }

        if(flg_normal_normal)
        {
            HorseTable.ABI eAbiID = (HorseTable.ABI)abi1 + 1;
            AbilityData abiData = getAbiData(eAbiID);//明らかに存在するので接続
            // Example: two JIYUJIZAI slots give (20000 + 30000) / 2 = 25000.
            return (runningAbi.tegotae + abiData.tegotae) / 2;
        }
        else if(flg_evolu_evolu)
        {
            HorseTable.ABI eAbiID = (HorseTable.ABI)abi1 - 1;
            AbilityData abiData = getAbiData(eAbiID);
			// Example: two HENGENJIZAI slots give 30000 + 10000 * 2 / 3 = 36666 after truncation.
			return runningAbi.tegotae + (runningAbi.tegotae - abiData.tegotae) * 2 / 3;
        }

        Assertion.Assert(false);
        return 0;
    } /*  Function End. */
} /*  Class End.  */
