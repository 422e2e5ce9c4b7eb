/*
 * Grades one race's riding for every horse in five phases: start, positioning, mid-race, whip
 * timing and stamina. Each phase score is stored once per horse, using -1 as "not yet graded", and
 * is taken when the horse first crosses that phase's distance trigger. For the player's horse,
 * each phase score is also turned into a ride-content verdict and a text request. The object is a
 * lazily created singleton whose constructor resets the per-horse arrays. MainOnFrame must run
 * every frame and, for each horse, calls CheckHandicap, CheckOthers and CheckGradingPoint in that
 * order, so goal-time values captured in CheckOthers are ready when the stamina and total scores
 * are computed. Whip grading reads a forecast of predicted finishing order built from all horses
 * at once, and for the player it also rewrites the horse's tegotae.
 */
using UnityEngine;

// 攻略判定クラス
internal class CRideGrading {
    /// <summary>
    /// Indices into the normalized score array built in GetGradePointType; GRADE_POINT_NUM sizes
    /// that array.
    /// </summary>
    public const int GRADE_POINT_START   = 0;
    public const int GRADE_POINT_ITIDORI = 1;
    public const int GRADE_POINT_DOTYU   = 2;
    public const int GRADE_POINT_SIKAKE  = 3;
    public const int GRADE_POINT_SPART   = 4;
    public const int GRADE_POINT_NUM     = 5;

    // 最高/最低タイプ判定用
	public const int HIGH = 0;
    public const int LOW  = 1;

    /// <summary>
    /// Cap on the summed score; the five phase caps below add up to it (100 + 200 + 0 + 100 + 100 =
    /// 500). With a mid-race cap of 0, GetDotyuGradePoint's final clamp always yields 0.
    /// </summary>
    public const int RIDE_GRADING_LIMIT = 500;
    public const int START_GRADE_LIMIT = 100;
    public const int ITIDORI_GRADE_LIMIT = 200;
    public const int DOTYU_GRADE_LIMIT = 0;
    public const int SIKAKE_GRADE_LIMIT = 100;
    public const int SPART_GRADE_LIMIT = 100;
    /// <summary>
    /// Static, so totals stay readable through GetTotalGradePoint after Destroy; each entry is -1
    /// until that horse reaches the goal. The constructor resets only the entries of horses that
    /// are not cancelled.
    /// </summary>
    public static int[] m_iTotalGradePoint = new int[18];

    /// <summary>
    /// All per-horse accessors index the 18-slot arrays directly, so horse_no must be 0 to 17; no
    /// range check is made.
    /// </summary>
    public static int GetTotalGradePoint( int horse_no ) { return m_iTotalGradePoint[horse_no]; }
    public int GetStartPoint( int horse_no ) { return m_iStartPoint[horse_no]; }
    public int GetItidoriPoint( int horse_no ) { return m_iItidoriPoint[horse_no]; }
    public int GetDotyuPoint( int horse_no ) { return m_iDotyuPoint[horse_no]; }
    public int GetSikakePoint( int horse_no ) { return m_iSikakePoint[horse_no]; }
    public int GetSpartPoint( int horse_no ) { return m_iSpartPoint[horse_no]; }
    public int GetStartHandicapCnt( int horse_no ) { return m_iStartHandicapCnt[horse_no]; }
    public int GetDotyuHandicapCnt( int horse_no ) { return m_iDotyuHandicapCnt[horse_no]; }
    public int GetCornerHandicapCnt( int horse_no ) { return m_iCornerHandicapCnt[horse_no]; }
    public int GetStraightHandicapCnt( int horse_no ) { return m_iStraightHandicapCnt[horse_no]; }

    /// <summary>
    /// Returns -1 until makeForecastInfo has run, which happens when the first horse is whip-graded
    /// before the goal.
    /// </summary>
    public float GetForecastGoalTime( int horse_no ) { return m_ForecastInfo[horse_no].goalTime; }

    /// <summary>
    /// Rest distance at the first whip and the spart distance CComThink gave at that moment; both
    /// are -1 until GetSikakeGradePoint runs for the horse.
    /// </summary>
    public float GetWhipFirstRestDist( int horse_no ) { return m_fWhipFirstDist[horse_no]; }
    public float GetWhipFirstBestSpart( int horse_no ) { return m_fWhipFirstBestSpart[horse_no]; }
    public int GetSpartNotSigokiSpdDist( int horse_no ) { return m_iSpartNotSigokiSpdDist[horse_no]; }

    /// <summary>
    /// Returns the instance's own list, so callers see verdicts added later in the race.
    /// </summary>
    public System.Collections.Generic.List<RaceEnum.RideContents> getRideContents() { return m_RideContents; }

    /// <summary>
    /// Positioning is sampled while run distance is from 200 to 400 m. The mid-race grade fires
    /// once remaining distance drops below 799 m. Ticks under the shigoki limit speed are counted
    /// from 80 m after the whip point.
    /// </summary>
    private const float ITIDORI_GRADE_START_DIST = 200f;
    private const float ITIDORI_GRADE_END_DIST   = 400f;
    private const float DOTYU_GRADE_DIST         = 799f;
    private const float NOT_SIGOKI_SPD_DIST      = 80f;



    // 状態による減算
    private const float COND_ONE_SECOND_DEC     = -1f;
    /// <summary>
    /// Used only by GetCondGradePer: -1 or -0.5 points per second spent in a condition, capped at
    /// -10 or -5. For example, 7 s at the full rate gives -7, while 14 s gives -14, which is
    /// clamped to -10.
    /// </summary>
    private const float COND_ONE_SECOND_YAYA_DEC =-0.5f;
    private const float COND_LIMIT              =-10f;
    private const float COND_YAYA_LIMIT         =-5f;

    // 初期化されたデータ
    private  CRsRaceInitData m_inInitData;		// 初期化データへのアクセスクラス
    private	 CGeneralPurpose m_inGene;			// 一般計算クラスへのアクセス
    private	 CHorseCondition m_inHorseCondition; // 馬調子クラスへのアクセス
    private	 CHorseSpeed     m_inHorseSpeed;	// 馬のスピードクラスへのアクセス
    private	 CHorseTegotae   m_inHorseTegotae;	// 馬の手ゴタエクラスへのアクセス
    private	 CItidori        m_inItidori;		// 位置どりクラスへのアクセス
    private  CPace           m_inPace;          // ペース管理クラスへのアクセス
    private	 CProcessUnit    m_inProcessUnit;	// 処理単位クラスへのアクセス
    private  CStart          m_inStart;         // スタートクラスへのアクセス

    // 予測情報
    private class ForecastInfo {
        public int horseNo    = -1;
        public int rank       = -1;
        public float goalTime = -1f;
        public float diffTime = -1f;
        public float basinDiff = -1f;
        public float goalSpd  = -1f;

        // Constructor
        public ForecastInfo() {
        }
        /// <summary>
        /// rank is the only field checked, because makeForecastInfo writes a rank for every
        /// non-cancelled horse in the same pass.
        /// </summary>
        public bool isValid() { return rank != -1 ? true : false; }
    }

    //----------------------------------------------------------
    //  グレーディング点数
    //----------------------------------------------------------
    private int[] m_iStartPoint  = new int[18];
    private int[] m_iItidoriPoint= new int[18];
    private int[] m_iDotyuPoint  = new int[18];
    private int[] m_iSpartPoint  = new int[18];
    private int[] m_iSikakePoint = new int[18];

