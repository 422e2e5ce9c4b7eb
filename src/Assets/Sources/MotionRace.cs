/*
 * Keeps one horse's race state (horse state, lead change, rein pull, jockey action and others) and
 * turns it into motion IDs for seven channels: horse body, neck, tail and mane, a horse neck-pull
 * overlay, jockey body and jockey arm. Status changes through SetRaceAnmStatus only leave pending
 * anim requests in each channel's MOT_PLAY_INFO. MainOnFrame counts frames down each loop, and
 * SetNextAnm commits a pending request when its channel reaches frame 3 (the pull channels commit
 * at once). Each committed request resolves through motion tables and the character type, and
 * RaceMotReq writes the resulting ID into the shared data singleton for this horse. Order of calls
 * is constructor, Init, InitMotReq, then MainOnFrame every loop, with the goal snapshots taken
 * near the finish.
 */
using UnityEngine;

/// @file MotionRace.cs
/// MotionRace クラス定義

/// @内部クラス CMotionRace::MOT_PLAY_INFO
/// @内部クラス CMotionRace::JKY_MUKI
/// @内部クラス CMotionRace::TEMAE_ANM
/// @内部クラス CMotionRace::CORNER_STA
/// @内部クラス CMotionRace::UMA_MOT_STA
/// @内部クラス CMotionRace::UMA_TEMAE
/// @内部クラス CMotionRace::UMA_RUN_TYPE
/// @内部クラス CMotionRace::UMA_KUBI_TYPE
/// @内部クラス CMotionRace::JKY_RIDE_TYPE
/// @内部クラス CMotionRace::JKY_SHIGOKI_TYPE
/// @内部クラス CMotionRace::JKY_WHIP_TYPE

/// @class MotionRace
/// 出力モーションステータス管理クラス
///
/// レース中はモーションIDの遷移表を持ち、ステータス管理を行いつつ、
/// その情報を元に遷移後のビューアモーションコントロールに必要なモーション
/// IDを渡すことになります。
class CMotionRace {

	// 定数
	public const int RMS_HRS = 0;		///< 馬状態管理種類( RMS = RaceMotionStatus )
	public const int RMS_HRS_TEMAE = 1;	///< 馬状態管理種類
	public const int RMS_HRS_JKY_PULL = 2; ///< 馬状態管理種類
	public const int RMS_JKY_ACTION = 3;	///< 馬状態管理種類
	public const int RMS_JKY_DIR = 4;	///< 馬状態管理種類
	public const int RMS_CORNER = 5;	///< 馬状態管理種類
	/// <summary>
	/// The six RMS values index m_iStatus and m_iStatusBackup, which are both sized by
	/// RMS_TYPE_NUM; GetAnmStatus and SetRaceAnmStatus do no bounds check, so type must be 0 to 5.
	/// </summary>
	public const int RMS_TYPE_NUM = 6;	///< 馬状態管理種類

	/// <summary>
	/// ManageJkyNeck compares these limits in degrees against the camera Y rotation after
	/// Define.R2D; outside ±35 the player's jockey gets a neck-turn motion.
	/// </summary>
	public const float ANGLE_LR_DIR_LEFT = -35.0f; ///< カメラの角度
	public const float ANGLE_LR_DIR_RIGHT = 35.0f; ///< カメラの角度

	/// <summary>
	/// These are the values held in m_iStatus[RMS_HRS_JKY_PULL]; both pull lookups treat the right
	/// pull as the base ID and add an offset for the left pull, and neutral or any other value
	/// yields -1.
	/// </summary>
	public const int UMAJKY_HIKI_NEUTRAL = 0;		///< 手綱(中立)
	public const int UMAJKY_HIKI_MIGI_S = 1;		///< 手綱(右小引き)
	public const int UMAJKY_HIKI_HIDARI_S = 2;		///< 手綱(左小引き)
	public const int UMAJKY_HIKI_NUM = 3;			///< 手綱

	public const int JKY_ACT_NEUTRAL = 0;			///< ジョッキーアクション(なし)
	public const int JKY_ACT_OSAE_S = 1;			///< ジョッキーアクション(小押し)
	public const int JKY_ACT_OSAE_L = 2;			///< ジョッキーアクション(大押し)
	public const int JKY_ACT_MIGIHIKI_L = 3;		///< ジョッキーアクション(大右引き)
	public const int JKY_ACT_HIDARIHIKI_L = 4;		///< ジョッキーアクション(大左引き)
	public const int JKY_ACT_SHIGOKI_S = 5;			///< ジョッキーアクション(小しごき)
	public const int JKY_ACT_SHIGOKI_M = 6;			///< ジョッキーアクション(中しごき)
	public const int JKY_ACT_SHIGOKI_L = 7;			///< ジョッキーアクション(大しごき)
	public const int JKY_ACT_NORMAL_WHIP = 8;		///< ジョッキーアクション(ムチ入れ)
	public const int JKY_ACT_WHIP_HAND_CNG = 9;		///< ジョッキーアクション(鞭持ち替え)
	public const int JKY_ACT_MATA = 10;				///< ジョッキーアクション(股擦り)
	public const int JKY_ACT_GUTS = 11;				///< ジョッキーアクション(ガッツ)
	public const int JKY_ACT_LEVO = 12;				///< ジョッキーアクション(左向く)
	public const int JKY_ACT_SHIGAMITSUKI = 13;		///< ジョッキーアクション(しがみつき)
	public const int JKY_ACT_YORE_MIGIHIKI = 14;	///< ジョッキーアクション(右よれ+左引き)
	public const int JKY_ACT_YORE_HIDARIHIKI = 15;	///< ジョッキーアクション(左よれ+右引き)
	public const int JKY_ACT_NEUTRAL_BACK = 16;		///< ジョッキーアクション(通常 後傾)
	public const int JKY_ACT_NEUTRAL_FRONT = 17;	///< ジョッキーアクション(通常 前傾)
	public const int JKY_ACT_NUM = 18;				///< ジョッキーアクション

	public const int HJC_TYPE_NULL = -1;	///< 馬とジョッキーのコンタクト種類( HJC = HorseJockeyContact )
	public const int HJC_HRS_NECK = 0;		///< 馬とジョッキーのコンタクト種類
	public const int HJC_HRS_RUN = 1;		///< 馬とジョッキーのコンタクト種類
	public const int HJC_JKY_RIDE = 2;		///< 馬とジョッキーのコンタクト種類
	public const int HJC_JKY_SIGOKI = 3;	///< 馬とジョッキーのコンタクト種類
	public const int HJC_JKY_WHIP = 4;		///< 馬とジョッキーのコンタクト種類
	public const int HJC_GENE = 5;			///< 馬とジョッキーのコンタクト種類
	public const int HJC_TYPE_NUM = 6;		///< 馬とジョッキーのコンタクト種類

