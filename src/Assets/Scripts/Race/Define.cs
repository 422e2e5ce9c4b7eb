/*
 * Collects the race's shared constants and small static helpers: screen and horse sizes, frame
 * timing, animation bit flags, state and motion enums, random-number wrappers over
 * UnityEngine.Random, range clamps and checks, rounding and weighted averaging. The only state
 * here is the seed handed to UnityEngine.Random and the RAD and DEG factors, which are computed
 * from PI.
 */
using System;
using UnityEngine;

public class Define
{
	public const float HRS_SPEED_ADJUST = 1f;

	//汎用
	public const bool ON  = true;
	public const bool OFF = false;
	public const int X_POS_MAX = (802); //画面サイズの横幅
	public const int Y_POS_MAX = (602); //画面サイズの縦幅

	//前ジョッキー首の座標
	public const int X_POS_JKY_HEAD = 400; //前ジョッキー首のX座標
	public const int Y_POS_JKY_HEAD = 350; //前ジョッキー首のY座標

	//ゲームシステム
	public const int    ONE_SECOND_FRAME   = 30;
	/// <summary>
	/// ONE_FRAME_TIME is one 60th of a second, while ONE_SECOND_FRAME and ONE_FRAME_TIME_30FPS
	/// count frames at 30 per second.
	/// </summary>
	public const double ONE_FRAME_TIME     = 1.0 / 60.0;		//60フレーム
	public const double ONE_FRAME_TIME_30FPS = 1.0 / 30.0;		//30フレーム
	public const int    GAME_SPD			= 1	;  //ゲームの基準時間
	public const int    MAX_ENTRY_NUM	= 18; //最大出走頭数

	//レース
	public const int RACE_MAX_ENTRY_NUM = 12; //レース出走頭数
	/// <summary>
	/// Arrays sized by HORSE_NUM get 18 slots even though RACE_MAX_ENTRY_NUM is 12, and both enum
	/// members below also equal 18.
	/// </summary>
	public const int HORSE_NUM = MAX_ENTRY_NUM; //馬の数(配列サイズ)
	public enum HORSE_ID { NUM = MAX_ENTRY_NUM }
	public enum RacePlayerNum { PLAYER_NUM_MAX = MAX_ENTRY_NUM }
	public const int  MAX_WAKU_NUM      = 8;  //枠数

    public const int RACE_OWN_ABI_NUM = 8;
    public const int RACE_FRIEND_ABI_NUM = 1;
    /// <summary>
    /// Eight own abilities plus one friend ability gives 9.
    /// </summary>
    public const int RACE_ABI_NUM = RACE_OWN_ABI_NUM + RACE_FRIEND_ABI_NUM; //自分が持っているアビリティ数＋フレンドアビリティ

    public const int HORSE_NO_NULL = (-1);


	//レースサイズ
	public const float RACE_SCALE		= 6.5f;
	public const float RACE_MDL_SCALE = 0.65f;	//モデルのスケール値を調整

	//馬の大きさ(距離感計算用)
	public const float HORSE_WIDTH	= (0.45499998f);	//横のサイズ
	/// <summary>
	/// Each HORSE_WIDTHn is n times HORSE_WIDTH, so 1.5 × 0.455 gives 0.6825 and 5 × 0.455 gives
	/// 2.275.
	/// </summary>
	public const float HORSE_WIDTH1  = (0.45499998f);	//横のサイズ(馬1体分)
	public const float HORSE_WIDTH1HALF = (0.6825f);	//横のサイズ(馬1.5体分)
	public const float HORSE_WIDTH2	= (0.90999997f);	//横のサイズ(馬2体分)
	public const float HORSE_WIDTH3	= (1.365f);	//横のサイズ(馬3体分)
	public const float HORSE_WIDTH4	= (1.8199999f);	//横のサイズ(馬4体分)
	public const float HORSE_WIDTH5	= (2.2749999f);	//横のサイズ(馬5体分)

	public const float HORSE_HEIGHT = 1.3f;
	public const float HORSE_LENGTH = 1.3f;

	//ゲート開状態持続時間const
	public const float RACE_GATE_DRAW_TIME	= 0.5f;

