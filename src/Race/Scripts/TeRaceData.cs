/*
 * Holds the plain data objects passed between race logic and the display side. CondMeterData,
 * HorseRadar and SoundData are nested into TeRaceData, which also carries one RacePlayer per slot
 * with its base info and motion indices. TeRaceAfterData brings rider grading data back,
 * TeRaceResultData carries goal reads and payouts, and TeCameraSetting describes a camera in one
 * of two modes. Constructors fill the per-slot arrays so those objects exist before use.
 */
using UnityEngine;

//==========================================================
// レース中の表示側とのデータのやり取りを容易にするクラス
//==========================================================
public class CondMeterData
{
	public RaceEnum.COND_METER_BACK_COLOR   eBackColor; //!< コンディションメータの背景カラー
	public string                           String;     //!< コンディションメータの文字列
	public RaceEnum.COND_STRING_COLOR       StringColor;//!< コンディションメータの文字色

	/// <summary>
	/// Starts as a blue meter with empty text in white.
	/// </summary>
	public CondMeterData()
	{
		eBackColor  = RaceEnum.COND_METER_BACK_COLOR.BLUE;
		String      = string.Empty;
		StringColor = RaceEnum.COND_STRING_COLOR.WHITE;
	}

	public void OnDestroy()
	{}
}
//=========================================================================
//! レーダーに関するデータを入れる
/*! @note     
*	ウマの画面外移動時にレーダーを光らせる為のデータ
*/
//=========================================================================
public class HorseRadar
{
	public float					// レーダーをチカチカさせるのに使う
			fAbiWinkTime;			//!< アビリティを使った時に光らせる時間

	public int						// レーダーをチカチカさせるのに使う
			iAbiWinkNum;			//!< アビリティを使った時に光らせる回数

	public bool[]					// レーダーをチカチカさせるのに使う
			bTegotaeMax    = new bool[(int)Define.RacePlayerNum.PLAYER_NUM_MAX];	//!< 最大手ごたえを返したかどうかのフラグ

	public float[]					// レーダーをチカチカさせるのに使う
			fSpartWinkTime = new float[(int)Define.RacePlayerNum.PLAYER_NUM_MAX];	//!< スパートを使った時に光らせる時間

	public bool[]				// レーダーをチカチカさせるのに使う
			bRevolution = new bool[(int)Define.RacePlayerNum.PLAYER_NUM_MAX];	//!< 追い込みを使ったかどうかのフラグ

	/// <summary>
	/// Starts the ability wink time at -1.0 and its count at 0, and resets all PLAYER_NUM_MAX
	/// per-horse slots, giving spurt wink times -1.0 as well.
	/// </summary>
	public HorseRadar()
	{
		//レーダーをチカチカさせるのに使う
		fAbiWinkTime= -1.0f;
		iAbiWinkNum = 0;
		
		for (int i = 0; i < (int)Define.RacePlayerNum.PLAYER_NUM_MAX; i++)
		{
			bTegotaeMax[i]	 = false;
			fSpartWinkTime[i]= -1.0f;
			bRevolution[i]	 = false;
		}
	}
}
//=========================================================================
//!  サウンドに関するデータを入れる
/*!
*	表示側とのデータのやり取りに使う
*/
//=========================================================================
public class SoundData
{
	/// <summary>
	/// Sizes SEffect; the constructor fills every slot with an SEData using the WINDMILL id, volume
	/// 0 and no loop, so no slot is null before OnDestroy.
	/// </summary>
	public const int MAX_SE_NUM = 5;						//!< 同時鳴らせるSEの最大数

	public int	 BgmVolume;				//!< BGMボリューム

	public SEData[] SEffect = new SEData[MAX_SE_NUM];				//!< SE用データ

	public SoundData()
	{
		BgmVolume = 0;

		for(int i = 0; i < MAX_SE_NUM; i++)
		{
			SEffect[i]              = new SEData();
			SEffect[i].SeID         = RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL;
			SEffect[i].SeVolume     = 0;
			SEffect[i].SeLoopFlg    = false;
		}
	}

	/// <summary>
	/// Nulls each slot and then the array itself, so any later index into SEffect throws a
	/// NullReferenceException; the null checks let it run twice without error.
	/// </summary>
	public void OnDestroy()
	{
		if(SEffect != null)
		{
			for (int i = 0; i < MAX_SE_NUM; i++)
			{
				if(SEffect[i] != null)
				{
					SEffect[i] = null;
				}
			}
			SEffect = null;
		}
	}