	/// <summary>
	/// Channel indices for m_stPlayInfo and both goal arrays; the two PULL channels are overlays
	/// that RaceMotReq sends into the horse neck slot and the jockey arm slot.
	/// </summary>
	public const int CTRL_MOT_HRS_BODY = 0;	///< コントロールモーション
	public const int CTRL_MOT_HRS_NECK = 1;	///< コントロールモーション
	public const int CTRL_MOT_HRS_TAIL = 2;	///< コントロールモーション
	public const int CTRL_MOT_HRS_MANE = 3;	///< コントロールモーション
	public const int CTRL_MOT_HRS_PULL = 4;	///< コントロールモーション
	public const int CTRL_MOT_JKY_BODY = 5;	///< コントロールモーション
	public const int CTRL_MOT_JKY_PULL = 6;	///< コントロールモーション
	public const int CTRL_MOT_CTRL_MOT_NUM = 7;			///< コントロールモーション
	/// <summary>
	/// Names the same channel indices as the constants; index 4 (CTRL_MOT_HRS_PULL) has no name
	/// here.
	/// </summary>
	public enum ANM_TYPE { BODY = CTRL_MOT_HRS_BODY, NECK = CTRL_MOT_HRS_NECK, TAIL = CTRL_MOT_HRS_TAIL, MANE = CTRL_MOT_HRS_MANE, JKY_MAIN = CTRL_MOT_JKY_BODY, JKY_ARM = CTRL_MOT_JKY_PULL, NUM = CTRL_MOT_CTRL_MOT_NUM }

	/// <summary>
	/// Returned as-is by GetWhipHitFrame.
	/// </summary>
	public const int WHIP_HIT_FRAME = 3;	///< 鞭を打つフレーム

	//-------------------------------------
	// ジョッキー アクションステータス
	//-------------------------------------
	public const int RJA_NULL = -1;							///< (-1)ジョッキーアクションステータス( RJA = RaceJkyAction )
	public const int RJA_NORMAL_RIDE = 0;					///< (0)ジョッキーアクションステータス
	public const int RJA_MIGI_YORE_RIDE = 1;				///< (1)ジョッキーアクションステータス
	public const int RJA_HIDARI_YORE_RIDE = 2;				///< (2)ジョッキーアクションステータス
	public const int RJA_OSAE_SHO = 3;						///< (3)ジョッキーアクションステータス
	public const int RJA_OSAE_DAI = 4;						///< (4)ジョッキーアクションステータス
	public const int RJA_MIGI_HIKI_DAI = 5;					///< (5)ジョッキーアクションステータス
	public const int RJA_MIGI_HIKI_SHO = 6;					///< (6)ジョッキーアクションステータス
	public const int RJA_MIGI_HIKI_SHO_OSAE_SHO = 7;		///< (7)ジョッキーアクションステータス
	public const int RJA_MIGI_HIKI_SHO_OSAE_DAI = 8;		///< (8)ジョッキーアクションステータス
	public const int RJA_MIGI_HIKI_SHO_SHIGOKI = 9;			///< (9)ジョッキーアクションステータス
	public const int RJA_HIDARI_HIKI_DAI = 10;				///< (10)ジョッキーアクションステータス
	public const int RJA_HIDARI_HIKI_SHO = 11;				///< (11)ジョッキーアクションステータス
	public const int RJA_HIDARI_HIKI_SHO_OSAE_SHO = 12;		///< (12)ジョッキーアクションステータス
	public const int RJA_HIDARI_HIKI_SHO_OSAE_DAI = 13;		///< (13)ジョッキーアクションステータス
	public const int RJA_HIDARI_HIKI_SHO_SHIGOKI = 14;		///< (14)ジョッキーアクションステータス
	public const int RJA_SHIGOKI_S = 15;					///< (15)ジョッキーアクションステータス
	public const int RJA_SHIGOKI_M = 16;					///< (16)ジョッキーアクションステータス
	public const int RJA_SHIGOKI_L = 17;					///< (17)ジョッキーアクションステータス
	public const int RJA_WHIP_HAND_CNG_2_SHIGOKI = 18;		///< (18)ジョッキーアクションステータス
	public const int RJA_BAGUNNUI_RIGHT = 19;				///< (19)ジョッキーアクションステータス
	public const int RJA_BAGUNNUI_LEFT = 20;				///< (20)ジョッキーアクションステータス
	public const int RJA_NORMAL_MUCHI_RIGHT = 21;			///< (21)ジョッキーアクションステータス
	public const int RJA_NORMAL_MUCHI_LEFT = 22;			///< (22)ジョッキーアクションステータス
	public const int RJA_MUCHI_HAND_CHANGE_RL_SHIGOKI = 23;	///< (23)ジョッキーアクションステータス
	public const int RJA_MUCHI_HAND_CHANGE_RL_NORMAL = 24;	///< (24)ジョッキーアクションステータス
	public const int RJA_MUCHI_HAND_CHANGE_LR_SHIGOKI = 25;	///< (25)ジョッキーアクションステータス
	public const int RJA_MUCHI_HAND_CHANGE_LR_NORMAL = 26;	///< (26)ジョッキーアクションステータス
	public const int RJA_MATA = 27;							///< (27)ジョッキーアクションステータス
	public const int RJA_GUTS_RIGHT = 28;					///< (28)ジョッキーアクションステータス
	public const int RJA_GUTS_LEFT = 29;					///< (29)ジョッキーアクションステータス
	public const int RJA_REVO_RIGHT = 30;					///< (30)ジョッキーアクションステータス
	public const int RJA_REVO_LEFT = 31;					///< (31)ジョッキーアクションステータス
	public const int RJA_SHIGAMITSUKI = 32;					///< (32)ジョッキーアクションステータス
	public const int RJA_HIDARI_YORE_MIGI_HIKI = 33;		///< (33)ジョッキーアクションステータス
	public const int RJA_MIGI_YORE_HIDARI_HIKI = 34;		///< (34)ジョッキーアクションステータス
	public const int RJA_NORMAL_RIDE_BACK = 35;				///< (35)ジョッキーアクションステータス
	public const int RJA_NORMAL_RIDE_FRONT = 36;			///< (36)ジョッキーアクションステータス
	public const int RJA_TYPE_NUM = 37;						///< (37)ジョッキーアクションステータス