	//ぶつかり判定 移動方向調整
	public const float HIT_SIDE_CORRECT = (0.9200f);	//横にぶつかった時の補正
	public const float HIT_MOVE_X		= (0.07583333f);	//横にぶつかったときのベクトル変化度合い(右左)
	public const float HIT_MOVE_Z		= (0.0203125f);	//後ろにぶつかったときのベクトル変化度合い(進行方向)

	////馬の大きさ(つぶれ判定用)
	public const float BASIN_DIFF10 = (18.199999f);	//横のサイズ(馬10個分)
	public const float BASIN_DIFF5 = (9.099999f);	//横のサイズ(馬5個分)
	public const float BASIN_DIFF4 = (7.2799997f);	//横のサイズ(馬4個分)
	public const float BASIN_DIFF3 = (5.46f);	//横のサイズ(馬3個分)
	public const float BASIN_DIFF2HALF= (4.5499997f);//横のサイズ(馬2+1/2個分)
	public const float BASIN_DIFF2 = 3.6399999f;	//横のサイズ(馬2個分)
	public const float BASIN_DIFF1HALF = (2.73f);//横のサイズ(馬1+1/2個分)
	public const float BASIN_DIFF = (1.8199999f);	//横のサイズ(馬1個分)
	public const float BASIN_DIFF1 = (1.8199999f);	//横のサイズ(馬1個分)
	/// <summary>
	/// A quarter of 1.82 is 0.455, so HANBASIN_DIFF is 0.91 and BASIN_3_4_DIFF is 1.365, the same
	/// as HORSE_WIDTH, HORSE_WIDTH2 and HORSE_WIDTH3.
	/// </summary>
	public const float BASIN_1_4_DIFF = (BASIN_DIFF1 / 4);//四分の一
	public const float HANBASIN_DIFF = BASIN_1_4_DIFF * 2f;//ハナ入れ換え判定
	public const float BASIN_3_4_DIFF = BASIN_1_4_DIFF * 3f;//四分の三

	/// <summary>
	/// HANA_DIFF is half of HORSE_WIDTH, ATAMA_DIFF equals it, and KUBI_DIFF equals
	/// HORSE_WIDTH1HALF.
	/// </summary>
	public const float HANA_DIFF = (0.22749999f);	//鼻先のサイズ
	public const float ATAMA_DIFF = (0.45499998f);	//頭のサイズ
	public const float KUBI_DIFF = (0.6825f);	//首の横


	////ハナ差計算用誤差用
	public const float X_FAR_MIN = (0.455f);	//最小XFAR値

	//馬の体力
	public const int METER_MAX	= 100;
	public const int METER_MIN	= 0;

	//アニメーション
	public const int ONE_MOTION_FRAME = 12;	//1モーションの長さ(フレーム数)
	public const int MOTION_BLEND_FRAME = (3);	//モーション切り替え時のブレンド用フレーム数

	/// <summary>
	/// Bit flags that can be OR-ed together, e.g. ANM_IN | ANM_LOOP = 3. Test for a single flag
	/// with a bitwise AND.
	/// </summary>
	public const int ANM_IN			= (1<<0);
	public const int ANM_LOOP		= (1<<1);
	public const int ANM_OUT		= (1<<2);
	public const int ANM_START		= (1<<3);	//スタート行動
	public const int ANM_END		= (1<<4);	//ゴール行動

	public const int MOT_QUEUE_SIZE	= 32;	//モーションターゲット配列のサイズ

	//馬の大まかな位置確認
	public const float	START_AREA_DIST		= 200;
	public const float	DOCHU_AREA_DIST		= 900;

	//馬各種ステータス
	public const float SPEED_UNLIMIT = 10000.0f;

	//区間ごとの手応え
	public const int SECT_1_TEGOTAE = (50*10000);
	/// <summary>
	/// Gauge values are scaled by 10000, so SECT_1_TEGOTAE is 500000 and MAX_TEGOTAE_STAMINA is
	/// 5000000, well within int range.
	/// </summary>
	public const int SECT_2_TEGOTAE = (0*10000);

	//手応えスタミナの最大値
	public const int MAX_TEGOTAE_STAMINA = (500 * 10000);

	//手応えゲージの最大値
	public const int TEGOTAE_GAGE_MAX = (70 * 10000);

	//ゲーム情報
	public const int LAP_TIME_NUM = 20;
	public const int LAP_NUM = LAP_TIME_NUM; //200mごとのラップ数の最大

