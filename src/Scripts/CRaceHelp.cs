/*
 * Picks which race help messages to show for the player's horse and when to show them, based on
 * how the race is going. MainOnFrame drives it once per frame. SetHelpIdUpdateSituTerm first
 * checks horse conditions that need special help. It then moves a one-way phase machine (init,
 * start, mid-race, closing, straight) and queues up to two help pages in m_eOneHelpId and
 * m_eTwoHelpId. CtrlHelpRender sends the queued pages one at a time to CRsBelnelinData, holding
 * each for RENDER_TIME and playing the information sound. RaceEnum holds the shared enums and
 * constants these IDs and the rest of the race code index with.
 */
using UnityEngine;

public class RaceEnum
{
	/// <summary>
	/// Aptitude grades run in order from 0 to 4; APTITUDE_NON (5) marks no grade, and APTITUDE_NUM
	/// counts all six values, APTITUDE_NON included.
	/// </summary>
	public const int APTITUDE_WORST		= 0;
	public const int APTITUDE_BAD		= 1;
	public const int APTITUDE_NORMAL	= 2;
	public const int APTITUDE_GOOD		= 3;
	public const int APTITUDE_BEST		= 4;
	public const int APTITUDE_NON		= 5;
	public const int APTITUDE_NUM		= 6;

	public enum ABI_STATE : uint{
		NON = 0,
		/// <summary>
		/// NULL and PREPARE are aliases, so NON, NULL and PREPARE all equal 0, which is also the
		/// default of a new ABI_STATE array element.
		/// </summary>
		NULL = NON, PREPARE = NON,
		AUTO_GO,
		AUTO_MISS,
		TAP_GO,
		TAP_MISS,
		GONE,
		MISSED,
		NUM,
	}
	
	public enum COND_METER_BACK_COLOR : uint{
		BLUE = 0,
		GREEN,
		YELLOW,
		RED,
		BLACK,
		NUM,
	}
	
	public enum COND_STRING_COLOR : uint{
		ORANGE = 0,
		WHITE,
		GRAY,
		NUM,
	}
	
	public enum DIST_CATEGORY : uint{
		TURF_SPRINT = 0,
		TURF_MILE,
		TURF_MIDDLE,
		TURF_LONG,
		DIRT_SHORT,
		DIRT_LONG,
		NUM,
	}
	
	public enum EntryAttribute : uint{
		PLAYER = 0,
		COM,
		CANCEL,
		NONE,
		NUM,
	}
	
	public enum GOAL_READ : uint{
		_TIME = 0,
		_NOSE,
		_HEAD,
		_NECK,
		_1_2,
		_3_4,
		_1,
		_1and1_4,
		_1and1_2,
		_1and3_4,
		_2,
		_2and1_2,
		_3,
		_3and1_2,
		_4,
		_5,
		_6,
		_7,
		_8,
		_9,
		_10,
		_BIG_DIFF,
		NUM,
	}
	
	public enum PACE : uint{
		NON = 0,
		SLOW,
		MIDDLE,
		HIGH,
		NUM,
		/// <summary>
		/// NORMAL is declared after NUM but aliases MIDDLE (2), so NUM stays 4 and still counts
		/// only NON through HIGH.
		/// </summary>
		NORMAL = MIDDLE,
	}
	
	public enum POINT {
		NORMAL_ICON,
		REINS_NORMAL,
		REINS_OSAE,
		REINS_OSAE_LEFT,
		REINS_OSAE_RIGHT,
		REINS_SIGOKI_1,
		REINS_SIGOKI_2,
		REINS_LEFT,
		REINS_RIGHT,
		WHIP_LEFT_1,
		WHIP_LEFT_2,
		WHIP_RIGHT_1,
		WHIP_RIGHT_2,
		SWHIP_LEFT_1,
		SWHIP_LEFT_2,
		SWHIP_RIGHT_1,
		SWHIP_RIGHT_2,
		CAMERA_FRONT,
		CAMERA_RIGHT,
		CAMERA_LEFT,
		NUM,
	}
	