	//-------------------------------------
	// 馬 アクションステータス
	//-------------------------------------
	public const int RHA_NULL							= -1;	///< (-1)馬アクションステータス( RHA = RaceHrsAction )
	public const int RHA_NORMAL_RIDE					= 0;	///< (0)馬アクションステータス
	public const int RHA_KAKARI_SHO						= 1;	///< (1)馬アクションステータス
	public const int RHA_KAKARI_DAI						= 2;	///< (2)馬アクションステータス
	public const int RHA_YORE_MIGI_SHO					= 3;	///< (3)馬アクションステータス
	public const int RHA_YORE_HIDARI_SHO				= 4;	///< (4)馬アクションステータス
	public const int RHA_YORE_MIGI_DAI					= 5;	///< (5)馬アクションステータス
	public const int RHA_YORE_HIDARI_DAI				= 6;	///< (6)馬アクションステータス
	public const int RHA_OSAE_SHO						= 7;	///< (7)馬アクションステータス
	public const int RHA_KAKARI_SHO_OSAE				= 8;	///< (8)馬アクションステータス
	public const int RHA_OSAE_DAI						= 9;	///< (9)馬アクションステータス
	public const int RHA_KAKARI_DAI_OSAE				= 10;	///< (10)馬アクションステータス
	public const int RHA_SHIGOKI						= 11;	///< (11)馬アクションステータス
	public const int RHA_PUSH_SHIGOKI					= 12;	///< (12)馬アクションステータス
	public const int RHA_BAGUNNUI_SHIGOKI_RIGHT			= 13;	///< (13)馬アクションステータス
	public const int RHA_BAGUNNUI_SHIGOKI_LEFT			= 14;	///< (14)馬アクションステータス
	public const int RHA_MIGI_HIKI						= 15;	///< (15)馬アクションステータス
	public const int RHA_MIGI_HIKI_OSAE_SHO				= 16;	///< (16)馬アクションステータス
	public const int RHA_MIGI_HIKI_OSAE_DAI				= 17;	///< (17)馬アクションステータス
	public const int RHA_HIDARI_HIKI					= 18;	///< (18)馬アクションステータス
	public const int RHA_HIDARI_HIKI_OSAE_SHO			= 19;	///< (19)馬アクションステータス
	public const int RHA_HIDARI_HIKI_OSAE_DAI			= 20;	///< (20)馬アクションステータス
	public const int RHA_HIDARI_YORE_SHO_MIGI_HIKI		= 21;	///< (21)馬アクションステータス
	public const int RHA_HIDARI_YORE_DAI_MIGI_HIKI		= 22;	///< (22)馬アクションステータス
	public const int RHA_MIGI_YORE_SHO_HIDARI_HIKI		= 23;	///< (23)馬アクションステータス
	public const int RHA_MIGI_YORE_DAI_HIDARI_HIKI		= 24;	///< (24)馬アクションステータス
	public const int RHA_TYPE_NUM						= 25;	///< (25)馬アクションステータス

	/// コントロールモーション情報
	/// 再生中のコントロールモーションの情報をしまっています。
	public class MOT_PLAY_INFO {
		/// <summary>
		/// Motion ID actually sent out; SetNextAnm picks it from stNowMotDat[0].iId using the
		/// character type, and -1 means nothing has been chosen yet.
		/// </summary>
		public int iMotId = -1;				///< 描画用コントロールモーションID
		/// <summary>
		/// Countdown that ManageMotFrame lowers by one each loop and reloads from
		/// stNowMotDat[0].iFrame at 0; a switch can happen only when it equals 3.
		/// </summary>
		public int iFrame;					///< 再生フレーム
		/// <summary>
		/// Set to 3 whenever MainOnFrame sends a new motion, and counted down to 0 by
		/// ManageMotFrame.
		/// </summary>
		public int iBlendFrame;				///< ブレンドフレーム

		public MOT_PLAY_INFO() {
		}
		/// <summary>
		/// Index into this channel's anim data table for the anim in use; -1 until the first
		/// switch.
		/// </summary>
		public int iAnmId = -1;				///< コントロールモーション検索用アニメID（馬の状態管理から取得し、調整される）
		/// <summary>
		/// Pending request, -1 when none; SetNextAnm consumes it and resets it to -1.
		/// </summary>
		public int iNextAnmId = -1;			///< アニメ再生要求

		/// <summary>
		/// Data of the anim in use; only element 0 is read here, and it stays null until the first
		/// switch.
		/// </summary>
		public MOT_DAT[] stNowMotDat;
	};

	public enum JKY_MUKI {
		MIGI_12                 = -12,			///< 手綱(右12)
		MIGI_11					= -11,			///< 手綱(右11)
		MIGI_10					= -10,			///< 手綱(右10)
		MIGI_9					= -9,			///< 手綱(右9)
		MIGI_8					= -8,			///< 手綱(右8)
		MIGI_7					= -7,			///< 手綱(右7)
		MIGI_6					= -6,			///< 手綱(右6)
		MIGI_5					= -5,			///< 手綱(右5)
		MIGI_4					= -4,			///< 手綱(右4)
		MIGI_3					= -3,			///< 手綱(右3)
		MIGI_2					= -2,			///< 手綱(右2)
		MIGI_1					= -1,			///< 手綱(右1)
		NEUTRAL					= 0,			///< 手綱(中立)
		HIDARI_1				= 1,			///< 手綱(左1)
		HIDARI_2				= 2,			///< 手綱(左2)
		HIDARI_3				= 3,			///< 手綱(左3)
		HIDARI_4				= 4,			///< 手綱(左4)
		HIDARI_5				= 5,			///< 手綱(左5)
		HIDARI_6				= 6,			///< 手綱(左6)
		HIDARI_7				= 7,			///< 手綱(左7)
		HIDARI_8				= 8,			///< 手綱(左8)
		HIDARI_9				= 9,			///< 手綱(左9)
		HIDARI_10				= 10,			///< 手綱(左10)
		HIDARI_11				= 11,			///< 手綱(左11)
		HIDARI_12				= 12,			///< 手綱(左12)
		NUM						= 13,			///< 手綱
	};

	/// <summary>
	/// InitMotReq asks the body channel for 2 + temae status, so a status of 0 gives RIGHT (2) and
	/// 1 gives LEFT (3); HrsCngTemaeAnmSetProc requests the status value itself, which matches LR
	/// (0) or RL (1).
	/// </summary>
	public enum TEMAE_ANM {
		NULL			= -1,		///< 手前交換(なし)
		LR				= 0,		///< 手前交換(直->コーナーLeft)
		RL				= 1,		///< 手前交換(直->コーナーRight)
		RIGHT			= 2,		///< 手前交換(固定 右)
		LEFT			= 3,		///< 手前交換(固定 左)
		TYPE_NUM		= 4,		///< 手前交換
	};

	public enum CORNER_STA : uint {
		STRAIGHT		= 0,		///< 直線
		RIGHT,						///< 右カーブ
		LEFT,						///< 左カーブ
		NUM				= 3,		///< コーナー状態
	};

	public enum UMA_MOT_STA : uint {
		NEUTRAL			= 0,		///< 馬モーションステータス (中立) @ref Define.ANM_STA_UMA_NEUTRAL
		KAKARI_S		= 1,		///< 馬モーションステータス (追う小) @ref Define.ANM_STA_UMA_KAKARI_S
		KAKARI_L		= 2,		///< 馬モーションステータス (追う大) @ref Define.ANM_STA_UMA_KAKARI_L
		YORE_MIGI_S		= 3,		///< 馬モーションステータス (右寄れ小) @ref Define.ANM_STA_UMA_YORE_MIGI_S
		YORE_HIDARI_S	= 4,		///< 馬モーションステータス (左寄れ小) @ref Define.ANM_STA_UMA_YORE_HIDARI_S
		YORE_MIGI_L		= 5,		///< 馬モーションステータス (右寄れ大) @ref Define.ANM_STA_UMA_YORE_MIGI_L
		YORE_HIDARI_L	= 6,		///< 馬モーションステータス (左寄れ大) @ref Define.ANM_STA_UMA_YORE_HIDARI_L
		NUM 			= 7,		///< 馬モーションステータス数 @ref Define.ANM_STA_UMA_NUM
	};

	public enum UMA_TEMAE : uint {
		MIGI			= 0,		///< 馬の手前 右手前
		HIDARI,						///< 馬の手前 左手前
		NUM,
	};

	public enum UMA_RUN_TYPE : uint {
		NORMAL			= 0,		///< 馬の走り 通常
		ASHIAGE,					///< 馬の走り 足上げ
		NUM,
	};