	//=========================================================================
	//! SE(効果音)再生に関するデータ
	//=========================================================================
	public class SEData
	{
		public RaceEnum.eSoundEffectFileIndex SeID;        //!< SEのID
		public int           SeVolume;    //!< SEのボリューム
		public bool          SeLoopFlg;   //!< SEのループ再生フラグ。
	}
}
//=========================================================================
// レースでの騎手の技量の格付け用データ
//=========================================================================
public class RideGrowthData
{
	/// <summary>
	/// Counts here use C# char, a 16-bit type, and the constructor leaves every field at its
	/// default.
	/// </summary>
	public int		iRandVal;											//			：乱数
	public float	fNow3FTime;											//			：現在の上がり３Ｆタイム
	public char		chEntryNum;											//			：タイムを出したウマの総頭数
	public char		chHandicapNumFrom3Corner;							//			：タイムを出したウマより先行したウマの頭数（３コーナー時点）
	public short	shStartAngle;										//	×	：スタート角度

	public float	fMaxSlope;											//			：最大登り坂角度
	public bool		bRoughLose;											//	×　	：荒れて負けた
	public char		chBadConditionCnt;									//	×	：絶不調状態になった回数
	public short	shCompDist;											//			：モタ付いた距離

	public char		chCondOnGoal;										// 状態フラグ：ゴールした時のコンディション（LSBから順に好調、不調、絶好調、絶不調）
	public short	shTegotaeEmptyDist;									//	×	：手ごたえ回復アビリティが発動しなかった距離

	/// <summary>
	/// iAbiID and bAbiGrow both hold nine entries.
	/// </summary>
	public int[]	iAbiID = new int[9];			//			：能力ID
	public bool[]	bAbiGrow = new bool[9];		//	×	：能力が伸びたかどうかのフラグ

	public float	fMaxCurve;											//			：最大カーブ
	public char		chYoreNum;											//			：ヨレた回数
	public char		chPopularity;										//			：人気

	public RideGrowthData()
	{
	}
}
//*************************************************************************
// プレイヤー
//*************************************************************************
public class RacePlayer
{
	public float fTime;
	public int iSpeed;
	public int iRideGradingPoint;	// 騎手格付けポイント

	public PlayerBaseInfo			stPlayerBaseInfo		= new PlayerBaseInfo();
	public HorseMotionIndex			stHorseMotionIndex		= new HorseMotionIndex();		// モデルのモーションインデックスデータ
	public JockeyMotionIndex		stJockeyMotionIndex		= new JockeyMotionIndex();
	/// <summary>
	/// Uses the same 0, 1 and 2 values as TeRaceData.FLAG_VISIBLE, FLAG_INVISIBLE and FLAG_DESTROY.
	/// </summary>
	public int visibleFlag;   //!< 表示管理フラグ 0:表示 1:非表示 2:破棄
}
//*************************************************************************
// 表示側に送るデータ
//*************************************************************************
public class TeRaceData
{
	//  定数定義
	public const byte   FLAG_VISIBLE    = 0;    // 表示
	public const byte   FLAG_INVISIBLE  = 1;    // 非表示
	public const byte   FLAG_DESTROY    = 2;    // 破棄

	/// <summary>
	/// Sizes fProgressLapTime, eLapTimeColor, eSlotSta and fCheckPointDist, which therefore share
	/// the same indexes.
	/// </summary>
	public const int    CHECK_POINT_MAX = 3;    // チェックポイントの数

	/// <summary>
	/// Every slot gets its own RacePlayer in the constructor, so entries are not null after
	/// construction.
	/// </summary>
	public RacePlayer[] stEntryPlayer = new RacePlayer[(int)Define.RacePlayerNum.PLAYER_NUM_MAX];	//!< プレイヤーの情報
	public int			visibleFlag;                  //!< 動画表示管理フラグ

	public char			chRunningSpeed;             //!< ランニングスピード
	public char			chTargetSpeed;              //!< ターゲットスピード
	public char			chWhip;                     //!< 鞭（エフェクト）

	public short		shRestDistance;                   //!< 自車の残りの距離

	public float		fProgressTime;              //!< センテンス進行残り時間（秒）

	public RaceEnum.POINT ePoint;                   //!< ポイント位置
	public float		fPointRotate;               //!< ポイント回転角度

	public RaceEnum.RACE_HELP		eRaceHelpID;                //!< レース時のヘルプ表示

	public CondMeterData	stCondMeterData = new CondMeterData();      //!< コンディションメーター
	public HorseRadar		stHorseRadar	= new HorseRadar();	//!< 表示側用のレーダーデータ
	public SoundData		stSound			= new SoundData(); 		//!< 表示側用のサウンドデータ