    //----------------------------------------------------------
    //  攻略コンテンツ
    //----------------------------------------------------------
    private System.Collections.Generic.List<RaceEnum.RideContents> m_RideContents = new System.Collections.Generic.List<RaceEnum.RideContents>();

    //----------------------------------------------------------
    //  中間結果
    //----------------------------------------------------------
    // 総合コース不利デメリット
    private 	float[]	m_fCourseLossDemerit	= new float[18];

    // 位置どり指示回数管理
    private	 int[,]	 m_iItidoriDetailCnt     = new int[18,11];
    private  int[,]  m_iItidoriCnt           = new int[18,4]; // 位置どり種別ごと

    /// <summary>
    /// Tegotae read right after the mid-race grade, at about 799 m remaining.
    /// </summary>
    private  int[]   m_iRestTegotae800m       = new int[18]; // 残り800mのゴタエ

    // 仕掛け
    private float[]  m_fWhipFirstDist         = new float[18];
    private float[]  m_fWhipFirstBestSpart   = new float[18];
    private int[]    m_iSpartNotSigokiSpdDist = new int[18];
    private int[]    m_GoalRank               = new int[18];
    private float[]  m_GoalLeadMeter          = new float[18];

    // 不利回数
    private int[]    m_iStartHandicapCnt      = new int[18];
    private int[]    m_iDotyuHandicapCnt      = new int[18];
    private int[]    m_iCornerHandicapCnt     = new int[18];
    private int[]    m_iStraightHandicapCnt   = new int[18];

    // ベストポジション
    private	 float[]   m_fBestPositionDist    = new float[18];

    // 鉛の足
    private  bool[]    m_bOverPaceLFlg        = new bool[18];
    // 先行バテ
    private  bool[]    m_bRoughLoseFlg        = new bool[18];
    // 早仕掛
    private  int[]   m_iTegotaeEmptyRank      = new int[18];
    private  bool[]   m_bHayasikakeFlg        = new bool[18];
    // 余力
    private float[]  m_fRunSpdOnGoal          = new float[18];
    private CHorseCondition.COND[] m_fCondOnGoal = new CHorseCondition.COND[18];
    // 一番手との差
    private float[]  m_f3CornerTopDiff        = new float[18];
    private float[]  m_fStraight100TopDiff    = new float[18];

    // 予測情報
    private ForecastInfo[] m_ForecastInfo     = new ForecastInfo[18];

    // コンストラクタ
    private CRideGrading() {
        m_inInitData		= CRsRaceInitData.Instance();
        m_inGene			= CGeneralPurpose.Instance();
        m_inHorseCondition	= CHorseCondition.Instance();
        m_inHorseSpeed		= CHorseSpeed.Instance();
        m_inHorseTegotae	= CHorseTegotae.Instance();
        m_inItidori			= CItidori.Instance();
        m_inPace			= CPace.Instance();
        m_inProcessUnit		= CProcessUnit.Instance();
        m_inStart           = CStart.Instance();

        // Cancelled horses are skipped, so their slots keep whatever the array initializers or a
        // previous race left in them.
        for ( int i = 0; i < m_inGene.GetHorseNum(); ++i ) {
            if ( m_inGene.isCancel(i) ) continue;

            m_iStartPoint[i]   = -1;
            m_iItidoriPoint[i] = -1;
            m_iDotyuPoint[i]   = -1;
            m_iSpartPoint[i]   = -1;
            m_iSikakePoint[i]  = -1;
            m_iTotalGradePoint[i] = -1;

            m_fCourseLossDemerit[i] = 0f;

            for (int j = 0; j < 11; ++j ) {
                m_iItidoriDetailCnt[i,j] = 0;
            }
            for (int j = 0; j < 4; ++j ) {
                m_iItidoriCnt[i,j] = 0;
            }

            m_iRestTegotae800m[i] = 0;

            // -1 sentinels: CheckOthers and CheckGradingPoint test for exactly -1 to decide
            // whether to capture a value.
            m_fWhipFirstDist[i]         = -1;
            m_fWhipFirstBestSpart[i]    = -1;
            m_iSpartNotSigokiSpdDist[i] = 0;
            m_GoalRank[i]               = -1;
            m_GoalLeadMeter[i]          = -1;

            m_iStartHandicapCnt[i]    = 0;
            m_iDotyuHandicapCnt[i]    = 0;
            m_iCornerHandicapCnt[i]   = 0;
            m_iStraightHandicapCnt[i] = 0;

            m_fBestPositionDist[i] = 0;

            m_bOverPaceLFlg[i] = false;
            m_bRoughLoseFlg[i] = false;
            m_iTegotaeEmptyRank[i] = -1;
            m_bHayasikakeFlg[i] = false;
            m_fRunSpdOnGoal[i] = 0f;
            // COND.NUM means "not captured", because a real condition value is never NUM.
            m_fCondOnGoal[i] = CHorseCondition.COND.NUM;

            m_f3CornerTopDiff[i] = -1;
            m_fStraight100TopDiff[i] = -1;

            m_ForecastInfo[i] = new ForecastInfo();
        }
    }


    // インスタンス
    private	static CRideGrading	pInstance = null;
    // ---------------------------------------------------
    // public メソッド
    // ---------------------------------------------------
    // デストラクタ
    public void OnDestroy() {
        // 特に処理無し
    }

    // インスタンス生成
    public static CRideGrading Instance() {
        // Created on the first call; later calls return the same object until Destroy clears it.
        if(pInstance == null) pInstance = new CRideGrading();
        return pInstance;
    }


    // 破棄
    public static void Destroy() {
        // After this, the next Instance() builds a fresh object, which resets every per-horse
        // array and the static totals of non-cancelled horses.
        if(pInstance != null) pInstance.OnDestroy();
        pInstance = null;
    }


    // ----------------------------------------------------------------
    // フレーム進行
    // ----------------------------------------------------------------
    public void MainOnFrame() {
        // Order matters: CheckOthers records goal rank and lead before CheckGradingPoint grades
        // stamina in the same frame, and CheckOthers reads the whip score and distance set in
        // earlier frames.
        for ( int i = 0; i < m_inGene.GetHorseNum(); ++i ) {
            if ( m_inGene.isCancel(i) ) continue;

            // ハンデチェック
            CheckHandicap( i );

            // その他項目をチェック
            CheckOthers( i );

            // 攻略グレーディング判定
            CheckGradingPoint( i );
        }
    }



    // ----------------------------------------------------------------
    // 攻略コンテンツ判定
    // ----------------------------------------------------------------
    public void SetGradeContents() {
    }