	public enum UMA_KUBI_TYPE : uint {
		NORMAL			= 0,		///< 馬の首 通常
		KUBIDAKA		= 1,		///< 馬の首 首高
		NUM,
	};

	public enum JKY_RIDE_TYPE : uint {
		NORMAL			= 0,		///< 騎手の騎乗スタイル 通常
		BACK,						///< 騎手の騎乗スタイル 後傾
		FRONT,						///< 騎手の騎乗スタイル 前傾
		NUM,
	};

	public enum JKY_SHIGOKI_TYPE : uint {
		NOBI			= 0,		///< 騎手のしごきタイプ
		NORMAL,						///< 騎手のしごきタイプ
		NUM,
	};

	public enum JKY_WHIP_TYPE : uint {
		TAKE			= 0,		///< 騎手の鞭タイプ
		PESLIER,					///< 騎手の鞭タイプ
		FUSHA,						///< 騎手の鞭タイプ
		NUM,
	};

	// コンストラクタ
	public CMotionRace() {
		// Caches the singletons that every later call goes through; motion indices are both
		// written to and read back from m_inTeData.
		m_inTeData = CRsBelnelinData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		m_inActionStatus = CActionStatus.Instance();
		m_inCamConte = CCamConte.Instance();
		// Init resets fields of these objects without creating them, so the constructor has to run
		// first.
		for(int i = 0; i < (int)CTRL_MOT_CTRL_MOT_NUM; i++) {
			m_stPlayInfo[i] = new MOT_PLAY_INFO();
		}
	}

	// 再生中のアニメステータスを返す
	public int GetAnmStatus(int type) {
		return m_iStatus[type];
	}

	// レースの馬のモーションキャラタイプ
	public int GetRaceMotChar(int type) {
		// mot_char values stored here are used by SetNextAnm as the column of MOT_DAT.iId, and
		// type is the iCharType a table entry names.
		return m_iCharType[type];
	}
	public void SetRaceMotChar(int type, int mot_char) {
		m_iCharType[type] = mot_char;
	}

	// 入線後のモーションID
	public int GetMotIdGoalReplay(int index) {
		// Holds -1 (set by Init) until BeBefore30FrameOfGoal takes the snapshot.
		return m_iMotIdGoalReplay[index];
	}

	// 入線後のモーションフレーム
	public int GetMotFrameGoalReplay() {
		return m_iMotFrameGoalReplay;
	}

	// ゴール 6F前のモーションID
	public int GetMotIdBeforeGoal(int index) {
		// Holds -1 (set by Init) until BeBefore6FrameOfGoal takes the snapshot.
		return m_iMotIdBeforeGoal[index];
	}

	// ゴール 6F前のモーションフレーム
	public int GetMotFrameBeforeGoal() {
		return m_iMotFrameBeforeGoal;
	}

	// Mainループの開始時にMotionCtrolのIDを取得するために呼ばれる関数
	// GameMainの最初で呼ぶ
	public void InitMotReq() {
		// Temae status 0 gives body anim 2 and status 1 gives anim 3.
		m_stPlayInfo[(int)CTRL_MOT_HRS_BODY].iNextAnmId = 2 + m_iStatus[RMS_HRS_TEMAE];
		// Neck, tail and mane share one anim number from the horse table, but SetNextAnm looks
		// each one up in its own data table.
		m_stPlayInfo[(int)CTRL_MOT_HRS_NECK].iNextAnmId = GetHrsAnmNo();
		m_stPlayInfo[(int)CTRL_MOT_HRS_TAIL].iNextAnmId = GetHrsAnmNo();
		m_stPlayInfo[(int)CTRL_MOT_HRS_MANE].iNextAnmId = GetHrsAnmNo();
		// The pull overlays start on the same anim as the channel they overlay.
		m_stPlayInfo[(int)CTRL_MOT_HRS_PULL].iNextAnmId = m_stPlayInfo[(int)CTRL_MOT_HRS_NECK].iNextAnmId;
		m_stPlayInfo[(int)CTRL_MOT_JKY_BODY].iNextAnmId = GetJkyAnmNo();
		m_stPlayInfo[(int)CTRL_MOT_JKY_PULL].iNextAnmId = m_stPlayInfo[(int)CTRL_MOT_JKY_BODY].iNextAnmId;

		// Init leaves every iFrame at 3, so isMotPlayTiming passes and all seven requests commit
		// here; without Init first, body, neck, tail, mane and jockey body would stay unresolved.
		SetNextAnm(CTRL_MOT_HRS_BODY);
		SetNextAnm(CTRL_MOT_HRS_NECK);
		SetNextAnm(CTRL_MOT_HRS_TAIL);
		SetNextAnm(CTRL_MOT_HRS_MANE);
		SetNextAnm(CTRL_MOT_HRS_PULL);
		SetNextAnm(CTRL_MOT_JKY_BODY);
		SetNextAnm(CTRL_MOT_JKY_PULL);

		// HRS_PULL is not sent because it shares the neck slot; the jockey neck starts on the
		// jockey body motion.
		RaceMotReq(Define.MOT_TYPE.HRS_BODY, m_stPlayInfo[(int)CTRL_MOT_HRS_BODY].iMotId);
		RaceMotReq(Define.MOT_TYPE.HRS_NECK, m_stPlayInfo[(int)CTRL_MOT_HRS_NECK].iMotId);
		RaceMotReq(Define.MOT_TYPE.HRS_TAIL, m_stPlayInfo[(int)CTRL_MOT_HRS_TAIL].iMotId);
		RaceMotReq(Define.MOT_TYPE.HRS_MANE, m_stPlayInfo[(int)CTRL_MOT_HRS_MANE].iMotId);
		RaceMotReq(Define.MOT_TYPE.JKY_BODY, m_stPlayInfo[(int)CTRL_MOT_JKY_BODY].iMotId);
		RaceMotReq(Define.MOT_TYPE.JKY_NECK, m_stPlayInfo[(int)CTRL_MOT_JKY_BODY].iMotId);
		RaceMotReq(Define.MOT_TYPE.JKY_ARM, m_stPlayInfo[(int)CTRL_MOT_JKY_PULL].iMotId);
	}

