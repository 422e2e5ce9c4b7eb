/*
 * Tracks a race condition for each of up to 18 horses and turns it into the state shown on the
 * condition meter and used for posture motions. MainOnFrame walks every horse that is neither
 * cancelled nor finished. For each one it ages the contact timers, the whip-penalty timer and the
 * whip gauge, samples jostled and boxed-in situations, updates guts and picks a rival, then
 * chooses one COND through GetCondition's priority order and holds a changed result for 12 frames.
 * HitProcess, the public entry for a contact, opens a 90-frame window that GetCondition,
 * ControlGuts and the yore and kakari checks read. The kakari/yarukinasi state is latched in its
 * own array and reaches the displayed condition through GetCondition. After the loop the player's
 * whip gauge and meter entry are written to CRsBelnelinData; the class is a lazily built singleton
 * that captures the other race singletons in its constructor.
 */
using UnityEngine;
using static RaceEnum;
using static RaceDefine;

//------------------------------------------------------------------------------
// CHorseCondition class
// 調子を管理する
//------------------------------------------------------------------------------
internal class CHorseCondition
{
	// for COND ---------------------------------------
	public enum COND : uint
	{
		/// <summary>
		/// Member values are used as numbers: they index s_stCondMeter directly, and GetCondition
		/// saves any value of 4 or more (YORE_L onward) into m_eHitCond. Inserting or reordering
		/// members therefore shifts both the meter text and that test.
		/// </summary>
		REVO,                //レボリューション
		HIT_WIN,             //他馬に当たられて気力アップ
		HIT_LOSE,            //他馬に当たられて気力ダウン
		HIT_DAMAGE,          //他馬に当たられてスピードダウン
		YORE_L,              //大きなよれ
		YORE_S,              //小さなよれ
		WHIP_OVER,           //ムチうちすぎ
		TEGO_STA_END,        //手応え最大にて終了
		TEGOTAE_END,         //手応え切れ
		TEGOTAE_SLIGHT,      //手応えビミョー
		COMP_WIN,            //競り勝ち
		COMP_LOSE,           //競り負け
		KAKARI,              //かかり
		YARUKINASI,          //やる気なし
		KIAI,                //気合乗り
		OVERPACE_L,          //ハイペース+
		OVERPACE_M,          //ハイペース
		ROUGH_WIN,           //荒れ馬場
		ROUGH_LOSE,          //荒れ馬場（ダメージ）
		STRESS,              //テンポ速い
		OVERPACE_S,          //ハイペース-
		HUMAN,               //位置取り不満
		YAYA_HUMAN,          //位置取り良好
		TEGOTAE_MAX,         //手応え十分
		NORMAL,              //良好
		/// <summary>
		/// NUM is 25 here, while s_stCondMeter holds 30 entries; the five after NORMAL (indices 25
		/// to 29) are reached only through the start-display lookup in SetDataForBelnelinData.
		/// </summary>
		NUM
	}

	// for YORE ---------------------------------------
	public enum YORE : uint
	{
		/// <summary>
		/// NON is the zero value, so freshly allocated m_eNowYore entries already mean no drift;
		/// the L and S members map to large and small drift motions in GetHrsMotStatus.
		/// </summary>
		NON,
		LEFT_L,
		LEFT_S,
		RIGHT_L,
		RIGHT_S,
		NUM
	}

	// for 定数 ---------------------------------------
	public const float STRESS_BASE_VAL	= 450.0f;				// テンポが速い基礎値

	private const bool on = true;		// スイッチＯＮ/ＯＦＦ用（見やすさが欲しいだけの定義で、機能には関係ない）
	private const bool off = false;		// スイッチＯＮ/ＯＦＦ用（見やすさが欲しいだけの定義で、機能には関係ない）

	/// <summary>
	/// Used twice with different comparisons: ControlComp looks for a rival only when guts is at
	/// least 500, while GetCondition reports KIAI only when guts is strictly above 500.
	/// </summary>
	private const float GUTS_NEED_KIAI_COMP	= 500.0f;				// 点灯すると気合い乗りになるゲージ値
	/// <summary>
	/// GetCondition compares the rough-track tegotae decrease against this value: 10000 or less
	/// still gives ROUGH_WIN, and anything above gives ROUGH_LOSE and sets the sticky
	/// m_bRoughLoseFlg.
	/// </summary>
	private const int ROUGH_LOSE_TEGOTAE = 10000;					// 荒れ馬場手応えダメージモードに入る手応え値

	/// <summary>
	/// A horse becomes KAKARI once m_fKakari reaches this line. With the KAKARIGUSE ability the
	/// line drops by KAKARIGUSE_INF to 800, both in CheckKakariYanasiHappen and in the
	/// isKakariGoIfOsae forecast.
	/// </summary>
	private const float KAKARI_BASE_VAL = 950.0f;					// かかりの基礎値
	private const float KAKARIGUSE_INF = 150.0f;					// かかり癖による、かかりの基礎値変動値
	/// <summary>
	/// Below this guts value, a horse that is about to become KAKARI may turn YARUKINASI instead,
	/// with chance (120 - fight) * 0.5; for fight 80 that is 20.
	/// </summary>
	private const float YARUKINASI_GUTS = 300.0f;					// やる気なしになる可能性がある気力値

	/// <summary>
	/// Recovery guts thresholds: an episode is cancelled or ended once guts reaches 950 for KAKARI
	/// or 500 for YARUKINASI.
	/// </summary>
	private const float KAKARI_RECOV_GUTS = 950.0f;					// かかり回復気力
	private const float YARUKINASI_RECOV_GUTS = 500.0f;				// やる気なし回復気力

	/// <summary>
	/// Serves as the multiplier in the recovery countdown and as its full per-frame decrement.
	/// Example: with iRand 30 the count is (90 + 130 - 30) * 6 = 1140, which lasts 190 frames at 6
	/// per frame.
	/// </summary>
	private const int KAKARI_RECOV_VAL = 6;							// かかり回復量
	/// <summary>
	/// Shared by two timers: the 60 frames after a first contact before the continuous-hit count is
	/// cleared, and the 60-frame grace period after a kakari/yarukinasi recovery during which
	/// ControlKakari neither raises nor cools m_fKakari.
	/// </summary>
	private const int KAKARI_SAFE_CNT = 60;							// かかり状態になりにくくなるカウント

	/// <summary>
	/// HitProcess loads m_iHitCount with 90 and HitCountConverge lowers it at the start of the
	/// horse's update, so isHitOtherHorse looks for 89 to fire once per contact. The value also
	/// appears in the kakari recovery formula.
	/// </summary>
	private const int HIT_NOT_FRAME			= 90;					// 「他馬に当たられて」情報を得るフレーム
	/// <summary>
	/// Compared with GetRestDist: a rest distance of 800 or less counts as the final stretch, where
	/// rival search runs, spart counters tick and the pace checks report KIAI.
	/// </summary>
	private const float COMP_DIST			= 800.0f;				// 残り戦況判定距離(残り800m)

	/// <summary>
	/// A jostled or boxed-in situation must persist this many updates in a row before
	/// ControlTutukare or ControlTutumare raises its one-update trigger flag.
	/// </summary>
	private const int TUTUKARE_DECIDE_FRAME = 120;					// 「つつかれて」判断カウント
	private const int TUTUMARE_DECIDE_FRAME = 120;					// 「つつまれて」判断カウント

	/// <summary>
	/// Upper clamp for m_fKakari, m_fGuts and the starting guts. The lower clamp is 0 for kakari
	/// and the horse's starting guts for guts.
	/// </summary>
	private const float MAX_COND_PARA = 999.0f;						// 調子パラメータ（かかり、気力）などの最大値		

	private const float COOL_DOWN_FRAME = 3.0f;						// かかり値クールダウンフレーム数
	private const float STRESS_DOWN_FRAME = 1.0f;					// テンポ速いクールダウンフレーム数
	/// <summary>
	/// Subtracted from guts every frame in which kakari is below STRESS_BASE_VAL and the horse is
	/// neither whipping nor pushing; the starting-guts floor stops the decay there.
	/// </summary>
	private const float GUTS_DOWN_FRAME = 7.0f;						// 気力クールダウンフレーム数

	/// <summary>
	/// Gauge capacity every horse starts with. Once the player reaches the last 800 m, that horse's
	/// capacity is rescaled to WHIP_GAUGE_MAX * GetWhip() / 100 (2000 when GetWhip returns 80),
	/// while the sent percentage is still divided by this constant.
	/// </summary>
	private const int WHIP_GAUGE_MAX = 2500;						// ムチ押し限界ゲージ（2500%押し×80フレーム＝2.0*速度で2秒押し）
	/// <summary>
	/// Frames a horse stays in WHIP_OVER after emptying the gauge target. The same number is also
	/// used as an offset in the guts formulas and as the base yore recovery time.
	/// </summary>
	private const int WHIP_PENALTY_FRAME	= 30;					// ムチ無効状態になるフレーム
	/// <summary>
	/// Default drain per whipping frame, kept when no CommonObject or GameInformation is available;
	/// otherwise GetWhipGaugeDec replaces it with an ability- or setting-based value.
	/// </summary>
	private const int WHIP_DEC	= 400;								// ムチゲージの減る速さ

	// for class ---------------------------------------
	public class CondMeter
	{
		/// <summary>
		/// Meter entry of text, text colour and background colour, copied field by field into
		/// CondMeterData before it is handed to CRsBelnelinData.
		/// </summary>
		public string String;
		public COND_STRING_COLOR StringColor;
		public COND_METER_BACK_COLOR eBackColor;

		/// <summary>
		/// Default entry: empty text, white on blue.
		/// </summary>
		public CondMeter()
		{
			this.String = string.Empty;
			this.StringColor = COND_STRING_COLOR.WHITE;
			this.eBackColor = COND_METER_BACK_COLOR.BLUE;
		}

		public CondMeter(string String, COND_STRING_COLOR StringColor, COND_METER_BACK_COLOR backColor)
		{
			this.String = String;
			this.StringColor = StringColor;
			this.eBackColor = backColor;
		}
	}

	// for static ---------------------------------------
	private static CHorseCondition pInstance;

