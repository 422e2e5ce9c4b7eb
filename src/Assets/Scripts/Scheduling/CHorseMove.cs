/*
 * Moves every horse of a race each frame along two coordinates: Dist, the distance run along the
 * track, and X_far, the position across it. Both live in m_stHorsePos, indexed by horse slot.
 * MainOnFrame picks one mode from the state in CGeneralPurpose. In race mode each horse gets a
 * lateral step (input pull, yore, curve, asobiguse) and a forward step (a start table, then
 * speed); MoveHorse then resolves bumps, clamps X_far and records checkpoint ranks, and after all
 * horses the class warps, re-ranks and copies positions into CRsBelnelinData. Replay and photo
 * modes place horses behind the line from the final result margins and advance them at a fixed
 * rate until the winner arrives. Winning-run mode scatters horses once, then moves them at fixed
 * speeds. The object is a lazy singleton whose constructor reads the other singletons and sets up
 * positions and tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class CHorseMove
{

    /// <summary>
    /// Single shared object: Instance creates it on first use and Destroy clears it, so the next
    /// Instance runs the constructor again.
    /// </summary>
    static CHorseMove pInstance;
    
    //定数
    private const float	SIDE_MOVE_L_RATE			=	0.9f;	//大曲線内角ローキックの横一歩数
    /// <summary>
    /// Factor returned by GetSmallMoveRate, which scales a small pull by horse accel.
    /// </summary>
    private const float	SIDE_MOVE_S_RATE			=	0.6f;	//大曲線内角スローキックの横一歩数
    /// <summary>
    /// Every table value in InitFixedVal goes through UJA_UMA_SIDE_MOVE_RATE_SCALE, which
    /// multiplies it by this factor.
    /// </summary>
    private const float FIXED_SCALE					=	0.585f;	//スケールで変えるものの固定値

    private const int	GATE_16_UMA_NUM				=	8;		//最大頭数16頭時の枠入れ位置変化頭数
    private const int	GATE_20_UMA_NUM				=	12;		//最大頭数20頭時の枠入れ位置変化頭数
    private const int	GATE_16_DOOR_NUM			=	16;		//最大頭数16頭時の扉数
    private const int	GATE_20_DOOR_NUM			=	20;		//最大頭数20頭時の扉数

    /// <summary>
    /// Used twice: it halves a small pull during shigoki-L in GetSideMoveValInput, and it scales (1
    /// - curve) in GetSideMoveValInCurve.
    /// </summary>
    private const float SIDE_MOVE_ON_SIGOKIL		=	0.5f;

    /// <summary>
    /// A GetCurve result below this value counts as a curve; only then do the centrifugal damping
    /// and the curve drift apply.
    /// </summary>
    private const float CENTRIFUGAL_CURVE			=	0.999f;	//遠心力補正を入れ始める馬場コースカーブ
    /// <summary>
    /// Above this run speed the centrifugal factor drops by 1 for every 16 units (7000 gives 128 -
    /// 800/16 = 78). In the curve term it also scales (1 - curve) / 100.
    /// </summary>
    private const int   CENTRIFUGAL_SPEED			=	6200;	//遠心力補正で遠心力が最大になる速度

    /// <summary>
    /// Lateral step per frame while a yore condition is active. It is 1.5 times larger for the
    /// large variants and halved before YORE_FEW_DIST metres.
    /// </summary>
    private const float YORE_KYOUSEI_MOVE_VAL		=	0.008f;	//よれの強制移動での横移動

    private const float YORE_L_MAGUNI				=	1.5f;	//よれ大のときの倍率

    private const float YORE_FEW_DIST				=	300f;	//よれの効果が小さくなる距離(m)

    private const float CURVE_MOVE_SPEED			=	0.9f;	//残り距離補正をかける速度

    private const int	ASOBIGUSE_COUNT				=	12;		//遊びじくをはじめ横移動にかかるフレーム数

    	//リプレイ関連
	private const double			REPLAY_END_TIME				=	1.3;		//トップ馬ゴール後、リプレイ終了までの時間
	/// <summary>
	/// Seconds counted in photo mode after the winner arrives before m_bPhotoEndFlg is set.
	/// </summary>
	private const double		PHOTO_TIME				=	5.3;		//トップ馬到着後、写真判定終了までの時間


    /// <summary>
    /// Base speed for winning-run horses. GetAdvanceMoveVal also uses it as the 1000 in its km/h to
    /// m/s step, and Warp subtracts it as a 1000 m offset.
    /// </summary>
    private const float	WINNING_RUN_SPD			=	1000f;	// 最後勝ち
    
    /// <summary>
    /// Duration passed to both CommonObject.BlackOut and BlackIn around a warp.
    /// </summary>
    private const float BLACK_FADE_TIME = 0.5f; // ワープ時の演出(ブラックアウト)時間（秒）
    
    /// <summary>
    /// Cached singleton references, filled once in the constructor and never replaced.
    /// </summary>
    private CRsRaceInitData				 m_inInitData;						//参照インスタンスへの参照
    private CRsBelnelinData					 m_inTeData;						//参照インスタンスへの参照
    private CGeneralPurpose				 m_inGene;							//参照インスタンスへの参照
    private CDisturbance					 m_inDisturbance;					//参照インスタンスへの参照
    private CHorseCondition				 m_inHorseCondition;				//参照インスタンスへの参照
    private CHorseSpeed					 m_inHorseSpeed;					//参照インスタンスへの参照
    private CItidori						 m_inItidori;						//参照インスタンスへの参照
    private CMotionMain					 m_inMotionMain;					//参照インスタンスへの参照
    private CMotionStatus					m_inMotionStatus;					//参照インスタンスへの参照
    private CProcessUnit					 m_inProcessUnit;					//参照インスタンスへの参照
    private CSound						 m_inSound;							//参照インスタンスへの参照
    private CStart						 m_inStart;							//参照インスタンスへの参照
    private CTime						 m_inTime;							//参照インスタンスへの参照

    /// <summary>
    /// Set once HorseMoveInReplay has placed every horse, so that placement runs only on the first
    /// replay frame.
    /// </summary>
    private	bool				m_bReplayInitFlg;
    /// <summary>
    /// Set in replay once the winner is within the arrival gap, or at once in reserve state; it
    /// starts the REPLAY_END_TIME countdown.
    /// </summary>
    private		bool				m_bTopArriveGoalReplay;					//トップ馬がゴールに到着フラグ

    /// <summary>
    /// Read through isReplayEnd; set REPLAY_END_TIME seconds after the replay arrival, or early in
    /// reserve state.
    /// </summary>
    private		bool				m_bReplayEndFlg;						//リプレイ終了フラグ

    /// <summary>
    /// Seconds of frame time added up since m_bTopArriveGoalReplay was set.
    /// </summary>
    private		double				m_dTimeFromTopArriveGoalReplay;			//トップ馬がゴールに到着後経過時間

    /// <summary>
    /// Set once HorseMoveInPhoto has placed every horse.
    /// </summary>
    private	bool						m_bPhotoInitFlg;
    /// <summary>
    /// Once set, photo mode stops advancing horses and starts the PHOTO_TIME countdown.
    /// </summary>
    private		bool				m_bTopArriveGoal;						//トップ馬がゴールに到着フラグ

    /// <summary>
    /// Set in photo mode PHOTO_TIME seconds after arrival and read through isPhotoEnd.
    /// </summary>
    private		bool				m_bPhotoEndFlg;						//リプレイ終了フラグ

    /// <summary>
    /// Seconds of frame time added up in photo mode since m_bTopArriveGoal was set.
    /// </summary>
    private		double				m_dTimeFromTopArriveGoal;			//トップ馬がゴールに到着後経過時間
    
    
    //勝ち鍛え
    private bool			m_bWinningRunInitFlg;

    //コース幅
    private float			course_width;

    //ワープ時のブラックアウト中フラグ
    private bool			isBlackFading;

    //遠くからワープ距離
    public static readonly float WARP1_RACE_DIST = 1800f;
    //近くからワープ距離
    public static readonly float WARP2_RACE_DIST = 2400f;

    //配列添え字この辺り
    private HorsePos[]				m_stHorsePos						=	 new HorsePos[18];								//！ 添え字は枠番//馬の馬場位置情報

    /// <summary>
    /// Forward change actually applied by the last MoveHorse, after any bump correction.
    /// RecordForAbi adds it to the distance counters, so it can be negative after a collision.
    /// </summary>
    private float[]					 m_fMoveValOneFrame					=	 new float[18];									//！ 添え字は枠番	//馬ひとコマの移動量
    /// <summary>
    /// Distance added by RecordForAbi after 200 m on frames where isItidoriSameHabit is false.
    /// </summary>
    private float[]					 m_fNotHabitRunDist					=	 new float[18];									//！ 添え字は枠番	//直線以外の範囲で走った距離
    /// <summary>
    /// Subset of m_fNotHabitRunDist gathered only on frames where isItidoriNeverHabit is also
    /// false.
    /// </summary>
    private float[]					 m_fUnfinishedRunDist				=	 new float[18];									//！ 添え字は枠番	//直線以外の範囲で走った距離

    /// <summary>
    /// Centrifugal factor in the range 0..128, where 128 leaves pulls unchanged. It can fall at
    /// once but rises by only 1 per frame.
    /// </summary>
    private int[]					m_iCentrifugal						=	 new int[18];									//！ 添え字は枠番//遠心力
    /// <summary>
    /// Curve drift from the previous frame. GetSideMoveValInCurve lets the drift fall by at most
    /// 0.0005 per frame below this.
    /// </summary>
    private float[]					m_fCurveMoveVal						=	 new float[18];									//！ 添え字は枠番//馬場カーブによる横移動量 
    /// <summary>
    /// Twelve scaled rates, indexed by 11 minus the LR pull count.
    /// </summary>
    private float[]					m_fSideMoveRate						=	 new float[12];									//！ 無従属			//横歩数を速度に変換するレート
    private float[]					 m_fSideMoveValInput					=	 new float[18];									//！ 添え字は枠番	//馬の横移動量入力値
    private float[]					m_fSideMoveValInCurve				=	 new float[18];									// 添え字は枠番 // コーナーでの横移動量

    /// <summary>
    /// Frames left of asobiguse drift. Each frame GetSideMoveValAsobiguse adds m_fAsobiguseMoveVal
    /// and counts this down.
    /// </summary>
    private int[]					m_iAsobiguseCnt						=	 new int[18];									//！ 添え字は枠番		//遊びじくカウント
    private float[]					m_fAsobiguseMoveVal					=	 new float[18];									//！ 添え字は枠番//遊びじく時の移動量

    /// <summary>
    /// Starts at -1 and is raised each frame by GetStartMoveVal once start processing begins, so
    /// the first table entry read is index 0.
    /// </summary>
    private int[]					m_iStartMotPassFrame				=	 new int[18];									//！ 添え字は枠番		//スタートモーションを再生したフレーム数
    /// <summary>
    /// Forward steps per frame for start type 1; the last entry is reused after the table runs out.
    /// </summary>
    private float[]					m_fMoveValNormalStart				=	 new float[29];									//！ 無従属
    /// <summary>
    /// Forward steps for start type 2 (27 frames).
    /// </summary>
    private float[]					 m_fMoveValDeokureStart_1			=	 new float[27];									//！ 無従属
    /// <summary>
    /// Forward steps for start type 3 (37 frames).
    /// </summary>
    private float[]					 m_fMoveValDeokureStart_2			=	 new float[37];									//！ 無従属
    /// <summary>
    /// Forward steps for start type 4. The values match m_fMoveValDeokureStart_2 entry for entry.
    /// </summary>
    private float[]				 m_fMoveValDeokureStart_3				=	 new float[37];									//！ 無従属
      
    //ゴールリプレイ関連
    //! ゴール時点で扉から近い側の目標地点をXに登録する
    private float[]				 m_fGoalReplayX_far					=	 new float[18];									//！ 添え字は枠番
    /// <summary>
    /// Step per replay frame: goal speed movement over 120 frames, divided by 120.
    /// </summary>
    private float[]				 m_fMoveValInReplay					=	 new float[18];									//！ 添え字は枠番	//リプレイ中何m進んだか

    /// <summary>
    /// Makes BeBefore30FrameOfGoal fire at most once per horse.
    /// </summary>
    private bool[]				 m_bPassBefore30FrameOfGoal			=	 new bool[18];										//！ 添え字は枠番	//フィニッシュ30f前を通りフラグ

    /// <summary>
    /// X_far captured on the first goal frame; replay and photo put the horse back on this line.
    /// </summary>
    private float[]				m_fGoalX_far						=	 new float[18];									//！ 添え字は枠番//ゴール写真判定X座標
    /// <summary>
    /// Step per photo frame: three frames of goal-speed movement spread over 150 frames.
    /// </summary>
    private float[]				 m_fMoveValInPhoto					=	 new float[18];									//！ 添え字は枠番 //写真カメラ中何m進んだか

    /// <summary>
    /// Makes BeBefore6FrameOfGoal fire at most once per horse.
    /// </summary>
    private bool[]				m_bPassBefore6FrameOfGoal			=	 new bool[18];										//！ 添え字は枠番	//フィニッシュ6f前を通りフラグ
    
    //勝ち鍛え
    private float[]				 m_fWinningRunSpd					=	 new float[18];									//！ 添え字は枠番	//

    //競り合い条件
    private float[]				 m_fTankinigeDist					=	 new float[18];									//！ 添え字は枠番	//単記憶範囲での走距離
    /// <summary>
    /// Distance added by RecordForAbi while isNowOonige holds.
    /// </summary>
    private float[]				 m_fOonigeDist						=	 new float[18];									//！ 添え字は枠番	//大逃げ範囲での走距離
    private float[]				 m_fCompWinDistRest800m				=	 new float[18];									//！ 添え字は枠番	//WIN競り合い条件残り800m
    private float[]				m_fCompLoseDistRest800m				=	 new float[18];									//！ 添え字は枠番	//LOSE競り合い条件残り800m
    /// <summary>
    /// Distance added while the horse is 100–300 m from the goal and isCompOtherHorse is true.
    /// </summary>
    private float[]				m_fCompDistRest300m					=	 new float[18];									//！ 添え字は枠番	//競り合い条件残り300m以下

    /// <summary>
    /// Index of the next checkpoint, 0..3. Passing checkpoints 0, 1 and 2 records the 2nd-corner,
    /// 3rd-corner and straight ranks.
    /// </summary>
    private int[]					m_checkPoint						=	 new int[18];

    //ランク定義用
    private float[]				m_fTmpDist =  new float[18];
    /// <summary>
    /// Scratch arrays for the insertion sort in SetHorseRank; they are cleared at the start of each
    /// call.
    /// </summary>
    private int[]				m_nTmpRank =  new int[18];

    //壁の幅サイドオリジナル
    private static float WIDTH_SIDECORRECT = 0.4186f;
    
    /// <summary>
    /// Private, so creation goes through Instance. Reads the singletons, fills the tables, places
    /// the horses and resets every per-horse counter.
    /// </summary>
    private CHorseMove()
    {
        //参照インスタンス取得
        m_inInitData			=	 CRsRaceInitData.Instance();
        m_inTeData			=	 CRsBelnelinData.Instance();
        m_inGene			=	 CGeneralPurpose.Instance();
        m_inDisturbance			=	 CDisturbance.Instance();
        m_inHorseCondition		=	 CHorseCondition.Instance();
        m_inHorseSpeed			=	 CHorseSpeed.Instance();
        m_inItidori			=	 CItidori.Instance();
        m_inMotionMain			=	 CMotionMain.Instance();
        m_inMotionStatus		=	 CMotionStatus.Instance();
        m_inProcessUnit			=	 CProcessUnit.Instance();
        m_inSound			=	 CSound.Instance();
        m_inStart			=	 CStart.Instance();
        m_inTime			=	 CTime.Instance();

        // Tables must be filled before any start movement reads them; InitHorsePos also runs here,
        // before the per-horse reset below.
        InitFixedVal();		//！ 固定値の初期化
        InitHorsePos();		//！ 馬の位置初期化

        // Resets only the first GetHorseNum slots, although the arrays hold 18.
        for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
        {
            m_fMoveValOneFrame[i]			=	 0f;
            m_fNotHabitRunDist[i]			=	 0f;
            m_fUnfinishedRunDist[i]			=	 0f;

            // 128 means no centrifugal reduction, so a horse starts undamped.
            m_iCentrifugal[i]				=			128;
            m_fCurveMoveVal[i]				=	 0.0f;			//! コーナーによる横移動0初期化
            m_fSideMoveValInput[i]			=	 0.0f;			// 入力横移動量初期化
            m_fSideMoveValInCurve[i]		=	 0.0f;			// コーナーでの横移動量初期化

            m_iAsobiguseCnt[i]				=			0;			// 遊びじくカウンタ初期化
            m_fAsobiguseMoveVal[i]			=			0;			// 遊びじく時移動量初期化

            m_iStartMotPassFrame[i]			=			-1;			// 数値を-1で初期化し、モーションが再生されたら数値をプラスする。0の間は移動値は0を返す。

            m_fGoalReplayX_far[i]			=	 -1f;		//-1でゴールしていないことを判別する。

            m_fMoveValInReplay[i]			=	 0f;

            m_bPassBefore30FrameOfGoal[i]		=	 false;

            m_fGoalX_far[i]				=	 -1f;

            m_fMoveValInPhoto[i]			=	 0f;

            m_bPassBefore6FrameOfGoal[i]		=	 false;

            //勝ち鍛え
            m_fWinningRunSpd[i]				=	 0f;

            //競り合い条件
            m_fTankinigeDist[i]				=	 0f;
            m_fOonigeDist[i]				=	 0f;
            m_fCompWinDistRest800m[i]			=	 0f;
            m_fCompLoseDistRest800m[i]			=	 0f;
            m_fCompDistRest300m[i]			=	 0f;

            m_checkPoint[i]				=	 0;
        }

        //スタートからゴール前のモード切替に使用
        m_bReplayInitFlg				=	false;
        m_bPhotoInitFlg					=	false;
        m_bTopArriveGoal				=	false;

	
        m_bTopArriveGoalReplay				=	false;						
        m_bReplayEndFlg					=	false;
        m_bPhotoEndFlg				        	=	false;

        m_dTimeFromTopArriveGoal			=	0.0;
        m_dTimeFromTopArriveGoalReplay			=	0.0;

        m_bWinningRunInitFlg				=	false;

        // The remaining distance starts as the full race distance, cut to short.
        m_inTeData.SetRestDistance(( short )m_inInitData.GetDist());
        // Inner clamp bound used in MoveHorse, paired with the fixed 0.455 bound.
        course_width = m_inInitData.GetCourseAxis() - 0.45499998f;
    }


    //走行距離設定
    public void SetDist( int horse_no, float dist )
    {
        // Writes through the HorsePos object, so the slot must have been created by InitHorsePos;
        // for a cancelled slot it stays null.
        m_stHorsePos[horse_no].Dist			=				dist;
    }

    //走行距離取得
    public float GetDist( int horse_no )
    {
        return				 m_stHorsePos[horse_no].Dist;
    }

    //馬場位置設定
    public void SetX_far( int horse_no, float x )
    {
        m_stHorsePos[horse_no].X_far			=				x;
    }

    /// <summary>
    /// Example: 4.114377 becomes 4.114377 * 0.585 ≈ 2.4069.
    /// </summary>
    public static float UJA_UMA_SIDE_MOVE_RATE_SCALE( float scale )						
    {			
        return				scale * FIXED_SCALE;			
    }


    //馬場位置取得
    public float GetX_far( int horse_no )
    {
        return				 m_stHorsePos[horse_no].X_far;
    }

    //順位取得
    public int GetRank( int horse_no )
    {
        return				 m_stHorsePos[horse_no].Rank;
    }

    public float GetMoveValOneFrame( int horse_no )
    {
        return				 m_fMoveValOneFrame[horse_no];
    }

    public float GetNotHabitRunDist( int horse_no )
    {
        return				m_fNotHabitRunDist[horse_no];
    }

    public float GetUnfinishedRunDist( int horse_no )
    {
        return				 m_fUnfinishedRunDist[horse_no];
    }

    public float GetSideMoveInput( int horse_no )
    {
        return				 m_fSideMoveValInput[horse_no];
    }

    public float GetSideMoveInCurve( int horse_no )
    {
        return				 m_fSideMoveValInCurve[horse_no];
    }

    public bool isReplayEnd()
    {
        return				 m_bReplayEndFlg;
    }

    public bool isPhotoEnd()
    {
        return				 m_bPhotoEndFlg;
    }

    public float GetTankinigeDist( int horse_no )
    {
        return				m_fTankinigeDist[horse_no];
    }

    public float GetOonigeDist( int horse_no )
    {
        return				m_fOonigeDist[horse_no];
    }

    public float GetCompWinDistRest800m( int horse_no )
    {
        return				m_fCompWinDistRest800m[horse_no];
    }

    public float GetCompLoseDistRest800m( int horse_no )
    {
        return				 m_fCompLoseDistRest800m[horse_no];
    }

    public float GetCompDistRest300m( int horse_no )
    {
        return				 m_fCompDistRest300m[horse_no];
    }

    public bool IsTopArriveGoal()
    {
	    return				 m_bTopArriveGoal;
    }

    public bool IsInitReplayFlag()
    {
        return				m_bReplayInitFlg;
    }

    //固定値の初期化
    private void InitFixedVal()
    {
        //横移動レート用添え字0
        m_fSideMoveRate[0]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.396371f );

        //横移動レート用添え字1
        m_fSideMoveRate[1]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.417767f );

        //横移動レート用添え字2
        m_fSideMoveRate[2]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.453906f );

        //横移動レート用添え字3
        m_fSideMoveRate[3]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.504786f );

        //横移動レート用添え字4
        m_fSideMoveRate[4]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.57041f );

        //横移動レート用添え字5
        m_fSideMoveRate[5]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.650774f );

        //横移動レート用添え字6
        m_fSideMoveRate[6]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.720709f );

        //横移動レート用添え字7
        m_fSideMoveRate[7]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.749436f );

        //横移動レート用添え字8
        m_fSideMoveRate[8]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.746731f );

        //横移動レート用添え字9
        m_fSideMoveRate[9]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.652396f );

        //横移動レート用添え字10
        m_fSideMoveRate[10]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.65165f );

        //横移動レート用添え字11
        m_fSideMoveRate[11]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.485064f );
        
        // スタートモーションで移動値を確保

        m_fMoveValNormalStart[0]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.0f );
        // Normal start table: small negative values for frames 1–4, then a rise to about 4.1
        // before scaling.
        m_fMoveValNormalStart[1]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.202922f );
        m_fMoveValNormalStart[2]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.218726f );
        m_fMoveValNormalStart[3]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.181416f );
        m_fMoveValNormalStart[4]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.055752f );
        m_fMoveValNormalStart[5]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.484275f );
        m_fMoveValNormalStart[6]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 1.622268f );
        m_fMoveValNormalStart[7]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.292009f );
        m_fMoveValNormalStart[8]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.114377f );
        m_fMoveValNormalStart[9]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.054713f );
        m_fMoveValNormalStart[10]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.474521f );
        m_fMoveValNormalStart[11]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.079237f );
        m_fMoveValNormalStart[12]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.868929f );
        m_fMoveValNormalStart[13]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.843546f );
        m_fMoveValNormalStart[14]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.003107f );
        m_fMoveValNormalStart[15]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.988676f );
        // GATE_16_DOOR_NUM and GATE_20_DOOR_NUM are 16 and 20, so these lines fill plain indices
        // 16 and 20.
        m_fMoveValNormalStart[GATE_16_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.167873f );
        m_fMoveValNormalStart[17]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.331383f );
        m_fMoveValNormalStart[18]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.479447f );
        m_fMoveValNormalStart[19]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.611999f );
        m_fMoveValNormalStart[GATE_20_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.729019f );
        m_fMoveValNormalStart[21]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.830528f );
        m_fMoveValNormalStart[22]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.916508f );
        m_fMoveValNormalStart[23]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.986965f );
        m_fMoveValNormalStart[24]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.041806f );
        m_fMoveValNormalStart[25]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.081367f );
        m_fMoveValNormalStart[26]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.105209f );
        m_fMoveValNormalStart[27]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.113595f );
        m_fMoveValNormalStart[28]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.106422f );

        // The first delayed table dips negative through frame 6 and climbs from frame 15.
        m_fMoveValDeokureStart_1[0]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -3.2e-5f );
        m_fMoveValDeokureStart_1[1]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.118538f );
        m_fMoveValDeokureStart_1[2]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.289101f );
        m_fMoveValDeokureStart_1[3]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.350695f );
        m_fMoveValDeokureStart_1[4]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.28989f );
        m_fMoveValDeokureStart_1[5]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.193631f );
        m_fMoveValDeokureStart_1[6]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.066249f );
        m_fMoveValDeokureStart_1[7]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.055842f );
        m_fMoveValDeokureStart_1[8]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.147848f );
        m_fMoveValDeokureStart_1[9]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.209769f );
        m_fMoveValDeokureStart_1[10]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.333874f );
        m_fMoveValDeokureStart_1[11]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.511557f );
        m_fMoveValDeokureStart_1[12]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.646237f );
        m_fMoveValDeokureStart_1[13]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.7421f );
        m_fMoveValDeokureStart_1[14]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.934898f );
        m_fMoveValDeokureStart_1[15]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 1.078733f );
        m_fMoveValDeokureStart_1[GATE_16_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 1.670011f );
        m_fMoveValDeokureStart_1[17]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.512061f );
        m_fMoveValDeokureStart_1[18]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.1648f );
        m_fMoveValDeokureStart_1[19]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.62825f );
        m_fMoveValDeokureStart_1[GATE_20_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.902384f );
        m_fMoveValDeokureStart_1[21]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.987235f );
        m_fMoveValDeokureStart_1[22]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.882766f );
        m_fMoveValDeokureStart_1[23]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.721859f );
        m_fMoveValDeokureStart_1[24]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.682753f );
        m_fMoveValDeokureStart_1[25]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.704323f );
        m_fMoveValDeokureStart_1[26]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.531593f );

        // Stays negative through frame 13 and reaches its peak only around frame 29.
        m_fMoveValDeokureStart_2[0]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.0f );
        m_fMoveValDeokureStart_2[1]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.118538f );
        m_fMoveValDeokureStart_2[2]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.289102f );
        m_fMoveValDeokureStart_2[3]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.350697f );
        m_fMoveValDeokureStart_2[4]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.289891f );
        m_fMoveValDeokureStart_2[5]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.193632f );
        m_fMoveValDeokureStart_2[6]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.181007f );
        m_fMoveValDeokureStart_2[7]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.159968f );
        m_fMoveValDeokureStart_2[8]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.139473f );
        m_fMoveValDeokureStart_2[9]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.119526f );
        m_fMoveValDeokureStart_2[10]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.100121f );
        m_fMoveValDeokureStart_2[11]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.081264f );
        m_fMoveValDeokureStart_2[12]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.062922f );
        m_fMoveValDeokureStart_2[13]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.028238f );
        m_fMoveValDeokureStart_2[14]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.004916f );
        m_fMoveValDeokureStart_2[15]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.038507f );
        m_fMoveValDeokureStart_2[GATE_16_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.081209f );
        m_fMoveValDeokureStart_2[17]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.133023f );
        m_fMoveValDeokureStart_2[18]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.193946f );
        m_fMoveValDeokureStart_2[19]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.26398f );
        m_fMoveValDeokureStart_2[GATE_20_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.343124f );
        m_fMoveValDeokureStart_2[21]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.431381f );
        m_fMoveValDeokureStart_2[22]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.528745f );
        m_fMoveValDeokureStart_2[23]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.656694f );
        m_fMoveValDeokureStart_2[24]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.939713f );
        m_fMoveValDeokureStart_2[25]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 1.418569f );
        m_fMoveValDeokureStart_2[26]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.09327f );
        m_fMoveValDeokureStart_2[27]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.963791f );
        m_fMoveValDeokureStart_2[28]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.18792f );
        m_fMoveValDeokureStart_2[29]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.318421f );
        m_fMoveValDeokureStart_2[30]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.661892f );
        m_fMoveValDeokureStart_2[31]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.239857f );
        m_fMoveValDeokureStart_2[32]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.111088f );
        m_fMoveValDeokureStart_2[33]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.27565f );
        m_fMoveValDeokureStart_2[34]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.733528f );
        m_fMoveValDeokureStart_2[35]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.704334f );
        m_fMoveValDeokureStart_2[36]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.531593f );

        // Same values as the previous table.
        m_fMoveValDeokureStart_3[0]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.0f );
        m_fMoveValDeokureStart_3[1]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.118538f );
        m_fMoveValDeokureStart_3[2]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.289102f );
        m_fMoveValDeokureStart_3[3]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.350697f );
        m_fMoveValDeokureStart_3[4]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.289891f );
        m_fMoveValDeokureStart_3[5]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.193632f );
        m_fMoveValDeokureStart_3[6]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.181007f );
        m_fMoveValDeokureStart_3[7]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.159968f );
        m_fMoveValDeokureStart_3[8]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.139473f );
        m_fMoveValDeokureStart_3[9]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.119526f );
        m_fMoveValDeokureStart_3[10]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.100121f );
        m_fMoveValDeokureStart_3[11]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.081264f );
        m_fMoveValDeokureStart_3[12]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.062922f );
        m_fMoveValDeokureStart_3[13]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( -0.028238f );
        m_fMoveValDeokureStart_3[14]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.004916f );
        m_fMoveValDeokureStart_3[15]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.038507f );
        m_fMoveValDeokureStart_3[GATE_16_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.081209f );
        m_fMoveValDeokureStart_3[17]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.133023f );
        m_fMoveValDeokureStart_3[18]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.193946f );
        m_fMoveValDeokureStart_3[19]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.26398f );
        m_fMoveValDeokureStart_3[GATE_20_DOOR_NUM]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.343124f );
        m_fMoveValDeokureStart_3[21]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.431381f );
        m_fMoveValDeokureStart_3[22]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.528745f );
        m_fMoveValDeokureStart_3[23]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.656694f );
        m_fMoveValDeokureStart_3[24]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 0.939713f );
        m_fMoveValDeokureStart_3[25]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 1.418569f );
        m_fMoveValDeokureStart_3[26]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.09327f );
        m_fMoveValDeokureStart_3[27]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 2.963791f );
        m_fMoveValDeokureStart_3[28]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.18792f );
        m_fMoveValDeokureStart_3[29]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 4.318421f );
        m_fMoveValDeokureStart_3[30]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.661892f );
        m_fMoveValDeokureStart_3[31]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.239857f );
        m_fMoveValDeokureStart_3[32]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.111088f );
        m_fMoveValDeokureStart_3[33]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.27565f );
        m_fMoveValDeokureStart_3[34]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.733528f );
        m_fMoveValDeokureStart_3[35]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.704334f );
        m_fMoveValDeokureStart_3[36]			=			UJA_UMA_SIDE_MOVE_RATE_SCALE( 3.531593f );
    }

//馬位置初期化
    public void InitHorsePos()
    {
	int		track_id			=		m_inInitData.GetRaceTrackID();
        // A gate type of 0 selects the CGateManager.GATE_16_UMA_NUM threshold below; any other
        // type selects GATE_20_UMA_NUM.
        bool bOneBack = false;
        CSendToBelnelin.RaceInitData data = CRsRaceInitData.Instance().GetRaceInitData();

	if ( 0 == data.stRaceInfo.eGateType )
	{
		bOneBack = true;
	}

	//馬場位置Ｙ軸の位置
	for ( int i = 0; i < 18; ++i )
	{
		// A cancelled slot is skipped before allocation, so its HorsePos can stay null; later
		// loops test isCancel before touching a slot.
		if ( m_inGene.isCancel(i) ) continue;
		
		if ( m_stHorsePos[i] == null ) m_stHorsePos[i] = new HorsePos();
		m_stHorsePos[i].Dist				=		0.0f;
		// Lateral start is 0.65 per gate number plus 0.65; gate 3 gives 2.6.
		m_stHorsePos[i].X_far				=		0.65f + m_inInitData.GetGateNo( i ) * 0.65f;
		m_stHorsePos[i].Diff				=		0.0f;
		// Placeholder rank equal to the slot, until SetHorseRank runs.
		m_stHorsePos[i].Rank				=		i;

		if ( bOneBack )
		{
			if ( CGateManager.GATE_16_UMA_NUM <= i )
			{
				// Slots at or past the threshold get one more 0.65 step.
				m_stHorsePos[i].X_far			+=			0.65f;
			}
		}
		else
		{
			if ( CGateManager.GATE_20_UMA_NUM <= i )
			{
				m_stHorsePos[i].X_far			+=			0.65f;
			}
		}

		// Pushes the start positions so CRsBelnelinData matches before the first frame.
		m_inTeData.SetRaceDist( i, m_stHorsePos[i].Dist );
		m_inTeData.SetRaceX_far( i, m_stHorsePos[i].X_far );
	}
    }
    public void OnDestroy()
    {
    }
    
    public static CHorseMove Instance()
    {
        if( pInstance == null )
        {
            // Lazy creation on the first call.
            pInstance = new CHorseMove();
        }
        return pInstance;
    }
    
    public static void Destroy()
    {
        if( pInstance != null )
        {
            // OnDestroy is empty; the reference is dropped either way.
            pInstance.OnDestroy();
        }
        pInstance = null;
    }

    //毎フレーム処理
    public void MainOnFrame()
    {
        // Race and goaled states share the race movement, and race takes precedence over the later
        // branches.
        if( m_inGene.isRace() || m_inGene.isGoaled() )
        {
            HorseMoveInRace();
        }
        else if( m_inGene.isReplay() )
        {
            HorseMoveInReplay();
        }
        else if( m_inGene.isPhoto() )
        {
            HorseMoveInPhoto();
        }
        else if( m_inGene.isWinningRun() || m_inGene.isLoseRun() )
        {
            HorseMoveInWinningRun();
        }
    }

    
    /// <summary>
    /// Each frame, for each live horse: work out the lateral and forward steps, apply them through
    /// MoveHorse, record stats, fire the pre-goal hooks and capture the goal X. Then the warp,
    /// ranking and export run once for all horses.
    /// </summary>
    private void HorseMoveInRace()
    {
        {
            // Reused for every horse; it holds the lateral sum.
            float spd = 0f;
            // Forward step for the current horse.
            float src_dist = 0f; // ゲートクローズでの移動量

            // 各馬
            for (int i = 0; i < m_inGene.GetHorseNum(); ++i)
            {
                // キャンセル馬チェック
                if (m_inGene.isCancel(i))
                {
                    // Cancelled horses are neither moved nor hit-tested here.
                    continue;
                }
				
                //横移動算出
                spd			=			GetSideMoveValInput( i );
                spd			+=			GetSideMoveValYore( i );
                spd			+=			GetSideMoveValInCurve( i );
                spd			+=			GetSideMoveValAsobiguse( i );

                //前進量算出

                //スタートモーション再生までアクセルを開けるのを待つ
                if( !CMotionMain.Instance().isStartMotEnd( i ) )
                {
                    // Until the start motion ends, the forward step comes from the start tables.
                    src_dist			=			GetStartMoveVal( i );
                }
                else
                {
                    //realspdは100km単位の値
                    src_dist			=			GetAdvanceMoveVal(CHorseSpeed.Instance().GetRealSpd( i ) );
                }

                //移動処理
                MoveHorse( i, spd, src_dist );

                //能力処理記録 前進量分行った
                RecordForAbi( i );

                //ゴール前30フレ再生処理　次のフレームで決まるので現在の馬の状況で距離を取得
                if( is30FrameBeforeGoal( i ) && !m_bPassBefore30FrameOfGoal[i] )
                {
                //ゴール前30フレ再生処理
                    m_inMotionMain.BeBefore30FrameOfGoal( i );
                    // Despite the name, is30FrameBeforeGoal tests 120 frames of movement at the
                    // current speed.
                    m_bPassBefore30FrameOfGoal[i]				=				true;
                }

                //写真用6フレ再生処理　次のフレームで決まるので現在の馬の状況で距離を取得
                if( is6FrameBeforeGoal( i ) && !m_bPassBefore6FrameOfGoal[i] )
                {
                //写真用6フレ再生処理
                    m_inMotionMain.BeBefore6FrameOfGoal( i );
                    // Tests three frames of movement at the current speed.
                    m_bPassBefore6FrameOfGoal[i]				=				true;
                }
                
                //ゴールリプレイ関連 ! GetDist実行順で同フレームの場合は真偽値が変化する
                if( m_inGene.isGoal( i ) )
                {
                    //ゴール時点で近い側の目標地点Xを登録
                    if( m_fGoalReplayX_far[i] == -1 )
                    {
                        // -1 marks not yet captured, so only the X of the first goal frame is
                        // kept.
                        m_fGoalReplayX_far[i]				=				m_stHorsePos[i].X_far;
                    }

                    //ゴールした時の着位判断としてゴール付近のカメラ位置関係を記録
                    if( m_fGoalX_far[i] == -1 )
                    {
                        // HorseMoveInReplay and HorseMoveInPhoto place the horse back on this X.
                        m_fGoalX_far[i]				=				m_stHorsePos[i].X_far;
                    }
                }
            }
            // ワープ処理
            if( m_inInitData.isValidDigest() )
            {
                // Runs after every horse has moved this frame and only for digest races.
                Warp();
            }

            // Runs after MoveHorse, so the checkpoint ranks MoveHorse records are the previous
            // frame's ranks.
            SetHorseRank();
            
            // Must follow ranking and warp so the exported positions are final for the frame.
            SetDataForBelnelinData();
        }
    }


    //リプレイ中カメラ動作移動処理
    private void HorseMoveInReplay()
    {
        // First replay frame: each horse is put short of the line by its result margin plus 1.1375
        // plus 120 frames of goal-speed movement. Advancing goal_move / 120 per frame for 120
        // frames leaves it exactly margin + 1.1375 short.
        if( !m_bReplayInitFlg )
        {
                for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
                {
                    if( m_inGene.isCancel( i ) ) continue;

                    //前の馬の残り距離を足す
                    var rest			=			GetRestDistFromGoalLead( i );

                    //車間距離移動距離
                    rest			+=			1.1374999f;

                    //最終速度から移動値を算出
                    var goal_spd			=			m_inInitData.GetGoalSpeed( i );// 100km単位の速度
                    // Per-frame movement at the recorded goal speed, times the 120 replay frames.
                    var goal_move			=			GetAdvanceMoveVal(goal_spd ) * 120f;	

                    //gm/frame→rt/secに変換する ゴールリプレイのフレーム数は120fで固定
                    rest			+=			goal_move;
                    // Example: a goal_move of 60 gives a step of 0.5 per frame.
                    m_fMoveValInReplay[i]				=				 goal_move / 120f;
                    //codeの値を減らし残り距離と差し引き、マイナスが大きいほど余分に進んでいることになる
                    m_stHorsePos[i].Dist = m_inInitData.GetDist()-rest;
                    m_stHorsePos[i].X_far = m_fGoalX_far[i];
                    
                    // Logs each start distance.
                    Debug.Log( "HorseMoveInReplay m_stHorsePos[" + i.ToString() + "].Dist = " + m_stHorsePos[i].Dist.ToString() );
                }
                    // Placement is not repeated on later replay frames.
                    m_bReplayInitFlg				=				true;
                                    Debug.Log( "HorseMoveInReplay m_bReplayInitFlg = true" );
        }
        //これ以降は残り距離が足りない馬もいるため、足りないときは0で記録する必要がある。
        if( !m_inGene.isReserveState() )
        {
            // Normal replay: every horse moves its fixed step, then the winner's remaining
            // distance or the elapsed time decides the end.
            for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
            {
                if( m_inGene.isCancel( i ) ) continue;

                m_stHorsePos[i].Dist				+=				m_fMoveValInReplay[i];
            }

                //トップ馬ゴール済み
                if( m_bTopArriveGoalReplay)	
                {
                    //フレーム時間分加算
                    m_dTimeFromTopArriveGoalReplay			+=			m_inTime.GetFrameTime();

                    //終了
                    if( REPLAY_END_TIME <= m_dTimeFromTopArriveGoalReplay)
                    {
                        m_bReplayEndFlg				=				 true;
                        Debug.Log( "HorseMoveInReplay m_bReplayEndFlg = true" );
                    }

                }else
                {
                    // Final-rank index 0 is the winner, so arrival is judged on that horse.
                    var get_hnum			=				 m_inGene.GetHorseNoFromFinalRank( 0 );
                    //トップ馬が到着したらゴール済み
                    if( m_inGene.GetRestDist( get_hnum ) < 1.1374999f )
                    {
                        // Checked on the frame the winner is within the 1.1375 gap; from then only
                        // time advances the end.
                        m_bTopArriveGoalReplay				=				true;
                                            Debug.Log( "HorseMoveInReplay m_bTopArriveGoalReplay = true" );
                    }
                }

        }else
        {
            // Reserve state: arrival is set at once, horses keep stepping, and the replay ends
            // early.
            m_bTopArriveGoalReplay				=				true;
            for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
            {
                if( m_inGene.isCancel( i ) ) continue;

                m_stHorsePos[i].Dist				+=				m_fMoveValInReplay[i];
            }

            //2フレーム先にリプレイ終了　ゴール以降の候補を触らない
            var get_hnum			=				 m_inGene.GetHorseNoFromFinalRank( 0 );
            // Ends when the winner's remaining distance is under 240 frames of its step plus
            // 1.1375; a step of 0.5 gives 121.1375.
            var rest_chk			=		m_fMoveValInReplay[get_hnum] * 120f * 2f;
            rest_chk			+=			0.90999997f + 0.22749999f;
            if( m_inGene.GetRestDist( get_hnum ) < rest_chk )
            {
                m_bReplayEndFlg				=				true;
            }

        }
    }

    //写真カメラ中カメラ動作移動処理
    private void HorseMoveInPhoto()
    {
        // First photo frame: same placement as replay, but goal_move covers only three frames of
        // movement and is spread over 150 frames, so horses move at one fiftieth of goal speed.
        if( !m_bPhotoInitFlg )
        {
                for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
                {
                    if( m_inGene.isCancel( i ) ) continue;

                    //写真のフレーム数は150フレーム固定
                    //前の馬の残り距離を足す
                    var rest			=			GetRestDistFromGoalLead( i );
                    //車間距離移動距離
                    rest			+=			1.1374999f;
                    //最終速度から移動値を算出
                    var goal_spd			=			m_inInitData.GetGoalSpeed( i );// 100km単位の速度
                    // Three frames of goal-speed movement in total.
                    var goal_move			=			GetAdvanceMoveVal(goal_spd ) * 3f;	

                    //ゴールリプレイで最終的な残り距離が分かっているため近似することができる
                    //gm/frame→rt/secに変換する
                    rest			+=			goal_move;

                    // Example: a per-frame goal movement of 0.5 gives goal_move 1.5 and a step of
                    // 0.01.
                    m_fMoveValInPhoto[i]				=				 goal_move / 150f;
                    //マイナス時は+でrawデータに届くまで進める
                    m_stHorsePos[i].Dist = m_inInitData.GetDist()-rest;
                    // Puts the horse back on the X captured at its goal.
                    m_stHorsePos[i].X_far = m_fGoalX_far[i];
                }
                    m_bPhotoInitFlg				=				true;
        }

        // After arrival horses no longer advance and only the timer runs.
        if( m_bTopArriveGoal)	  //トップ馬ゴール済み
        {
            //フレーム時間分加算
            m_dTimeFromTopArriveGoal			+=			m_inTime.GetFrameTime();

            //終了
            if( PHOTO_TIME <= m_dTimeFromTopArriveGoal)
            {
                m_bPhotoEndFlg				=				 true;
            }
        }else
        {
            // Horses advance only until the winner is within the arrival gap.
            for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
            {
                if( m_inGene.isCancel( i ) ) continue;

                m_stHorsePos[i].Dist				+=				m_fMoveValInPhoto[i];
            }
            //トップ馬が到着したらモーション停止
            var get_hnum			=				 m_inGene.GetHorseNoFromFinalRank( 0 );
            if( m_inGene.GetRestDist( get_hnum ) < 1.1374999f )
            {
                // Arrival freezes positions; the loop below also stops every live horse's motion
                // playback.
                m_bTopArriveGoal				=				true;

                for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
                {
                    if( m_inGene.isCancel( i ) ) continue;

                    m_inMotionMain.SetMotPlayFlg( i, false );
                }
            }
        }
    }

    //勝ち鍛え中カメラ動作移動処理
    private void HorseMoveInWinningRun()
    {
        // The player slot is set up apart from the others.
        int player_id			=				 m_inInitData.GetPlayerID();

        // One-time scattering on the first winning-run frame.
        if( !m_bWinningRunInitFlg )
        {
            for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
            {
                if( m_inGene.isCancel( i ) ) continue;

                if( i == player_id )
                {
                    // Player starts 200 m before the race distance.
                    m_stHorsePos[i].Dist				=				m_inInitData.GetDist()-200f;
                }else
                {
                    // Other horses get a Define.Rand value drawn with the race distance as
                    // argument.
                    m_stHorsePos[i].Dist				=				Define.Rand( (int)m_inInitData.GetDist() );
                }
                // Lanes at 5 plus slot plus 1, so slot 0 is at 6.
                m_stHorsePos[i].X_far				=				5f+(i+1);
                
                // Speed in the same units GetAdvanceMoveVal takes: 1000 plus a Define.Rand(500)
                // value.
                m_fWinningRunSpd[i]				=				WINNING_RUN_SPD+Define.Rand( 500 );
            }
            m_bWinningRunInitFlg				=				true;
        }

        for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
        {
            if( m_inGene.isCancel( i ) ) continue;

            // No collision, clamping or ranking in this mode; only Dist changes.
            m_stHorsePos[i].Dist				+=				GetAdvanceMoveVal(m_fWinningRunSpd[i] );
        }
    }

    //! getter
    private float GetSideMoveValInput( int horse_no )
    {
        // Stays 0 when no pull is running, and that zero is still stored below.
        float move = 0;
	
        var act = m_inMotionStatus.GetLRPullCount( horse_no );

        // Turns the pull count into a table index: count 0 gives index 11, count 11 gives index 0.
        act = ( 12-act-1 );	//0開始に

        if( CMotionStatus.Instance().isExecRightLPull( horse_no ) != false || CMotionStatus.Instance().isExecLeftLPull( horse_no ) != false  )
        {
            // The pull count must lie in 0..11 for the index to be valid.
            Assertion.Assert( 0 <= act && act < 12 );
            // Large pull: rate times 0.9.
            move			=			m_fSideMoveRate[act] * SIDE_MOVE_L_RATE;
        }else if( CMotionStatus.Instance().isExecRightSPull( horse_no ) != false || CMotionStatus.Instance().isExecLeftSPull( horse_no ) != false )
        {

            Assertion.Assert( 0 <= act && act < 12 );
            // Small pull: rate times the accel-based factor from GetSmallMoveRate.
            move			=			m_fSideMoveRate[act] * GetSmallMoveRate( horse_no, act );

            if( m_inGene.isNowMotShigokiL( horse_no ) != false )
            {
                // Halved while shigoki-L is running.
                move			*=			SIDE_MOVE_ON_SIGOKIL;
            }
        }

        //方向
        if( move != 0 )
        {
            // Direction is decided only after the size, and only when a pull produced movement.
            if( CMotionStatus.Instance().isExecRightLPull( horse_no ) != false || CMotionStatus.Instance().isExecRightSPull( horse_no ) != false  )
            {
                // Right pulls flip the sign.
                move			*=			(-1);
            }

            //右回りは値を反転する
            var rotate			=				 m_inInitData.GetRotateInfo();

            // A rotation value of 0 flips the sign again.
            if( rotate == 0 )
            {
                move			*=			( -1 );
            }

            //遠心力補正分減算
            move			=				 GetSideMoveCentrifugal( horse_no, move );
        }

        // Scales the result by a tenth. Example: large pull, index 7: 0.749436 * 0.585 * 0.9 * 0.1
        // ≈ 0.0395.
        move			*=			0.1f;

        // Stored so GetSideMoveValYore and MoveHorse can tell whether the horse was steered this
        // frame.
        m_fSideMoveValInput[horse_no]				=				 move;
        return				 move;
    }

    /// <summary>
    /// Damps only negative lateral values by cen / 128. The factor cen comes from speed and curve,
    /// and is rate-limited through m_iCentrifugal.
    /// </summary>
    private float GetSideMoveCentrifugal( int horse_no, float side_move_val )
    {
        // Target is 128, no damping, unless the curve branch lowers it.
        int cen			=			128;
        float x_val			=			0.0f;
        float move			=			0.0f;
        bool debug_assist			=			false;//!1/30

        if( debug_assist )
        {
            x_val			=			0.0f;
        }else
        {
        //遠心力見かけ
            x_val			=			side_move_val;
            // Centrifugal damping needs a curve reading below CENTRIFUGAL_CURVE.
            var curv			=				 CHorseRender.Instance().GetCurve( horse_no );
            if( curv < CENTRIFUGAL_CURVE )
            {
                var spd			=				 CHorseSpeed.Instance().GetRunSpd( horse_no );

                if( spd > CENTRIFUGAL_SPEED )
                {
                    // Example: speed 7000 gives 128 - 800/16 = 78.
                    cen			=			(int)( 128 - ( spd - CENTRIFUGAL_SPEED )/16 );
                }else
                {
                    cen			=			128;
                }

                // Extra drop from curvature: (1 - curv) * 62. A curv of 0.95 takes 3 more, leaving
                // 75.
                cen			-=			(int)(( 1 - curv )*CENTRIFUGAL_SPEED/100f);
            }
        }
        // Recovery is slow: if the last value is below the target, cen rises by only 1 this frame;
        // drops apply at once.
        if( m_iCentrifugal[horse_no] < cen )
        {
            cen			=			m_iCentrifugal[horse_no]+1;
        }
        // Holds cen in 0..128.
        cen			=				 Define.LimitRange( cen, 0, 128 );

        //遠心力見かけ
        if( x_val == 0.0f )
        {
            move			=			x_val;
        }else if( x_val < 0.0f )
        {
            // Example: with cen 75 a pull of -0.04 becomes about -0.0234. Positive values pass
            // unchanged.
            move			=			x_val * cen / 128f;
        }else
        {
            move			=			x_val;
        }
        // Stored every call, so the factor climbs back by 1 per call after a curve.
        m_iCentrifugal[horse_no]				=				 cen;
        return				 move;
    }


    /// <summary>
    /// Forced drift while the horse is in a yore condition. Its sign depends on the drift side and
    /// the rotation; its size depends on the variant and on the distance run.
    /// </summary>
    private float GetSideMoveValYore( int horse_no )
    {
        // Stays 0 outside yore conditions.
        float move			=			0.0f;

        var cond = m_inHorseCondition.GetNowCond(horse_no);

        // Only the YORE_L and YORE_S conditions drift.
        if( cond == CHorseCondition.COND.YORE_L || cond == CHorseCondition.COND.YORE_S )
        {
            var yore = m_inHorseCondition.GetNowYore( horse_no );

            var rotate			=				 m_inInitData.GetRotateInfo();

            // With rotation 0 a left drift is negative and a right drift positive; other rotations
            // swap them.
            if( yore == CHorseCondition.YORE.LEFT_L || yore == CHorseCondition.YORE.LEFT_S )
            {
                if( rotate == 0 )
                {
                    move			=			-YORE_KYOUSEI_MOVE_VAL;
                }else
                {
                    move			=			YORE_KYOUSEI_MOVE_VAL;
                }

                if( yore == CHorseCondition.YORE.LEFT_L )
                {
                    // Large left drift: 0.008 * 1.5 = 0.012.
                    move			*=			YORE_L_MAGUNI;
                }
            }else if( yore == CHorseCondition.YORE.RIGHT_L || yore == CHorseCondition.YORE.RIGHT_S )
            {
                if( rotate == 0 )
                {
                    move			=			YORE_KYOUSEI_MOVE_VAL;
                }else
                {
                    move			=			-YORE_KYOUSEI_MOVE_VAL;
                }
                if( yore == CHorseCondition.YORE.RIGHT_L )
                {
                    // Large right drift, same 1.5 factor.
                    move			*=			YORE_L_MAGUNI;
                }				
            }

            float dist = Instance().GetDist( horse_no );
            // Before 300 m the drift is halved; a large drift becomes 0.006.
            if( YORE_FEW_DIST > dist)	//距離を加味
            {
                move			/=			2.0f;
            }
        }

        // If there was no pull input, the drift is recorded as input, so a bump from it counts as
        // steered in MoveHorse.
        if( m_fSideMoveValInput[horse_no] == 0.0f )
        {
            m_fSideMoveValInput[horse_no]				=				 move;
        }
        return				 move;
    }


    //コーナーでの横移動取得　カーブの度合いによって変化する値を取得
    private float GetSideMoveValInCurve( int horse_no )
    {
        // Zero unless the curve branch below sets it; the clamp and decay rule still apply.
        float move			=			0.0f;

        var curve			=				 CHorseRender.Instance().GetCurve( horse_no );

        //コース幅の基礎値　基礎値での中心位置は0ではない為　0の値でもずれてしまうのでここで補正
        var x			=				 Instance().GetX_far( horse_no );
        // Measures the position from the 0.455 bound instead of from 0.
        x				-=				 0.455f;

        //残り距離が直線に入ったらカーブの横移動を0にして処理終了
        if( m_inGene.GetRestDist( horse_no ) > m_inGene.Get3CornerDist() )
        {
            // Before the third-corner distance this returns 0 at once and leaves m_fCurveMoveVal
            // unchanged, so the decay limit below is skipped.
            return				0.0f;
        }

        if( curve < CENTRIFUGAL_CURVE )
        {

            // Base drift is half the curvature; a curve of 0.98 gives 0.01.
            move			=			( 1-curve )*SIDE_MOVE_ON_SIGOKIL;

            //within_a_course
            var wac			=				 x*0.0012f;
            // Lane term clamped to 0..0.004; an X of 2.0 gives 1.545 * 0.0012 ≈ 0.00185.
            wac			=				 Define.LimitRange( wac, 0f, 0.004f );
            move			+=			wac;

            // Despite the name, dist holds the run speed and dist_max the maximum speed.
            var dist			=				 CHorseSpeed.Instance().GetRunSpd( horse_no );
            var dist_max			=				 CHorseSpeed.Instance().GetMaxSpd( horse_no );

            // Speed factor (700 + run - 0.9 * max) / 1000. With run = max = 6000 that is 1.3,
            // clamped to 1.1.
            var rate			=				 ( 700f + ( dist - dist_max*0.9f ) )/1000f;

            rate			=				 Define.LimitRange( rate, 0.9f, 1.1f );
            move			*=			rate;

            var all			=			m_inInitData.GetDist();
            var strait_dist			=				 m_inGene.GetStraightDist();
            var dist_car			=				 Instance().GetDist( horse_no );
            // 300 minus the distance left before the straight, clamped to 80..130, so the drift is
            // scaled by 0.8 to 1.3. Example: race 2000, straight 400, run 1500 gives 200, clamped
            // to 130.
            var cover			=				 YORE_FEW_DIST-( all-strait_dist-dist_car );
            cover			=				 Define.LimitRange( cover, 80f, 130f );
            move			*=			cover/100f;
        }
        // Final drift stays between 0 and 0.03 per frame.
        move			=				 Define.LimitRange( move, 0f, 0.03f );

        // The drift may fall by at most 0.0005 per frame, so it eases off after a curve; rises
        // apply at once.
        if( m_fCurveMoveVal[horse_no]-0.0005f > move )	
        {
            move			=			m_fCurveMoveVal[horse_no]-0.0005f;
        }

        m_fCurveMoveVal[horse_no]			=				 move;
        // Also kept for GetSideMoveInCurve.
        m_fSideMoveValInCurve[horse_no]				=				 move;

        return				 move;
    }

    private float GetSideMoveValAsobiguse( int horse_no )
    {

        float move			=			0.0f;

        // A zero or negative counter gives no drift.
        if( m_iAsobiguseCnt[horse_no] == 0 )
        {
            return				0.0f;
        }else if( 0 < m_iAsobiguseCnt[horse_no] )
        {
            // Counts down one frame per call while positive.
            m_iAsobiguseCnt[horse_no]				-=				 1;
            move			=			m_fAsobiguseMoveVal[horse_no];
        }
        return				 move;
    }

    /// <summary>
    /// Turns the horse's accel into a factor for small pulls. Accel tiers pick ref_cnt (0 at 120
    /// and above, 6 below 30), and the pull index act_cnt is compared against it.
    /// </summary>
    private float GetSmallMoveRate( int horse_no, int act_cnt )
    {
        int accel				=				 m_inInitData.getHorseAtt( horse_no ).accel;

        int ref_cnt;
        int move_cnt			=			0;
        float move_val			=			0.0f;

        // Tiers: 120+ → 0, 100+ → 2, 80+ → 3, 60+ → 4, 30+ → 5, else 6.
        if( accel >= 120 )
        {
            ref_cnt			=			0;
        }else if( accel >= 100 )
        {
            ref_cnt			=			2;
        }else if( accel >= 80 )
        {
            ref_cnt			=			3;
        }else if( accel >= 60 )
        {
            ref_cnt			=			4;
        }else if( accel >= 30 )
        {
            ref_cnt			=			5;
        }else
        {
            ref_cnt			=			6;
        }

        if( ref_cnt != 0 )
        {
            // An index at or below the tier drops ref_cnt to 0, which takes the full-rate branch
            // below.
            if( ref_cnt >= act_cnt )
            {
                ref_cnt			=			0;
                move_cnt			=			0;
            }else
            {
                move_cnt			=			act_cnt;
                // Caps move_cnt at ref_cnt. Example: accel 70 gives ref 4; index 6 is capped to 4,
                // so 0.6 * 4 / 4 = 0.6.
                if( move_cnt > ref_cnt )
                {
                    move_cnt			=			ref_cnt;
                }
            }	
        }

        if( ref_cnt != 0 )
        {
            if( move_cnt != 0 )
            {
                move_val			=			SIDE_MOVE_S_RATE*move_cnt/ref_cnt;
            }else
            {
                move_val			=			(SIDE_MOVE_S_RATE/ref_cnt);
            }
        }else
        {
            // ref_cnt 0 means the full SIDE_MOVE_S_RATE.
            move_val			=			SIDE_MOVE_S_RATE;
        }
        return				 move_val;
    }

    //スタート時の移動量
    private float GetStartMoveVal( int horse_no )
    {
        float move			=			0.0f;
        int cmp_source_frame			=			0;
        float get_move			=			0.0f;
        float correct			=			0.0f;

        correct			=				 m_inProcessUnit.GetMoveCorrect();

        // Before start processing this returns 0 and does not advance the frame counter.
        if( !m_inStart.isStartProcess( horse_no ) ) return 0;  //前の馬が前得できないので最初は無視

        // First counted frame becomes index 0, from -1.
        m_iStartMotPassFrame[horse_no]++;

        var type = m_inStart.GetStartType( horse_no );
        if( type == 1 )
        {
            cmp_source_frame			=			m_fMoveValNormalStart.Length;

            // Index clamped to the last entry, so a long start repeats the final step.
            get_move			=			m_fMoveValNormalStart[Math.Min( m_iStartMotPassFrame[horse_no], cmp_source_frame - 1 )];
            // Last entry, used once the counter passes the table end.
            move			=			m_fMoveValNormalStart[cmp_source_frame - 1];	
        }else if( type == 2 )
        {
            cmp_source_frame			=			m_fMoveValDeokureStart_1.Length;

            get_move			=			m_fMoveValDeokureStart_1[Math.Min( m_iStartMotPassFrame[horse_no], cmp_source_frame - 1 )];
            move			=			m_fMoveValDeokureStart_1[cmp_source_frame - 1];	
        }else if( type == 3 )
        {
            cmp_source_frame			=			m_fMoveValDeokureStart_2.Length;

            get_move			=			m_fMoveValDeokureStart_2[Math.Min( m_iStartMotPassFrame[horse_no], cmp_source_frame - 1 )];
            move			=			m_fMoveValDeokureStart_2[cmp_source_frame - 1];	
        }else if( type == 4 )
        {
            cmp_source_frame			=			m_fMoveValDeokureStart_3.Length;

            get_move			=			m_fMoveValDeokureStart_3[Math.Min( m_iStartMotPassFrame[horse_no], cmp_source_frame - 1 )];
            move			=			m_fMoveValDeokureStart_3[cmp_source_frame - 1];	
        }else
        {
            // Unknown start type: the size stays 0, the branch below multiplies 0, and the result
            // is 0.
            Assertion.Assert( false );
        }

        // Inside the table the current frame's entry is used; past it, the last entry.
        if( m_iStartMotPassFrame[horse_no] <= cmp_source_frame-1 )
        {
            move			=			get_move*correct;
        }else
        {
            move			*=			correct;
        }
        // The correction is applied a second time, divided by 10, so the step is entry * correct²
        // / 10. With correct 1, normal frame 8: 2.4069 becomes about 0.2407.
        move			*=			(correct)/10.0f;
        return				 move;
    }


    /// <summary>
    /// Turns a speed into a per-frame forward step. real_spd / 100 is treated as km/h, × 1000 /
    /// 3600 gives m/s, / 30 gives a per-frame amount, then × GetMoveCorrect. Example: 6000 gives
    /// 60, then about 16.67, then about 0.556 per frame.
    /// </summary>
    public float GetAdvanceMoveVal( float real_spd )
    {
            // realspdは100km単位の値
            var rate			=				 real_spd/100.0f;
            var dist			=				 (rate*WINNING_RUN_SPD)/3600.0f;
            dist			=				 dist/30f*m_inProcessUnit.GetMoveCorrect();

            return				 dist;
    }

    //フレーム分移動値をまとめて取得する　表示側とずれのないように注意
    private float GetMoveValApoFrame( int horse_no, int frame )
    {
        float x			=			0.0f;
        // Starts from the current run speed and carries the updated speed into each next
        // iteration.
        var run_spd = CHorseSpeed.Instance().GetRunSpd(horse_no);	
        if( 0 < frame )
        {

            for( int i = 0; i < frame; ++i )
            {
                // Uses the updated speed from the previous iteration, so acceleration builds over
                // the frames.
                run_spd			=				 m_inHorseSpeed.GetRunSpdIncUpdown( horse_no, run_spd, m_inHorseSpeed.GetTarSpd( horse_no ) );
                var real_spd			=				 m_inHorseSpeed.GetRealSpdAddInf( horse_no, run_spd );

                x			+=			GetAdvanceMoveVal(real_spd );
            }
        }else if( 0 > frame )
        {
                //残り距離となります。
            for( int i = frame; i < 0; ++i )
            {
                run_spd			=				 m_inHorseSpeed.GetRunSpdIncUpdown( horse_no, run_spd, m_inHorseSpeed.GetTarSpd( horse_no ) );
                var real_spd			=				 m_inHorseSpeed.GetRealSpdAddInf( horse_no, run_spd );

                // Same update, but subtracted, giving a negative total.
                x			-=			GetAdvanceMoveVal(real_spd );
            }
        }
        return				 x;
    }

    //馬の移動
    private void MoveHorse( int horse_no, float X_val, float Z_val )
    {
        var X_pos = m_stHorsePos[horse_no].X_far + X_val;
        var Z_pos = m_stHorsePos[horse_no].Dist + Z_val;

        // The sideways bump pass runs only when there is lateral movement.
        if( X_val != 0 )
        {
            // Tested at the target lane and target distance.
            int hit_horse_no = GetHorseNoHit( horse_no, X_pos, Z_pos , WIDTH_SIDECORRECT);

            if( -1 != hit_horse_no ) //当たりあり
            {
                if( m_inGene.isCom( horse_no ) ) 
                {
                    // A COM horse that would bump simply keeps its lane.
                    X_pos						=				m_stHorsePos[horse_no].X_far;
                }else
                {
                    // Only a horse steered this frame, by input or yore, starts HitProcess and the
                    // bump sound.
                    if( m_fSideMoveValInput[horse_no] != 0 )
                    {
                        m_inHorseCondition.HitProcess( horse_no, hit_horse_no );

                        if( m_inGene.isPlayer( horse_no ) )
                        {
                            m_inSound.PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_BUMP_HRS, 100, false);
                        }
                    }


                    var min_x = m_stHorsePos[hit_horse_no].X_far;

                    // Target right of the blocker: the mover goes 0.0758 right of its old X. The
                    // blocker moves 0.0758 left only if GetHorseNoHit finds no horse there; that
                    // check excludes only the blocker, so the mover at its current spot counts
                    // too.
                    if( X_pos > min_x )
                    {
                        X_pos			=			m_stHorsePos[horse_no].X_far+0.07583333f;
                        int cnt			=			GetHorseNoHit( hit_horse_no, m_stHorsePos[hit_horse_no].X_far - 0.07583333f,
                            m_stHorsePos[hit_horse_no].Dist, WIDTH_SIDECORRECT );
                        if( -1 == cnt ) m_stHorsePos[hit_horse_no].X_far				-=				0.07583333f;					

                    }else if( X_pos < min_x )
                    {
                        // Mirror case: mover 0.0758 left, blocker pushed right if clear. A target
                        // exactly on the blocker's X changes neither.
                        X_pos			=			m_stHorsePos[horse_no].X_far-0.07583333f;
                        int cnt			=			GetHorseNoHit( hit_horse_no, m_stHorsePos[hit_horse_no].X_far + 0.07583333f,
                            m_stHorsePos[hit_horse_no].Dist, WIDTH_SIDECORRECT );					
                        if( -1 == cnt ) m_stHorsePos[hit_horse_no].X_far				+=				0.07583333f;					
                    }
                }
            }
        }

        //ここで再度当たり判定を参照。上で補正されたXで再度判定する
        int hit_horse_no_at = GetHorseNoHit( horse_no, m_stHorsePos[horse_no].X_far , Z_pos , WIDTH_SIDECORRECT);

        // Forward bump test uses the stored X, not the X_pos just changed, together with the new
        // distance.
        if( -1 != hit_horse_no_at ) //当たりあり
        {
            //プレイヤーならすれ違い記録を取らない
            if( !m_inGene.isPlayer( horse_no ) || !m_inGene.isCom( hit_horse_no_at ) )
            {
                // HitProcess runs unless a player horse meets a COM horse.
                m_inHorseCondition.HitProcess( horse_no, hit_horse_no_at );
            }

            //走行位置の補正

            if( Z_pos > m_stHorsePos[hit_horse_no_at].Dist )
            {
                // The whole forward step is replaced: the horse ahead gains 0.0203 on its old
                // distance and pushes the other back by the same amount.
                Z_pos			=			m_stHorsePos[horse_no].Dist+0.0203125f;//数字は適当
                m_stHorsePos[hit_horse_no_at].Dist				-=				 0.0203125f;					
            }else
            {
                // Behind case: this horse drops 0.0203 and the other is pushed forward.
                Z_pos			=			m_stHorsePos[horse_no].Dist-0.0203125f;
                m_stHorsePos[hit_horse_no_at].Dist				+=				 0.0203125f;					
            }
        }



        //補正	外 内
        if( 0.45499998f < X_pos || X_pos < course_width )
        {
            // Lane held between 0.455 and course_width with Define.LimitRange.
            X_pos			=				 Define.LimitRange( X_pos, 0.45499998f, course_width );
        }

        if( m_stHorsePos[horse_no].X_far != X_pos )
        {
            // A lane change the disturbance check rejects is dropped; the forward move still
            // applies.
            if( !m_inDisturbance.isLR_MoveDisturb( horse_no, X_val, m_fSideMoveValInput[horse_no] ) )
            {
                m_stHorsePos[horse_no].X_far				=				 X_pos;
            }
        }

        //前進していれば基本的にこの値になる（コーナーにより進む値が減る）
        m_fMoveValOneFrame[horse_no]				=				 Z_pos-m_stHorsePos[horse_no].Dist;
        // m_fMoveValOneFrame above holds the real change, including bump corrections.
        m_stHorsePos[horse_no].Dist				=				 Z_pos;

        // At most three checkpoints, at most one per frame. The rank stored is the one from the
        // last SetHorseRank, which ran in the previous frame.
        if( m_checkPoint[horse_no] < 3 && m_inTeData.GetCheckPointDist( m_checkPoint[horse_no] ) <= m_stHorsePos[horse_no].Dist )
        {
            if( m_checkPoint[horse_no] == 0 )
            {
                m_inInitData.Set2CornerRank( horse_no, m_stHorsePos[horse_no].Rank ); // 区間中の最高順位を記録しておく
            }else if( m_checkPoint[horse_no] == 1 )
            {
                m_inInitData.Set3CornerRank( horse_no, m_stHorsePos[horse_no].Rank ); // 区間中の最高順位を記録しておく
            }else
            {
                m_inInitData.SetStraightRank( horse_no, m_stHorsePos[horse_no].Rank ); // 区間中の最高順位を記録しておく
            }
            // Moves on to the next checkpoint distance.
            m_checkPoint[horse_no]++;
        }
    }

    // 馬同士の当たり判定
    private int GetHorseNoHit( int horse_no, float X_pos, float Z_pos, float width_correct )
    {
        int horse_num = m_inGene.GetHorseNum();

		// With 18 live horses the cancel test is skipped; otherwise cancelled slots, which may
		// have no HorsePos, are passed over.
		if( 18 == m_inGene.GetHorseNumExcCancel() )
		{
            // Slots before horse_no, then after it, so horse_no itself is never returned.
            for( int i = 0; i < horse_no; ++i )
            {
                //奥
                if( 1.3f > System.Math.Abs(m_stHorsePos[i].Dist-Z_pos) && 
                    width_correct > System.Math.Abs(m_stHorsePos[i].X_far-X_pos) )
                    {
                        return					i;
                }
            }

            for( int i = horse_no+1; i < horse_num; ++i )
            {
                //奥
                if( 1.3f > System.Math.Abs(m_stHorsePos[i].Dist-Z_pos) && 
                    width_correct > System.Math.Abs(m_stHorsePos[i].X_far-X_pos) )
                {
                        return					i;
                }
            }
		}else
		{
            for( int i = 0; i < horse_no; ++i )
            {
                if( m_inGene.isCancel( i ) ) continue;

                //奥
                if( 1.3f > System.Math.Abs(m_stHorsePos[i].Dist-Z_pos) && 
                    width_correct > System.Math.Abs(m_stHorsePos[i].X_far-X_pos) )
                    {
                        return					i;
                }
            }

            for( int i = horse_no+1; i < horse_num; ++i )
            {
                if( m_inGene.isCancel( i ) ) continue;

                //奥
                if( 1.3f > System.Math.Abs(m_stHorsePos[i].Dist-Z_pos) && 
                    width_correct > System.Math.Abs(m_stHorsePos[i].X_far-X_pos) )
                {
                        return					i;
                }
            }
		}
		// -1 means the spot is clear.
		return				    -1;
    }

    //走破に必要な処理をまとめる
    private void RecordForAbi( int horse_no )
    {
        //! ここで記録
        //単記憶の走破
        if( m_inItidori.isNowTankinige( horse_no ) == true )	
        {
            //単記憶
            m_fTankinigeDist[horse_no]				+=				 m_fMoveValOneFrame[horse_no];
        }
        // Adds this frame's forward change, as stored by MoveHorse, while isNowOonige holds.
        if( m_inItidori.isNowOonige( horse_no ) == true )
        {
            //大逃げ
            m_fOonigeDist[horse_no]				+=				 m_fMoveValOneFrame[horse_no];
        }
            
        //必ず持っているを含めない起動距離						
        if( 200f < Instance().GetDist( horse_no ) && m_inItidori.isItidoriSameHabit( horse_no ) != true )
        {
            // Counted only after the first 200 m.
            m_fNotHabitRunDist[horse_no]				+=				 m_fMoveValOneFrame[horse_no];

            //それに含まない不得手もある					
            if( m_inItidori.isItidoriNeverHabit( horse_no ) != true )
            {
                m_fUnfinishedRunDist[horse_no]				+=				 m_fMoveValOneFrame[horse_no];
            }
        }
        //ついていっている距離はMAX-コーナー
        var rest			=				 m_inGene.GetRestDist( horse_no );
        // Only strictly between 100 and 300 m from the goal, while competing.
        if(rest < 300f && rest > 100f && m_inHorseCondition.isCompOtherHorse( horse_no ) != false )
        {
            m_fCompDistRest300m[horse_no]				+=				 m_fMoveValOneFrame[horse_no];
        }
    }

    //順位取得
    private void SetHorseRank()
    {
		Array.Clear(m_fTmpDist, 0, m_fTmpDist.Length);
		Array.Clear(m_nTmpRank, 0, m_nTmpRank.Length);
	
		for(int i=0; i<m_inGene.GetHorseNum( ); ++i)
		{
			if( m_inGene.isCancel( i ) )
			{
				// -100 keeps a cancelled horse behind any live horse with a greater Dist.
				m_fTmpDist[i] = -100f;
			}else
			{
				m_fTmpDist[i] = m_stHorsePos[i].Dist;
			}
			m_nTmpRank[i] = i;
		}
		for(int i=1; i<m_inGene.GetHorseNum( ); ++i)
		{
			// A cancelled entry is not inserted but can still be shifted down by later live ones.
			if( m_inGene.isCancel( i ) ) continue;

			float val = m_fTmpDist[i];
			int j;

			// The strict > keeps the lower slot ahead on equal distance.
			for(j = i-1; j >= 0 && val > m_fTmpDist[j]; --j)
			{
                if( m_inGene.isCancel( i ) )
                {
                }else
                {
				    m_fTmpDist[j+1] = m_fTmpDist[j];
				    m_nTmpRank[j+1] = m_nTmpRank[j];
                }
			}
			m_fTmpDist[j+1] = val;
			m_nTmpRank[j+1] = i;
		}
		
		for(int i=0; i<m_inGene.GetHorseNum( ); ++i)
		{
			// A cancelled slot is skipped, so sorted position i counts cancelled positions in rank
			// numbers.
			if( m_inGene.isCancel( m_nTmpRank[i] ) ) continue;

			m_stHorsePos[m_nTmpRank[i]].Rank = i;
		}
    }

    //指定馬より前にいる馬の残り距離を足して返す。OverTimeなら計算しない
    //removeの値を前の馬が削除された想定で計算する
    private float GetRestDistFromGoalLead( int horse_no )
    {
        float dist			=				0;
        var rank			=				m_inInitData.GetResultRank( horse_no );

        if( rank == 0 )
        {
            return				dist;
        }

        // Rank 3 adds the margins of final ranks 1, 2 and 3.
        for( int i = 1; i <= rank; ++i )
        {
            var hr			=				 m_inGene.GetHorseNoFromFinalRank( i );

            var read			=				 m_inTeData.GetGoalRead( hr );
            switch( read )
            {
                case RaceEnum.GOAL_READ._NOSE://ハナ
                    {
                        // Smallest margin; it also triggers the close-finish reduction below.
                        dist			+=			0.22749999f;
                        break;
                    }
                case RaceEnum.GOAL_READ._HEAD://アタマ
                    {
                        dist			+=			0.45499998f;
                        break;
                    }
                case RaceEnum.GOAL_READ._NECK://クビ
                    {
                        dist			+=			0.6825f;
                        break;
                    }
                case RaceEnum.GOAL_READ._1_2://1/2馬身
                    {
                        dist			+=			0.90999997f;
                        break;
                    }
                case RaceEnum.GOAL_READ._3_4://3/4馬身
                    {
                        dist			+=			1.365f;
                        break;
                    }
                case RaceEnum.GOAL_READ._1://１馬身
                    {
                        // Example: a rank-2 horse one length behind a rank-1 horse that won by a
                        // neck gets 0.6825 + 1.82 = 2.5025.
                        dist			+=			1.8199999f;
                        break;
                    }
                case RaceEnum.GOAL_READ._1and1_4://1馬身1/4
                    {
                        dist			+=			2.2749999f;
                        break;
                    }
                case RaceEnum.GOAL_READ._1and1_2://1馬身1/2
                    {
                        dist			+=			2.73f;
                        break;
                    }
                case RaceEnum.GOAL_READ._1and3_4://1馬身3/4
                    {
                        dist			+=			3.185f;
                        break;
                    }
                case RaceEnum.GOAL_READ._2:
                    {
                        dist			+=			3.6399999f;
                        break;
                    }

                case RaceEnum.GOAL_READ._2and1_2://2馬身1/2
                    {
                        dist			+=			4.5499997f;
                        break;
                    }
                case RaceEnum.GOAL_READ._3:
                    {
                        dist			+=			5.46f;
                        break;
                    }
                case RaceEnum.GOAL_READ._3and1_2:
                    {
                        dist			+=			6.37f;
                        break;
                    }
                case RaceEnum.GOAL_READ._4:
                    {
                        dist			+=			7.2799997f;
                        break;
                    }
                case RaceEnum.GOAL_READ._5:
                    {
                        dist			+=			9.099999f;
                        break;
                    }
                case RaceEnum.GOAL_READ._6:
                    {
                        dist			+=			10.92f;
                        break;
                    }
                case RaceEnum.GOAL_READ._7:
                    {
                        dist			+=			12.74f;
                        break;
                    }
                case RaceEnum.GOAL_READ._8:
                    {
                        dist			+=			14.559999f;
                        break;
                    }

                case RaceEnum.GOAL_READ._9:
                    {
                        dist			+=			16.38f;
                        break;
                    }
                case RaceEnum.GOAL_READ._10:
                    {
                        dist			+=			18.199999f;
                        break;
                    }
                case RaceEnum.GOAL_READ._BIG_DIFF:
                    {
                        dist			+=			20.019999f;
                        break;
                    }
                case RaceEnum.GOAL_READ._TIME:
                    {
                        Assertion.Assert( false );	//ここには来ないはず
                        break;
                    }
                default:
                    {
                        Assertion.Assert( false );	//ここには来ないはず
                        break;
                    }
            }

            //1位の場合位置が近いと細かく表示されるので補正
            if( rank == 1&& dist == 0.22749999f )
            {
                var h1			=				 m_inGene.GetHorseNoFromFinalRank( 0 );
                var time1			=				 m_inInitData.GetResultTime( h1 );
                var timet			=				 m_inInitData.GetResultTime( horse_no );
                if( ( timet - time1 ) < 0.01f )
                {
                    dist			*=			0.3f;
                }
            }
        }
        return				 dist;
    }
    
    //ゴール前30fで1置き/////////////////////////

    //30f再生、6f再生のタイミングを検出するための処理
    private bool is30FrameBeforeGoal( int horse_no )
    {
        // True once the remaining distance is no more than 120 frames of movement at the current
        // speed.
        float rest			=				 m_inGene.GetRestDist( horse_no );

        //現在速度で120フレーム分の移動量を算出し、残り距離以上なら該当
        var move			=			GetAdvanceMoveVal(CHorseSpeed.Instance().GetRealSpd( horse_no ) ) * 120f;
        return				( 0 >= rest-move ) ? true : false;

    }

    //30f再生、6f再生のタイミングを検出するための処理
    private bool is6FrameBeforeGoal( int horse_no )
    {
        // True once the remaining distance is no more than three frames of movement at the current
        // speed.
        float rest			=				 m_inGene.GetRestDist( horse_no );

        //一つ先を読んで距離判定を行うことでゴール前の0.1秒前ピッタリにする現在速度で移動量を算出し1未満で該当
        var move			=			GetAdvanceMoveVal(CHorseSpeed.Instance().GetRealSpd( horse_no ) );
        move			*=			3f;
        return				( 0 >= rest-move ) ? true : false;

    }

    /// <summary>
    /// Copies the live horses' Dist and X_far into CRsBelnelinData and sets its remaining distance
    /// from the player's horse.
    /// </summary>
    private void SetDataForBelnelinData()
    {
        int player_id			=				 m_inInitData.GetPlayerID();

        for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
        {
            if( m_inGene.isCancel( i ) ) continue;

            m_inTeData.SetRaceDist( i, m_stHorsePos[i].Dist );
            m_inTeData.SetRaceX_far( i, m_stHorsePos[i].X_far );
        }

        // Player remaining distance = race distance - distance run.
        var rest			=			m_inInitData.GetDist()-m_stHorsePos[player_id].Dist;//走る距離-現在距離

        // Clamped to 0..race distance before the short cast, so an overrun gives 0.
        rest			=				 Define.LimitRange( (float)rest, 0.0f, m_inInitData.GetDist() );

        m_inTeData.SetRestDistance( ( short )rest );
    }

    //今見えている直線半径順位 内から見て自分がいくつ上にいるか 大きいほど手前だが下の門にいる
    public int GetX_farOrder( int horse_no )
    {
        int rank			=			0;
        var x			=				 GetX_far(horse_no);

        for( int i = 0; i < m_inGene.GetHorseNum(); ++i )
        {
            if( m_inGene.isCancel( i ) ) continue;

            if( i == horse_no ) continue;

            if( GetX_far( i ) < x )
            {
                rank			+=			1;
            }
        }

        return				 rank;
    }

    //ワープ
    private enum WarpType : int {
        /// <summary>
        /// Mid-race jump: the distance comes from the race length, and the gaps are rescaled by
        /// pace afterwards.
        /// </summary>
        FIRST = 0,      // 1回目のワープ
        /// <summary>
        /// Later jump, only in races of 2400 m or more; gaps shrink by a fixed 0.9 and lanes are
        /// left alone.
        /// </summary>
        SECOND = 1,     // 2回目のワープ
        NUM,
    }
    /// <summary>
    /// Called every race frame of a digest race. It checks whether the player's horse is inside a
    /// warp window and, if so, drives the fade and jump for that window.
    /// </summary>
    private void Warp()
    {
        CHorseMove	inHorse = CHorseMove.Instance();
        int			player_id = m_inInitData.GetPlayerID();
        float   player_dist = inHorse.GetDist( player_id );
        
        float dist = m_inInitData.GetDist();
        // Races under 1800 m do not warp.
        if ( dist < WARP1_RACE_DIST ) 
        {
            return;
        }
        else if ( WARP1_RACE_DIST <= dist && dist < WARP2_RACE_DIST )
        {
            if( 490f <= player_dist && player_dist <= 550f )
            {
                // Example: 2000 m gives 2000 - 500 - 1100 = 400 m.
                float warpDist = dist - 500f - 1100f;
                WarpBlackFade( WarpType.FIRST, warpDist, false );
            }
        }else
        {
            if( 490f <= player_dist && player_dist <= 550f )
            {
                // Long races jump a fixed 400 m first.
                float warpDist = 400f;
                WarpBlackFade( WarpType.FIRST, warpDist, false );
            }
            else if( 1190f <= player_dist && player_dist <= 1250f )
            {
                // Example: 3000 m gives 3000 - 1200 - 1000 = 800 m, with a distance announcement.
                float warpDist = dist - 1200f - WINNING_RUN_SPD;
                WarpBlackFade( WarpType.SECOND, warpDist, true );
            }
        }
    }

    /// <summary>
    /// Two-stage step called on successive frames. The first call starts the blackout; a later
    /// call, once the fade alpha has stopped changing, moves the horses, fades back in and rebuilds
    /// the race mark icons.
    /// </summary>
    private void WarpBlackFade( WarpType type, float warpDist, bool bDistAnnouncement )
    {
        if ( !isBlackFading )
        {
            // Start of the blackout.
            CommonObject.BlackOut ( BLACK_FADE_TIME );
            isBlackFading = true;
        }
        else if ( !CommonObject.IsChangingFadeAlpha() )
        {
            // The move happens while the screen is dark.
            WarpMove(type, warpDist);
            CommonObject.BlackIn ( BLACK_FADE_TIME );
            // Clears the flag so a later window can start a new fade.
            isBlackFading = false;
            RaceMarkIcon.Create();
            if( bDistAnnouncement )
            {
                // 残り距離のアナウンス
                RaceTextManager.RequestRestDistanceText();
            }
        }
    }

    /// <summary>
    /// Advances every live horse by warpDist in fixed steps, adding meter count, race time and lap
    /// checks on each step. It then rescales gaps from the leader by a pace-based rate, keeping the
    /// player's distance, and on the first warp regroups lanes.
    /// </summary>
    private void WarpMove(WarpType type, float warpDist)
    {
        int horseNum = m_inGene.GetHorseNum();
        CHorseSpeed inSpeed = CHorseSpeed.Instance();
        CProcessUnit inProc = CProcessUnit.Instance();

        float besSpd = inSpeed.GetAveBestSpd();
        // Reduces to besSpd / 3600 per step; each step also adds 0.1 s of race time.
        float moveVal = besSpd * 10.0f / 60 / 60 / 10;

        float moveDistance = 0;
        // Example: a step of 1.667 covers 400 m in 240 steps, adding 24 s.
        while ( warpDist > moveDistance )
        {
            //全頭移動
            for (int i = 0; i < horseNum; ++i)
            {
                if (m_inGene.isCancel(i))
                {
                    continue;
                }

                float dist = GetDist(i);
                SetDist(i, dist + moveVal);
                inProc.AddMeterCount(i, moveVal);
            }
            inProc.AddRaceTime(0.1f);	// タイム

            //再度ここでチェックポイントに入っているかチェック
            inProc.RecLapTime();

            moveDistance += moveVal;
        }

        // Gap scale: above 1 spreads the field, below 1 squeezes it.
        float rate = 1.0f;
        //移動
        if (type == WarpType.FIRST)
        {
            // 現在ペースでの差分を計算
            CPace pace = CPace.Instance();
            CPace.PaceDetails state = pace.GetRacePaceDetails();
            if (state == CPace.PaceDetails.HYPER_HIGH)
            {
                Assertion.Assert(false);	// ありえない
                return;
            }else if (state == CPace.PaceDetails.SHIGH)
            {
                rate = 1.4f;
            }else if (state == CPace.PaceDetails.HIGH)
            {
                rate = 1.3f;
            }else if (state == CPace.PaceDetails.MHIGH)
            {
                rate = 1.2f;
            }else if (state == CPace.PaceDetails.MSLOW)
            {
                rate = 1.1f;
            }else if (state == CPace.PaceDetails.SLOW)
            {
                rate = 0.9f;
            }else if (state == CPace.PaceDetails.SSLOW)
            {
                rate = 0.8f;
            }else
            {
                Assertion.Assert(false);	// 異常
            }
        }
        else
        {
            rate = 0.9f;
        }
		
        // 先頭が最前列にくっつくように
        var headerHorseNo = m_inGene.GetHorseNoFromRank(0);
        float headerHorseDist = GetDist(headerHorseNo);
        var playerHorseNo = m_inInitData.GetPlayerID();
        float playerHorseDist = GetDist(playerHorseNo);
        // diff = player gap × (rate - 1). Adding it below keeps the player's distance unchanged:
        // head - gap*rate + gap*(rate - 1) = head - gap.
        float diff = (headerHorseDist - playerHorseDist) * rate - (headerHorseDist - playerHorseDist);

        // Lanes from before the move; the first warp regroups from these.
        List<KeyValuePair<int, float>> datas = new List<KeyValuePair<int, float>>();

        // 馬移動
        for (int i = 0; i < horseNum; ++i) {
            if (m_inGene.isCancel(i)) {
                continue;
            }

            float x = GetX_far(i);
            datas.Add( new KeyValuePair<int, float>(i, x) );

            float dist = headerHorseDist - GetDist( i );
            // Example: rate 1.2, player 10 behind. The leader moves 2 ahead and a horse 5 behind
            // ends 4 behind the old head.
            float wDist = headerHorseDist - dist * rate + diff;
            // 衝突判定取得
            if (rate < 1.0f)
            {
                // Only when squeezing: a horse landing on another is pulled back 0.0305. Horses
                // earlier in the loop have already moved.
                int horse_no = GetHorseNoHit(i, x, wDist, WIDTH_SIDECORRECT);
                if (horse_no != -1)
                {
                    wDist -= 0.030468749f;
                }
            }

            float dec = GetDist( i ) - wDist;
            // Tegotae changes by the whole metres moved back × 1000; (int) truncates first, so 2.7
            // gives -2000, and a forward move raises it.
            CHorseTegotae.Instance().SetTegotae( i, CHorseTegotae.Instance().GetTegotae( i ) - (int)dec * 1000 );
            SetDist( i, wDist );
        }

        // First warp only: lanes are regrouped around the field's rough range.
        if (type == WarpType.FIRST)
        {
            for (int i = 0; i < horseNum; ++i)
            {
                if (m_inGene.isCancel(i))
                {
                    continue;
                }

                // まずコース軸位置まで動かす
                SetX_far(i, m_inInitData.GetCourseAxis());
            }

            // 馬群の巾を求める
            float axis = m_inGene.GetRoughRange() + 0.455f;
            // X_far値でソートする
            datas.Sort((KeyValuePair<int, float> lp, KeyValuePair<int, float> rp) => { return lp.Value.CompareTo(rp.Value); });
            // Horses are placed in order of their old lane, innermost first. Each moves a third of
            // the way toward axis, then steps out by 0.6825 until it is clear of the rest within
            // twice the side width.
            foreach (KeyValuePair<int, float> data in datas)
            {
                int no = data.Key;
                float dist = GetDist(no);
                // Example: old lane 3 with axis 1.455 gives 3 - 1.545 / 3 = 2.485.
                float x = data.Value - (data.Value - axis) * 1.0f / 3.0f;
                float wid = WIDTH_SIDECORRECT * 2;
                int hno = GetHorseNoHit(no, x, dist, wid);
                // Other horses are compared at the course axis or their new lane, depending on
                // whether they have been placed yet.
                while (hno != -1)
                {
                    x += 0.6825f;
                    hno = GetHorseNoHit(no, x, dist, wid);
                }
                SetX_far(no, x);
            }
        }
    }
}