	// Mainループ毎に呼ばれる関数
	// GameMainから呼ぶ
	public void MainOnFrame() {
		// The countdown runs before the commit check, so a channel at frame 4 drops to 3 and can
		// switch in the same loop.
		ManageMotFrame();
		for(int i = 0; i < CTRL_MOT_CTRL_MOT_NUM; i++) {
			// Channels with no pending request, or not at their timing, send nothing and keep
			// their blend count.
			if(SetNextAnm(i) == false) {
				continue;
			}
			switch( i ){
			case CTRL_MOT_HRS_BODY:	RaceMotReq(Define.MOT_TYPE.HRS_BODY, m_stPlayInfo[i].iMotId); break;
			case CTRL_MOT_HRS_NECK:	RaceMotReq(Define.MOT_TYPE.HRS_NECK, m_stPlayInfo[i].iMotId); break;
			case CTRL_MOT_HRS_TAIL:	RaceMotReq(Define.MOT_TYPE.HRS_TAIL, m_stPlayInfo[i].iMotId); break;
			case CTRL_MOT_HRS_MANE:	RaceMotReq(Define.MOT_TYPE.HRS_MANE, m_stPlayInfo[i].iMotId); break;
			// The horse pull channel writes into the neck slot, and because it comes after index 1
			// in this loop, it overwrites the neck motion when both switch in the same frame.
			case CTRL_MOT_HRS_PULL:	RaceMotReq(Define.MOT_TYPE.HRS_NECK, m_stPlayInfo[i].iMotId); break;
			case CTRL_MOT_JKY_BODY:	RaceMotReq(Define.MOT_TYPE.JKY_BODY, m_stPlayInfo[i].iMotId); break;
			case CTRL_MOT_JKY_PULL:	RaceMotReq(Define.MOT_TYPE.JKY_ARM, m_stPlayInfo[i].iMotId); break;
			default: Assertion.Assert(false); break;
			}
			// Every sent switch restarts a 3-frame blend count.
			m_stPlayInfo[i].iBlendFrame = 3;
		}

		// プレイヤー馬のジョッキーの首を振る
		if( m_inGene.isPlayer( m_iHorseNo ) ) {
			ManageJkyNeck();
		}
		// ジョッキーのモーションが遷移していたらリセットする
		ManageJkyNeckArmMot();
	}

	// 馬の状態管理へのアクセス関数
	public int SetRaceAnmStatus(int type, int status) {
		// Returns -1 when the status is unchanged; otherwise it returns GetFrameNextMot's
		// estimate, which must be computed before the status is overwritten because it also
		// compares against the current value.
		int		ret =-1;

		if(m_iStatus[type] == status) {
			return ret;
		}
		ret = GetFrameNextMot(type, status);

		// 馬・手綱・ジョッキーアクションの状態はバックアップを取っておく
		if(type == RMS_HRS || type == RMS_HRS_JKY_PULL || type == RMS_JKY_ACTION) {
			m_iStatusBackup[RMS_HRS] = m_iStatus[RMS_HRS];
			m_iStatusBackup[RMS_HRS_JKY_PULL] = m_iStatus[RMS_HRS_JKY_PULL];
			m_iStatusBackup[RMS_JKY_ACTION] = m_iStatus[RMS_JKY_ACTION];
		}

		m_iStatus[type] = status;

		// RMS_HRS and RMS_JKY_ACTION both index the two anim tables, so either one refreshes the
		// neck and jockey body requests; RMS_JKY_DIR and RMS_CORNER are only stored.
		switch(type) {
		case RMS_HRS:
		case RMS_JKY_ACTION:
			HrsJkyAnmSetProc();
			break;
		case RMS_HRS_TEMAE:		// 走りの手前交換状態を設定した場合
			HrsCngTemaeAnmSetProc();
			break;
		case RMS_HRS_JKY_PULL:
			HrsJkyPullAnmSetProc(false);
			break;
		default:
			break;
		}
		return ret;
	}
	/// <summary>
	/// Estimates how many frames remain before a new anim shows, from the horse neck countdown plus
	/// 12 for each stocked shigoki or whip; it returns -1 when the status is unchanged.
	/// </summary>
	public int GetFrameNextMot(int type, int status) {
		int		ret = -1;

		if(m_iStatus[type] == status) {
			return ret;
		}
		// 差し込む
		MOT_PLAY_INFO	stHrsNeck = m_stPlayInfo[(int)CTRL_MOT_HRS_NECK];
		// At 3 or above the frame-3 switch point still lies ahead in this cycle; for example,
		// iFrame 10 with shigoki stock 1 and whip stock 0 gives 10 + 12 = 22.
		if(3 <= stHrsNeck.iFrame) {
			ret = stHrsNeck.iFrame;
			// しごき・鞭のストック分だけ遅らせる
			if(1 <= CMotionStatus.Instance().GetShigokiStock(m_iHorseNo)) {
				ret += 12 * CMotionStatus.Instance().GetShigokiStock(m_iHorseNo);
			}
			if(1 <= CMotionStatus.Instance().GetWhipStock(m_iHorseNo)) {
				ret += 12 * CMotionStatus.Instance().GetWhipStock(m_iHorseNo);
			}
		} else {
			// Below 3 the switch point has passed, so one cycle step is added; iFrame 2 with both
			// stocks at 2 gives 2 + 12 + 12 + 12 = 38, while a stock of 1 adds nothing here.
			ret = stHrsNeck.iFrame + 12;
			if(CMotionStatus.Instance().GetShigokiStock(m_iHorseNo) == 2) {
				ret += 12;
			}
			if(CMotionStatus.Instance().GetWhipStock(m_iHorseNo) == 2) {
				ret += 12;
			}
		}
		return ret;
	}

	// レース用モーション処理

	// 鞭を打つフレームを返す
	public int GetWhipHitFrame() {
		return WHIP_HIT_FRAME;
	}

	// 入線後の再生したいモーションIDとフレームを求める
	// ゴール30フレーム前時に呼ばれる
	public void BeBefore30FrameOfGoal() {
		// Reads back the indices currently held in the data singleton rather than m_stPlayInfo, so
		// it records what was last written, including overlay results; the HRS_PULL entry repeats
		// the neck index because both share that slot.
		m_iMotIdGoalReplay[(int)CTRL_MOT_HRS_BODY] = m_inTeData.GetRaceHrsBodyMotIndex(m_iHorseNo);
		m_iMotIdGoalReplay[(int)CTRL_MOT_HRS_NECK] = m_inTeData.GetRaceHrsNeckMotIndex(m_iHorseNo);
		m_iMotIdGoalReplay[(int)CTRL_MOT_HRS_TAIL] = m_inTeData.GetRaceHrsTailMotIndex(m_iHorseNo);
		m_iMotIdGoalReplay[(int)CTRL_MOT_HRS_MANE] = m_inTeData.GetRaceHrsManeMotIndex(m_iHorseNo);
		m_iMotIdGoalReplay[(int)CTRL_MOT_HRS_PULL] = m_inTeData.GetRaceHrsNeckMotIndex(m_iHorseNo);
		m_iMotIdGoalReplay[(int)CTRL_MOT_JKY_BODY] = m_inTeData.GetRaceJkyBaseMotIndex(m_iHorseNo);
		m_iMotIdGoalReplay[(int)CTRL_MOT_JKY_PULL] = m_inTeData.GetRaceJkyArmMotIndex(m_iHorseNo);

		// The frame comes from the body channel and is raised to at least 121; for example, 40
		// becomes 121 and 150 stays 150.
		m_iMotFrameGoalReplay = m_stPlayInfo[(int)CTRL_MOT_HRS_BODY].iFrame;
		if(120 >= m_iMotFrameGoalReplay) {
			m_iMotFrameGoalReplay = 121;
		}
	}
	// ゴール 6F前のモーションをセットする
	// ゴール前 6Fまではレース中で再生できないため、
	// ゴール演出中にブレンドしても問題がないようにするために使用する
	public void BeBefore6FrameOfGoal() {
		// Same snapshot as BeBefore30FrameOfGoal, taken into the before-goal arrays.
		m_iMotIdBeforeGoal[(int)CTRL_MOT_HRS_BODY] = m_inTeData.GetRaceHrsBodyMotIndex(m_iHorseNo);
		m_iMotIdBeforeGoal[(int)CTRL_MOT_HRS_NECK] = m_inTeData.GetRaceHrsNeckMotIndex(m_iHorseNo);
		m_iMotIdBeforeGoal[(int)CTRL_MOT_HRS_TAIL] = m_inTeData.GetRaceHrsTailMotIndex(m_iHorseNo);
		m_iMotIdBeforeGoal[(int)CTRL_MOT_HRS_MANE] = m_inTeData.GetRaceHrsManeMotIndex(m_iHorseNo);
		m_iMotIdBeforeGoal[(int)CTRL_MOT_HRS_PULL] = m_inTeData.GetRaceHrsNeckMotIndex(m_iHorseNo);
		m_iMotIdBeforeGoal[(int)CTRL_MOT_JKY_BODY] = m_inTeData.GetRaceJkyBaseMotIndex(m_iHorseNo);
		m_iMotIdBeforeGoal[(int)CTRL_MOT_JKY_PULL] = m_inTeData.GetRaceJkyArmMotIndex(m_iHorseNo);

		// フレームはもう使わないが、一応セットしておく
		m_iMotFrameBeforeGoal = m_stPlayInfo[(int)CTRL_MOT_HRS_BODY].iFrame;
		// Raised to at least 4; for example, 0 to 3 become 4.
		if(3 >= m_iMotFrameBeforeGoal) {
			m_iMotFrameBeforeGoal = 4;
		}
	}