	/// <summary>
	/// Entries 0 to 24 are indexed by COND value and entries 25 to 29 by NORMAL + start type + 1,
	/// so the order must follow the COND enum exactly.
	/// </summary>
	private static CondMeter[] s_stCondMeter = new CondMeter[] {
		// 文字列と文字色と背景色
		new CondMeter("レボリューション", COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.RED		),
		new CondMeter("接触"			, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.GREEN		),
		new CondMeter("接触"			, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter("接触"			, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.BLUE		),
		new CondMeter("よれ"			, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter("よれ"			, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.YELLOW	),
		new CondMeter("ムチ打ちすぎ"	, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter(string.Empty		, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter("手応え切れ"		, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter("手応え切れ"		, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.YELLOW	),
		new CondMeter("競り勝ち"		, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.RED		),
		new CondMeter("競り負け"		, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter("かかり"			, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.RED		),
		new CondMeter("やる気なし"		, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter("気合い乗り"		, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.RED		),
		new CondMeter("ペースアップ"	, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.RED		),
		new CondMeter("ペースアップ"	, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.YELLOW	),
		new CondMeter("荒れ馬場"		, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.GREEN		),
		new CondMeter("荒れ馬場"		, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.BLACK		),
		new CondMeter("良好"			, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.GREEN		),
		new CondMeter("ペースやや速い"	, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.GREEN		),
		new CondMeter("位置取り不満"	, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.YELLOW	),
		new CondMeter("良好"			, COND_STRING_COLOR.GRAY  , COND_METER_BACK_COLOR.GREEN		),
		new CondMeter("手応え十分"		, COND_STRING_COLOR.ORANGE, COND_METER_BACK_COLOR.BLUE		),
		new CondMeter("絶好"			, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.BLUE		),
		new CondMeter(string.Empty		, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.RED		),
		new CondMeter("好スタート"		, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.BLUE		),
		new CondMeter(string.Empty		, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.GREEN		),
		new CondMeter("出遅れ"			, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.YELLOW	),
		new CondMeter("出遅れ"			, COND_STRING_COLOR.WHITE , COND_METER_BACK_COLOR.RED		),
	};

	// for variable ---------------------------------------
	private	COND[]	m_eNowCond				= new COND[18];				// 現在の調子
	/// <summary>
	/// Latched KAKARI or YARUKINASI state, NORMAL otherwise. It is kept apart from m_eNowCond so it
	/// survives higher-priority conditions and the 12-frame display hold. Every per-horse array
	/// here has 18 slots, so horse numbers must stay below 18.
	/// </summary>
	private	COND[]	m_eNowKakariYanasi		= new COND[18];				// 現在かかり、やれ状態かを記憶
	/// <summary>
	/// Current drift direction and size, changed by CheckYoreHappen and YoreRecoverControl and read
	/// by GetHrsMotStatus and HitProcess.
	/// </summary>
	private YORE[]	m_eNowYore				= new YORE[18];				// 現在のよれ状態を記憶

	/// <summary>
	/// Hold timer for the displayed condition: set to 12 when the condition changes and counted
	/// down before the next recomputation, so the meter does not flicker.
	/// </summary>
	private int[]	m_CondWaitCount			= new int[18];				// チカチカ防止タイマー
	/// <summary>
	/// Remaining frames of the current contact window. A nonzero value blocks further HitProcess
	/// calls and enables the HIT_WIN/HIT_LOSE branch in GetCondition.
	/// </summary>
	private int[]	m_iHitCount				= new int[18];				// 他馬に当たられた情報を得るカウンタ
	private int[]	m_iHitNum				= new int[18];				// 他馬に当たられた回数（ランニングに活用）
	private int[]	m_iYoreHitNum			= new int[18];				// 他馬に当たられた回数
	private int[]	m_iSpartHitNum			= new int[18];				// 残り戦況状態でぶつかられた回数
	/// <summary>
	/// Condition held just before a contact, saved by GetCondition only when its numeric value is 4
	/// or more.
	/// </summary>
	private COND[]	m_eHitCond				= new COND[18];				// ぶつかった後の調子変化を記憶しておく
	/// <summary>
	/// Horse that made the last contact, or -1 outside a contact window; when it is -1, isHitWin
	/// compares the horse with itself.
	/// </summary>
	private int[]	m_iHitHorseNo			= new int[18];				// ぶつかった相手の馬番号
	/// <summary>
	/// Set when a contact triggered KAKARI or YARUKINASI, which suppresses the HIT_WIN/HIT_LOSE
	/// display for the rest of that window. Cleared when the window ends or when the new state is
	/// cancelled on the spot.
	/// </summary>
	private bool[]	m_bNotHitWinCheckFlg	= new bool[18];				// まだ勝ち負けチェックしてないか

	/// <summary>
	/// Contacts within a short window, capped at 2. m_iContinuousHitCount is armed with 60 frames
	/// on the first contact and clears the count when it runs out.
	/// </summary>
	private int[]	m_iContinuousHitNum		= new int[18];				// 他馬と連続で当たった回数
	private int[]	m_iContinuousHitCount	= new int[18];				// 他馬と連続で当たった回数をリセットするカウンタ

	/// <summary>
	/// Chosen rival, or -1. ControlComp rewrites it only on 24-frame sampling updates inside the
	/// last 800 m, so between samples the last choice stands.
	/// </summary>
	private int[]	m_iCompHorseNo			= new int[18];				// 競っている相手の馬番号
	/// <summary>
	/// Decides whether a rival contest shows as COMP_WIN or COMP_LOSE; the only writer here is
	/// SetCompWinFlg.
	/// </summary>
	private bool[]	m_bCompWinFlg			= new bool[18];				// 同士の時の競り勝ちフラグ

	/// <summary>
	/// Kakari value, clamped to 0..999. It rises while the rider restrains, cools by harmony / 10
	/// per frame otherwise, and is zeroed on recovery.
	/// </summary>
	private float[]	m_fKakari				= new float[18];			// かかり値
	private int[]	m_iKakariSafeCnt		= new int[18];				// かかりチェックを受けない猶予すうチ

	/// <summary>
	/// Guts, clamped between the horse's starting guts and 999, so nothing in ControlGuts can push
	/// it below its value at the start.
	/// </summary>
	private float[]	m_fGuts					= new float[18];			// 気力値
	private float[]	m_fInitGuts				= new float[18];			// スタート時の気力値

	/// <summary>
	/// Frames of opposite-side pulling and number of correct-side whips still needed to end the
	/// current drift; whichever reaches 0 first ends it.
	/// </summary>
	private int[]   m_iYoreRecoveryTime		= new int[18];				// よれ回復時間
	private int[]	m_iYoreRecoveryWhipNum	= new int[18];				// よれ回復ムチ回数

	/// <summary>
	/// One-shot drift checks, run in this order: after the start motion, then speed-over, corner
	/// pulling and first whip, each once the rest distance is below GetStraightDist.
	/// </summary>
	private bool[]	m_bStartYoreCheckFlg	= new bool[18];				// スタートよれチェックフラグ
	private bool[]	m_bFastYoreCheckFlg		= new bool[18];				// 行きたがりチェックフラグ
	private bool[]	m_bCurveYoreCheckFlg	= new bool[18];				// カーブ寄れチェックフラグ
	private bool[]	m_bWhipYoreCheckFlg		= new bool[18];				// 鞭場チェックフラグ
	
	private int[]	m_iYoreNum				= new int[18];				// よれ状態になった回数
	private int[]	m_iSpartYoreNum			= new int[18];				// 残り戦況状態で寄れた回数

	/// <summary>
	/// Kakari/yarukinasi countdown, lowered by 6, 3 or 2 per frame depending on restraint input;
	/// recovery happens at 0 or below.
	/// </summary>
	private int[]	m_iKY_RecoveryCount		= new int[18];				// かかり、やれ回復カウントダウン

	private int[]	m_iKakariCnt			= new int[18];				// かかり回数
	private int[]	m_iYarukinasiCnt		= new int[18];				// やる気なし回数
	
	/// <summary>
	/// Seconds spent in each latched state, summed from GetFrameTime in KakariYanasiRecoverControl.
	/// </summary>
	private double[] m_dKakariTime			= new double[18];			// かかり状態だった秒数
	private double[] m_dYarukinasiTime		= new double[18];			// やる気なし状態だった秒数

	/// <summary>
	/// Frame counters for jostled and boxed-in situations. Each rises by 1 per update while its
	/// Situ flag is set, falls by 1 otherwise, and resets to 0 when it fires at 120.
	/// </summary>
	private int[]	m_iTutukareCount		= new int[18];				// つつかれて判定カウンタ
	private int[]	m_iTutumareCount		= new int[18];				// つつまれて判定カウンタ

	/// <summary>
	/// Whether the last 24-frame sample found the situation. The flag is left unchanged between
	/// samples, so the counters keep moving every update.
	/// </summary>
	private bool[]	m_bTutukareSituFlg		= new bool[18];				// つつかれて判定カウンタをカウントしている状態を記憶
	private bool[]	m_bTutumareSituFlg		= new bool[18];				// つつまれて判定カウンタをカウントしている状態を記憶

	/// <summary>
	/// Trigger flags that are true for a single update when a counter reaches 120; they are cleared
	/// at the start of the next update.
	/// </summary>
	private bool[]	m_bTutukareFlg			= new bool[18];				// つつかれて、きっかけフラグ
	private bool[]	m_bTutumareFlg			= new bool[18];				// つつまれて、きっかけフラグ
	/// <summary>
	/// Seconds spent boxed in, accumulated every update while m_bTutumareSituFlg is set, not only
	/// when the trigger fires.
	/// </summary>
	private double[]	m_dTutumareTime		= new double[18];			// つつまれて悩んでいた時間

	/// <summary>
	/// Becomes true the first time GetCondition reports ROUGH_LOSE and is never cleared by this
	/// class.
	/// </summary>
	private bool[]	m_bRoughLoseFlg			= new bool[18];				// 一度でも、荒れ馬場た手応え切れか

	/// <summary>
	/// Whip gauge. m_iWhipTarget_1 takes the drain and regeneration. m_iWhipTarget_2 takes 1.5
	/// times the drain and the same regeneration, then is stepped toward the first target.
	/// m_iWhipGaugeRest, the shown value, chases m_iWhipTarget_2 by at most 100 down or 40 up per
	/// frame.
	/// </summary>
	private int[]   m_WhipGaugeMax		= new int[18];					// ムチ押し限界ゲージ
	private int[]   m_iWhipGaugeRest	= new int[18];					// ムチ押しゲージ残量
	private int[]   m_iWhipTarget_1		= new int[18];					// ムチ押しゲージ到達地点
	private int[]   m_iWhipTarget_2		= new int[18];					// ムチ押しゲージ到達地点（减少の方に使う）
	/// <summary>
	/// WHIP_OVER penalty flag and its remaining frames; while the flag is set the gauge does not
	/// regenerate.
	/// </summary>
	private bool[]	m_bWhipPenaltyFlg	= new bool[18];					// ムチ無効フラグ
	private int[]	m_iWhipPenaltyCount	= new int[18];					// ムチ無効カウンタ

	/// <summary>
	/// Frames in which isExecWhip reported true, over the whole race and after the first 200 m.
	/// </summary>
	private int[]	m_iWhipCnt			= new int[18];					// ムチ入力回数
	private int[]	m_iWhipCntExcStart	= new int[18];					// ムチ入力回数（スタートの 200m 後のみ）

	/// <summary>
	/// Times whipping drove m_iWhipTarget_1 below zero; from the third one on, the player's horse
	/// requests the SPART_WHIP result text.
	/// </summary>
	private	int[]	m_iWhipPenaltyNum	= new int[18];					// ムチゲージが空になった回数

	// for no-static テーブル ---------------------------------------
	private int[]	m_iInitGutsTbl = new int[8];

	// for 外部参照変数 ---------------------------------------
	private	CRsRaceInitData		m_inInitData = null;
	/// <summary>
	/// Singleton references captured once in the constructor; this object keeps using them for its
	/// whole lifetime.
	/// </summary>
	private CRsBelnelinData		m_inTeData = null;
	private CGeneralPurpose		m_inGene = null;
	private	CActionStatus		m_inActionStatus = null;
	private CItidori			m_inItidori = null;
	private CProcessUnit		m_inProcessUnit = null;
	private CStart				m_inStart = null;
	private CTime				m_inTime = null;

	/// <summary>
	/// Set once the player's gauge capacity has been rescaled in the last 800 m, so the rescale
	/// runs a single time per instance.
	/// </summary>
	bool m_WhipMaxDecided;

	//--------------------------------------------------------------------------
	// 調子を返す（姿勢モーションに使用するため）
	//--------------------------------------------------------------------------
	public COND	GetNowCond(int horse_no)
	{
		// Returns the displayed condition, which can lag GetCondition by up to 12 frames because
		// of the hold timer.
		return this.m_eNowCond[horse_no];
	}

	//--------------------------------------------------------------------------
	// よれを返す（姿勢モーションに使用するため）
	//--------------------------------------------------------------------------
	public YORE	GetNowYore(int horse_no)
	{
		// Drift side and size, read together with the condition when motions are chosen.
		return this.m_eNowYore[horse_no];
	}

	//--------------------------------------------------------------------------
	// 他馬に当たれた回数を返す（他馬に当たられ状態を利用する時に使用）
	//--------------------------------------------------------------------------
	public int	GetHitNum(int horse_no)
	{
		// Total accepted contacts; contacts during an open window or after the goal are not
		// counted.
		return this.m_iHitNum[horse_no];
	}

	//--------------------------------------------------------------------------
	// よれ状態になった回数を返す
	//--------------------------------------------------------------------------
	public int	GetYoreHitNum(int horse_no)
	{
		// Counts contacts that arrived while a drift was active, not drift episodes.
		return this.m_iYoreHitNum[horse_no];
	}

	//--------------------------------------------------------------------------
	// 残り戦況状態でぶつかられた回数を返す
	//--------------------------------------------------------------------------
	public int	GetSpartHitNum(int horse_no)
	{
		// Contacts accepted with 800 m or less remaining.
		return this.m_iSpartHitNum[horse_no];
	}
	
	//--------------------------------------------------------------------------
	// ぶつかった後の調子変化を返す
	//--------------------------------------------------------------------------
	public COND	GetHitCond(int horse_no)
	{
		return this.m_eHitCond[horse_no];
	}
	
	//--------------------------------------------------------------------------
	// 競っている相手の馬番号を返す
	//--------------------------------------------------------------------------
	public int GetCompHorseNo(int horse_no)
	{
		// -1 when no rival is selected.
		return this.m_iCompHorseNo[horse_no];
	}

	//--------------------------------------------------------------------------
	// かかり値を返す
	//--------------------------------------------------------------------------
	public float GetKakari(int horse_no)
	{
		return this.m_fKakari[horse_no];
	}

	//--------------------------------------------------------------------------
	// 気力値を返す
	//--------------------------------------------------------------------------
	public float GetGuts(int horse_no)
	{
		return this.m_fGuts[horse_no];
	}

	//--------------------------------------------------------------------------
	// よれ回数を返す
	//--------------------------------------------------------------------------
	public int GetYoreNum(int horse_no)
	{
		// Drift episodes started by CheckYoreHappen.
		return this.m_iYoreNum[horse_no];
	}

	//--------------------------------------------------------------------------
	// 残り戦況状態でよれた回数を返す
	//--------------------------------------------------------------------------
	public int	GetSpartYoreNum(int horse_no)
	{
		return this.m_iSpartYoreNum[horse_no];
	}

	//--------------------------------------------------------------------------
	// かかり回数を返す
	//--------------------------------------------------------------------------
	public int	GetKakariCnt(int horse_no)
	{
		return m_iKakariCnt[horse_no];
	}

	//--------------------------------------------------------------------------
	// やる気なし回数を返す
	//--------------------------------------------------------------------------
	public int	GetYarukinasiCnt(int horse_no)
	{
		return m_iYarukinasiCnt[horse_no];
	}

	//--------------------------------------------------------------------------
	// かかり状態だった秒数を返す
	//--------------------------------------------------------------------------
	public double GetKakariTime(int horse_no)
	{
		// Seconds accumulated while latched in KAKARI.
		return this.m_dKakariTime[horse_no];
	}

	//--------------------------------------------------------------------------
	// やる気なし状態だった秒数を返す
	//--------------------------------------------------------------------------
	public double GetYarukinasiTime(int horse_no)
	{
		return this.m_dYarukinasiTime[horse_no];
	}

	//--------------------------------------------------------------------------
	// つつまれて悩んでいた時間を返す
	//--------------------------------------------------------------------------
	public double GetTutumareTime(int horse_no)
	{
		return this.m_dTutumareTime[horse_no];
	}

	//--------------------------------------------------------------------------
	// 荒れ馬場のダメージ状態になった事があるなら true（チャレンジの為）
	//--------------------------------------------------------------------------
	public bool isRoughLoseOnce(int horse_no)
	{
		// Sticky flag; it stays true once GetCondition has reported ROUGH_LOSE.
		return this.m_bRoughLoseFlg[horse_no];
	}

	//--------------------------------------------------------------------------
	// ムチ無効状態なら true
	//--------------------------------------------------------------------------
	public bool isWhipPenalty(int horse_no)
	{
		// True during the 30-frame WHIP_OVER penalty.
		return this.m_bWhipPenaltyFlg[horse_no];
	}

	//--------------------------------------------------------------------------
	// ムチを入力した回数を返す
	//--------------------------------------------------------------------------
	public int GetWhipCnt(int horse_no)
	{
		// Counts frames rather than distinct presses, because RecordForAbi adds 1 for every update
		// in which isExecWhip is true.
		return m_iWhipCnt[horse_no];
	}

	//--------------------------------------------------------------------------
	// ムチを入力した回数をスタート以外で返す（スタートから 200m までは除く）
	//--------------------------------------------------------------------------
	public int GetWhipCntExcStart(int horse_no)
	{
		return m_iWhipCntExcStart[horse_no];
	}

	//--------------------------------------------------------------------------
	// ムチゲージが空になった回数を返す
	//--------------------------------------------------------------------------
	public int GetWhipPenaltyNum(int horse_no)
	{
		return m_iWhipPenaltyNum[horse_no];
	}

	//--------------------------------------------------------------------------
	// 連続して当たった回数を返す
	//--------------------------------------------------------------------------
	public int GetContinuousHitNum(int horse_no)
	{
		// HitProcess caps this at 2.
		return m_iContinuousHitNum[horse_no];
	}

	//--------------------------------------------------------------------------
	// 調子を変える（デバッグの為）
	//--------------------------------------------------------------------------
	public void SetNowCond(int horse_no, COND eCond)
	{
		// Overwrites the displayed condition directly; the next recomputation in MainOnFrame
		// replaces it once the hold timer is 0.
		m_eNowCond[horse_no] = eCond;
	}

	//--------------------------------------------------------------------------
	// 競り勝ちフラグを直接変更する（適性に使うので・・・）
	//--------------------------------------------------------------------------
	public void SetCompWinFlg(int horse_no, bool flg)
	{
		// The only place here that changes the rival-contest result flag.
		m_bCompWinFlg[horse_no] = flg;
	}

	//--------------------------------------------------------------------------
	// ムチ押しゲージの残り量をパーセンテージで返す
	//--------------------------------------------------------------------------
	public float GetGaugeMaxPercent()
	{
		// Player's shown gauge as a percentage of that horse's current capacity; 1250 of 2500
		// gives 50.
		int playerID = m_inInitData.GetPlayerID();
		float ret = (float)m_iWhipGaugeRest[playerID] / (float)m_WhipGaugeMax[playerID] * 100.0f;
		return ret;
	}

	//--------------------------------------------------------------------------
	// 破棄時処理
	//--------------------------------------------------------------------------
	public void OnDestroy()
	{
	}

	//--------------------------------------------------------------------------
	// インスタンスを返す
	//--------------------------------------------------------------------------
	public static CHorseCondition Instance()
	{
		// Created on first use. The constructor calls Instance on the other race singletons, so
		// they must be available by then.
		if (pInstance == null) {
			pInstance = new CHorseCondition();
		}
		return pInstance;
	}

	//--------------------------------------------------------------------------
	// インスタンスを破棄する
	//--------------------------------------------------------------------------
	public static void Destroy()
	{
		// Calls OnDestroy, which does nothing here, then drops the reference, so the next Instance
		// call builds a fresh object with reset arrays.
		if (pInstance != null) {
			pInstance.OnDestroy();
		}
		pInstance = null;
	}


	//--------------------------------------------------------------------------
	// コンストラクタ
	//--------------------------------------------------------------------------
	private CHorseCondition()
	{
		// All collaborators are fetched before InitTbl and the loop, because GetInitGuts reads
		// attributes and the horse condition through them.
		this.m_inInitData = CRsRaceInitData.Instance();
		this.m_inTeData = CRsBelnelinData.Instance();
		this.m_inGene = CGeneralPurpose.Instance();
		this.m_inActionStatus = CActionStatus.Instance();
		this.m_inItidori = CItidori.Instance();
		this.m_inProcessUnit = CProcessUnit.Instance();
		this.m_inStart = CStart.Instance();
		this.m_inTime = CTime.Instance();


		// The guts table must be filled before GetInitGuts is used in the loop below.
		this.InitTbl();
		// Only horses up to GetHorseNum are initialised. Cancelled horses are skipped and keep
		// default array values, which is 0 (REVO) for COND and 0 rather than -1 for horse numbers.
		for (int horseNo = 0; horseNo < m_inGene.GetHorseNum(); horseNo++) {

			// 存在していない馬は飛ばす
			if (m_inGene.isCancel(horseNo)) {
				continue;
			}

			// 現在の調子
			this.m_eNowCond[horseNo] = COND.NORMAL;
			// Starts unlatched.
			this.m_eNowKakariYanasi[horseNo] = COND.NORMAL;
			this.m_eNowYore[horseNo] = YORE.NON;

			// チカチカ防止タイマー
			this.m_CondWaitCount[horseNo] = 0;

			// 当たりカウント関連
			this.m_iHitCount[horseNo] = 0;
			this.m_iHitNum[horseNo] = 0;
			this.m_iYoreHitNum[horseNo] = 0;
			this.m_iSpartHitNum[horseNo] = 0;
			this.m_eHitCond[horseNo] = COND.NORMAL;
			// -1 marks no recent contact, the value isHitWin checks for.
			this.m_iHitHorseNo[horseNo] = -1;
			this.m_bNotHitWinCheckFlg[horseNo] = false;

			// つつかれて関連
			this.m_iContinuousHitNum[horseNo] = 0;
			this.m_iContinuousHitCount[horseNo] = 0;

			// 競り関連
			this.m_iCompHorseNo[horseNo] = -1;
			this.m_bCompWinFlg[horseNo] = false;

			// かかり
			this.m_fInitGuts[horseNo] = this.GetInitGuts(horseNo);
			// m_fInitGuts, set on the line above, is also the floor that ControlGuts clamps guts
			// to.
			this.m_fKakari[horseNo] = 0.0f;
			this.m_iKakariSafeCnt[horseNo] = 0;

			// 気力
			this.m_fGuts[horseNo] = this.m_fInitGuts[horseNo];

			// よれ回復時間
			this.m_iYoreRecoveryTime[horseNo] = 0;
			this.m_iYoreRecoveryWhipNum[horseNo] = 0;

			// フラグ
			this.m_bStartYoreCheckFlg[horseNo] = false;
			this.m_bFastYoreCheckFlg[horseNo] = false;
			this.m_bCurveYoreCheckFlg[horseNo] = false;
			this.m_bWhipYoreCheckFlg[horseNo] = false;

			// よれカウント
			this.m_iYoreNum[horseNo] = 0;
			this.m_iSpartYoreNum[horseNo] = 0;

			// かかり、やれ回復カウンタ
			this.m_iKY_RecoveryCount[horseNo] = 0;

			// かかり、やれ回数
			this.m_iKakariCnt[horseNo] = 0;
			this.m_iYarukinasiCnt[horseNo] = 0;

			// かかり、かかり時間
			this.m_dKakariTime[horseNo] = 0.0;
			this.m_dYarukinasiTime[horseNo] = 0.0;

			// つつかれて悩み続ける時間
			this.m_iTutukareCount[horseNo] = 0;
			// つつまれて悩み続ける時間
			this.m_iTutumareCount[horseNo] = 0;

			// つつかれて悩みチェックしてるか
			this.m_bTutukareSituFlg[horseNo] = false;
			// つつまれて悩みチェックしてるか
			this.m_bTutumareSituFlg[horseNo] = false;

			// つつかれて、きっかけフラグ
			this.m_bTutukareFlg[horseNo] = false;
			// つつまれて、きっかけフラグ
			this.m_bTutumareFlg[horseNo] = false;

			this.m_dTutumareTime[horseNo] = 0.0;

			// 一度でも、荒れ馬場た手応え切れか
			this.m_bRoughLoseFlg[horseNo] = false;

			// ムチ押しゲージ関連
			this.m_WhipGaugeMax[horseNo] = WHIP_GAUGE_MAX;
			// Gauge, first target and second target all start full, so nothing moves until the
			// horse whips.
			this.m_iWhipGaugeRest[horseNo] = this.m_WhipGaugeMax[horseNo];
			this.m_iWhipTarget_1[horseNo] = this.m_WhipGaugeMax[horseNo];
			this.m_iWhipTarget_2[horseNo] = this.m_WhipGaugeMax[horseNo];
			this.m_bWhipPenaltyFlg[horseNo] = false;
			this.m_iWhipPenaltyCount[horseNo] = 0;

			this.m_iWhipCnt[horseNo] = 0;
			this.m_iWhipCntExcStart[horseNo] = 0;
			this.m_iWhipPenaltyNum[horseNo] = 0;

		}

		// ムチゲージの初期値（100%）
		this.m_inTeData.SetWhip('d');
	}

	//--------------------------------------------------------------------------
	// 初期化テーブルを定義
	//--------------------------------------------------------------------------
	private void InitTbl()
	{

		// Every listed DeQuon level gets the same multiplier 10, so starting guts does not vary
		// with it; a DeQuon value without an entry would read 0 from this 8-slot table.
		this.m_iInitGutsTbl[(int)DeQuon.EXCELLENT]		= 10;
		this.m_iInitGutsTbl[(int)DeQuon.GOOD]			= 10;
		this.m_iInitGutsTbl[(int)DeQuon.NORMAL]			= 10;
		this.m_iInitGutsTbl[(int)DeQuon.NOT_GOOD]		= 10;
		this.m_iInitGutsTbl[(int)DeQuon.BAD]			= 10;
		this.m_iInitGutsTbl[(int)DeQuon.DAMAGE]			= 10;
		this.m_iInitGutsTbl[(int)DeQuon.NATURAL]		= 10;
	}


	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	// メイン処理
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	public void MainOnFrame()
	{
		// The order of the per-horse steps matters. Contact timers are aged first, so a contact
		// registered before this update reads 89 during it. The tutukare/tutumare samples run
		// before ControlGuts, which reads their trigger flags. ControlGuts runs before
		// ControlComp, which needs guts of 500 or more.
		for (int horseNo = 0; horseNo < m_inGene.GetHorseNum(); horseNo++) {
			
			// 存在していない馬 or ゴールしていれば飛ばす
			if (m_inGene.isCancel(horseNo))	{
				continue;
			}
			// Finished horses keep their last state, and none of their timers move.
			if (m_inGene.isGoal(horseNo)) {
				continue;
			}


			// --------------------------------------------------
			// 調子決定の事前制御
			// --------------------------------------------------

			// 当たりカウントの時間経過
			this.HitCountConverge(horseNo);

			// ムチ無効状態からの回復制御
			this.WhipPenaltyRecoverControl(horseNo);

			// ムチ押しゲージの制御
			this.ControlWhipGauge(horseNo);

			// つつかれて判定の制御
			this.ControlTutukare(horseNo);

			// つつまれて判定の制御
			this.ControlTutumare(horseNo);

			// 気力の制御
			this.ControlGuts(horseNo);

			// 競り制御
			this.ControlComp(horseNo);


			// --------------------------------------------------
			// 調子を決定
			// --------------------------------------------------
			if (m_CondWaitCount[horseNo] <= 0) {
				// Worked hold: a change on frame N sets 12, frames N+1 to N+12 count it down to 0,
				// and GetCondition runs again on frame N+13. An unchanged result leaves the timer
				// at 0, so the condition is re-evaluated every frame.
				COND backup = this.m_eNowCond[horseNo];
				this.m_eNowCond[horseNo] = this.GetCondition(horseNo);
				if (backup != this.m_eNowCond[horseNo]) {
					this.m_CondWaitCount[horseNo] = 12;		// 0.2秒間リセットで変更されないようにディレイを掛ける（チカチカする為）
				}
			} else {
				m_CondWaitCount[horseNo]--;
			}


			// --------------------------------------------------
			// ここから下は調子決定後の処理
			// --------------------------------------------------

			this.RecordForAbi(horseNo);
		}

		// Runs once per frame after all horses, even when the player has finished.
		this.SetDataForBelnelinData();
	}

	//--------------------------------------------------------------------------
	// ぶつかった情報を設定
	//--------------------------------------------------------------------------
	public void HitProcess(int horse_no, int hit_horse_no)
	{
		// ぶつかられ中に再度ぶつかられても無視する
		if (m_iHitCount[horse_no] != 0)	{
			// A contact during an open 90-frame window is dropped entirely, including the
			// continuous-hit count.
			return;
		}

		// 連続ぶつかられ中かどうか
		if (2 > m_iContinuousHitNum[horse_no])
		{
			// The first contact of a series arms the 60-frame reset timer; the count stops growing
			// at 2.
			if (0 == m_iContinuousHitNum[horse_no]) {
				m_iContinuousHitCount[horse_no] = KAKARI_SAFE_CNT;
			}
			m_iContinuousHitNum[horse_no]++;
		}

		// ゴール済みならカウント全て無視
		if (!m_inGene.isGoal(horse_no))
		{
			// 情報を得るフレームを設定する
			m_iHitCount[horse_no] = HIT_NOT_FRAME;

			// ぶつかられた回数インクリメント
			m_iHitNum[horse_no]++;

			// よれ状態か
			if (YORE.NON != m_eNowYore[horse_no]) {
				// Counted only when a drift is active at the moment of contact.
				m_iYoreHitNum[horse_no]++;
			}

			// 残り戦況状態ならカウントする
			if (COMP_DIST >= m_inGene.GetRestDist(horse_no)) {
				// Final-stretch contacts, with a rest distance of 800 or less.
				m_iSpartHitNum[horse_no]++;
			}

			// ぶつかった馬の番号を記憶
			m_iHitHorseNo[horse_no] = hit_horse_no;
		}
	}

	//--------------------------------------------------------------------------
	// 他馬に当たられた情報が得られるフレームは真
	//--------------------------------------------------------------------------
	public bool isHitOtherHorse(int horse_no)
	{
		// 一番最初の 1 フレーム（89）のみ True
		if (HIT_NOT_FRAME-1 == m_iHitCount[horse_no]) {
			// Only the value 89 qualifies, so the rest of the window reads false, including 90
			// before HitCountConverge has run.
			return  true;
		}
		return false;
	}

	//--------------------------------------------------------------------------
	// 当たられて気力アップ中なら True
	//--------------------------------------------------------------------------
	public bool isHitWin(int horse_no)
	{
		// よれ・かかり・やる気なし中なら
		if (m_eNowCond[horse_no] == COND.YORE_L ||
			m_eNowCond[horse_no] == COND.YORE_S ||
			m_eNowCond[horse_no] == COND.KAKARI ||
			m_eNowCond[horse_no] == COND.YARUKINASI) {
			// A displayed drift, kakari or yarukinasi means the contact always counts as lost.
			return false;
		}

		// 自分が頑丈or鋼なら、気力アップ
		if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.GANJO) ||
			CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.HAGANE)) {
			// GANJO or HAGANE wins regardless of attributes; this check comes before SENSAI, so a
			// horse with both still wins.
			return true;
		}

		// 自分が繊細なら、気力ダウン
		if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.SENSAI)) {
			return false;
		}

		// 上記以外の場合は力＋競りに依存するようにする
		int iMy = m_inInitData.getHorseAtt(horse_no).power;
		int iMyFight = m_inInitData.getHorseAtt(horse_no).fight;

		// With no recorded opponent (-1) the horse is compared with itself, which always gives a
		// win.
		int iHitHorseNo = (0 <= m_iHitHorseNo[horse_no])? m_iHitHorseNo[horse_no] : horse_no;
		int iHit = m_inInitData.getHorseAtt(iHitHorseNo).power;
		int iHitFight = m_inInitData.getHorseAtt(iHitHorseNo).fight;

		// Ties go to this horse: 60 power + 50 fight against 55 + 55 gives 110 >= 110, a win.
		return (iMy+iMyFight >= iHit+iHitFight)? true : false;
	}

	//--------------------------------------------------------------------------
	// 競っている相手の馬番号が得られるフレームは真
	//--------------------------------------------------------------------------
	public bool isCompOtherHorse(int horse_no)
	{
		// Any value other than -1 counts as having a rival.
		return (m_iCompHorseNo[horse_no] == -1)? false : true;
	}

	//--------------------------------------------------------------------------
	// 競り勝ち中かどうか？
	//--------------------------------------------------------------------------
	public bool isCompWin(int horse_no)
	{
		return this.m_bCompWinFlg[horse_no];
	}

	//--------------------------------------------------------------------------
	//  調子からモーションの状態遷移を返す
	//--------------------------------------------------------------------------
	public CMotionRace.UMA_MOT_STA GetHrsMotStatus(int horse_no)
	{
		// Only drift and KAKARI conditions have their own motion. A YORE_L or YORE_S condition
		// whose drift size does not match, and any other condition, fall through to NEUTRAL.
		switch (m_eNowCond[horse_no])
		{
		case COND.YORE_L:
			if (YORE.LEFT_L == m_eNowYore[horse_no]) {
				return CMotionRace.UMA_MOT_STA.YORE_HIDARI_L;
			} else if (YORE.RIGHT_L == m_eNowYore[horse_no]) {
				return CMotionRace.UMA_MOT_STA.YORE_MIGI_L;
			}
			break;

		case COND.YORE_S:
			if (YORE.LEFT_S == m_eNowYore[horse_no]) {
				return CMotionRace.UMA_MOT_STA.YORE_HIDARI_S;
			} else if (YORE.RIGHT_S == m_eNowYore[horse_no]) {
				return CMotionRace.UMA_MOT_STA.YORE_MIGI_S;
			}
			break;

		case COND.KAKARI:
			return CMotionRace.UMA_MOT_STA.KAKARI_L;
		}

		return CMotionRace.UMA_MOT_STA.NEUTRAL;
	}

	//--------------------------------------------------------------------------
	// 今の状態ならかかり始めるか？
	//--------------------------------------------------------------------------
	public bool isKakariGoIfOsae(int horse_no)
	{
		// Forecasts one more frame of restraint using the base increment only, without the 1.5 and
		// 2 multipliers ControlKakari can apply. Example: kakari 900 plus an increment of 60 gives
		// 960, which meets 950 (or 800 with KAKARIGUSE).
		float	fNowKakari = m_fKakari[horse_no] + GetKakariIncVal(horse_no);
		float	fKakariLine = KAKARI_BASE_VAL;

		// かかり癖があるなら基礎値を低く
		if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.KAKARIGUSE)) {
			fKakariLine -= KAKARIGUSE_INF;
		}
		
		return (fNowKakari >= fKakariLine)? true : false;
	}


	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	//
	//             内部関数
	//
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------