	//グレード・コース
	public enum GradeClassNo { OP = 0 }	//RaceTable の GRADE 列 (0:クラス・OP 1:G2 2:G3 3:Jpn)
	public enum RACE_TRACK_ID { RGN_TEST = 49, RGN_SARA = 50, PDK_PADDOCK = 51, RACE_TRACK_NUM = 52 }
	public enum location_race_track { START_2400_TURF_A = 1, START_1600_TURF_A, START_1200_TURF_A, START_0800_TURF_A, START_2000_TURF_B, START_1810_TURF_B, START_1010_TURF_B }

	/// <summary>
	/// Both replay values are 120 frames. PHOTO_USE_FRAME is 30 × 5 = 150 frames, at
	/// ONE_SECOND_FRAME's 30 per second.
	/// </summary>
	public const int REPLAY_BEFORE_FRAME = (120);	//リプレイの前
	public const int REPLAY_USE_FRAME = (REPLAY_BEFORE_FRAME);	//リプレイの後
	public const int PHOTO_BEFORE_FRAME = 3;	//フォトの前
	public const int PHOTO_USE_FRAME = (ONE_SECOND_FRAME * 5);	//フォトの後

	//角度変換
	public const float PI		= 3.141592f;
	public const float HALF_PI	= PI/2;
	public const float TWO_PI	= PI*2;	

	//行列の要素数
	public const int COORD_X	= 0;
	public const int COORD_Y	= 1;
	public const int COORD_Z	= 2;
	public const int COORD_W	= 3;
	public const int COORD_NUM	= 4;

	/// <summary>
	/// RAD and DEG are static fields, not constants, and are set by their initializers before first
	/// use. D2R(180) gives about PI, and R2D(PI) gives about 180.
	/// </summary>
	public static float RAD = (float)((1.0 / 180.0) * PI);	//RAD=1度(float型)
	public static float DEG = (float)((1.0 / RAD));			//DEG=1ラジアン(float型)
	
	//角度変換(定義型をfloatに統一)
	public static float D2R(float deg) { return deg * RAD;	}
	public static float R2D(float rad) { return rad * DEG; }
	public static double R2D(double rad) { return rad * DEG; }

	//デバッグ出力定義
	public static void PRINT(string str, params object[] args)
	{
	}

	//ランダムの初期化
	public static void RandomInit(char seed)
	{
		// The char's code becomes the Unity seed, so the same seed replays the same sequence from
		// UnityEngine.Random.
		UnityEngine.Random.seed = seed;
	}

	//ランダム取得
	public static int Rand(int val)
	{
		// UnityEngine.Random.Range with int arguments excludes its upper bound, hence the val + 1:
		// Rand(5) returns 0 to 5.
		return UnityEngine.Random.Range(0, val + 1);	//0 ～ val までの乱数
	}

	//ランダム取得(範囲に変更あり)
	public static int RandExc(int val)
	{
		return UnityEngine.Random.Range(0, val);	//0 ～ val-1 までの乱数
	}

	//上限下限ランダム
	public static int RandRange(int min, int max)
	{
		// The same +1 makes max inclusive, so RandRange(2, 4) returns 2, 3 or 4.
		return UnityEngine.Random.Range(min, max + 1);	//min ～ max までの乱数
	}

	/// <summary>
	/// per is a percentage with tenth-of-a-percent resolution. A draw from 0 to 999 passes when it
	/// is at most per × 10, so per = 25 accepts draws 0 to 250.
	/// </summary>
	public static bool PerCheck(float per) { return (RandExc(1000) <= (per * 10) ); }


	//------------------------------------------------------------------------
	//	数値の範囲制限
	//	値と最小値と最大値を比較し、範囲内に無い場合は調整する
	//	引　数：	num		チェックする値
	//				min		最小値
	//				max		最大値
	//	戻り値：	範囲内に収めた値
	//------------------------------------------------------------------------
	public static float LimitRange(float num, float min, float max)
	{
		// The min test runs first. For example, LimitRange(120, 0, 100) returns 100 and
		// LimitRange(-5, 0, 100) returns 0.
		if (min > num) return min;
		if (max < num) return max;
		return num;
	}

	//型定義：int
	public static int LimitRange(int num, int min, int max)
	{
		if (min > num) return min;
		if (max < num) return max;
		return num;
	}