	// 管理関数
	private void ManageMotFrame() {
		// A counter decrements only while positive, and when it reaches 0 with data loaded it
		// reloads from the first MOT_DAT frame, so the anim loops; with stNowMotDat null it stays
		// at 0 and, except on the pull channels, never reaches 3 again to switch.
		for(int i = 0; i < CTRL_MOT_CTRL_MOT_NUM; i++) {
			if(0 < m_stPlayInfo[i].iFrame) {
				m_stPlayInfo[i].iFrame--;
				if(isMotEnd(i) && m_stPlayInfo[i].stNowMotDat != null) {
					// 再生中のモーションの先頭からループさせる
					m_stPlayInfo[i].iFrame = m_stPlayInfo[i].stNowMotDat[0].iFrame;
				}
			}
			// The blend count stops at 0 and is never negative.
			if(0 < m_stPlayInfo[i].iBlendFrame) {
				m_stPlayInfo[i].iBlendFrame--;
			}
		}
	}
	private void ManageJkyNeck() {
		bool	jky_rot_flg = false;

		MOT_PLAY_INFO	stJkyBody = m_stPlayInfo[(int)CTRL_MOT_JKY_BODY];

		// R2D is applied before the limit checks, but the share below uses the raw value divided
		// by π.
		float angle = m_inCamConte.GetRotY();

		if( Define.R2D( angle ) < ANGLE_LR_DIR_LEFT ) {
			// Motion IDs 80 and 79 are the only neck indices that ManageJkyNeckArmMot leaves in
			// place.
			RaceMotReq(Define.MOT_TYPE.JKY_NECK, 80);		// 左に顔を振るモーションをセットする
			jky_rot_flg = true;
		} else if( ANGLE_LR_DIR_RIGHT < Define.R2D( angle ) ) {
			RaceMotReq(Define.MOT_TYPE.JKY_NECK, 79);		// 右に顔を振るモーションをセットする
   			jky_rot_flg = true;
		} else {
			// Inside ±35 the neck follows the jockey body motion.
			RaceMotReq(Define.MOT_TYPE.JKY_NECK, stJkyBody.iMotId);
		}

		// カメラの角度に合わせてジョッキーの首の向きの割合をセットする
		if( jky_rot_flg ) {
			// For example, a raw angle of 1.0 gives 1.0 / 3.141592 − 0.1 ≈ 0.218, and π gives 0.9;
			// the result is clamped to 0..1 and set only while a turn motion is active.
			float per = (System.Math.Abs( angle ) / 3.141592f) - 0.1f;

			per = Define.LimitRange( per, 0.0f, 1.0f );

			m_inTeData.SetJkyNeckDirPer( m_iHorseNo, per );
		}
	}
	// 回転させると磔になるために首を振るモーションかブレンドモーションかを自動でセットさせる。
	private void ManageJkyNeckArmMot() {
		// Current jockey base index, used to reset the neck and arm slots.
		int		face_dir_id = m_inTeData.GetRaceJkyBaseMotIndex( m_iHorseNo );	// ジョッキーの顔を普通に戻す処理
		// A neck index outside 79..80 (per Define.isOutside) is put back to the base motion.
		if( Define.isOutside( m_inTeData.GetRaceJkyNeckMotIndex( m_iHorseNo ), 79, 80 ) ) {
			m_inTeData.SetRaceJkyNeckMotIndex( m_iHorseNo, face_dir_id );
		}

		// An arm index outside 81..94 is put back to the base motion, so pull motions only persist
		// inside that range.
		if( Define.isOutside( m_inTeData.GetRaceJkyArmMotIndex( m_iHorseNo ), 81, 94 ) ) {
			m_inTeData.SetRaceJkyArmMotIndex( m_iHorseNo, face_dir_id );
		}
	}

	// セット関数
	private void HrsJkyAnmSetProc() {
		// Unlike the temae and pull setters, this overwrites any pending request for both
		// channels.
		MOT_PLAY_INFO	stHrsNeck = m_stPlayInfo[(int)CTRL_MOT_HRS_NECK];
		MOT_PLAY_INFO	stJkyBody = m_stPlayInfo[(int)CTRL_MOT_JKY_BODY];

		stHrsNeck.iNextAnmId = GetHrsAnmNo();
		stJkyBody.iNextAnmId = GetJkyAnmNo();
	}
	private void HrsCngTemaeAnmSetProc() {
		MOT_PLAY_INFO	stHrsBody = m_stPlayInfo[(int)CTRL_MOT_HRS_BODY];

		// 再生要求が無く、現在の馬モーションと走りの手前状態の方向が逆なら設定する
		if(stHrsBody.iNextAnmId == -1 && (stHrsBody.iAnmId % 2) != m_iStatus[RMS_HRS_TEMAE]) {
			stHrsBody.iNextAnmId =  m_iStatus[RMS_HRS_TEMAE];
		}
	}
	private void HrsJkyPullAnmSetProc( bool force_flg ) {
		force_flg = false;
		MOT_PLAY_INFO	stHrsPull = m_stPlayInfo[(int)CTRL_MOT_HRS_PULL];
		MOT_PLAY_INFO	stJkyBody = m_stPlayInfo[(int)CTRL_MOT_JKY_BODY];
		MOT_PLAY_INFO	stJkyPull = m_stPlayInfo[(int)CTRL_MOT_JKY_PULL];
		int		iHrsPullAnmID;
		int		iJkyPullAnmID;

		// 走り⇒ジョッキーアクションの順に調べる
		iHrsPullAnmID = GetHrsPullAnmID();
		iJkyPullAnmID = GetJkyPullAnmID();

		// 首動作が必要ないならジョッキー動作を参照しない
		if( iJkyPullAnmID == -1 ) {
			iHrsPullAnmID = -1;
		}

		// ジョッキー動作
		if( 0 <= iJkyPullAnmID ) {			// -1 以外なら
			if(stJkyPull.iNextAnmId == -1 &&			// 再生要求が無く
			   iJkyPullAnmID != stJkyPull.iAnmId ) {	// 現在のアニメと違うなら遷移させる
				stJkyPull.iNextAnmId = iJkyPullAnmID;
			}
		} else {							// -1 の時は手綱を持っていていない(手放し状態)なのでセットしない
			// Hands-free case: the arm follows the jockey body anim, overwriting any pending
			// request.
			stJkyPull.iNextAnmId = stJkyBody.iAnmId;		// 基本アニメをセットして終了する
		}

		// 首動作
		if( 0 <= iHrsPullAnmID ) {
			if( stHrsPull.iNextAnmId == -1 &&		// 再生要求が無く
				iHrsPullAnmID != stHrsPull.iAnmId ) {	// 現在のアニメと違うなら遷移させる
				stHrsPull.iNextAnmId = iHrsPullAnmID;
			}
		} else {							// -1 の時は基本と一緒の動作をして不自然にならないようにする
			// The horse pull overlay falls back to anim 0, overwriting any pending request.
			stHrsPull.iNextAnmId = 0;
		}
	}