	//--------------------------------------------------------------------------
	// 当たりカウントの時間経過処理
	//--------------------------------------------------------------------------
	private void HitCountConverge(int horse_no)
	{
		// カウントが切れたらリセット
		if (0 < m_iHitCount[horse_no]) {
			// The contact window ends at 0, which also forgets the opponent and re-enables the HIT
			// display for the next contact.
			m_iHitCount[horse_no]--;
			if (0 == m_iHitCount[horse_no]) {
				m_iHitHorseNo[horse_no] = -1;
				m_bNotHitWinCheckFlg[horse_no] = false;
			}
		}

		// 連続して当たられて数秒後にリセットする
		if (0 < m_iContinuousHitCount[horse_no]) {
			// Independent of m_iHitCount: the continuous count is cleared 60 frames after its
			// first contact.
			m_iContinuousHitCount[horse_no]--;
			if (0 == m_iContinuousHitCount[horse_no]) {
				m_iContinuousHitNum[horse_no] = 0;
			}
		}
	}

	//--------------------------------------------------------------------------
	// ムチ押しゲージ制御
	//--------------------------------------------------------------------------
	private void ControlWhipGauge(int horse_no)
	{
		// Whipping while a revolution is in GO neither drains the gauge nor blocks regeneration,
		// because bWhipOn stays false.
		bool bWhipOn = false;

		// レボリューション中以外でムチ入力状態かどうか判断
		if (CRevolution.Instance().GetRevoSta() != CRevolution.REVO_STA.GO
			&& CMotionStatus.Instance().isExecWhip(horse_no)) {
			bWhipOn = true;
			// ゲージを減らす
			this.m_iWhipTarget_1[horse_no] -= this.GetWhipGaugeDec(horse_no);
			// The second target drops 1.5 times as fast, with integer division: a drain of 400
			// takes 400 from the first target and 600 from the second.
			this.m_iWhipTarget_2[horse_no] -= this.GetWhipGaugeDec(horse_no) * 3 / 2;
			// Every whipping frame that pushes the first target below zero restarts the 30-frame
			// penalty and adds to the empty count, since the penalty flag does not stop this
			// branch.
			if (0 > m_iWhipTarget_1[horse_no]) {
				// 無効状態へ
				m_bWhipPenaltyFlg[horse_no] = true;
				m_iWhipPenaltyCount[horse_no] = WHIP_PENALTY_FRAME;

				// ムチゲージが空っぽになった回数をインクリメント
				m_iWhipPenaltyNum[horse_no]++;

				// From the third emptying onward, and only for the player's horse, the result text
				// is requested again on each further emptying.
				if (2 < m_iWhipPenaltyNum[horse_no]) {
					if (m_inGene.isPlayer(horse_no)) {
						RaceTextManager.RequestControlResultText(RaceEnum.RideContents.SPART_WHIP);
					}
				}
			}
		}

		
		// Regeneration runs only when the horse is neither whipping nor penalised: 20 per frame
		// while the pushing motion plays, 2 otherwise. Refilling the first target from 0 to 2500
		// therefore takes 125 or 1250 frames.
		if (!bWhipOn && !m_bWhipPenaltyFlg[horse_no]) {
			if (m_inGene.isNowMotShigoki(horse_no)) {
				this.m_iWhipTarget_1[horse_no] += 20;
				this.m_iWhipTarget_2[horse_no] += 20;
			}
			else {
				this.m_iWhipTarget_1[horse_no] += 2;
				this.m_iWhipTarget_2[horse_no] += 2;
			}
		}



		// ゲージ数値をターゲットに近づける
		if (m_iWhipGaugeRest[horse_no] <= m_iWhipTarget_2[horse_no]) {
			// The second target moves toward the first only once the shown gauge has caught up
			// with it. It moves down 100 or up 40 per frame and never overshoots the first target.
			if (m_iWhipTarget_2[horse_no] > m_iWhipTarget_1[horse_no]) {
				this.m_iWhipTarget_2[horse_no] -= 100;
				if (m_iWhipTarget_2[horse_no] < m_iWhipTarget_1[horse_no]) {
					m_iWhipTarget_2[horse_no] = m_iWhipTarget_1[horse_no];
				}
			}
			else if (m_iWhipTarget_2[horse_no] < m_iWhipTarget_1[horse_no]) {
				this.m_iWhipTarget_2[horse_no] += 40;
				if (m_iWhipTarget_2[horse_no] > m_iWhipTarget_1[horse_no]) {
					m_iWhipTarget_2[horse_no] = m_iWhipTarget_1[horse_no];
				}
			}
		}

		// Clamped before the gauge chases it, so the chase never aims outside 0..capacity.
		m_iWhipTarget_2[horse_no] = Define.LimitRange(m_iWhipTarget_2[horse_no], 0, m_WhipGaugeMax[horse_no]);

		// Example: a gauge at 2500 with a second target of 1900 falls 100 per frame and reaches
		// 1900 after 6 frames; refilling rises only 40 per frame.
		if (m_iWhipGaugeRest[horse_no] > m_iWhipTarget_2[horse_no]) {
			m_iWhipGaugeRest[horse_no] -= 100;
			if (m_iWhipGaugeRest[horse_no] < m_iWhipTarget_2[horse_no]) {
				m_iWhipGaugeRest[horse_no] = m_iWhipTarget_2[horse_no];
			}
		}
		else if (m_iWhipGaugeRest[horse_no] < m_iWhipTarget_2[horse_no]) {
			this.m_iWhipGaugeRest[horse_no] += 40;
			if (m_iWhipGaugeRest[horse_no] > m_iWhipTarget_2[horse_no]) {
				m_iWhipGaugeRest[horse_no] = m_iWhipTarget_2[horse_no];
			}
		}

		// 見るに堪えない値にならないように制御しとく
		m_iWhipGaugeRest[horse_no] = Define.LimitRange(m_iWhipGaugeRest[horse_no], 0, m_WhipGaugeMax[horse_no]);
		// Final clamp to 0..capacity; this is also what brings the first target back to 0 after it
		// went negative.
		m_iWhipTarget_1[horse_no] = Define.LimitRange(m_iWhipTarget_1[horse_no], 0, m_WhipGaugeMax[horse_no]);
		m_iWhipTarget_2[horse_no] = Define.LimitRange(m_iWhipTarget_2[horse_no], 0, m_WhipGaugeMax[horse_no]);
	}