	//範囲内にいるか調べる
	public static bool isInside(float val, float lower, float upper)
	{
		// Both bounds are inclusive, and isOutside is the exact negation, so a value equal to
		// lower or upper counts as inside.
		return (val >= lower && val <= upper) ? true : false;
	}

	//型定義：int
	public static bool isInside(int val, int lower, int upper)
	{
		return (val >= lower && val <= upper) ? true : false;
	}

	//範囲外にいるか調べる
	public static bool isOutside(float val, float lower, float upper)
	{
		return (val < lower || val > upper) ? true : false;
	}

	public static bool isOutside(int val, int lower, int upper)
	{
		return (val < lower || val > upper) ? true : false;
	}

	//------------------------------------------------------------------------
	//	少数丸め
	//	引　数：	(1)		小数値
	//				(2)		小数点以下の桁数	
	//	戻り値：	丸めた値
	//------------------------------------------------------------------------
	public static float toHalfAdjust(float tValue, int iDigits)
	{
		// Rounds half away from zero. For 1.25 with one digit, pow is 10 and Floor(12.5 + 0.5) /
		// 10 gives 1.3; for -1.25, Ceiling(-12.5 - 0.5) / 10 gives -1.3.
		double pow = System.Math.Pow(10, iDigits);		//累乗
		return (float)(tValue > 0 ? System.Math.Floor(tValue * pow + 0.5) / pow : System.Math.Ceiling(tValue * pow - 0.5) / pow);
	}

	//能力 加重平均
	public static int ParaInf(int para_1, int para_1_per, int para_2, int para_2_per)
	{
		// Integer weighted average that truncates: ParaInf(80, 3, 60, 1) = (240 + 60) / 4 = 75.
		// Weights summing to zero throw DivideByZeroException.
		return ((para_1 * para_1_per) + (para_2 * para_2_per)) / (para_1_per + para_2_per);
	}

	//---------------------------------------------------------------------------
	//	レース用状態管理ステートマシン
	//---------------------------------------------------------------------------
	public enum RaceState
	{
		INIT,		//初期化
		PADDOCK,	//パドック
		TITLE,		//タイトル
		READY,		//レディー
		RACE,		//レース
		FINISHED,	//レース終了
		REPLAY,		//再生
		LOSE_RUN,	//ハズレ実況
		PHOTO,		//フォト
		WINNING_RUN,//当たり実況
		RESULT,		//結果
        /// <summary>
        /// NUM equals 11, the count of the states listed above it.
        /// </summary>
        NUM
	}

	//モーションの種類(ジョッキーと馬各パーツ用)
	public enum MOT_TYPE : uint
	{
		HRS_BODY	= 0,		//体モーション
		HRS_NECK	,		//頭モーション
		HRS_TAIL	,		//しっぽモーション
		HRS_MANE	,		//たてがみモーション
		JKY_BODY	,		//ジョッキーモーション
		JKY_NECK	,		//ジョッキー首モーション
		JKY_ARM		,		//ジョッキー腕モーション
		STF1_BASE	,		//ステファイの動作１
		STF2_BASE	,		//ステファイの動作２
		/// <summary>
		/// NUM equals 9, the count of motion types above it.
		/// </summary>
		NUM			,		//総数
	}

    /// <summary>
    /// コンディション
    /// </summary>
    public const int PDK_COND_GENKINASHI = 0;//元気なし
    public const int PDK_COND_YAYA_GENKINASHI = 1;//やや元気なし
    public const int PDK_COND_NORMAL = 2;//普通
    public const int PDK_COND_YAYA_KIAINORI = 3;//やや気合乗り
    public const int PDK_COND_KIAINORI = 4;//気合乗り
    public const int PDK_COND_YAYA_IREKOMI = 5;//やや入れ込み
    public const int PDK_COND_IREKOMI = 6;//入れ込み

    /// <summary>
    /// NONE (7) follows the seven conditions 0 to 6, and PDK_COND_NUM (8) sizes arrays to include
    /// it. PdkCondArrayNum.PDK_COND_UNSEEN reuses 7.
    /// </summary>
    public const int PDK_COND_NONE = 7;//なし
    public const int PDK_COND_NUM = 8;//コンディションの数
    public enum PdkCondArrayNum { PDK_COND_UNSEEN = PDK_COND_NONE }
    public enum HANDLE_PULL_STA { MIGIHIKI_S = 1, HIDARIHIKI_S = 2 } //手綱の小引き

}