	public VECTOR			vGatePos		= new VECTOR();		
	public QUATERNION		qGateRotate		= new QUATERNION();

	public float[]			fProgressLapTime = new float[CHECK_POINT_MAX];	//!< センテンスにタイム残りのラップタイム（秒）
	public int[]			eLapTimeColor	 = new int[CHECK_POINT_MAX];	//!< センテンスにタイム色
	public RaceEnum.SLOT_STATUS[]			eSlotSta = new RaceEnum.SLOT_STATUS[CHECK_POINT_MAX];	//!< 出力OK/NG (０番目が出力デフォルト)

	public float[]			fCheckPointDist = new float[CHECK_POINT_MAX];	//!< 自車が最後発見された距離をチェックポイントにして渡す

	public TeRaceData()
	{
	    for (int i = 0; i < stEntryPlayer.Length; ++i)
		{
		    stEntryPlayer[i] = new RacePlayer();
		}
	}
}
//*************************************************************************
// 表示側からもらうデータ
//*************************************************************************
public class TeRaceAfterData
{
	/// <summary>
	/// Not created here; it stays null until assigned.
	/// </summary>
	public RideGrowthData stRideGrowthData;		// 騎手の格付け用のデータ
}
//*************************************************************************
// 結果データ渡す
//*************************************************************************
public class TeRaceResultData
{
	/// <summary>
	/// Both arrays are indexed by horse number with PLAYER_NUM_MAX entries.
	/// </summary>
	public RaceEnum.GOAL_READ[]	eGoalRead	 = new RaceEnum.GOAL_READ[(int)Define.RacePlayerNum.PLAYER_NUM_MAX];  //!< ゴール板読み取りフラグ。
	public float[]				fGoalBasinDiff = new float[(int)Define.RacePlayerNum.PLAYER_NUM_MAX];            //!< ゴール板と着順板のそれぞれの読み取りにかかった時間の差（秒）
	//!< 払い戻し金額
	public int	iDiviWin;        //!< 単勝
	public int	iDiviBracketQuinella;      //!< 枠連
	public int	iDiviQuinella;      //!< 馬連
	public int	iDiviExacta;      //!< 馬単
	public int	iDiviTrio;      //!< ３連複
	public int	iDiviTrifecta;      //!< ３連単

	/// <summary>
	/// Both payout arrays hold three entries.
	/// </summary>
	public int[] iDiviShow        = new int[3];      //!< 複勝
	public int[] iDiviQuinellaPlace = new int[3];      //!< ワイド
}
//=========================================================================
//	カメラのデータ
//=========================================================================
public class TeCameraSetting
{
	/// <summary>
	/// The setters switch the mode: SetCameraRot sets it false and SetTargetPosRoll sets it true,
	/// while SetCameraPos and SetCameraFovX leave it unchanged; it defaults to true with a zero
	/// target point.
	/// </summary>
	public bool		bUseTargetMethod;		//!< 視点を決める方法が位置・向きか位置・注視点か(true=>位置・注視点)
	public Vector4	vPosition;				//!< ワールド座標カメラ位置
	public float	fFOV_X;					//!< カメラの角度
	public Quaternion qQuaternion;			//!< ワールド座標カメラ向き(位置・向きの場合
	public Vector4	vTargetPos;				//!< ワールド座標カメラ注視点(位置・注視点の場合
	public float	fRollAngle;				//!< カメラのロール回転角度(位置・注視点の場合

	public TeCameraSetting()
	{
		vPosition		= Vector4.zero;
		vTargetPos		= Vector4.zero;
		qQuaternion		= Quaternion.identity;
		bUseTargetMethod= true;
		fFOV_X			= 0.5f;
		fRollAngle		= 0.0f;
	}

	public void OnDestroy()
	{}

	// カメラ位置設定
	public void SetCameraPos(Vector4 vPos)
	{
		vPosition = vPos;
	}
	// カメラFovX設定
	public void SetCameraFovX(float fFovX)
	{
		fFOV_X = fFovX;
	}
	// カメラ向き設定
	public void SetCameraRot(Quaternion qQuat)
	{
		bUseTargetMethod	= false;
		qQuaternion			= qQuat;
	}

	//カメラ注視点設定
	public void SetTargetPosRoll(Vector4 vPos, float fAngle)
	{
		bUseTargetMethod	= true;
		vTargetPos			= vPos;
		fRollAngle			= fAngle;
	}
}
//=========================================================================
// End of Source
//=========================================================================