	//--------------------------------------------------------------------------
	// ムチの減る速度テーブルから読み出して使いやすくする
	//--------------------------------------------------------------------------
	private int GetWhipGaugeDec(int horse_no)
	{
		// Drain per whipping frame: 400 without game information. Otherwise it is 160 with
		// TOUGHNESS active, 200 with KYOSINZO, 240 for UseWhip 1, 320 for UseWhip 0, and 400 for
		// any other UseWhip value.
		int ret = WHIP_DEC;
		GameInfo gameInfo = null;
		if (SingletonMonoBehaviour<CommonObject>.Instance != null) {
			gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}

		if (gameInfo == null) {
			return ret;
		}

		if (CAbility.Instance().isAbiGo(horse_no, HorseTable.ABI.TOUGHNESS)) {
			ret = 160;
		} else if (CAbility.Instance().isAbiGo(horse_no, HorseTable.ABI.KYOSINZO)) {
			ret = 200;
		} else if (gameInfo.UseWhip == 1) {
			ret = 240;
		} else if (gameInfo.UseWhip == 0) {
			ret = 320;
		}

		return ret;
	}

	//--------------------------------------------------------------------------
	// ムチ無効状態からの回復制御
	//--------------------------------------------------------------------------
	private void WhipPenaltyRecoverControl(int horse_no)
	{
		// Counts down once per update from 30. ControlWhipGauge sets the penalty after this call,
		// so the flag clears on the 30th following update.
		if (this.m_bWhipPenaltyFlg[horse_no] == true) {

			this.m_iWhipPenaltyCount[horse_no]--;

			// ムチ回復
			if (0 >= m_iWhipPenaltyCount[horse_no]) {
				m_bWhipPenaltyFlg[horse_no] = false;
			}
		}
	}