    // ----------------------------------------------------------------
    // 攻略グレーディング判定
    // ----------------------------------------------------------------
    private void CheckGradingPoint( int horse_no ) {
        // -----------------------------
        // スタートグレーディング判定
        // -----------------------------
        if ( m_inGene.GetStartCount() == 0 && m_iStartPoint[horse_no] == -1 ) {
            // スタートグレーディング判定
            m_iStartPoint[horse_no] = GetStartGradePoint( horse_no );
            // Runs once, on the first frame where the start count is 0, because the start score is
            // then no longer -1.
            SetStartContents( horse_no );
        }

        // -----------------------------
        // 位置取りをチェック
        // -----------------------------
        float dist     = CHorseMove.Instance().GetDist( horse_no );
        float restDist = m_inGene.GetRestDist(horse_no);

        // Counts once per metre-processing tick, not per frame, so the tallies do not depend on
        // frame rate.
        if ( ITIDORI_GRADE_START_DIST <= dist && dist <= ITIDORI_GRADE_END_DIST && m_inProcessUnit.isMeterProcessTiming( horse_no ) ) {
            m_iItidoriDetailCnt[ horse_no, (int)m_inItidori.GetItidoriDetails(horse_no) ] ++;
            m_iItidoriCnt[ horse_no, (int)m_inItidori.GetItidori(horse_no) ] ++;
        }

        // 位置どり判定区間を超えたら
        if ( ITIDORI_GRADE_END_DIST < dist && m_iItidoriPoint[horse_no] == -1 ) {
            // Fires on the first frame past 400 m. Afterwards only the four broad counts are
            // cleared; the 11 detail counts are kept and read again by GetDotyuGradePoint.
            m_iItidoriPoint[horse_no] = GetItidoriGradePoint( horse_no );
            SetItidoriContents( horse_no );

            // 記録を初期化
            for ( int i = 0; i < 4; ++i ) {
                m_iItidoriCnt[horse_no,i] = 0;
            }
        }


        // -----------------------------
        // 道中グレーディング判定
        // -----------------------------
        if ( DOTYU_GRADE_DIST > restDist && m_iDotyuPoint[horse_no] == -1 ) {
            // Grades the mid-race phase when less than 799 m remain, then stores the tegotae left
            // at that point.
            m_iDotyuPoint[horse_no] = GetDotyuGradePoint( horse_no );

            // ゴタエ取得
            m_iRestTegotae800m[horse_no] = CHorseTegotae.Instance().GetTegotae(horse_no);
        }

        // -----------------------------
        // 仕掛けグレーディング判定
        // -----------------------------
        CMotionStatus motion = CMotionStatus.Instance();

        // 仕掛けが最低レンジ超えてたら
        if ( motion.isExecWhip(horse_no) && m_iSikakePoint[horse_no] == -1 && restDist <= 900f ) {
            // 予測情報を見てなければ 予測情報をセットする
            if ( !m_ForecastInfo[horse_no].isValid() ) makeForecastInfo();

            // 仕掛けグレーディング判定
            m_iSikakePoint[horse_no] = GetSikakeGradePoint( horse_no );
            // A whip counts only within the last 900 m. The forecast is built for all horses on
            // the first such whip, so for later horses isValid is already true and the forecast is
            // not rebuilt.
            SetSikakeContents( horse_no );
        }

        // -----------------------------
        // 持久力グレーディング判定
        // -----------------------------
        if ( m_inGene.isGoal(horse_no) && m_iSpartPoint[horse_no] == -1 ) {
            // もし鞭の攻略判定が取られていなければ、攻略判定する。
            if ( m_iSikakePoint[horse_no] == -1 ) {
                // A horse that never whipped is graded here at the goal. Its whip distance becomes
                // its rest distance at the goal, and if no forecast exists its rank stays -1, so
                // the late-whip bonus and the reserve verdict do not apply.
                m_iSikakePoint[horse_no] = GetSikakeGradePoint( horse_no );
                SetSikakeContents( horse_no );
            }

            // 持久力グレーディング判定
            m_iSpartPoint[horse_no] = GetSpartGradePoint( horse_no );
            // The stamina score uses m_GoalRank and m_GoalLeadMeter, which CheckOthers has just
            // set this frame.
            SetSpartContents( horse_no );

            // 総合攻略点数を求める
            m_iTotalGradePoint[horse_no] = GetGradingPoint( horse_no );
        }
    }



    // ----------------------------------------------------------------
    // ハンデをチェック
    // ----------------------------------------------------------------
    private void CheckHandicap( int horse_no ) {
        // Sections follow from rest distance against the third-corner and straight distances taken
        // from CGeneralPurpose.
        float dist     = CHorseMove.Instance().GetDist( horse_no );
        float restDist = m_inGene.GetRestDist(horse_no);
        float cornerDist   = m_inGene.Get3CornerDist();
        float straightDist = m_inGene.GetStraightDist();

        // スタートの場合
        if ( ITIDORI_GRADE_START_DIST >= dist ) {
            // The first 200 m count as the start, and this branch wins even if remaining distance
            // is already inside the corner.
            if ( m_inHorseSpeed.isBlock( horse_no ) || m_inHorseCondition.isHitOtherHorse( horse_no ) ) {
                m_iStartHandicapCnt[horse_no] ++;
            }

        // 道中の場合
        } else if ( ITIDORI_GRADE_START_DIST < dist && cornerDist <= restDist ) {
            // Mid-race runs from 200 m until remaining distance falls below the third-corner
            // distance.
            if ( m_inHorseSpeed.isBlock( horse_no ) || m_inHorseCondition.isHitOtherHorse( horse_no ) ) {
                m_iDotyuHandicapCnt[horse_no] ++;
            }

        // 3コーナーの場合
        } else if ( cornerDist > restDist && straightDist <= restDist ) {
            // 直線コースならパス
            if ( m_inGene.isStraight() ) {
                // On straight courses the corner section adds nothing to any count.
                return;
            }

            if ( m_inHorseSpeed.isBlock( horse_no ) || m_inHorseCondition.isHitOtherHorse( horse_no ) ) {
                m_iCornerHandicapCnt[horse_no] ++;
            }

        // 直線の場合
        } else {
            // Any frame not matched above, meaning remaining distance is under the straight
            // distance, counts as the straight.
            if ( m_inHorseSpeed.isBlock( horse_no ) || m_inHorseCondition.isHitOtherHorse( horse_no ) ) {
                m_iStraightHandicapCnt[horse_no] ++;
            }
        }
    }