	/// <summary>
	/// _NON (0) is the "nothing to show" marker: CRaceHelp treats a queued page of _NON as empty
	/// and sends _NON to clear the display.
	/// </summary>
	public enum RACE_HELP : uint{
		_NON = 0,
		_01,
		_02,
		_03,
		_04,
		_05,
		_06,
		_07,
		_08,
		_09,
		_10,
		_11,
		_12,
		_13,
		_14,
		_15,
		_16,
		_17,
		_18,
		_19,
		_20,
		_21,
		_22,
		_23,
		_24,
		_25,
		_26,
		_27,
		_28,
		_29,
		_30,
		_31,
		_32,
		_33,
		_34,
		_35,
		_36,
		_37,
		_38,
		_39,
		_40,
		_41,
		_42,
		_43,
		_44,
		_45,
		_46,
		_47,
		_48,
		_49,
		_50,
		_51,
		_52,
		_53,
		_54,
		_55,
		_56,
		_57,
		_58,
		_59,
		_60,
		_61,
		_62,
		NUM,
	}
	
	public enum RideContents : uint {
		NULL = 0,
		/// <summary>
		/// NOTING is an alias equal to NULL (0); START_BEST therefore starts at 1.
		/// </summary>
		NOTING = NULL,
		START_BEST,
		START_GOOD,
		START_OK,
		START_FAIL,
		ITIDORI_BEST,
		ITIDORI_GOOD,
		ITIDORI_OK_FRONT,
		ITIDORI_OK_REAR,
		ITIDORI_FAIL,
		SIKAKE_RESERVE,
		SIKAKE_BEST,
		SIKAKE_GOOD,
		SIKAKE_OK_FAST,
		SIKAKE_OK_LATE,
		SIKAKE_CORNER,
		SIKAKE_FAST,
		SIKAKE_LATE,
		SPART_WHIP,	 
		NUM,
	}
	
	public enum SLOT_STATUS : uint{
		_GATE = 0,
		_START,
		_SPIN,
		_0,
		_1,
		_2,
		_3,
		_4,
		_5,
		_6,
		_7,
		_8,
		_9,
		_REVO,
		NUM,
	}
	
	/// <summary>
	/// Values are explicit and leave a gap from 5 to 24. Some names share a value: ABI_RARE and
	/// ABI_EVO are both 37, MAX_COUNT equals WHIP's 38, and NULL equals WINDMILL's 39.
	/// </summary>
	public enum eSoundEffectFileIndex {
		SE_INDEX_DECISION			= 0,
		SE_INDEX_CANCEL				= 1,
		SE_INDEX_INFO_CHG			= 2,
		SE_INDEX_BEEP				= 3,
		SE_INDEX_INFORMATION		= 4,	//インフォ
		SE_INDEX_RC_START_COUNT		= 25,	//ﾒｲﾝCM(1R)、騎手準備状態（3R）
		SE_INDEX_RC_START			= 26,	//ゲート閉扉直前
		SE_INDEX_RC_START_STOP_1	= 27,	//カチャン１
		SE_INDEX_RC_START_STOP_2	= 28,	//カチャン２
		SE_INDEX_RC_IN_GATE			= 29,	//騎手ゲートイン風
		SE_INDEX_RC_BUMP_GATE		= 30,	//ゲートに馬が蹴りを入れる
		SE_INDEX_RC_OPEN_GATE		= 31,	//ｹﾞｰﾄ開いて馬が１歩踏み出す
		SE_INDEX_RC_ABI_SPEED 		= 32,	//解放:スピード
		SE_INDEX_RC_ABI_FIRE 		= 33,	//解放:ファイア
		SE_INDEX_RC_ABI_BOMB 		= 34,	//解放:ボム
		SE_INDEX_RC_ABI_SMILE 		= 35,  	//解放:スマイル
		SE_INDEX_RC_ABI_BAD 		= 36,	//解放:バッド
		SE_INDEX_RC_ABI_RARE		= 37,	//解放:レアガチャ
		SE_INDEX_RC_ABI_EVO			= 37,	//解放:スマートパワー進化
		SE_INDEX_RC_WHIP			= 38,	//ムチ
		SE_INDEX_RC_WINDMILL		= 39,	//強いメリハリ
		SE_INDEX_RC_BUMP_HRS		= 40,	//馬同士ぶつけ
		SE_INDEX_RC_HOOF_1			= 41,	//加速：蹄
		SE_INDEX_RC_CHEER_1			= 42,	//加速：声１(歓声A 低)
		SE_INDEX_RC_CHEER_2			= 43,	//加速：声２(歓声D 高)
		SE_INDEX_RC_HOOF_5			= 44,	//加速：強足
		SE_INDEX_RC_HOOF_6			= 45,	//勝ちの蹄
		SE_INDEX_RC_CHEER_7			= 46,	//声：第四、最終コナーのラスト
		SE_INDEX_RC_CHEER_10		= 47,	//声：オープニングの声
		SE_INDEX_MAX_COUNT			= 38,
		SE_INDEX_NULL				= 39	//NULL sed
	}	