	//--------------------------------------------------------------------------
	// つつかれて判定
	//--------------------------------------------------------------------------
	private void ControlTutukare(int horse_no)
	{
		// 悩みきっかけフラグは毎フレームオフにしとく
		this.m_bTutukareFlg[horse_no] = false;

		// 今のフレーム数が、悩み判断フレームなら継続してるかどうか判断する
		if (this.m_inProcessUnit.is24FrameProcessTiming(horse_no)) {

			// 現在悩みカウンタをカウントしている状態でなければオフに
			this.m_bTutukareSituFlg[horse_no] = false;

			// 周囲に味方の馬がいるなら周囲の味方チェックに引っかかるので、範囲指定広めにする為、真横まで判定する
			this.m_inGene.GetAroundInfo(
				horse_no,
				3.64f, 7.28f,
				0.91f, 0.91f);

			// 左からは丸い！？
			//  1・・・諸共（もろとも）に幾つでも
			//  2・・・杯（はい）
			//  5・・・味方（みかた）に幾つでも
			//  6・・・味方（みかた）に幾つでも
			//  7・・・杯（はい）
			//  8・・・杯（はい）
			if ((0 == CGeneralPurpose.count_buf[1])
				&& (0 == CGeneralPurpose.count_buf[5])
				&& (0 == CGeneralPurpose.count_buf[6])) {
				// 右からバツ！？
				//  2・・・杯（はい）
				//  7・・・杯（はい）
				//  8・・・杯（はい）
				if ((0 < CGeneralPurpose.count_buf[2])
					|| (0 < CGeneralPurpose.count_buf[7])
					|| (0 < CGeneralPurpose.count_buf[8])) {
					// 横で当たってる状態検出！！
					this.m_bTutukareSituFlg[horse_no] = true;
				}
			}
		}

		// つつかれて悩み中なら判断カウンタを増やす
		if (this.m_bTutukareSituFlg[horse_no]) {
			// The counter moves every update, but the Situ flag changes only on 24-frame sampling
			// updates, so one positive sample keeps counting until the next sample. A sample is
			// positive only when count_buf slots 1, 5 and 6 are all 0 and at least one of slots 2,
			// 7 or 8 is above 0, read after GetAroundInfo for this horse.
			this.m_iTutukareCount[horse_no]++;
			
			// つつかれて判断する秒数以上そのままだったら
			if (TUTUKARE_DECIDE_FRAME <= m_iTutukareCount[horse_no]) {
				// Reaching 120 fires the trigger once and restarts from 0, so a situation that
				// persists fires again every 120 updates.
				m_iTutukareCount[horse_no] = 0;
				this.m_bTutukareFlg[horse_no] = true;
			}
		}
		
		// つつかれて悩み中でないなら判断カウンタを減らす
		else {
			// Decays by 1 per update and is clamped to 0..120, so a brief gap only sets the count
			// back a little.
			this.m_iTutukareCount[horse_no]--;
			m_iTutukareCount[horse_no] = Define.LimitRange(this.m_iTutukareCount[horse_no], 0, TUTUKARE_DECIDE_FRAME);
		}
	}


	//--------------------------------------------------------------------------
	// つつまれて判定
	//--------------------------------------------------------------------------
	private void ControlTutumare(int horse_no)
	{
		// 悩みきっかけフラグは毎フレームオフにしとく
		this.m_bTutumareFlg[horse_no] = false;

		// 今のフレーム数が、悩み判断フレームなら継続してるかどうか判断する
		if (this.m_inProcessUnit.is24FrameProcessTiming(horse_no)) {

			// 現在悩みカウンタをカウントしている状態でなければオフに
			this.m_bTutumareSituFlg[horse_no] = false;

			// 何番目くらいの位置にいるかの情報を得る
			this.m_inGene.GetAroundInfo(horse_no,
				3.64f,
				3.64f,
				0.91f, 0.91f);

			// Sums count_buf slots 1 to 8, read right after GetAroundInfo for this horse.
			int iAreaCnt = 0;
			int iTarget = 1;

			// 前方と後方と左右情報を合計する
			while (iTarget < 9)
			{
				iAreaCnt += CGeneralPurpose.count_buf[iTarget];
				iTarget++;
			}

			// 馬の横位置
			float fHorseX = CHorseMove.Instance().GetX_far(horse_no);

			// 左右に壁が無い時は４頭囲まれてたらつつまれている判定にしとく
			if ((0.91f <= fHorseX)
				&& (fHorseX <= m_inInitData.GetCourseAxis() - 0.91f)) {
					// Away from both edges (X from 0.91 to the course axis minus 0.91) four
					// neighbours are needed; near an edge three are enough.
					if (4 <= iAreaCnt) {
						this.m_bTutumareSituFlg[horse_no] = true;
					}
				}

			// 左右に壁がある時は３頭囲まれてたらつつまれている判定にしとく
			else {
				if (3 <= iAreaCnt) {
					this.m_bTutumareSituFlg[horse_no] = true;
				}
			}
		}

		// つつまれて悩み中なら判断カウンタを増やす
		if (this.m_bTutumareSituFlg[horse_no])
		{
			// Same 120-update trigger and 1-per-update decay as ControlTutukare; the boxed-in time
			// grows every update the flag is set.
			this.m_iTutumareCount[horse_no]++;

			// 邪魔されて悩む秒数以上そのままだったら
			if (TUTUMARE_DECIDE_FRAME <= m_iTutumareCount[horse_no])
			{
				m_iTutumareCount[horse_no] = 0;
				this.m_bTutumareFlg[horse_no] = true;
			}

			// つつまれて悩んでいた時間を積算してく
			this.m_dTutumareTime[horse_no] += this.m_inTime.GetFrameTime();
		}

		// つつまれて悩み中でないなら判断カウンタを減らす
		else {
			m_iTutumareCount[horse_no]--;
			m_iTutumareCount[horse_no] = Define.LimitRange(this.m_iTutumareCount[horse_no], 0, TUTUMARE_DECIDE_FRAME);
		}
	}

	//--------------------------------------------------------------------------
	// かかりの制御
	//--------------------------------------------------------------------------
	private void ControlKakari(int horse_no)
	{
		// 安全カウントが残ってるなら何もしない
		if (0 < m_iKakariSafeCnt[horse_no]) {
			// During the 60-frame grace period the kakari value neither rises nor cools.
			this.m_iKakariSafeCnt[horse_no]--;
			return;
		}

		// 折角だから先に読んどく
		int iHarmony = m_inInitData.getHorseAtt(horse_no).harmony;


		// Ａボタン押しをしているなら
		if (CMotionStatus.Instance().isExecOsae(horse_no)) {

			// Base increment from GetKakariIncVal. It is multiplied by 1.5 in the update a
			// tutukare or tutumare trigger fires and by 2 for the double restraint; both together
			// give 3 times.
			float fStressVal = this.GetKakariIncVal(horse_no);

			// 邪魔されて悩んでいたら激しくかかるようにしとく
			if (m_bTutukareFlg[horse_no] || m_bTutumareFlg[horse_no]) {
				fStressVal *= (1.5f);
			}

			// Ａボタンダブル押し
			if (CMotionStatus.Instance().isExecOsaeL(horse_no)) {
				fStressVal *= (2.0f);
			}

			// かかり値を増やしていく
			m_fKakari[horse_no] += fStressVal;
		}

		// Ｂボタン押し或いは Ａボタンシングル押し以外の場合
		else if (!m_inGene.isNowMotOsaeS(horse_no) && !m_inGene.isNowMotOsaeL(horse_no)) {

			// Cooling applies only when no restraint motion is playing; harmony 75 gives 7 per
			// frame by integer division. While a restraint motion plays without restraint input,
			// the value stays unchanged.
			int	decVal = iHarmony / 10;

			// かかり値をクールダウンしていく
			m_fKakari[horse_no] -= decVal;
		}

		// 上限と下限を制御する
		m_fKakari[horse_no] = Define.LimitRange(m_fKakari[horse_no], 0.0f, MAX_COND_PARA);
	}

	//--------------------------------------------------------------------------
	// かかり値を上げていく隠しパラメータ
	//--------------------------------------------------------------------------
	private float GetKakariIncVal(int horse_no)
	{
		// Speed is mapped linearly so that easy speed gives 1 and maximum speed gives 3, then
		// multiplied by (150 - harmony) * 2.
		float	fSpd = CHorseSpeed.Instance().GetRunSpd(horse_no);
		float	fEasySpd = CHorseSpeed.Instance().GetEasySpd(horse_no);
		float	fMaxSpd = CHorseSpeed.Instance().GetMaxSpd(horse_no);

		int		iHarmony = m_inInitData.getHorseAtt(horse_no).harmony;

		// スピードに関する値（最速を3.0、流すスピードを1.0とする）
		float	fSpdVal = ((fSpd-fEasySpd) / (fMaxSpd-fEasySpd)) * (2.0f)+(1.0f);

		// 入力感度パラメータによるかかり値を決定
		float	fIncVal = ((150 - iHarmony) * (2)) * fSpdVal;

		// Example: harmony 100 at a speed halfway between easy and maximum gives (50 * 2) * 2 =
		// 200. Speeds below easy give a factor below 1, and harmony above 150 makes the increment
		// negative.
		return fIncVal;
	}

	//--------------------------------------------------------------------------
	// 気力の制御
	//--------------------------------------------------------------------------
	private void ControlGuts(int horse_no)
	{
		// 折角だから先に読んどく
		int iKyousei = m_inInitData.getHorseAtt(horse_no).fight;
		int iPatience = m_inInitData.getHorseAtt(horse_no).patience;
		bool bWhip = m_inGene.isNowMotWhip(horse_no);
		bool bShigoki = m_inGene.isNowMotShigoki(horse_no);

		// つつかれて悩んでいたら気力が上がりやすい
		if (m_bTutukareFlg[horse_no]) {
			// Each trigger adds (fight - (patience - 30)) * 2; fight 60 and patience 50 give (60 -
			// 20) * 2 = 80, and a horse jostled and boxed in on the same update gets it twice.
			this.m_fGuts[horse_no] += ((float)iKyousei - (iPatience - (WHIP_PENALTY_FRAME))) * (2);
		}

		// つつかれて悩んでいたら気力が上がりやすい（つつまれてる奴も同じにしとく）
		if (m_bTutumareFlg[horse_no]) {
			m_fGuts[horse_no] += ((float)iKyousei - (iPatience - (WHIP_PENALTY_FRAME))) * (2);
		}

		// 他馬に当たられたなら
		if (isHitOtherHorse(horse_no)) {
			// A contact, in its first update only, adds fight + patience - 60; for example 60 + 50
			// - 60 = 50.
			m_fGuts[horse_no] += ((float)iKyousei + (iPatience - (WHIP_PENALTY_FRAME * 2)));
		}

		// ムチか鞭をしている状態なら気力が上がりやすい（ハート制御中以外は気力が上がりにくい）
		if (bWhip || bShigoki) {
			CHorseSpeed horseSpeed = CHorseSpeed.Instance();
			// Whipping or pushing adds fight * 0.04 per frame (2.4 for fight 60), unless
			// isLimitedHerdSpeed reports true.
			if (!horseSpeed.isLimitedHerdSpeed(horse_no)) {
				m_fGuts[horse_no] += ((float)iKyousei * 0.04f);
			}
		}

		// かかりが基礎値未満で、ムチを入れる真似してない時に落とす
		if (m_fKakari[horse_no] < STRESS_BASE_VAL
			&& !bWhip && !bShigoki) {
			// Neither this 7-per-frame decay nor a negative gain can take guts under the starting
			// guts, because of the clamp below.
			m_fGuts[horse_no] -= GUTS_DOWN_FRAME;
		}

		// 上限と下限を制御する
		m_fGuts[horse_no] = Define.LimitRange(m_fGuts[horse_no], this.m_fInitGuts[horse_no], MAX_COND_PARA);
	}