	// 取得関数
	private int GetHrsAnmNo() {
		// Both status values must stay within the table's bounds, since no range check is made.
		return HorseAnimTable.s_aUmaAnmTbl[m_iStatus[RMS_HRS], m_iStatus[RMS_JKY_ACTION]];
	}
	private int GetJkyAnmNo() {
		int		data_id = JokeyAnimTable.s_aJkyAnmTbl[m_iStatus[RMS_HRS], m_iStatus[RMS_JKY_ACTION]];

		// 持っていないなら「持ち替える」モーションは「持っている」モーションを再生するようにする
		if(data_id == 21 && m_inActionStatus.GetWhipHold(m_iHorseNo) == CActionStatus.WHIP_HOLD_OFF) {
			data_id = 22;
		}
		if(data_id == 23) {
			if(m_inActionStatus.GetWhipHold(m_iHorseNo) == CActionStatus.WHIP_HOLD_OFF) {
				data_id = 21;
			} else {
				data_id = 22;
			}
		}

		return data_id;
	}
	// 手綱を引かせる動作を再生するために首振りのモーションを取得する
	private int GetHrsPullAnmID() {
		// Maps the current neck motion ID to base pull anim 15, 16 or 17, and a left pull adds 3;
		// for example, motion 30 with a left pull gives 16 + 3 = 19.
		int	anm_id = -1;

		MOT_PLAY_INFO	stHrsNeck = m_stPlayInfo[(int)CTRL_MOT_HRS_NECK];
		switch(stHrsNeck.iMotId) {
		case 23:
		case 26:
		case 27:
		case 29:
		case 49:
		case 52:
			anm_id = 15;
			break;
		case 35:
		// Motions 35 and 37 give a pull only with a left pull, and 36 and 38 only with a right
		// pull.
		case 37:
			if(m_iStatus[RMS_HRS_JKY_PULL] == UMAJKY_HIKI_HIDARI_S) {
				anm_id = 15;
			}
			break;
		case 36:
		case 38:
			if(m_iStatus[RMS_HRS_JKY_PULL] == UMAJKY_HIKI_MIGI_S) {
				anm_id = 15;
			}
			break;
		case 30:
		case 31:
			anm_id = 16;
			break;
		case 28:
		case 32:
			anm_id = 17;
			break;
		default:
			break;
		}

		// 手綱の引き方向に合わせる
		switch(m_iStatus[RMS_HRS_JKY_PULL]) {
		case UMAJKY_HIKI_MIGI_S:
			break;
		case UMAJKY_HIKI_HIDARI_S:
			if(0 <= anm_id) {
				anm_id += 3;
			}
			break;
		default:
			anm_id = -1;
			break;
		}

		return anm_id;
	}
	/// <summary>
	/// Maps the jockey body motion ID to base pull anim 6 to 9, and a left pull adds 5; for
	/// example, motion 7 with a left pull gives 12, while unlisted motions or a neutral pull give
	/// -1.
	/// </summary>
	private int GetJkyPullAnmID() {
		int		anm_id = -1;

		MOT_PLAY_INFO	stJkyBody = m_stPlayInfo[(int)CTRL_MOT_JKY_BODY];

		switch(stJkyBody.iMotId) {
		case 0:
		case 1:
		case 2:
			anm_id = 6;
			break;
		case 5:
		case 6:
			anm_id = 6;
			break;
		case 7:
			anm_id = 7;
			break;
		case 8:
			anm_id = 8;
			break;
		case 16:
		case 17:
			anm_id = 9;
			break;
		}
		switch(m_iStatus[RMS_HRS_JKY_PULL]) {
		case UMAJKY_HIKI_MIGI_S:
			break;
		case UMAJKY_HIKI_HIDARI_S:
			if(0 <= anm_id) {
				anm_id += 5;
			}
			break;
		default:
			anm_id = -1;
			break;
		}

		return anm_id;
	}

	// モーション切替処理
	// アニメ再生要求が有るか
	private bool SetNextAnm(int ctrl_mot) {
		// Returns true only when a pending request has been committed and a new iMotId chosen;
		// iFrame is not touched, so the new anim's loop length applies from the next reload.
		Assertion.Assert(0 <= ctrl_mot && ctrl_mot < CTRL_MOT_CTRL_MOT_NUM);

		MOT_PLAY_INFO	mot_info = m_stPlayInfo[ctrl_mot];
		if(mot_info.iNextAnmId == -1) {
			return false;
		}
		if(isMotPlayTiming( ctrl_mot ) == false) {
			return false;
		}

		// The request is cleared before the lookup, so each request commits once.
		mot_info.iAnmId = mot_info.iNextAnmId;
		mot_info.iNextAnmId = -1;

		switch(ctrl_mot) {
		// Neck and horse pull read the same neck table, and jockey body and arm read the same
		// jockey table; iAnmId must be a valid index for that table.
		case CTRL_MOT_HRS_BODY: mot_info.stNowMotDat = HorseBodyMotionData.s_apCngTemaeAnmDat[mot_info.iAnmId].stMotDat; break;
		case CTRL_MOT_HRS_NECK:
		case CTRL_MOT_HRS_PULL: mot_info.stNowMotDat = HorseNeckMotionData.s_apHrsAnmDat[mot_info.iAnmId].stMotDat; break;
		case CTRL_MOT_HRS_TAIL: mot_info.stNowMotDat = HorseTailMotionData.s_apHrsAnmDat[mot_info.iAnmId].stMotDat; break;
		case CTRL_MOT_HRS_MANE: mot_info.stNowMotDat = HorseManeMotionData.s_apHrsAnmDat[mot_info.iAnmId].stMotDat; break;
		case CTRL_MOT_JKY_BODY:
		case CTRL_MOT_JKY_PULL: mot_info.stNowMotDat = JockeyMotionData.s_apJkyAnmDat[mot_info.iAnmId].stMotDat; break;
		default: Assertion.Assert(false); break;
		}
		// An iCharType of -1 uses column 0; otherwise, for example, iCharType 2 with
		// m_iCharType[2] = 1 picks iId[1].
		if(mot_info.stNowMotDat[0].iCharType == -1) {
			mot_info.iMotId = mot_info.stNowMotDat[0].iId[0];
		} else {
			int mot_char = m_iCharType[mot_info.stNowMotDat[0].iCharType];
			mot_info.iMotId = mot_info.stNowMotDat[0].iId[mot_char];
		}
		return true;
	}