	public static class ModelType { public const int RACE = 0; public const int EVENT = 1; }	//モデルの種類
	public static class RotateInfo { public const int LEFT = 0; public const int RIGHT = 1; }	//回り(左回り・右回り)
}

class CRaceHelp
{
	/// <summary>
	/// Help phases in the order SetHelpIdUpdateSituTerm moves through them. The phase only ever
	/// advances, and SITU_TERM_NUM counts the phases.
	/// </summary>
	public const int SITU_TERM_INIT			= 0;
	public const int SITU_TERM_START		= 1;
	public const int SITU_TERM_WAY			= 2;
	public const int SITU_TERM_BEGIN		= 3;
	public const int SITU_TERM_STRAIGHT		= 4;
	public const int SITU_TERM_NUM			= 5;
	
	/// <summary>
	/// START_TERM_NON (-1) means the start has not been judged yet. SetStartHelp sets a value from
	/// 0 to 3, which becomes the first index of s_eStartHelpIdTbl.
	/// </summary>
	public const int START_TERM_NON			= -1;
	public const int START_TERM_GOOD		= 0;
	public const int START_TERM_NORMAL		= 1;
	public const int START_TERM_BAD			= 2;
	public const int START_TERM_DEOKURE		= 3;
	public const int START_TERM_NUM			= 4;
	
	/// <summary>
	/// ITIDORI_TERM_NON (-1) until SetDotyuHelp runs. The values 0 to 2 are the column index into
	/// s_eDotyuHelpIdTbl1.
	/// </summary>
	public const int ITIDORI_TERM_NON		= -1;
	public const int ITIDORI_TERM_FRONT		= 0;
	public const int ITIDORI_TERM_JUST		= 1;
	public const int ITIDORI_TERM_BACK		= 2;
	public const int ITIDORI_TERM_NUM		= 3;
	
	/// <summary>
	/// Column index into s_eDotyuHelpIdTbl2. The constructor sets it once from the race distance.
	/// </summary>
	public const int DIST_TERM_SHORT		= 0;
	public const int DIST_TERM_MID			= 1;
	public const int DIST_TERM_LONG			= 2;
	public const int DIST_TERM_NUM			= 3;
	
	/// <summary>
	/// Selects the first or second queued help message, and is the last index of s_eStartHelpIdTbl.
	/// </summary>
	public const int PAGE_ONE				= 0;
	public const int PAGE_TWO				= 1;
	public const int PAGE_NUM				= 2;

	/// <summary>
	/// START_HELP_DIST is compared against CHorseMove's distance for the player's horse.
	/// BEGIN_HELP_DIST and STRAIGHT_HELP_DIST are compared against GetRestDist, so they trigger as
	/// that value shrinks.
	/// </summary>
	private const float START_HELP_DIST		= 20.0f;
	private const float BEGIN_HELP_DIST		= 800.0f;
	private const int STRAIGHT_HELP_DIST	= 200;
	/// <summary>
	/// Display hold for each page, counted down in CtrlHelpRender by GetFrameTime() /
	/// Get60FPS_Cnt() each frame.
	/// </summary>
	private const double RENDER_TIME		= 4.0;

	/// <summary>
	/// Whip count at or above which SetStraightHelp queues help _50.
	/// </summary>
	private const int SPART_GOOD_NUM		= 5;

	private CRsRaceInitData m_inInitData;
	private CRsBelnelinData m_inTeData;
	private CGeneralPurpose m_inGene;
	private CDisturbance m_inDisturbance;
	private CHorseCondition m_inHorseCondition;
	private CItidori m_inItidori;
	private CPace m_inPace;
	private CSound m_inSound;
	private CStart m_inStart;
	private CTime m_inTime;
	