	//--------------------------------------------------------------------------
	// 気力の初期値を返す
	//--------------------------------------------------------------------------
	private float GetInitGuts(int horse_no)
	{
		// 折角だから先に読んどく
		int	iKyousei = m_inInitData.getHorseAtt(horse_no).fight;
		int	iPatience = m_inInitData.getHorseAtt(horse_no).patience;

		// テンションの状態によって補正させる
		int	iInitGuts = this.m_iInitGutsTbl[(int)this.m_inGene.GetPdkCond(horse_no)];

		// Example: fight 60, patience 40 and multiplier 10 give ((60 + 20) / 50) * 10 = 16, which
		// is then clamped to 0..999.
		float	fInitGuts = (((float)iKyousei + ((float)iPatience / 2.0f)) / 50.0f) * iInitGuts;

		// 上限と下限を制御する
		fInitGuts = Define.LimitRange(fInitGuts, 0.0f, MAX_COND_PARA);

		return fInitGuts;
	}

	//--------------------------------------------------------------------------
	// 競り制御
	// 競っている相手馬を決定する
	//--------------------------------------------------------------------------
	private void ControlComp(int horse_no)
	{
		// 残り距離が残り戦況距離よりも遠いなら考慮しない
		if (COMP_DIST < m_inGene.GetRestDist(horse_no)) {
			// Outside the last 800 m the previous rival value is left unchanged.
			return;
		}

		// 相手馬情報を得るフレームではないなら何もしない
		if (!m_inProcessUnit.is24FrameProcessTiming(horse_no)) {
			// Between sampling updates the previous choice is kept.
			return;
		}

		// Guts under 500 on a sampling update clears the rival to -1.
		int		iCompHorseNo = -1;

		// 気力は500以上ないとチェックしない
		if (GUTS_NEED_KIAI_COMP <= m_fGuts[horse_no])
		{
			// The nearest candidate wins, starting from a 100 m limit. A candidate must not be
			// cancelled, must differ from this horse, must have tegotae above 0, and must have a
			// nonzero area_buf entry after GetAroundInfo for this horse.
			float fMinDist = 100.0f;

			m_inGene.GetAroundInfo(horse_no, 3.276f, 3.276f,
										1.82f,
										1.82f);

			for (int i = 0; i < m_inGene.GetHorseNum(); i++)
			{
				// 存在していない馬は無視
				if (m_inGene.isCancel(i)) {
					continue;
				}

				// 自分は無視
				if (i == horse_no) {
					continue;
				}

				// テコタエ中でないなら無視
				if (0 >= CHorseTegotae.Instance().GetTegotae(i)) {
					continue;
				}

				// この馬から見て、ｉが周囲にいるなら
				if (CGeneralPurpose.area_buf[i] != 0) {

					// Strict comparison, so the lower horse number wins a tie.
					float fDist = this.GetDistBetween2Horse(horse_no, i);

					if (fDist < fMinDist) {
						iCompHorseNo = i;
						fMinDist = fDist;
					}
				}
			}
		}

		// 競っている馬番号を設定
		m_iCompHorseNo[horse_no] = iCompHorseNo;
	}


	//--------------------------------------------------------------------------
	// よれ発生チェック
	//--------------------------------------------------------------------------
	private void CheckYoreHappen(int horse_no)
	{
		// An active drift blocks every new check until YoreRecoverControl ends it.
		if (YORE.NON != m_eNowYore[horse_no]) {
			return;
		}

		YORE eNewYore = YORE.NON;
		float fRestDist = m_inGene.GetRestDist(horse_no);

		// At most one one-shot check runs per call, in order. The speed-over and corner checks
		// share the same distance condition, so they run on successive calls.
		if (!m_bStartYoreCheckFlg[horse_no]) {
			if (CMotionMain.Instance().isStartMotEnd(horse_no)) {
				m_bStartYoreCheckFlg[horse_no] = true;
				eNewYore = CheckYoreAfterStart(horse_no);
			}
		}
		else if (!m_bFastYoreCheckFlg[horse_no]) {
			if (fRestDist < m_inGene.GetStraightDist()) {
				m_bFastYoreCheckFlg[horse_no] = true;
				eNewYore = CheckYoreSpeedOver(horse_no);
			}
		}
		else if (!m_bCurveYoreCheckFlg[horse_no]) {
			if (fRestDist < m_inGene.GetStraightDist()) {
				m_bCurveYoreCheckFlg[horse_no] = true;
				eNewYore = CheckYoreCornerHiki(horse_no);
			}
		}
		else if (!m_bWhipYoreCheckFlg[horse_no]) {
			// Once in range, the first-whip check also waits for an actual whip.
			if (fRestDist < m_inGene.GetStraightDist()
				&& CMotionStatus.Instance().isExecWhip(horse_no))
				{
					m_bWhipYoreCheckFlg[horse_no] = true;
					eNewYore = CheckYoreFirstWhip(horse_no);
				}
		}

		// ムチ->よれ
		if (YORE.NON == eNewYore) {
			// If no one-shot check produced a drift, any whipping frame may still cause one:
			// tegotae-empty is tried first, then gauge-empty.
			if (CMotionStatus.Instance().isExecWhip(horse_no)) {
				eNewYore = CheckYoreTegotaeEmpty(horse_no);
				if (YORE.NON == eNewYore) {
					eNewYore = CheckYoreWhipGaugeEmpty(horse_no);
				}
			}
		}

		// Recovery needs 30 + (100 - patience) frames of correct pulling or 1 + (100 - patience) /
		// 20 correct whips, both doubled for a large drift; patience 60 gives 70 frames or 3
		// whips.
		if (YORE.NON != eNewYore)
		{
			// とりあず、精神力が高いほど回復しやすいようにしとく
			int iPatience = m_inInitData.getHorseAtt(horse_no).patience;
			// 回復時間とムチの回数は精神力によって変動する
			this.m_iYoreRecoveryTime[horse_no] = WHIP_PENALTY_FRAME + (100 - iPatience);
			this.m_iYoreRecoveryWhipNum[horse_no] = 1 + (100 - iPatience) / 20;

			// 大きいよれの方なら２倍
			if(YORE.LEFT_L == eNewYore || YORE.RIGHT_L == eNewYore)
			{
				this.m_iYoreRecoveryTime[horse_no] *= 2;
				this.m_iYoreRecoveryWhipNum[horse_no] *= 2;
			}

			// よれ状態になったカウントをインクリメント
			this.m_iYoreNum[horse_no]++;
			// 残り戦況状態ならインクリメント
			if (COMP_DIST >= m_inGene.GetRestDist(horse_no)) {
				// Final-stretch drift count, with a rest distance of 800 or less.
				this.m_iSpartYoreNum[horse_no]++;
			}
		}

		m_eNowYore[horse_no] = eNewYore;

	}

	//--------------------------------------------------------------------------
	// よれ回復制御
	//--------------------------------------------------------------------------
	private void YoreRecoverControl(int horse_no)
	{
		// 何かしらのよれ状態になっていたら
		if (YORE.NON != m_eNowYore[horse_no]) {

			bool bRecover = false;

			CActionStatus.ACT_LR_PULL nowPullSta = m_inActionStatus.GetNowLR_PullSta(horse_no);
			CActionStatus.ACT_WHIP_HOLD isWhipHold = m_inActionStatus.GetWhipHold(horse_no);

			// 左寄れの場合、右ひきしてたら減らす
			if (m_eNowYore[horse_no] == YORE.LEFT_L || m_eNowYore[horse_no] == YORE.LEFT_S)
			{
				// A left drift is worked off by pulling right (time counter) and by whipping with
				// hold NONE (whip counter).
				if( nowPullSta == CActionStatus.ACT_LR_PULL.MIGIHIKI_L ||
					nowPullSta == CActionStatus.ACT_LR_PULL.MIGIHIKI_S)
						{
							m_iYoreRecoveryTime[horse_no] -= 1;
						}

				if( CMotionStatus.Instance().isExecWhip(horse_no) &&
					isWhipHold == CActionStatus.ACT_WHIP_HOLD.NONE )
					{
						m_iYoreRecoveryWhipNum[horse_no] -= 1;
					}
			}

			// 右寄れの場合、左ひきしてたら減らす
			if(m_eNowYore[horse_no] == YORE.RIGHT_L || m_eNowYore[horse_no] == YORE.RIGHT_S) 
			{
				// A right drift needs a left pull and whipping with hold R.
				if( nowPullSta == CActionStatus.ACT_LR_PULL.HIDARIHIKI_L ||
					nowPullSta == CActionStatus.ACT_LR_PULL.HIDARIHIKI_S)
						{
							m_iYoreRecoveryTime[horse_no] -= 1;
						}

				if( CMotionStatus.Instance().isExecWhip(horse_no) &&
					isWhipHold == CActionStatus.ACT_WHIP_HOLD.R )
					{
						m_iYoreRecoveryWhipNum[horse_no] -= 1;
					}
			}


			// 回復したフラグをたてる
			if (0 >= m_iYoreRecoveryTime[horse_no]
				|| 0 >= m_iYoreRecoveryWhipNum[horse_no]) {
				// Either counter at 0 ends the drift; a fresh contact, in its first update, ends
				// it as well.
				bRecover = true;
			}

			// 他馬に当たられたなら
			if (this.isHitOtherHorse(horse_no)) {
				bRecover = true;
			}

			// 回復処理
			if (bRecover) {
				// Both counters are zeroed, so the next drift starts from the values
				// CheckYoreHappen sets.
				m_eNowYore[horse_no] = YORE.NON;
				m_iYoreRecoveryTime[horse_no] = 0;
				m_iYoreRecoveryWhipNum[horse_no] = 0;
			}
		}
	}

	//--------------------------------------------------------------------------
	// スタート後よれるか
	//--------------------------------------------------------------------------
	// スタートのモーションが終わった時にチェック（現在はよれない）
	private YORE CheckYoreAfterStart(int horse_no)
	{
		// Always returns NON, so the start check only uses up its one-shot flag.
		YORE eRet = YORE.NON;

		return eRet;
	}

	//--------------------------------------------------------------------------
	// 行きたがりチェック
	//--------------------------------------------------------------------------
	// 現在の速度がベストの速度を超えているとよれる可能性あり
	private YORE CheckYoreSpeedOver(int horse_no)
	{
		if (m_inGene.isStraight()) {
			return YORE.NON;
		}

		// The chance is (100 - power) * 0.1 plus the speed excess over best speed in percent,
		// clamped to 0..1; power 70 gives at most 3 + 1 = 4. On a straight it returns early, and
		// the one-shot flag the caller already set is spent anyway.
		YORE eRet = YORE.NON;

		// 力パラメータに依存させる
		int iPower = m_inInitData.getHorseAtt(horse_no).power;

		// 現在の速度
		float fRunSpd = CHorseSpeed.Instance().GetRunSpd(horse_no);

		// 現在のベストの速度（距離基準値）
		float fBestSpd = CHorseSpeed.Instance().GetBestSpd(horse_no);

		// 現在の速度から、今出せるベストの速度を何％オーバーしてるか
		float fOverPer = (fRunSpd / fBestSpd) * (100.0f) - (100.0f);

		// 0～1 に収める
		fOverPer = Define.LimitRange(fOverPer, 0.0f, 1.0f);

		// よれる確率
		float fPer = (100.0f - iPower) * (0.1f) + fOverPer;

		// 確率ですぐに発動か判断する
		if(Define.PerCheck(fPer))
		{
			// 内ラチ通過向き
			int iRotate = m_inInitData.GetRotateInfo();

			// Rotate info 1 gives a small left drift; any other value gives a small right drift.
			eRet = (iRotate == 1) ?
						YORE.LEFT_S : YORE.RIGHT_S;
		}

		return eRet;
	}