    // ----------------------------------------------------------------
    // 保存してあるその他項目をチェックしておく
    // ----------------------------------------------------------------
    private void CheckOthers( int horse_no ) {
        float dist     = CHorseMove.Instance().GetDist( horse_no );
        float restDist = m_inGene.GetRestDist(horse_no);

        // 3コーナーの一番手に対する差
        if ( m_f3CornerTopDiff[horse_no] == -1 ) {
            // Taken on the first frame at or inside the third corner; rest distance minus the
            // leader's rest distance is the metres behind the leader.
            int cornerDist = m_inGene.Get3CornerDist();
            if ( restDist <= cornerDist ) {
                int topRankHorseNo = m_inGene.GetHorseNoFromRank(0);
                float topRestDist = m_inGene.GetRestDist( topRankHorseNo );
                m_f3CornerTopDiff[horse_no] = restDist - topRestDist;
            }
        }

        // 最後の直線100m時点の一番手に対する差
        if ( m_fStraight100TopDiff[horse_no] == -1 ) {
            int straightDist = m_inGene.GetStraightDist();
            // straightDist - 100 is 100 m into the home straight; for example, with a 350 m
            // straight it fires once 250 m or less remain.
            if ( restDist <= straightDist - 100 ) {
                int topRankHorseNo = m_inGene.GetHorseNoFromRank(0);
                float topRestDist = m_inGene.GetRestDist( topRankHorseNo );
                m_fStraight100TopDiff[horse_no] = restDist - topRestDist;
            }
        }

        // 仕掛け地点から80m以降で、ゴールしていない間に
        // しごき限界速度を下回った回数を数える
        if ( m_iSikakePoint[horse_no] != -1 && m_fWhipFirstDist[horse_no] - NOT_SIGOKI_SPD_DIST >= restDist && !m_inGene.isGoal(horse_no) && m_inProcessUnit.isMeterProcessTiming(horse_no) ) {
            CHorseSpeed horseSpd = CHorseSpeed.Instance();
            float runSpd = horseSpd.GetRunSpd( horse_no );
            float sigokiSpd = horseSpd.GetSigokiLimitSpd( horse_no );
            if ( runSpd < sigokiSpd ) {
                m_iSpartNotSigokiSpdDist[horse_no] ++;
            }
        }

        // ゴールした時点でのゴール差
        if ( m_GoalLeadMeter[horse_no] == -1 && m_inGene.isGoal(horse_no) ) {
            // Recorded on the first goal frame only; the lead stays -1 if GetHorseNoFromRank
            // returns -1.
            int myRank = CHorseMove.Instance().GetRank(horse_no);
            m_GoalRank[horse_no] = myRank;

            int leadHorseNo = m_inGene.GetHorseNoFromRank(myRank);
            if ( leadHorseNo != -1 ) {
                m_GoalLeadMeter[horse_no] = m_inGene.GetRestDist(leadHorseNo);
            }
        }

        // ベストポジション時間
        if ( m_inProcessUnit.isMeterProcessTiming(horse_no) && ITIDORI_GRADE_START_DIST <= dist && m_inGene.GetStraightDist() <= restDist && m_inItidori.isItidoriSameHabit(horse_no) ) {
            // Counting stops once remaining distance drops below the straight distance.
            m_fBestPositionDist[horse_no] ++;
        }

        // 鉛の足
        if ( !m_bOverPaceLFlg[horse_no] && ITIDORI_GRADE_START_DIST <= dist && 800 <= restDist && m_inHorseCondition.GetNowCond(horse_no) == CHorseCondition.COND.OVERPACE_L ) {
            // Latched only while past 200 m and with at least 800 m remaining.
            m_bOverPaceLFlg[horse_no] = true;
        }

        // 先行バテ
        if ( !m_bRoughLoseFlg[horse_no] && m_inHorseCondition.isRoughLoseOnce(horse_no) ) {
            m_bRoughLoseFlg[horse_no] = true;
        }

        // 早仕掛 ゴタエ空になって順位下がってたらOK
        if ( m_iTegotaeEmptyRank[horse_no] == -1 ) {
            // The first time tegotae reaches 0, the current rank is stored; on later frames a
            // larger rank number sets the early-whip flag.
            if (CHorseTegotae.Instance().GetTegotae(horse_no) == 0 ) {
                m_iTegotaeEmptyRank[horse_no] = CHorseMove.Instance().GetRank( horse_no );
            }
        } else {
            int rank = CHorseMove.Instance().GetRank( horse_no );
            if ( rank > m_iTegotaeEmptyRank[horse_no] ) {
                m_bHayasikakeFlg[horse_no] = true;
            }
        }

        // 余力
        if ( m_fRunSpdOnGoal[horse_no] == 0 && m_inGene.isGoal(horse_no) ) {
            // Captured on the first goal frame, and the condition is captured the same way using
            // NUM as its sentinel.
            m_fRunSpdOnGoal[horse_no] = CHorseSpeed.Instance().GetRunSpd( horse_no );
        }
        if ( m_fCondOnGoal[horse_no] == CHorseCondition.COND.NUM && m_inGene.isGoal(horse_no) ) {
            m_fCondOnGoal[horse_no] = m_inHorseCondition.GetNowCond( horse_no );
        }
    }


    // ----------------------------------------------------------------
    // 各グレーディングポイント取得
    // ----------------------------------------------------------------
    // スタートグレーディング
    private int GetStartGradePoint( int horse_no ) {
        int point = 0;

        if ( m_inGene.isPlayer( horse_no ) ) {
            // The player is scored from the needle-angle difference: 107.5 - angle is truncated,
            // then clamped to 0–100. An angle of 7.5 gives 100, 30 gives 77, and 120 gives 0.
            float angle = m_inStart.GetDiffNeedleAngle();
            point = (int)(107.5f - angle);
            point = Define.LimitRange(point, 0, START_GRADE_LIMIT);

        } else {
            // Computer horses are scored from their judge type. With GOOD_TIMING the offset is 0
            // and the score is 90, and each enum step after it lowers the score by 10. Unlisted
            // types assert and score 0.
            CStart.JudgeType judge = m_inStart.GetStartJudge( horse_no );
            switch ( judge ) {
            case CStart.JudgeType.DES_DES_TIMING:
            case CStart.JudgeType.DES_TIMING:
            case CStart.JudgeType.DES_BEST_TIMING:
                point = START_GRADE_LIMIT;
                break;
            case CStart.JudgeType.GOOD_TIMING:
            case CStart.JudgeType.GOOD_BEST_TIMING:
            case CStart.JudgeType.VERY_GOOD_TIMING:
            case CStart.JudgeType.VERY_GOOD_BEST_TIMING:
            case CStart.JudgeType.NORMAL_TIMING:
            case CStart.JudgeType.NORMAL_BEST_TIMING:
            case CStart.JudgeType.BAD_TIMING:
            case CStart.JudgeType.VERY_BAD_TIMING:
                point = START_GRADE_LIMIT - (((int)judge - (int)CStart.JudgeType.GOOD_TIMING + 1) * 10);
                break;
            default:
                Assertion.Assert(false);
                break;
            }
        }

        return point;
    }