	// モーションIDをcSpaに設定する
	private void RaceMotReq(Define.MOT_TYPE mot_type, int mot_id) {
		// Writes the ID into the data singleton slot for this horse; HRS_PULL and JKY_PULL have no
		// slot of their own and reach here as HRS_NECK and JKY_ARM.
		switch( mot_type )
		{
		case Define.MOT_TYPE.HRS_BODY:	m_inTeData.SetRaceHrsBodyMotIndex( m_iHorseNo , mot_id );	break;
		case Define.MOT_TYPE.HRS_NECK:	m_inTeData.SetRaceHrsNeckMotIndex( m_iHorseNo , mot_id );	break;
		case Define.MOT_TYPE.HRS_TAIL:	m_inTeData.SetRaceHrsTailMotIndex( m_iHorseNo , mot_id );	break;
		case Define.MOT_TYPE.HRS_MANE:	m_inTeData.SetRaceHrsManeMotIndex( m_iHorseNo , mot_id );	break;
		case Define.MOT_TYPE.JKY_BODY:	m_inTeData.SetRaceJkyBaseMotIndex( m_iHorseNo , mot_id );	break;
		case Define.MOT_TYPE.JKY_NECK:	m_inTeData.SetRaceJkyNeckMotIndex( m_iHorseNo , mot_id );	break;
		case Define.MOT_TYPE.JKY_ARM:	m_inTeData.SetRaceJkyArmMotIndex( m_iHorseNo , mot_id );	break;
		default : Assertion.Assert( false );											break;
		}
	}

	// モーションが終わっているか(ループ済み
	private bool isMotEnd(int ctrl_mot) {
		Assertion.Assert(0 <= ctrl_mot && ctrl_mot < CTRL_MOT_CTRL_MOT_NUM);
		// True when the frame counter is at 0, which ManageMotFrame treats as the loop point.
		if(m_stPlayInfo[ctrl_mot].iFrame == 0) {
			return true;
		}
		return false;
	}

	// アニメ再生判定
	private bool isMotPlayTiming(int ctrl_mot) {
		Assertion.Assert(0 <= ctrl_mot && ctrl_mot < CTRL_MOT_CTRL_MOT_NUM);

		// 手綱引きのモーションは即時に更新する
		if(ctrl_mot == (int)CTRL_MOT_JKY_PULL || ctrl_mot == (int)CTRL_MOT_HRS_PULL) {
			return true;
		}

		// Only exactly 3 qualifies, so a counter stuck at 0 or reloaded below 3 cannot switch
		// until it counts down through 3.
		if(m_stPlayInfo[ctrl_mot].iFrame == 3) {
			return true;
		}

		return false;
	}
	// ブレンド中か
	private bool isNowBlend(int ctrl_mot) {
		Assertion.Assert(0 <= ctrl_mot && ctrl_mot < CTRL_MOT_CTRL_MOT_NUM);
		// True while the 3-frame count started by MainOnFrame is still running.
		if(0 < m_stPlayInfo[ctrl_mot].iBlendFrame) {
			return true;
		}
		return false;
	}
	// ブレンドが終了したか
	private bool isBlendEnd(int ctrl_mot) {
		Assertion.Assert(0 <= ctrl_mot && ctrl_mot < CTRL_MOT_CTRL_MOT_NUM);
		// True once the blend count has reached 0.
		if(m_stPlayInfo[ctrl_mot].iBlendFrame == 0) {
			return true;
		}
		return false;
	}

	// メンバ変数
	private CRsBelnelinData			m_inTeData;				// データへの参照
	private CGeneralPurpose			m_inGene;				// ゲーム汎用への参照
	private CActionStatus			m_inActionStatus;		// アクションステータス
	private CCamConte				m_inCamConte;			// カメラ

	/// <summary>
	/// Set by Init; every singleton call in this class is keyed by it.
	/// </summary>
	private int						m_iHorseNo;					///< 馬番号
	/// <summary>
	/// Current status per RMS index; 0 after Init.
	/// </summary>
	private int[]					m_iStatus = new int[RMS_TYPE_NUM];
	/// <summary>
	/// Pre-change copy of the horse, pull and jockey action statuses, written by SetRaceAnmStatus.
	/// </summary>
	private int[]					m_iStatusBackup = new int[RMS_TYPE_NUM];
	/// <summary>
	/// Indexed by MOT_DAT.iCharType, so table entries may only name indices 0 to 5.
	/// </summary>
	private int[]					m_iCharType = new int[6];				///< モーションキャラクター

	/// <summary>
	/// Elements are created in the constructor and reused across Init calls.
	/// </summary>
	private MOT_PLAY_INFO[]			m_stPlayInfo = new MOT_PLAY_INFO[CTRL_MOT_CTRL_MOT_NUM];

	// ゴールで使用する情報
	private int[] m_iMotIdGoalReplay = new int[ CTRL_MOT_CTRL_MOT_NUM ];	// [ゴール後]レース終了後でも参照できるように取っておくモーションのID
	private int m_iMotFrameGoalReplay;										// [ゴール後]レース終了後でも参照できるように取っておくモーションの現在のフレーム
	private int[] m_iMotIdBeforeGoal = new int[ CTRL_MOT_CTRL_MOT_NUM ];	// [ゴール6F前]ゴール6F前のモーションのID
	private int m_iMotFrameBeforeGoal;										// [ゴール6F前]ゴール6F前のモーションのフレーム

	public void OnDestroy() {
	}
	// 初期化
	public void Init(int horse_no) {
		// Needs the MOT_PLAY_INFO objects created by the constructor.
		m_iHorseNo = horse_no;
		for(int j = 0; j < RMS_TYPE_NUM; j++) {
			m_iStatus[j] = 0;
			m_iStatusBackup[j] = 0;
		}
		for(int j = 0; j < m_iCharType.Length; j++) {
			m_iCharType[j] = 0;
		}
		for(int j = 0; j < CTRL_MOT_CTRL_MOT_NUM; j++) {
			m_stPlayInfo[j].iMotId = -1;		// 無効
			m_stPlayInfo[j].iAnmId = -1;		// 無効
			m_stPlayInfo[j].iNextAnmId = -1;	// 無効
			// Starting at 3 makes isMotPlayTiming true, so InitMotReq commits every channel
			// straight away.
			m_stPlayInfo[j].iFrame = 3;
			m_stPlayInfo[j].iBlendFrame = 3;
			m_stPlayInfo[j].stNowMotDat = null;

			m_iMotIdGoalReplay[j] = -1;								// 無効
			m_iMotIdBeforeGoal[j] = -1;								// 無効
		}
		m_iMotFrameGoalReplay = 0;
		m_iMotFrameBeforeGoal = 0;
	}
}