	//--------------------------------------------------------------------------
	// カーブ寄れチェック
	//--------------------------------------------------------------------------
	// 内ラチ通過向きに応じて右・左ひきされたら寄れる
	private YORE CheckYoreCornerHiki(int horse_no)
	{
		// On a straight the caller's one-shot flag is still spent, so the corner check is not
		// retried.
		if (m_inGene.isStraight()) {
			return YORE.NON;
		}

		YORE eRet = YORE.NON;
		bool bHikiOK = false;

		CActionStatus.ACT_LR_PULL ePull = m_inActionStatus.GetNowLR_PullSta(horse_no);

		int iRotate = m_inInitData.GetRotateInfo();

		// Only a right pull with rotate 1, or a left pull with rotate 0, qualifies; other rotate
		// values never do.
		if (iRotate == 1)
		{
			if (CActionStatus.ACT_LR_PULL.MIGIHIKI_L == ePull
				|| CActionStatus.ACT_LR_PULL.MIGIHIKI_S == ePull)
			{
				bHikiOK = true;
			}
		}

		if (iRotate == 0)
		{
			if (CActionStatus.ACT_LR_PULL.HIDARIHIKI_L == ePull
				|| CActionStatus.ACT_LR_PULL.HIDARIHIKI_S == ePull)
			{
				bHikiOK = true;
			}
		}

		// The chance is (100 - power) * 0.1, so power 70 gives 3; the drift goes toward the pulled
		// side.
		if (bHikiOK)
		{
			// 力パラメータに依存させる
			int iPower = m_inInitData.getHorseAtt(horse_no).power;

			// 力が高いほど確率低く
			float fPer = (100 - iPower) * (0.1f);

			// 確率で判断
			if(Define.PerCheck(fPer))
			{
				// 内ラチ通過向きに応じて
				eRet = (iRotate == 1)?
							// 小さい右寄れ
							YORE.RIGHT_S :
							// 小さい左寄れ
							YORE.LEFT_S;
			}
		}

		return eRet;
	}

	//--------------------------------------------------------------------------
	// 鞭場チェック
	//--------------------------------------------------------------------------
	// 初回ムチ時に、ムチの手と逆の手だったら最初の一回だけ寄る
	private YORE CheckYoreFirstWhip(int horse_no)
	{
		if (m_inGene.isStraight()) {
			return YORE.NON;
		}

		YORE eRet = YORE.NON;

		// 加速力パラメータに依存させる
		int iAccel = m_inInitData.getHorseAtt(horse_no).accel;

		// 加速力が高いほど確率低く
		float fPer = (100 - iAccel) * (0.1f);

		// 確率で判断
		if(Define.PerCheck(fPer))
		{
			// A right-hand whip gives a small left drift; any other hold, NONE included, gives a
			// small right drift. The chance is (100 - accel) * 0.1.
			CActionStatus.ACT_WHIP_HOLD eWhipHold = m_inActionStatus.GetWhipHold(horse_no);

			// 右ムチしてたら左寄れ
			eRet = (eWhipHold == CActionStatus.ACT_WHIP_HOLD.R)?
						YORE.LEFT_S :
						YORE.RIGHT_S;
		}

		return eRet;
	}

	//--------------------------------------------------------------------------
	// 手応えゼロチェック
	//--------------------------------------------------------------------------
	// 手応えゼロの時ムチの手と逆の手になっていると、だんだん大きい方から寄る
	private YORE CheckYoreTegotaeEmpty(int horse_no)
	{
		YORE eRet = YORE.NON;

		// 手応えゼロでないなら何もしない
		int iTegotae = CHorseTegotae.Instance().GetTegotae(horse_no);
		// Only an exactly empty tegotae qualifies; patience 50 then gives a chance of 20.
		if (0 != iTegotae) {
			return eRet;
		}

		CActionStatus.ACT_WHIP_HOLD eWhipHold = m_inActionStatus.GetWhipHold(horse_no);

		// 精神力を低い値で加算（乱数で低くすぎないように）
		int iPatience = m_inInitData.getHorseAtt(horse_no).patience;
		float fPer = (100 - iPatience) * (0.4f);

		// 確率で判断
		if(Define.PerCheck(fPer))
		{
			eRet = (eWhipHold == CActionStatus.ACT_WHIP_HOLD.R)?
						// 右ムチなら左寄れ
						YORE.LEFT_S :
						YORE.RIGHT_S;
		}

		return eRet;
	}

	//--------------------------------------------------------------------------
	// ムチゲージゼロチェック
	//--------------------------------------------------------------------------
	// ムチゲージゼロの時ムチの手と逆の手になっていると、だんだん大きい方から寄る
	private YORE CheckYoreWhipGaugeEmpty(int horse_no)
	{
		YORE eRet = YORE.NON;
		
		// ゲージ０でないなら何もしない
		if (0 < m_iWhipTarget_1[horse_no]) {
			// Uses the first target rather than the shown gauge, so it qualifies as soon as the
			// drain empties the target while the shown value may still be falling; fight 50 gives
			// a chance of 20.
			return eRet;
		}

		CActionStatus.ACT_WHIP_HOLD eWhipHold = m_inActionStatus.GetWhipHold(horse_no);

		// 鞭場チェックで使っている強度パラメータを選択（乱数で低くすぎないように）
		int iKyousei = m_inInitData.getHorseAtt(horse_no).fight;
		float fPer = (100 - iKyousei) * (0.4f);
		
		// 確率で判断
		if(Define.PerCheck(fPer))
{
			eRet = (eWhipHold == CActionStatus.ACT_WHIP_HOLD.R)?
						YORE.LEFT_S :
						YORE.RIGHT_S;
		}
		
		return eRet;
	}