	int							m_iMyHorseNo;
	/// <summary>
	/// Two-slot queue: CtrlHelpRender shows m_eOneHelpId first, then m_eTwoHelpId, and resets each
	/// slot to _NON once it is sent.
	/// </summary>
	RaceEnum.RACE_HELP			m_eOneHelpId;
	RaceEnum.RACE_HELP			m_eTwoHelpId;
	int							m_eSituTerm;
	int							m_eStartTerm;
	int							m_eItidoriTerm;
	int							m_eDistTerm;
	HorseAttribute.Habit		m_eHabitTerm;
	/// <summary>
	/// Above zero while a page is being held on screen; new pages wait until it reaches zero or
	/// below, unless special help is pending.
	/// </summary>
	double						m_dRenderTime;
	/// <summary>
	/// When set, CtrlHelpRender stops counting down and shows the queued special page at once; it
	/// is cleared when that page is sent.
	/// </summary>
	bool						m_bSpecialHelpFlg;
	/// <summary>
	/// These latch flags let each condition queue its special help only once per race instance.
	/// m_bWhipPenaltyFlg also blocks the straight help.
	/// </summary>
	bool						m_bKakariFlg;
	bool						m_bYarukinasiFlg;
	bool						m_bYoreFlg;
	bool						m_bAreFlg;
	bool						m_bWhipPenaltyFlg;
	/// <summary>
	/// Incremented in each frame where the horse runs at or above the sigoki limit speed while
	/// whipping. It starts counting as soon as the help update runs, not only on the straight.
	/// </summary>
	int							m_iWhipNumInSigokiLimitSpd;
	