    private void SetStartContents( int horse_no ) {
        // Only the player's horse gets verdicts. The checks compare enum order, so the first one
        // that passes, starting with the best, decides the verdict.
        if ( !m_inGene.isPlayer( horse_no ) ) return;

        if ( isContentsStartBest( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.START_BEST);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.START_BEST );

        } else if ( isContentsStartGood( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.START_GOOD);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.START_GOOD );

        } else if ( isContentsStartOK( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.START_OK);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.START_OK );

        } else if ( isContentsStartFail( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.START_FAIL);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.START_FAIL );
        }
    }

    // 位置どりグレーディング
    private int GetItidoriGradePoint( int horse_no ) {
        int point = 0;

        int itidoriHead      = m_inInitData.getHorseAtt(horse_no).head;
        int itidoriTail      = m_inInitData.getHorseAtt(horse_no).tail;
        int itidoriPrecede   = m_inInitData.getHorseAtt(horse_no).precede;
        int itidoriBehind    = m_inInitData.getHorseAtt(horse_no).behind;

        // Special head or tail horses score the sum of two detail tick counts. Other horses weight
        // each broad position's ticks by (aptitude + 1) / 100, with each term truncated.
        if ( m_inInitData.getHorseAtt(horse_no).isSpecialHead() ) {
            point = m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.SHUYO] + m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.HAYASHIKO];

        } else if ( m_inInitData.getHorseAtt(horse_no).isSpecialTail() ) {
            point = m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.TOUZENME] + m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.NIFUNOASHI];

        } else {
            // For example, aptitude 99 with 150 head ticks gives 100 * 150 / 100 = 150, and
            // aptitude 49 with 50 precede ticks gives 25, for a total of 175, within the 200 cap.
            int fromHead = (itidoriHead+1) * m_iItidoriCnt[horse_no, (int)CItidori.Itidori.HEAD]/100;
            int fromPrecede = (itidoriPrecede+1) * m_iItidoriCnt[horse_no,(int)CItidori.Itidori.PRECEDE]/100;
            int fromBehind = (itidoriBehind+1) * m_iItidoriCnt[horse_no,(int)CItidori.Itidori.BEHIND]/100;
            int fromTail = (itidoriTail+1) * m_iItidoriCnt[horse_no,(int)CItidori.Itidori.TAIL]/100;

            point = fromHead + fromPrecede + fromBehind + fromTail;
        }

        // 200を上限にする
        point = Define.LimitRange(point, 0, ITIDORI_GRADE_LIMIT);

        return point;
    }

    private void SetItidoriContents( int horse_no ) {
        if ( !m_inGene.isPlayer( horse_no ) ) return;

        // Best is 180 or more and good is 140 or more. A score of 40 or more always passes either
        // the front or the rear check, so fail is reached only below 40.
        if ( isContentsItidoriBest( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.ITIDORI_BEST);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.ITIDORI_BEST );

        } else if ( isContentsItidoriGood( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.ITIDORI_GOOD);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.ITIDORI_GOOD );

        } else if ( isContentsItidoriOKFront( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.ITIDORI_OK_FRONT);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.ITIDORI_OK_FRONT );

        } else if ( isContentsItidoriOKRear( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.ITIDORI_OK_REAR);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.ITIDORI_OK_REAR );

        } else if ( isContentsItidoriFail( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.ITIDORI_FAIL);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.ITIDORI_FAIL );
        }
    }

    // 道中グレーディング
    private int GetDotyuGradePoint( int horse_no ) {
        // 要約表示の時は処理しない
        if ( m_inInitData.isValidDigest() ) return 0;


        // 取得値はマイナスする
        int point = 0;

        // 手ゴタエの減少分をマイナス
        int kakari = m_inHorseTegotae.GetKakariDec( horse_no );
        // Each of the four tegotae losses is divided by 1000 separately, so a loss under 1000
        // removes nothing.
        point -= kakari / 1000;

        int yarukinasi = m_inHorseTegotae.GetYarukinasiDec( horse_no );
        point -= yarukinasi / 1000;

        int rough = CHorseTegotae.Instance().GetRoughTegotaeDec( horse_no );
        point -= rough / 1000;

        int hit = m_inHorseTegotae.GetHitDec( horse_no );
        point -= hit / 1000;

        // 残りゴタエ
        int restTegotae = CHorseTegotae.Instance().GetTegotae( horse_no );
        // Adding the losses back gives the tegotae the horse would have had without them.
        restTegotae += ( kakari + yarukinasi + rough + hit );

        // 800ゴタエとの差
        int mattantege = ( restTegotae - 800000 ) / 1000;
        mattantege = Define.LimitRange(mattantege, DOTYU_GRADE_LIMIT-100, DOTYU_GRADE_LIMIT);

        point -= mattantege;

        // 位置どり
        int itidortiPoint = 0;
        if ( m_inInitData.getHorseAtt(horse_no).isSpecialHead() ) {
            itidortiPoint = m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.SHUYO] + m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.HAYASHIKO];

        } else if ( m_inInitData.getHorseAtt(horse_no).isSpecialTail() ) {
            itidortiPoint = m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.TOUZENME] + m_iItidoriDetailCnt[horse_no, (int)CItidori.ItidoriDetails.NIFUNOASHI];

        } else {
            int itidoriHead      = m_inInitData.getHorseAtt(horse_no).head;
            int itidoriPrecede   = m_inInitData.getHorseAtt(horse_no).precede;
            int itidoriBehind    = m_inInitData.getHorseAtt(horse_no).behind;
            int itidoriTail      = m_inInitData.getHorseAtt(horse_no).tail;

            // ペースによっては習性の隣の位置どりも高く評価する
            RaceEnum.PACE pace = m_inPace.GetPace();
            HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;
            if ( pace == RaceEnum.PACE.SLOW ) {
                if ( habit == HorseAttribute.Habit.PRECEDE ) {
                    itidoriHead = 99;
                } else if ( habit == HorseAttribute.Habit.BEHIND ) {
                    itidoriPrecede = 99;
                } else if ( habit == HorseAttribute.Habit.TAIL ) {
                    itidoriBehind= 99;
                }
            } else if ( pace == RaceEnum.PACE.HIGH ) {
                if ( habit == HorseAttribute.Habit.HEAD ) {
                    itidoriPrecede = 99;
                } else if ( habit == HorseAttribute.Habit.PRECEDE ) {
                    itidoriBehind= 99;
                } else if ( habit == HorseAttribute.Habit.BEHIND ) {
                    itidoriTail = 99;
                }
            }

            int fromHead = (itidoriHead+1) * m_iItidoriCnt[horse_no, (int)CItidori.Itidori.HEAD]/100;
            int fromPrecede = (itidoriPrecede+1) * m_iItidoriCnt[horse_no,(int)CItidori.Itidori.PRECEDE]/100;
            int fromBehind = (itidoriBehind+1) * m_iItidoriCnt[horse_no,(int)CItidori.Itidori.BEHIND]/100;
            int fromTail = (itidoriTail+1) * m_iItidoriCnt[horse_no,(int)CItidori.Itidori.TAIL]/100;

            itidortiPoint = fromHead + fromPrecede + fromBehind + fromTail;
        }

        // Total race distance minus 1150 m. Whenever it is positive, the positional term is
        // multiplied by 0, so it contributes 0; otherwise it is set to 0 directly.
        float revDist = m_inInitData.GetDist() - 350f - 800f;
        if ( 0  >= revDist ) {
            itidortiPoint = 0;
        } else {
            itidortiPoint = itidortiPoint * 0 / (int)revDist;
        }
        itidortiPoint = Define.LimitRange(itidortiPoint, 0, DOTYU_GRADE_LIMIT);
        point -= 0 - itidortiPoint;

        // With DOTYU_GRADE_LIMIT at 0, this clamp makes the result 0 regardless of the terms
        // above.
        point = Define.LimitRange(point, 0, DOTYU_GRADE_LIMIT);

        return point;
    }

    // 仕掛けグレーディング
    private int GetSikakeGradePoint( int horse_no ) {
        CComThink comThink = CComThink.Instance();

        // 仕掛け残り距離保存
        m_fWhipFirstDist[horse_no] = m_inGene.GetRestDist( horse_no );

        // スパート開始位置を保存
        m_fWhipFirstBestSpart[horse_no] = comThink.GetSpartDist( horse_no );

        // 仕掛け地点とスパート地点の差
        int diff = (int)(m_fWhipFirstBestSpart[horse_no] - m_fWhipFirstDist[horse_no] );
        int abs_diff = Mathf.Abs(diff);
        // The first 10 m of error are free and each further metre costs one point. For example,
        // whipping 30 m early scores 100 - 20 = 80.
        abs_diff = abs_diff <= 10 ? 0 : abs_diff - 10;  // ±10mは許容

        // 差分を計算
        int point = 100;    // 最高点
        point -= abs_diff;

        // A late whip by the forecast winner adds basinDiff * 5, truncated; for example, a
        // 4.6-length predicted margin adds 23 before the 0–100 clamp.
        if ( m_fWhipFirstDist[horse_no] < m_fWhipFirstBestSpart[horse_no] ) {
            // 遅仕掛で1位ならボーナス
            int rank = m_ForecastInfo[horse_no].rank;
            if ( rank == 0 ) {
                int plus = (int)(m_ForecastInfo[horse_no].basinDiff * 5);
                point += plus;
                Debug.Log("[Shikake Grade] Osojikake win bonus = " + plus);
            }
        }

        // 仕掛けが早ければゴタエを削り、ベストに近ければゴタエを加算
        if ( m_inGene.isPlayer(horse_no) ) {
            CHorseTegotae horseTegotae = CHorseTegotae.Instance();
            int kousagorotaeSub = 0;
            // For the player, an early whip costs diff * 500 tegotae, and a whip within 50 m
            // (after the tolerance) adds (50 - abs_diff) * 1000. For example, 30 m early gives
            // -15000 + 30000 = +15000.
            if ( diff < 0 ) {
                kousagorotaeSub = diff * 500;
            }
            int addGorotae = 0;
            if ( abs_diff <= 50 ) {
                addGorotae = (50-abs_diff) * 1000;
            }
            horseTegotae.SetTegotae( horse_no, horseTegotae.GetTegotae(horse_no) + kousagorotaeSub + addGorotae );
        }

        point = Define.LimitRange(point, 0, 100);

        return point;
    }

    private void SetSikakeContents( int horse_no ) {
        if ( !m_inGene.isPlayer( horse_no ) ) return;

        // Order decides the verdict. Reserve needs the forecast win with a margin. Best is 90 or
        // more and good is 70 or more. Scores of 20 or more go to OK fast or OK late by whip
        // direction. Corner tests the lost gap, and below 20 the direction gives fast or late.
        if ( isContentsSikakeReserve( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_RESERVE);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_RESERVE );

        } else if ( isContentsSikakeBest( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_BEST);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_BEST );

        } else if ( isContentsSikakeGood( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_GOOD);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_GOOD );

        } else if ( isContentsSikakeOKFast( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_OK_FAST);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_OK_FAST );

        } else if ( isContentsSikakeOKLate( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_OK_LATE);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_OK_LATE );

        } else if ( isContentsSikakeCorner( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_CORNER);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_CORNER );

        } else if ( isContentsSikakeFast( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_FAST);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_FAST );

        } else if ( isContentsSikakeLate( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SIKAKE_LATE);
            // ゲーム中テキスト生成依頼
            RaceTextManager.RequestControlResultText( RaceEnum.RideContents.SIKAKE_LATE );
        }
    }


    // 持久力グレーディング
    private int GetSpartGradePoint( int horse_no ) {
        // Starts at 100. Each whip penalty beyond the first two costs 10, and every 3 ticks below
        // the shigoki limit cost 1.
        int point = 0;

        // -------------------
        // 鞭で引っ張られてお疲れ
        // -------------------
        point = 100;        // 満点

        // 鞭ペナルティ回数
        int whipPenaltyCnt = CHorseCondition.Instance().GetWhipPenaltyNum( horse_no );
        whipPenaltyCnt = whipPenaltyCnt > 2 ? whipPenaltyCnt - 2 : 0;   // 最初の２回はOK
        point -= whipPenaltyCnt * 10;


        // -------------------
        // 鞭で引っ張られても持ちこたえたかで可変
        // -------------------
        point -= m_iSpartNotSigokiSpdDist[horse_no] / 3;


        // 1位になってたら着差に応じて下限を引き上げる
        if ( m_GoalRank[horse_no] == 0 ) {
            int leadBonus = 90 + (int)(m_GoalLeadMeter[horse_no] / 1.82f);
            point = Define.LimitRange(point, leadBonus, SPART_GRADE_LIMIT);
        }


        point = Define.LimitRange(point, 0, SPART_GRADE_LIMIT);

        return point;
    }

    private void SetSpartContents( int horse_no ) {
        // Only the whip verdict exists here, and no in-race text is requested.
        if ( !m_inGene.isPlayer( horse_no ) ) return;

        // 持久力
        if ( isContentsSpartWhip( horse_no ) ) {
            m_RideContents.Add(RaceEnum.RideContents.SPART_WHIP);
        }
    }



    // 総合グレーディング
    private int GetGradingPoint( int horse_no ) {
        // Each phase score is checked against its own range and clamped if outside it, so a phase
        // still at -1 counts as 0. Every assertion message reports the start score.
        if ( Define.isOutside(m_iStartPoint[horse_no],0,START_GRADE_LIMIT) ) {
            Assertion.AssertMessage(false,"Error: Start Grading = " + m_iStartPoint[horse_no] );
            m_iStartPoint[horse_no] = Define.LimitRange(m_iStartPoint[horse_no],0,START_GRADE_LIMIT);
        }
        if ( Define.isOutside(m_iItidoriPoint[horse_no],0,ITIDORI_GRADE_LIMIT) ) {
            Assertion.AssertMessage(false,"Error: Start Grading = " + m_iStartPoint[horse_no] );
            m_iItidoriPoint[horse_no] = Define.LimitRange(m_iItidoriPoint[horse_no],0,ITIDORI_GRADE_LIMIT);
        }
        if ( Define.isOutside(m_iDotyuPoint[horse_no],0,DOTYU_GRADE_LIMIT) ) {
            Assertion.AssertMessage(false,"Error: Start Grading = " + m_iStartPoint[horse_no] );
            m_iDotyuPoint[horse_no] = Define.LimitRange(m_iDotyuPoint[horse_no],0,DOTYU_GRADE_LIMIT);
        }
        if ( Define.isOutside(m_iSikakePoint[horse_no],0,SIKAKE_GRADE_LIMIT) ) {
            Assertion.AssertMessage(false,"Error: Start Grading = " + m_iStartPoint[horse_no] );
            m_iSikakePoint[horse_no] = Define.LimitRange(m_iSikakePoint[horse_no],0,SIKAKE_GRADE_LIMIT);
        }
        if ( Define.isOutside(m_iSpartPoint[horse_no],0,SPART_GRADE_LIMIT) ) {
            Assertion.AssertMessage(false,"Error: Start Grading = " + m_iStartPoint[horse_no] );
            m_iSpartPoint[horse_no] = Define.LimitRange(m_iSpartPoint[horse_no],0,SPART_GRADE_LIMIT);
        }

        int point = m_iStartPoint[horse_no] + m_iItidoriPoint[horse_no] + m_iDotyuPoint[horse_no] + m_iSikakePoint[horse_no] + m_iSpartPoint[horse_no];
        // The sum is capped at 500, the total of the phase caps.
        point = Define.LimitRange(point, 0, RIDE_GRADING_LIMIT );

        return point;
    }



    // ----------------------------------------------------------------
    // 状態取得
    // ----------------------------------------------------------------
    private float GetCondGradePer( int horse_no ) {
        float odownPer = 0f;

        // Maps the code from GetPdkCond to a negative value proportional to seconds in that
        // condition; codes 4 and 3 also read GetKakariTime. For example, code 1 with 12 s gives
        // -6, clamped to -5. Code 2 gives 0, and code 7 or unknown codes assert and return 0.
        switch( m_inGene.GetPdkCond(horse_no) ) {
        case 0: // 鉛の足
            odownPer = (float)(COND_ONE_SECOND_DEC * m_inHorseCondition.GetYarukinasiTime(horse_no));
            odownPer = Define.LimitRange(odownPer, COND_LIMIT, 0f);
            break;

        case 1: // 鉛の足気味
            odownPer = (float)(COND_ONE_SECOND_YAYA_DEC * m_inHorseCondition.GetYarukinasiTime(horse_no));
            odownPer = Define.LimitRange(odownPer, COND_YAYA_LIMIT, (float)0f);
            break;

        case 6: // 掛かり
            odownPer = (float)(COND_ONE_SECOND_DEC * m_inHorseCondition.GetKakariTime(horse_no));
            odownPer = Define.LimitRange(odownPer, COND_LIMIT, 0f);
            break;

        case 5: // 掛かり気味
            odownPer = (float)(COND_ONE_SECOND_YAYA_DEC * m_inHorseCondition.GetKakariTime(horse_no));
            odownPer = Define.LimitRange(odownPer, COND_YAYA_LIMIT, 0f);
            break;

        case 4: // 先行バテ
            odownPer = (float)(COND_ONE_SECOND_DEC * m_inHorseCondition.GetKakariTime(horse_no));
            odownPer = Define.LimitRange(odownPer, COND_LIMIT, 0f);
            break;

        case 3: // 先行バテ気味
            odownPer = (float)(COND_ONE_SECOND_YAYA_DEC * m_inHorseCondition.GetKakariTime(horse_no));
            odownPer = Define.LimitRange(odownPer, COND_YAYA_LIMIT, 0f);
            break;

        case 2: // 何もなし
            break;

        case 7: // NUM
        default:
            Assertion.Assert(false);
            break;
        }

        return odownPer;
    }

    // グレーディングポイントがもっとも高いタイプを求める
    private int GetGradePointType( int horse_no, int iHighLow ) {
        int type = 0;

        // Each phase is divided by its cap to give a 0–1 ratio, so phases with different caps can
        // be compared.
        float[] fGradePoint = new float[GRADE_POINT_NUM];
        fGradePoint[GRADE_POINT_START]   = (float)m_iStartPoint[horse_no]  /START_GRADE_LIMIT;
        fGradePoint[GRADE_POINT_ITIDORI] = (float)m_iItidoriPoint[horse_no]/ITIDORI_GRADE_LIMIT;
        fGradePoint[GRADE_POINT_DOTYU]   = (float)m_iDotyuPoint[horse_no]  /DOTYU_GRADE_LIMIT;
        fGradePoint[GRADE_POINT_SIKAKE]  = (float)m_iSikakePoint[horse_no] /SIKAKE_GRADE_LIMIT;
        fGradePoint[GRADE_POINT_SPART]   = (float)m_iSpartPoint[horse_no]  /SPART_GRADE_LIMIT;

        // The comparison starts from the start phase's ratio and type 0, even when the loop later
        // skips the start phase.
        float fRank = fGradePoint[GRADE_POINT_START];

        int[]  iEqualPointIndex = new int[GRADE_POINT_NUM];
        int    iEqu = 0;
        // 3コーナーでの順位を求める
        int rank = m_inInitData.Get3CornerRank( horse_no );

        // For example, 16 running horses give a middle of 8.0, and a third-corner rank of 8 or
        // more skips the whip phase; the next check skips it anyway.
        int horseNum = m_inGene.GetHorseNumExcCancel();
        float middle = (float)horseNum / 2f;

        for (int i = 0; i < GRADE_POINT_NUM; ++i ) {
            // ダッシュ力がある後方タイプ以外はスタートを見ない
            if ( isDashAbiGoByHabitBack( horse_no ) == false && i == GRADE_POINT_START ) {
                continue;
            }

            // 真ん中以下なのに仕掛けタイプはだめ
            if ( i == GRADE_POINT_SIKAKE && rank >= middle ) {
                continue;
            }

            // 仕掛けと持久力は見ない
            if ( i == GRADE_POINT_SIKAKE || i == GRADE_POINT_SPART ) {
                continue;
            }

            if ( iHighLow == HIGH ) {
                if ( fRank == fGradePoint[i] ) {
                    iEqualPointIndex[iEqu] = i;
                    iEqu++;
                } else if ( fRank < fGradePoint[i] ) {
                    fRank = fGradePoint[i];
                    type  = i;
                }

            } else {  // iHighLow == LOW
                // 判定は最低点数のタイプを求める
                if ( fRank == fGradePoint[i] ) {
                    iEqualPointIndex[iEqu] = i;
                    iEqu++;
                } else if ( fRank > fGradePoint[i] ) {
                    fRank = fGradePoint[i];
                    type  = i;
                }
            }
        }

        // Tied indices plus the current type are collected, and the slot returned by
        // Define.RandExc(iEqu) picks one; a result outside 0..4 falls back to the mid-race type.
        if ( iEqu > 0 ) {
            iEqualPointIndex[iEqu] = type;
            iEqu++;
            int num = Define.RandExc(iEqu);
            type = iEqualPointIndex[num];

            if ( Define.isOutside(type,0,(GRADE_POINT_NUM-1)) ) type = GRADE_POINT_DOTYU;
        }

        return type;
    }

    // ダッシュ力がありかつ後方タイプなら true
    private bool isDashAbiGoByHabitBack( int horse_no ) {
        // 習性が先行以上なら false
        HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;
        // Head and precede habits never qualify; other habits qualify if the start-dash or rocket
        // ability has finished.
        if ( habit == HorseAttribute.Habit.HEAD || habit == HorseAttribute.Habit.PRECEDE ) {
            return false;
        }

        // スタートダッシュ能力が OR ロケットスタート能力があったら true
        bool isStartDash = CAbility.Instance().isAbiFinished( horse_no, HorseTable.ABI.START_DASH );
        bool isRocket = CAbility.Instance().isAbiFinished( horse_no, HorseTable.ABI.ROCKET );

        if ( isStartDash || isRocket ) {
            return true;
        }

        return false;
    }



    // ----------------------------------------------------------------
    // 全馬の予測ゴールタイムから予測順位と着差を求める
    // ----------------------------------------------------------------
    private void makeForecastInfo() {
        // まとめ情報に持ってくる
        int horseNum = m_inGene.GetHorseNum();

        // Cancelled horses get no forecast and keep their -1 rank.
        System.Collections.Generic.List<ForecastInfo> list = new System.Collections.Generic.List<ForecastInfo>();
        for ( int i = 0; i < horseNum; ++i ) {
            if ( m_inGene.isCancel(i) ) continue;

            // 基本情報セット
            m_ForecastInfo[i].horseNo  = i;
            m_ForecastInfo[i].goalTime = getForecastGoalTime( i );

            // 最高速度を取っておく
            m_ForecastInfo[i].goalSpd = m_inHorseSpeed.GetBestSpd( i );

            list.Add( m_ForecastInfo[i] );
        }

        // 早い順に並び替える
        list.Sort(delegate( ForecastInfo lp, ForecastInfo rp ) {
            return lp.goalTime.CompareTo( rp.goalTime );
        });

        // 順位情報を書き込む
        for ( int i=0; i<list.Count; ++i ) {
            list[i].rank = i;

            // 1mあたりの秒数
            float one_meter_second = ( 3600f / ( list[i].goalSpd / 100f) ) / 1000f;

            // 1馬身あたりの秒数
            float fDist = one_meter_second * 1.82f;

            // 1つ先との差を格納
            if ( i < list.Count - 1 ) {
                // The gap is measured to the next slower horse, so a 0.5 s gap at 6000 is about
                // 4.6 lengths; the slowest horse gets 0.
                list[i].diffTime = list[i+1].goalTime - list[i].goalTime;
                list[i].basinDiff= list[i].diffTime / fDist;

            // 1つ先がなければ終了。
            } else {
                list[i].diffTime = 0f;
                list[i].basinDiff = 0f;
            }
        }
    }


    private float getForecastGoalTime( int horse_no ) {
        CComThink comThink = CComThink.Instance();
        CHorseSpeed horseSpd = CHorseSpeed.Instance();
        CProcessUnit process = CProcessUnit.Instance();

        float restDist = m_inGene.GetRestDist( horse_no );
        // Predicted goal time is the current race time plus the time for the remaining metres,
        // split at the spart distance from CComThink.
        int spartDist = comThink.GetSpartDist( horse_no );

        float sigokiSpd = horseSpd.GetSigokiLimitSpd( horse_no ); // 死ぬ気で出すスピード
        float bestSpd   = horseSpd.GetBestSpd( horse_no );       // 最高速度

        float targetSpd = comThink.GetBaseTargetSpd( horse_no );

        // スパート地点に到達していなければ
        if ( restDist > spartDist ) {
            // 1秒動いた行動距離へ切り替え
            float spdsec = targetSpd * 10f / 60f / 60f; // 1秒に動く距離

            // スパートまでに使う時間
            float timeSpart = restDist - spartDist;
            float sumSecSpart = timeSpart / spdsec;


            // 死ぬ気で出すスパート時のスピード
            float spartSpd = (sigokiSpd + bestSpd) / 2;

            // 1秒動いた行動距離へ切り替え
            spdsec = spartSpd * 10f / 60f / 60f; // 1秒に動く距離

            // スパートからゴール地点までにかかる時間
            float sumSecGoal = spartDist / spdsec;

            return process.GetRaceTime() + sumSecSpart + sumSecGoal;

        // スパート地点に到達していたら
        } else {
            // スパート時のスピード
            float spartSpd = (sigokiSpd + bestSpd) / 2;

            // 1秒動いた行動距離へ切り替え
            float spdsec = spartSpd * 10f / 60f / 60f; // 1秒に動く距離

            // ゴール地点までにかかる時間
            float sumSec = restDist / spdsec;

            return process.GetRaceTime() + sumSec;
        }
    }


    // ----------------------------------------------------------------
    // 攻略コンテンツ判定部分
    // ----------------------------------------------------------------
    private bool isContentsStartBest( int horse_no ) {
        CStart.JudgeType judge = m_inStart.GetStartJudge( horse_no );
        // These checks rely on JudgeType order, where a lower value is a better start; fail is
        // anything after NORMAL_BEST_TIMING.
        return judge <= CStart.JudgeType.DES_BEST_TIMING ? true : false;
    }
    private bool isContentsStartGood( int horse_no ) {
        CStart.JudgeType judge = m_inStart.GetStartJudge( horse_no );
        return judge <= CStart.JudgeType.GOOD_BEST_TIMING ? true : false;
    }
    private bool isContentsStartOK( int horse_no ) {
        CStart.JudgeType judge = m_inStart.GetStartJudge( horse_no );
        return judge <= CStart.JudgeType.NORMAL_BEST_TIMING ? true : false;
    }
    private bool isContentsStartFail( int horse_no ) {
        CStart.JudgeType judge = m_inStart.GetStartJudge( horse_no );
        return CStart.JudgeType.NORMAL_BEST_TIMING < judge ? true : false;
    }

    private bool isContentsItidoriBest( int horse_no ) {
        int THRESHOLD = 180;
        return m_iItidoriPoint[horse_no] >= THRESHOLD ? true : false;
    }
    private bool isContentsItidoriGood( int horse_no ) {
        int THRESHOLD = 140;
        return m_iItidoriPoint[horse_no] >= THRESHOLD ? true : false;
    }
    private bool isContentsItidoriOKFront( int horse_no ) {
        int THRESHOLD = 40;
        if ( m_iItidoriPoint[horse_no] < THRESHOLD ) return false;

        HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;

        // 習性の位置をのぞいて一番位置取りが高いものを取り出す
        int hantei = 0;
        CItidori.Itidori tai = CItidori.Itidori.HEAD;
        // Finds the most-counted broad position other than the habit. Ties keep the lower index,
        // and if every count is 0 the result stays HEAD.
        for (int i = 0; i < 4; ++i ) {
            if ( (int)habit == i ) continue;

            if ( hantei < m_iItidoriCnt[horse_no, i] ) {
                hantei = m_iItidoriCnt[horse_no,i];
                tai = (CItidori.Itidori)i;
            }
        }

        // 習性の位置どりが前方なら
        return (int)habit <= (int)tai ? true : false;
    }
    private bool isContentsItidoriOKRear( int horse_no ) {
        int THRESHOLD = 40;
        if ( m_iItidoriPoint[horse_no] < THRESHOLD ) return false;

        HorseAttribute.Habit habit = m_inInitData.getHorseAtt(horse_no).habit;

        // 習性の位置をのぞいて一番位置取りが高いものを取り出す
        int hantei = 0;
        CItidori.Itidori tai = CItidori.Itidori.HEAD;
        for (int i = 0; i < 4; ++i ) {
            if ( (int)habit == i ) continue;

            if ( hantei < m_iItidoriCnt[horse_no, i] ) {
                hantei = m_iItidoriCnt[horse_no,i];
                tai = (CItidori.Itidori)i;
            }
        }

        // 習性の位置どりが後方なら
        return (int)habit >= (int)tai ? true : false;
    }
    private bool isContentsItidoriFail( int horse_no ) {
        int THRESHOLD = 40;
        return m_iItidoriPoint[horse_no] < THRESHOLD ? true : false;
    }


    private bool isContentsSikakeReserve( int horse_no ) {
        // トップ予報じゃなければだめ
        if ( m_ForecastInfo[horse_no].rank != 0 ) return false;

        // 2位とは0.5秒差
        if ( m_ForecastInfo[horse_no].diffTime < 0.5f ) return false;


        // 余裕を持った遅仕掛けの場合
        float whipDist   = m_fWhipFirstBestSpart[horse_no] -  m_fWhipFirstDist[horse_no];    // スパートまでのdiff距離
        return whipDist >= 40f ? true : false;
    }
    private bool isContentsSikakeBest( int horse_no ) {
        int THRESHOLD = 90;
        return m_iSikakePoint[horse_no] >= THRESHOLD ? true : false;
    }
    private bool isContentsSikakeGood( int horse_no ) {
        int THRESHOLD = 70;
        return m_iSikakePoint[horse_no] >= THRESHOLD ? true : false;
    }
    private bool isContentsSikakeOKFast( int horse_no ) {
        int THRESHOLD = 20;
        if ( m_iSikakePoint[horse_no] < THRESHOLD ) return false;

        return m_fWhipFirstDist[horse_no] > m_fWhipFirstBestSpart[horse_no] ? true : false;
    }
    private bool isContentsSikakeOKLate( int horse_no ) {
        int THRESHOLD = 20;
        if ( m_iSikakePoint[horse_no] < THRESHOLD ) return false;

        return m_fWhipFirstDist[horse_no] < m_fWhipFirstBestSpart[horse_no] ? true : false;
    }
    private bool isContentsSikakeCorner( int horse_no ) {
        // Both gaps must have been recorded; the result is true when the horse was further behind
        // the leader 100 m into the straight than at the third corner.
        if ( m_f3CornerTopDiff[horse_no] == -1 )         return false;
        if ( m_fStraight100TopDiff[horse_no] == -1 )     return false;

        return m_f3CornerTopDiff[horse_no] < m_fStraight100TopDiff[horse_no] ? true : false;
    }
    private bool isContentsSikakeFast( int horse_no ) {
        int THRESHOLD = 20;
        if ( m_iSikakePoint[horse_no] >= THRESHOLD ) return false;

        return m_fWhipFirstDist[horse_no] > m_fWhipFirstBestSpart[horse_no] ? true : false;
    }
    private bool isContentsSikakeLate( int horse_no ) {
        int THRESHOLD = 20;
        if ( m_iSikakePoint[horse_no] >= THRESHOLD ) return false;

        return m_fWhipFirstDist[horse_no] < m_fWhipFirstBestSpart[horse_no] ? true : false;
    }

    private bool isContentsSpartWhip( int horse_no ) {
        // Uses the same more-than-two threshold as the stamina deduction, so this verdict appears
        // exactly when that penalty applied.
        int whipPenaltyCnt = CHorseCondition.Instance().GetWhipPenaltyNum( horse_no );
        return whipPenaltyCnt > 2 ? true : false;
    }
}