	//--------------------------------------------------------------------------
	// かかり、やれチェック
	//--------------------------------------------------------------------------
	private void CheckKakariYanasiHappen(int horse_no)
	{
		// A latched state is not re-evaluated and ends only through KakariYanasiRecoverControl, so
		// each episode is counted once.
		if (COND.KAKARI == m_eNowKakariYanasi[horse_no] || COND.YARUKINASI == m_eNowKakariYanasi[horse_no]) {
			return;
		}

		COND eNewKY = COND.NORMAL;

		float fKakariLine = KAKARI_BASE_VAL;

		// かかり癖があるなら基礎値を低く
		if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.KAKARIGUSE)) {
			fKakariLine -= KAKARIGUSE_INF;
		}

		// かかり値がかかり基礎値を超えているなら
		if (m_fKakari[horse_no] >= fKakariLine) {
			// Threshold check first; the contact checks below can overwrite this result either
			// way.
			eNewKY = COND.KAKARI;
		}

		// 気力判定
		if (m_fGuts[horse_no] < YARUKINASI_GUTS){
			// YARUKINASI from low guts is possible only when the threshold already gave KAKARI.
			int iKyousei = m_inInitData.getHorseAtt(horse_no).fight;
			// かかり中
			if (eNewKY == COND.KAKARI) {
				float fPer = (120 - iKyousei) * (0.5f);
				if (Define.PerCheck(fPer)) {
					eNewKY = COND.YARUKINASI;
				}
			}
		}

		// ぶつかられた時（89 フレーム中　最初のフレーム）の共通処理
		if (this.isHitOtherHorse(horse_no)) {
			// 当たり勝ちなら
			if (isHitWin(horse_no)) {
				// A won contact may start KAKARI with chance (100 - harmony) * 0.2, and a lost one
				// YARUKINASI with (100 - fight) * 0.3, each halved when HAGANE is active; harmony
				// 50 gives 10.
				int iHarmony = m_inInitData.getHorseAtt(horse_no).harmony;
				float fPer = (100 - iHarmony) * 0.2f;
				if (CAbility.Instance().isAbiGo(horse_no, HorseTable.ABI.HAGANE)) {
					fPer /= 2.0f;
				}
				if (Define.PerCheck(fPer)) {
					eNewKY = COND.KAKARI;
					// Marks the window so that GetCondition stops showing HIT_WIN/HIT_LOSE and
					// shows the latched state instead.
					this.m_bNotHitWinCheckFlg[horse_no] = true;
				}
			}
			// 当たり負けなら
			else {
				int iKyousei = m_inInitData.getHorseAtt(horse_no).fight;
				float fPer = (100 - iKyousei) * (0.3f);
				if (CAbility.Instance().isAbiGo(horse_no, HorseTable.ABI.HAGANE)) {
					fPer /= 2.0f;
				}
				if (Define.PerCheck(fPer)) {
					eNewKY = COND.YARUKINASI;
					this.m_bNotHitWinCheckFlg[horse_no] = true;
				}
			}
		}

		// かかり癖の時はやれにはならない
		if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.KAKARIGUSE)
			&& (eNewKY == COND.YARUKINASI)) {
				// KAKARIGUSE turns any YARUKINASI into KAKARI, including one from a lost contact.
				eNewKY = COND.KAKARI;
			}

		// 回復条件に引っかかるなら即回復させてしまう
		if (COND.KAKARI == eNewKY) {
			// A new KAKARI is dropped on the spot when guts is already 950 or more or the horse
			// runs at or above the medium overpace speed; a new YARUKINASI is dropped when guts is
			// 500 or more.
			if (KAKARI_RECOV_GUTS <= m_fGuts[horse_no]) {
				eNewKY = COND.NORMAL;
				this.m_bNotHitWinCheckFlg[horse_no] = false;
			}
			else if(CHorseSpeed.Instance().GetRunSpd(horse_no) >= CHorseSpeed.Instance().GetOverPaceSpd_M(horse_no)) {
				eNewKY = COND.NORMAL;
				this.m_bNotHitWinCheckFlg[horse_no] = false;
			}
		}
		else if (COND.YARUKINASI == eNewKY && YARUKINASI_RECOV_GUTS <= m_fGuts[horse_no]) {
			eNewKY = COND.NORMAL;
			this.m_bNotHitWinCheckFlg[horse_no] = false;
		}

		// 回復タイム
		if (COND.KAKARI == eNewKY) {
			int iHarmony = m_inInitData.getHorseAtt(horse_no).harmony;
			// Example: with iRand 40 the countdown is (90 + 130 - 40) * 6 = 1080; yarukinasi draws
			// its roll from fight instead of harmony.
			int iRand = Define.RandExc(iHarmony) + 1;
			this.m_iKY_RecoveryCount[horse_no] = (HIT_NOT_FRAME + (130 - iRand)) * KAKARI_RECOV_VAL;
		}
		else if (COND.YARUKINASI == eNewKY) {
			int iKyousei = m_inInitData.getHorseAtt(horse_no).fight;
			int iRand = Define.RandExc(iKyousei) + 1;
			this.m_iKY_RecoveryCount[horse_no] = (HIT_NOT_FRAME + (130 - iRand)) * KAKARI_RECOV_VAL;
		}

		// かかり、やれになった回数カウントをインクリメント
		if (COND.KAKARI == eNewKY) {
			this.m_iKakariCnt[horse_no]++;
		}
		else if (COND.YARUKINASI == eNewKY) {
			this.m_iYarukinasiCnt[horse_no]++;
		}

		// Writes NORMAL as well, which leaves the horse unlatched.
		this.m_eNowKakariYanasi[horse_no] = eNewKY;
	}

	//--------------------------------------------------------------------------
	// かかり、やれ回復制御
	//--------------------------------------------------------------------------
	private void KakariYanasiRecoverControl(int horse_no)
	{
		// かかり、やれ状態なら回復カウントダウン開始
		if (COND.KAKARI == this.m_eNowKakariYanasi[horse_no] || COND.YARUKINASI == m_eNowKakariYanasi[horse_no])
		{
			// かかり状態、やる気ない状態の継続秒数カウントを積算
			if (COND.KAKARI == m_eNowKakariYanasi[horse_no]) {
				// Time is added before the recovery test, so the last frame of an episode is
				// included.
				this.m_dKakariTime[horse_no] += this.m_inTime.GetFrameTime();
			}
			else if (COND.YARUKINASI == m_eNowKakariYanasi[horse_no]) {
				this.m_dYarukinasiTime[horse_no] += this.m_inTime.GetFrameTime();
			}

			// KAKARI recovers at 6 per frame with the single restraint, 3 with the double
			// restraint and 2 without restraint; YARUKINASI always recovers at 6. A count of 1140
			// therefore lasts 190, 380 or 570 frames.
			int iRecovVal = KAKARI_RECOV_VAL;

			// Ａボタンダブル押し
			if (COND.KAKARI == m_eNowKakariYanasi[horse_no]) {
				if (m_inGene.isNowMotOsaeL(horse_no)) {
					iRecovVal /= 2;
				}
				// Ａボタンシングル押し以外の場合
				else if (!m_inGene.isNowMotOsaeS(horse_no)) {
					iRecovVal /= 3;
				}
			}

			// クールダウンカウンタから指定値減らす
			m_iKY_RecoveryCount[horse_no] -= iRecovVal;


			// 以下の条件なら回復
			bool bRecover = false;

			// クールダウンカウンタが０になったら
			if (0 >= m_iKY_RecoveryCount[horse_no]) {
				bRecover = true;
			}

			// かかり状態で基礎気力値以上なら
			if (COND.KAKARI == m_eNowCond[horse_no] && KAKARI_RECOV_GUTS <= m_fGuts[horse_no]) {
				// These guts tests read the displayed condition, not the latched one, so they
				// apply only while the state is actually shown.
				bRecover = true;
			}
			// やる気なし状態で基礎気力値以上なら
			if (COND.YARUKINASI == m_eNowCond[horse_no] && YARUKINASI_RECOV_GUTS <= m_fGuts[horse_no]) {
				bRecover = true;
			}

			// 現在速度がハイペース基準以上なら回復
			if (CHorseSpeed.Instance().GetRunSpd(horse_no) >= CHorseSpeed.Instance().GetOverPaceSpd_M(horse_no)) {
				// Running at or above the medium overpace speed ends either state.
				bRecover = true;
			}

			// 回復であれば
			if (bRecover) {
				// Only a displayed KAKARI or YARUKINASI is reset here; any other display is left
				// to the next GetCondition.
				if (COND.KAKARI == m_eNowCond[horse_no] || COND.YARUKINASI == m_eNowCond[horse_no]) {
					m_eNowCond[horse_no] = COND.NORMAL;
				}
				m_eNowKakariYanasi[horse_no] = COND.NORMAL;
				m_fKakari[horse_no] = 0.0f;
				m_iKY_RecoveryCount[horse_no] = 0;
				// Starts the 60-frame grace period in which ControlKakari neither raises nor cools
				// the value.
				m_iKakariSafeCnt[horse_no] = KAKARI_SAFE_CNT;
			}
		}
	}

	//--------------------------------------------------------------------------
	// 各情報から調子を決定する
	//--------------------------------------------------------------------------
	// 調子チェックの優先順位リスト
	//  １．レボリューションチェック
	//  ２．当たれチェック
	//  ３．ムチ無効チェック
	//  ４．手応えゼロチェック
	//  ５．競りチェック
	//  ６．かかり、やれチェック
	//  ７．ペースチェック
	//  ８．位置取りチェック
	//  ９．普通
	private COND GetCondition(int horse_no)
	{
		// 現在速度
		float	fNowSpd = CHorseSpeed.Instance().GetRunSpd(horse_no);

		// 現在手応え値
		int		iNowTegotae = CHorseTegotae.Instance().GetTegotae(horse_no);

		// 手応え切れダメージ補正値
		int		iTegoreDec = CHorseTegotae.Instance().GetRoughTegotaeDec(horse_no);


		// レボリューション中なら「レボ」状態へ
		if (CRevolution.Instance().GetRevoSta() == CRevolution.REVO_STA.GO) {
			// Revolution overrides everything for every horse while its state is GO.
			return COND.REVO;
		}


		// ぶつかられ中ならのチェック
		if (!m_bNotHitWinCheckFlg[horse_no] && 0 < m_iHitCount[horse_no]) {
			// 今が通常状態以外なら、記憶しておく
			if (4 <= (uint)m_eNowCond[horse_no]) {
				// The numeric test keeps REVO and the HIT states out of m_eHitCond, so the saved
				// value is the condition before contact.
				m_eHitCond[horse_no] = m_eNowCond[horse_no];
			}

			// Shown for the whole 90-frame window unless a contact-triggered KAKARI/YARUKINASI has
			// set m_bNotHitWinCheckFlg.
			return (isHitWin(horse_no))? COND.HIT_WIN : COND.HIT_LOSE;
		}
		// ムチ無効状態チェック
		if (this.m_bWhipPenaltyFlg[horse_no]) {
			return COND.WHIP_OVER;
		}
		// 手応え値が０かチェック
		if (0 == iNowTegotae)
		{
			// 選手の能力に応じて手応え切れ具合位を決定
			if (1.0f != CHorseSpeed.Instance().GetSect3Rate(horse_no)) {
				// Exact float comparison: any GetSect3Rate other than exactly 1.0 gives the milder
				// TEGOTAE_SLIGHT.
				return COND.TEGOTAE_SLIGHT;
			}
			return COND.TEGOTAE_END;
		}
		// 競りチェック
		if (this.isCompOtherHorse(horse_no))
		{
			// With a rival, the holder of the win flag stays COMP_WIN while its real speed is at
			// least the rival's minus 70. The other horse stays COMP_LOSE while its real speed is
			// at most the rival's plus 70. Outside that margin the check falls through; for
			// example 500 against 560 still shows COMP_WIN.
			float fMyRealSpd = CHorseSpeed.Instance().GetRealSpd(horse_no);
			float fCompRealSpd = CHorseSpeed.Instance().GetRealSpd(m_iCompHorseNo[horse_no]);

			if (this.isCompWin(horse_no))
			{
				// 70cm後ろで競り、負けに入る
				if (fMyRealSpd >= fCompRealSpd - (70.0f))
					return COND.COMP_WIN;
			}
			else
			{
				// 70cm前で競り、勝ちに入る
				if (fMyRealSpd <= fCompRealSpd + (70.0f))
					return COND.COMP_LOSE;
			}
		}
		// かかり状態チェック
		if (m_eNowKakariYanasi[horse_no] != COND.NORMAL) {
			// Latched KAKARI or YARUKINASI.
			return m_eNowKakariYanasi[horse_no];
		}
		// 気力が気合い乗りまで上がってしまった時のチェック
		if (this.m_fGuts[horse_no] > GUTS_NEED_KIAI_COMP) {
			return COND.KIAI;
		}
		// ハイペースチェック
		if (fNowSpd > CHorseSpeed.Instance().GetOverPaceSpd_L(horse_no)) {
			// In the last 800 m the high-pace checks report KIAI instead.
			return (m_inGene.GetRestDist(horse_no) <= COMP_DIST)? COND.KIAI : COND.OVERPACE_L;
		}
		if (fNowSpd > CHorseSpeed.Instance().GetOverPaceSpd_M(horse_no)) {
			return (m_inGene.GetRestDist(horse_no) <= COMP_DIST)? COND.KIAI : COND.OVERPACE_M;
		}
		// 荒れ馬場です
		if (m_inGene.isRoughRangeRun(horse_no)) {
			// 荒れ馬場適性で継続できるか
			if (CAbility.Instance().isAbiFinished(horse_no, HorseTable.ABI.AREBABA_BATU)) {
				// ROUGH_LOSE, whether from the ability or from a tegotae decrease above 10000,
				// keeps m_bRoughLoseFlg true for the rest of the race.
				m_bRoughLoseFlg[horse_no] = true;
				return COND.ROUGH_LOSE;
			} else if (CAbility.Instance().isAbiFinished(horse_no, HorseTable.ABI.AREBABA_MARU)
						|| CAbility.Instance().isAbiFinished(horse_no, HorseTable.ABI.AREBABA_MARUMARU)) {
				return COND.ROUGH_WIN;
			}

			// 手応え切れでダメージはまだ与えない
			if (ROUGH_LOSE_TEGOTAE >= iTegoreDec) {
				return COND.ROUGH_WIN;
			}
			else {
				m_bRoughLoseFlg[horse_no] = true;
				return COND.ROUGH_LOSE;
			}
		}
		// テンポ速いチェック
		if (STRESS_BASE_VAL <= m_fKakari[horse_no]) {
			// Checked after the kakari latch, so it shows only while kakari is 450 or more,
			// nothing above has matched and no state is latched.
			return COND.STRESS;
		}
		// ペースアップチェック
		if (fNowSpd > CHorseSpeed.Instance().GetOverPaceSpd_S(horse_no)) {
			return (m_inGene.GetRestDist(horse_no) <= COMP_DIST)? COND.KIAI : COND.OVERPACE_S;
		}
		// 位置どりチェック
		if (m_inItidori.isItidoriNeverHabit(horse_no)
			&& 200.0f <= CHorseMove.Instance().GetDist(horse_no)
			&& COMP_DIST <= m_inGene.GetRestDist(horse_no)) {
			// Position complaints apply only after the first 200 m and with at least 800 m still
			// to go.
			return COND.HUMAN;
		}
		if (!m_inItidori.isItidoriSameHabit(horse_no)
			&& 200.0f <= CHorseMove.Instance().GetDist(horse_no)
			&& COMP_DIST <= m_inGene.GetRestDist(horse_no)) {
			return COND.YAYA_HUMAN;
		}

		// 手応え十分チェック
		if (COMP_DIST >= m_inGene.GetRestDist(horse_no)
			&& 700000 <= CHorseTegotae.Instance().GetTegotae(horse_no)) {
				// Full tegotae shows only in the last 800 m with tegotae of 700000 or more;
				// everything else ends as NORMAL.
				return COND.TEGOTAE_MAX;
		}

		// 通常です
		return COND.NORMAL;
	}

	//--------------------------------------------------------------------------
	// ２点間の距離を求める
	//--------------------------------------------------------------------------
	private float GetDistBetween2Horse(int horse_no1, int horse_no2)
	{
		// 2点間の距離
		float fdx = CHorseMove.Instance().GetX_far(horse_no1);
		float fdz = CHorseMove.Instance().GetDist(horse_no1);
		float fex = CHorseMove.Instance().GetX_far(horse_no2);
		float fez = CHorseMove.Instance().GetDist(horse_no2);

		float fAbsX = Mathf.Abs(fex - fdx);
		float fAbsZ = Mathf.Abs(fez - fdz);
		// Straight-line distance that uses lateral X and distance run as the two axes.
		float fMeter = Mathf.Sqrt(Mathf.Pow(fAbsX, 2.0f) + Mathf.Pow(fAbsZ, 2.0f));

		return fMeter;
	}

	//--------------------------------------------------------------------------
	// 適性用の情報を記録する
	//--------------------------------------------------------------------------
	private void RecordForAbi(int horse_no)
	{
		// ムチ入力状態を記録
		if (CMotionStatus.Instance().isExecWhip(horse_no)) {
			// Adds 1 for each update with isExecWhip true; finished horses are not recorded
			// because MainOnFrame skips them.
			m_iWhipCnt[horse_no]++;
		}

		//　スタートの 200m 過ぎたか
		if (200 <= CHorseMove.Instance().GetDist(horse_no)) {
			// ムチ入力を記録（スタートの 200m 後に使う）
			if (CMotionStatus.Instance().isExecWhip(horse_no)) {
				m_iWhipCntExcStart[horse_no]++;
			}
		}
	}

	//--------------------------------------------------------------------------
	// BelnelinData にデータを格納する
	//--------------------------------------------------------------------------
	private void SetDataForBelnelinData()
	{
		int playerID = m_inInitData.GetPlayerID();
		float fPlayerRestDist = m_inGene.GetRestDist(playerID);

		// プレイヤーが残り戦況なら
		if (COMP_DIST >= fPlayerRestDist) {

			// 一度だけムチ限界値を決定しとく
			if (!m_WhipMaxDecided) {
				// ムチ限界値きめとる
				m_WhipGaugeMax[playerID] = WHIP_GAUGE_MAX * m_inTeData.GetWhip() / 100;
				// Integer rescale: GetWhip 80 gives 2500 * 80 / 100 = 2000, and the shown gauge is
				// clamped to the new capacity on the next ControlWhipGauge.
				m_WhipMaxDecided = true;
			}

			// ムチゲージ
			char cWhip = (char)(this.m_iWhipGaugeRest[playerID] * 100 / WHIP_GAUGE_MAX);
			// The percentage is taken against WHIP_GAUGE_MAX rather than the rescaled capacity, so
			// a full 2000 gauge is sent as 80. The value is written only in the last 800 m.
			m_inTeData.SetWhip(cWhip);
		}

		// 調子計器
		CondMeterData stCondMeterData = m_inTeData.GetCondMeterData(); ;
		CondMeter stCondMeter = null;

		// 通常状態の時は、スタートで好スタートだったり出遅れしたかも計器情報として出した方がいい
		if (0 == m_inGene.GetStartCount() && !CMotionMain.Instance().isStartMotEnd(playerID)) {
			int iStartType = m_inStart.GetStartType(playerID);
			// While the start count is 0 and the start motion has not ended, the meter shows the
			// start result at index 25 + start type, which must stay within the table's 30
			// entries.
			stCondMeter = s_stCondMeter[(int)COND.NORMAL + iStartType + 1];
		} else {
			// Otherwise the meter shows the entry for the displayed condition.
			stCondMeter = s_stCondMeter[(int)m_eNowCond[playerID]];
		}

		stCondMeterData.eBackColor = stCondMeter.eBackColor;
		stCondMeterData.String = stCondMeter.String;
		stCondMeterData.StringColor	= stCondMeter.StringColor;

		// The meter data is fetched, updated in three fields and written back every frame.
		m_inTeData.SetCondMeterData(stCondMeterData);
	}

}	// end of CHorseCondition class