	/// <summary>
	/// Indexed as [m_eStartTerm 0-3, habit 0-3, page 0-1]. For example, start term NORMAL (1) with
	/// habit 0 gives _24 then _28. The second page depends only on the start term.
	/// </summary>
	private static RaceEnum.RACE_HELP[,,] s_eStartHelpIdTbl = new RaceEnum.RACE_HELP[,,]
	{
		{
			{ RaceEnum.RACE_HELP._01, RaceEnum.RACE_HELP._28 },
			{ RaceEnum.RACE_HELP._02, RaceEnum.RACE_HELP._29 },
			{ RaceEnum.RACE_HELP._03, RaceEnum.RACE_HELP._30 },
			{ RaceEnum.RACE_HELP._04, RaceEnum.RACE_HELP._31 },
		},
		{
			{ RaceEnum.RACE_HELP._24, RaceEnum.RACE_HELP._28 },
			{ RaceEnum.RACE_HELP._25, RaceEnum.RACE_HELP._29 },
			{ RaceEnum.RACE_HELP._03, RaceEnum.RACE_HELP._30 },
			{ RaceEnum.RACE_HELP._04, RaceEnum.RACE_HELP._31 },
		},
		{
			{ RaceEnum.RACE_HELP._05, RaceEnum.RACE_HELP._28 },
			{ RaceEnum.RACE_HELP._06, RaceEnum.RACE_HELP._29 },
			{ RaceEnum.RACE_HELP._26, RaceEnum.RACE_HELP._30 },
			{ RaceEnum.RACE_HELP._27, RaceEnum.RACE_HELP._31 },
		},
		{
			{ RaceEnum.RACE_HELP._05, RaceEnum.RACE_HELP._28 },
			{ RaceEnum.RACE_HELP._06, RaceEnum.RACE_HELP._29 },
			{ RaceEnum.RACE_HELP._07, RaceEnum.RACE_HELP._30 },
			{ RaceEnum.RACE_HELP._08, RaceEnum.RACE_HELP._31 },
		},
	};
	/// <summary>
	/// Page-one mid-race table, indexed as [pace details 0-6, m_eItidoriTerm 0-2]. Row 0 holds only
	/// _NON.
	/// </summary>
	private static RaceEnum.RACE_HELP[,] s_eDotyuHelpIdTbl1 = new RaceEnum.RACE_HELP[,]
	{
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._NON },
		{ RaceEnum.RACE_HELP._32, RaceEnum.RACE_HELP._32, RaceEnum.RACE_HELP._32 },
		{ RaceEnum.RACE_HELP._34, RaceEnum.RACE_HELP._35, RaceEnum.RACE_HELP._36 },
		{ RaceEnum.RACE_HELP._37, RaceEnum.RACE_HELP._38, RaceEnum.RACE_HELP._39 },
		{ RaceEnum.RACE_HELP._37, RaceEnum.RACE_HELP._38, RaceEnum.RACE_HELP._39 },
		{ RaceEnum.RACE_HELP._40, RaceEnum.RACE_HELP._41, RaceEnum.RACE_HELP._42 },
		{ RaceEnum.RACE_HELP._33, RaceEnum.RACE_HELP._33, RaceEnum.RACE_HELP._33 },
	};
	/// <summary>
	/// Page-two mid-race table, indexed as [pace details 0-6, m_eDistTerm 0-2]. The DIST_TERM_SHORT
	/// column is always _NON, so short races get only one mid-race page.
	/// </summary>
	private static RaceEnum.RACE_HELP[,] s_eDotyuHelpIdTbl2 = new RaceEnum.RACE_HELP[,]
	{
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._NON },
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._43, RaceEnum.RACE_HELP._44 },
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._43, RaceEnum.RACE_HELP._44 },
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._45, RaceEnum.RACE_HELP._46 },
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._45, RaceEnum.RACE_HELP._46 },
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._47, RaceEnum.RACE_HELP._48 },
		{ RaceEnum.RACE_HELP._NON, RaceEnum.RACE_HELP._47, RaceEnum.RACE_HELP._48 },
	};

	// シングルトン対応
	private static CRaceHelp pInstance = null;	// 実体
	
	// デストラクタ
	public void OnDestroy()
	{
	}
	
	// インスタンス（無かったら作る対応）
	public static CRaceHelp Instance()
	{
		// Builds the instance lazily on first use. Every CRaceHelp state field lives in this
		// single instance.
		if( pInstance == null )
		{
			pInstance = new CRaceHelp();
		}
		return pInstance;
	}
	
	// インスタンス消去
	public static void Destroy()
	{
		if( pInstance != null )
		{
			pInstance.OnDestroy();
		}
		// Clears the reference even when OnDestroy is skipped. The next Instance() call then
		// builds a new object and re-reads the race setup.
		pInstance = null;
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	コンストラクタ
	@param	無し
	@retval	実体
	*/
	private CRaceHelp()
	{
		// Caches the other singletons once. A later Destroy/recreate of any of them is not seen
		// here until CRaceHelp itself is recreated.
		m_inInitData = CRsRaceInitData.Instance();
		m_inTeData = CRsBelnelinData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		m_inDisturbance = CDisturbance.Instance();
		m_inHorseCondition = CHorseCondition.Instance();
		m_inItidori = CItidori.Instance();
		m_inPace = CPace.Instance();
		m_inSound = CSound.Instance();
		m_inStart = CStart.Instance();
		m_inTime = CTime.Instance();
		
		// The player ID, distance class and habit are read only here, so CRsRaceInitData must
		// already be set up before the first Instance() call.
		m_iMyHorseNo = m_inInitData.GetPlayerID();
		
		m_eOneHelpId = RaceEnum.RACE_HELP._NON;
		m_eTwoHelpId = RaceEnum.RACE_HELP._NON;
		m_eSituTerm = SITU_TERM_INIT;
		m_eStartTerm = START_TERM_NON;
		m_eItidoriTerm = ITIDORI_TERM_NON;
		m_dRenderTime = 0.0;
		m_bSpecialHelpFlg = false;
		m_bKakariFlg = false;
		m_bYarukinasiFlg = false;
		m_bYoreFlg = false;
		m_bAreFlg = false;
		m_bWhipPenaltyFlg = false;
		m_iWhipNumInSigokiLimitSpd = 0;
		
		float	fDist = m_inInitData.GetDist();
		// The distance is classed by strict bounds. For example, 1599 is SHORT, 1600 and 1999 are
		// MID, and 2000 or more is LONG.
		if( 1600.0f > fDist )			{ m_eDistTerm = DIST_TERM_SHORT; }
		else if( 2000.0f > fDist )		{ m_eDistTerm = DIST_TERM_MID; }
		else							{ m_eDistTerm = DIST_TERM_LONG; }
		
		m_eHabitTerm = m_inInitData.getHorseAtt( m_iMyHorseNo ).habit;
		
		// Clears any help left in CRsBelnelinData from earlier.
		m_inTeData.SetRaceHelpID( RaceEnum.RACE_HELP._NON );
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	毎フレーム
	@param	無し
	@retval	無し
	*/
	public void MainOnFrame()
	{
		bool bIsHelpOn = true;
		// With help turned off, nothing runs, including the whip counting.
		if( false == m_inInitData.isRaceHelpOn() )	{ bIsHelpOn = false; }
		
		if( true == bIsHelpOn )
		{
			// Until isGateToGoaled() reports true, the frame does no phase update, no display and
			// no whip count.
			if( false == m_inGene.isGateToGoaled() ) { return; }
			
			// IDs are queued before rendering, so help queued this frame can be shown in the same
			// frame.
			SetHelpIdUpdateSituTerm();

			CtrlHelpRender();
			
			AddWhipNumInSigokiLimitSpd();
		}
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	ヘルプIDをセットし、状況を更新する
	@param	無し
	@retval	無し
	*/
	private void SetHelpIdUpdateSituTerm()
	{
		// Runs before the phase switch. If a phase advances in the same frame, its IDs overwrite
		// any special help queued here.
		SetSpecialHelp();
		
		switch( m_eSituTerm )
		{
			case SITU_TERM_INIT:
				// Leaves INIT once the horse's CHorseMove distance reaches 20.
				if( START_HELP_DIST <= CHorseMove.Instance().GetDist( m_iMyHorseNo ) )
				{
					SetStartHelp();
					m_eSituTerm = SITU_TERM_START;
				}
				break;
				
			case SITU_TERM_START:
				// Advances only for races of at least 1600 with nonzero pace details. Shorter
				// races stay in START, so no later phase help is queued for them.
				if(		1600.0f <= m_inInitData.GetDist()
					&&	0 != (int)m_inPace.GetPaceDetails( m_iMyHorseNo ) )
				{
					SetDotyuHelp();
					m_eSituTerm = SITU_TERM_WAY;
				}
				break;
				
			case SITU_TERM_WAY:
				// MID-distance races never leave WAY, so they get neither _49 nor straight help.
				if(		BEGIN_HELP_DIST >= m_inGene.GetRestDist( m_iMyHorseNo )
					&&	DIST_TERM_MID != m_eDistTerm )
				{
					// Single-page help; the second slot is cleared so an older second page is not
					// shown after it.
					m_eOneHelpId = RaceEnum.RACE_HELP._49;
					m_eTwoHelpId = RaceEnum.RACE_HELP._NON;
					m_eSituTerm = SITU_TERM_BEGIN;
				}
				break;
				
			case SITU_TERM_BEGIN:
				// Threshold at 200 of GetRestDist, after the 800 threshold in the WAY phase.
				if( STRAIGHT_HELP_DIST >= m_inGene.GetRestDist( m_iMyHorseNo ) )
				{
					SetStraightHelp();
					m_eSituTerm = SITU_TERM_STRAIGHT;
				}
				break;

			// Terminal phase: nothing more is queued by the phase machine.
			case SITU_TERM_STRAIGHT:
				break;
				
			default:
				Assertion.Assert( false );
				break;
		}
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	特別解説・ヘルプIDのセット
	@param	無し
	@retval	無し
	*/
	private void SetSpecialHelp()
	{
		// The conditions are checked in priority order and only the first match is handled in a
		// frame. The first five set a latch flag, so they fire once. The move-stop checks have no
		// latch, so they requeue their page on every frame the stop lasts.
		CHorseCondition.COND	eCond = m_inHorseCondition.GetNowCond( m_iMyHorseNo );
		if( CHorseCondition.COND.KAKARI == eCond )
		{
			if( false == m_bKakariFlg )
			{
				m_eOneHelpId = RaceEnum.RACE_HELP._53;
				m_eTwoHelpId = RaceEnum.RACE_HELP._56;
				m_bSpecialHelpFlg = true;
				m_bKakariFlg = true;
			}
		}
		else if( CHorseCondition.COND.YARUKINASI == eCond )
		{
			if( false == m_bYarukinasiFlg )
			{
				m_eOneHelpId = RaceEnum.RACE_HELP._57;
				m_eTwoHelpId = RaceEnum.RACE_HELP._58;
				m_bSpecialHelpFlg = true;
				m_bYarukinasiFlg = true;
			}
		}
		else if( CHorseCondition.COND.YORE_L == eCond || CHorseCondition.COND.YORE_S == eCond )
		{
			if( false == m_bYoreFlg )
			{
				m_eOneHelpId = RaceEnum.RACE_HELP._59;
				m_eTwoHelpId = RaceEnum.RACE_HELP._60;
				m_bSpecialHelpFlg = true;
				m_bYoreFlg = true;
			}
		}
		else if( CHorseCondition.COND.ROUGH_LOSE == eCond )
		{
			if( false == m_bAreFlg )
			{
				m_eOneHelpId = RaceEnum.RACE_HELP._61;
				m_eTwoHelpId = RaceEnum.RACE_HELP._62;
				m_bSpecialHelpFlg = true;
				m_bAreFlg = true;
			}
		}
		else if( true == m_inHorseCondition.isWhipPenalty( m_iMyHorseNo ) )
		{
			if( false == m_bWhipPenaltyFlg )
			{
				m_eOneHelpId = RaceEnum.RACE_HELP._23;
				m_eTwoHelpId = RaceEnum.RACE_HELP._NON;
				m_bSpecialHelpFlg = true;
				m_bWhipPenaltyFlg = true;
			}
		}
		else if(	true == m_inDisturbance.isMoveStop( CDisturbance.MOVE_STOP_DIR.RIGHT )
				||	true == m_inDisturbance.isMoveStop( CDisturbance.MOVE_STOP_DIR.LEFT ) )
		{
			// The right and left stops share help _51; a back stop queues _52 instead.
			m_eOneHelpId = RaceEnum.RACE_HELP._51;
			m_eTwoHelpId = RaceEnum.RACE_HELP._NON;
			m_bSpecialHelpFlg = true;
		}
		else if( true == m_inDisturbance.isMoveStop( CDisturbance.MOVE_STOP_DIR.BACK ) )
		{
			m_eOneHelpId = RaceEnum.RACE_HELP._52;
			m_eTwoHelpId = RaceEnum.RACE_HELP._NON;
			m_bSpecialHelpFlg = true;
		}
	}

	//--------------------------------------------------------------
	/*!
	@brief	前半ヘルプIDのセット
	@param	無し
	@retval	無し
	*/
	private void SetStartHelp()
	{
		// Maps judge types into four bands: _0 to _2 GOOD, _3 to _5 NORMAL, _6 BAD, and _7 to _10
		// DEOKURE.
		CStart.JudgeType	eJudge = m_inStart.GetStartJudge( m_iMyHorseNo );
		switch( eJudge )
		{
			case CStart.JudgeType._0:
			case CStart.JudgeType._1:
			case CStart.JudgeType._2:
				m_eStartTerm = START_TERM_GOOD;
				break;
				
			case CStart.JudgeType._3:
			case CStart.JudgeType._4:
			case CStart.JudgeType._5:
				m_eStartTerm = START_TERM_NORMAL;
				break;
				
			case CStart.JudgeType._6:
				m_eStartTerm = START_TERM_BAD;
				break;
				
			case CStart.JudgeType._7:
			case CStart.JudgeType._8:
			case CStart.JudgeType._9:
			case CStart.JudgeType._10:
				m_eStartTerm = START_TERM_DEOKURE;
				break;
				
			default:
				Assertion.Assert( false );
				break;
		}
		
		// Both pages are read from s_eStartHelpIdTbl using m_eStartTerm and the habit fixed in the
		// constructor.
		m_eOneHelpId = GetStartHelpId( PAGE_ONE );
		m_eTwoHelpId = GetStartHelpId( PAGE_TWO );
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	道中ヘルプIDのセット
	@param	無し
	@retval	無し
	*/
	private void SetDotyuHelp()
	{
		// Compares the position type against the habit as integers. For example, with habit 2,
		// position 1 gives FRONT, 2 gives JUST and 3 gives BACK.
		CItidori.Itidori	eItidori = m_inItidori.GetLongRunItidori( m_iMyHorseNo );
		if( (int)eItidori == (int)m_eHabitTerm )
		{
			m_eItidoriTerm = ITIDORI_TERM_JUST;
		}
		else if( (int)eItidori < (int)m_eHabitTerm )
		{
			m_eItidoriTerm = ITIDORI_TERM_FRONT;
		}
		else
		{
			m_eItidoriTerm = ITIDORI_TERM_BACK;
		}
		
		m_eOneHelpId = GetDotyuHelpId( PAGE_ONE );
		m_eTwoHelpId = GetDotyuHelpId( PAGE_TWO );
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	直線ヘルプIDのセット（しごき限界速度以上でのムチ回数による）
	@param	無し
	@retval	無し
	*/
	private void SetStraightHelp()
	{
		// After a whip-penalty help, no straight help is queued, so whatever is already queued
		// stays.
		if( true == m_bWhipPenaltyFlg )
		{
			return;
		}

		// With fewer than 5 counted whip frames, nothing changes, and any queued _49 pages remain.
		if( SPART_GOOD_NUM <= m_iWhipNumInSigokiLimitSpd )
		{
			m_eOneHelpId = RaceEnum.RACE_HELP._50;
			m_eTwoHelpId = RaceEnum.RACE_HELP._NON;
		}
	}

	//--------------------------------------------------------------
	/*!
	@brief	前半ヘルプIDのGet
	@param	ePage	ページ（ヘルプが有る時に表示するモノ）
	@retval	ヘルプID
	*/
	private RaceEnum.RACE_HELP GetStartHelpId( int ePage )
	{
		// m_eStartTerm and the habit must both be between 0 and 3 to fall inside the table.
		return s_eStartHelpIdTbl[ m_eStartTerm, (int)m_eHabitTerm, ePage ];
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	道中ヘルプIDのGet
	@param	ePage	ページ（ヘルプが有る時に表示するモノ）
	@retval	ヘルプID
	*/
	private RaceEnum.RACE_HELP GetDotyuHelpId( int ePage )
	{
		// Pace details are read again here, not cached from the START-phase check.
		CPace.PaceDetails	ePace = m_inPace.GetPaceDetails( m_iMyHorseNo );
		
		if( PAGE_ONE == ePage )
		{
			// For example, pace 2 with ITIDORI_TERM_JUST (1) gives _35.
			return s_eDotyuHelpIdTbl1[ (int)ePace, m_eItidoriTerm ];
		}
		else
		{
			// For example, pace 2 with DIST_TERM_LONG (2) gives _44; with DIST_TERM_SHORT it is
			// _NON, which CtrlHelpRender skips.
			return s_eDotyuHelpIdTbl2[ (int)ePace, m_eDistTerm ];
		}
	}
	
	//--------------------------------------------------------------
	/*!
	@brief	ヘルプ表示制御
	@param	無し
	@retval	無し
	*/
	private void CtrlHelpRender()
	{
		// While a page is held, the timer counts down, unless special help is pending; then the
		// branches below show it at once.
		if( 0.0 < m_dRenderTime && false == m_bSpecialHelpFlg )
		{
			m_dRenderTime -= m_inTime.GetFrameTime() / m_inTime.Get60FPS_Cnt();
		}
		else if( RaceEnum.RACE_HELP._NON != m_eOneHelpId )
		{
			// Page one is sent first and restarts the 4.0 hold. For special help _53/_56, _53
			// shows now and _56 shows once the timer drops to zero or below.
			m_inTeData.SetRaceHelpID( m_eOneHelpId );
			m_eOneHelpId = RaceEnum.RACE_HELP._NON;
			m_dRenderTime = RENDER_TIME;
			if( true == m_bSpecialHelpFlg  )
			{
				m_bSpecialHelpFlg = false;
			}
			// ヘルプセットならば
			m_inSound.PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_INFORMATION, 100, false);
		}
		else if( RaceEnum.RACE_HELP._NON != m_eTwoHelpId )
		{
			m_inTeData.SetRaceHelpID( m_eTwoHelpId );
			m_eTwoHelpId = RaceEnum.RACE_HELP._NON;
			m_dRenderTime = RENDER_TIME;
			// ヘルプセットならば
			m_inSound.PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_INFORMATION, 100, false);
		}
		else
		{
			// Nothing queued and no hold running: _NON is written every frame, which clears the
			// display.
			m_inTeData.SetRaceHelpID( RaceEnum.RACE_HELP._NON );
		}
		
	}

	//--------------------------------------------------------------
	/*!
	@brief	しごき限界速度以上でのムチ回数を加算
	@param	無し
	@retval	無し
	*/
	private void AddWhipNumInSigokiLimitSpd()
	{
		float	fNowSpd = CHorseSpeed.Instance().GetRunSpd( m_iMyHorseNo );
		float	fSpdLimit = CHorseSpeed.Instance().GetSigokiLimitSpd( m_iMyHorseNo );
		// Both checks must hold in the same frame; each such frame adds one.
		if(		fNowSpd >= fSpdLimit
			&&	CMotionStatus.Instance().isExecWhip( m_iMyHorseNo )	)
		{
			++m_iWhipNumInSigokiLimitSpd;
		}
	}	
}
