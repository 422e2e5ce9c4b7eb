/*
 * Computes how much each of nine horse parameters, and each equipped ability, grows after a race,
 * from a ServerData and a RaceData record that Init stores by reference. Init must run before
 * either public getter, because every helper reads through those stored references. For a
 * parameter, GetRideGrowValPara12 scales a base growth value by a rate corrected for the current
 * parameter value. It then adds a bonus, whose tier comes from one race-outcome check per
 * parameter and whose size depends on body weight. For an ability, GetRideGrowValAbi searches the
 * race's nine ability slots and scales a fixed table value.
 */
using UnityEngine;

/// <summary>
/// Per-horse values that CRideGrowth reads; iNowPara and iBaseGrowVal hold PARA_12_NUM entries,
/// indexed by the PARA_12_* IDs.
/// </summary>
public class ServerData
{
		public int	iHealthy;					// 馬体重
		public int[]	iNowPara = new int[CRideGrowth.PARA_12_NUM];	//今回のパラメーター
		public int[]	iBaseGrowVal = new int[CRideGrowth.PARA_12_NUM];	//今回のパラメーター基礎値
		public int	iGradingPoint;				// グレージング値[0,30]
		public float	fBefore3FTime;				// 前走の上り値
		public int	iBeforeRaceDist;			// 前走の着差
		public int	iNowRaceDist;				// 今回の着差
		public int	iCheckPoint1Rank;			// 2角の順位
		public int	iCheckPoint2Rank;			// 3角の順位
		public int	iResultRank;				// レース結果チャプチャの順位
}

/// <summary>
/// Race outcome values used by the bonus checks; the char fields hold small counts and ranks and
/// are widened to int where they are read.
/// </summary>
public class RaceData
{
	public int		iRandVal;								// ランダム値 (0～99999)
	public float		fNow3FTime;								// 前半3F上り3F
	public char		chEntryNum;								// 出走頭数 
	public char		chHandicapNumFrom3Corner;				// 三コーナーから変わった数
	public short	shStartAngle;							// スタート角度		
	public float		fMaxSlope;								// 最大坂度
	public bool		bRoughLose;								// 前半~終盤かけてちょー不良かを判定
	public char		chBadConditionCnt;						// レース中に不良だった回数
	public short	shCompDist;								// 余力終了距離
	public char		chCondOnGoal;							// ゴール前コンディション
	public short	shTegotaeEmptyDist;						// 手応え終了距離
	public float		fMaxCurve;								// 最大カーブ率
	public char		chYoreNum;								// よれ
	public char		chPopularity;							// 人気
    /// <summary>
    /// Parallel to bAbiGrow: slot i's ability grows only if bAbiGrow[i] is true.
    /// </summary>
    public int[] iAbiID = new int[9];                           // 能力ID(担当レース中の1～9着までの順番)
    public bool[] bAbiGrow = new bool[9];                       // 能力フラグ
}



public class CRideGrowth
{
	// パラメーターID
	public const int	PARA_12_SPEED		= 0;						// スピード
	public const int	PARA_12_TENACITY	= 1;						// 粘り
	public const int	PARA_12_ACCELE		= 2;						// 反応
	public const int	PARA_12_DASH		= 3;						// ダッシュ
	public const int	PARA_12_POWER		= 4;						// パワー
	public const int	PARA_12_HARMONY		= 5;						// 呼吸
	public const int	PARA_12_FIGHT		= 6;						// 勝負根性
	public const int	PARA_12_PATIENCE	= 7;						// 闘志
	public const int	PARA_12_STABILITY	= 8;						// メンタル
	public const int	PARA_12_NUM			= 9;						// パラメーター数(9項目)
	/// <summary>
	/// Bonus tiers returned by the Get*BonusSta checks; DOUBLE doubles a positive bonus and halves
	/// a negative one.
	/// </summary>
	public const int	BONUS_STA_NON		= 0;						// 追加成長保証なし
	public const int	BONUS_STA_NORMAL	= 1;						// 追加成長保証あり
	public const int	BONUS_STA_DOUBLE	= 2;						// 追加成長保証２倍
	public const int	BONUS_STA_NUM		= 3;
	public const int	ALL_ABI_NUM			= 143;						// 総能力数
	
	private const int	BASE_POINT_CALC_PER				= 800;			// 成長値
	private const int	BASE_PARA_NOWPARA_COR			= 170;			// 現在のパラメーター補正倍率
	private const int	BONUS_GROW_BASE_VAL				= 500;			// 追加成長の基本値
	
	private const float	POWER_BONUS_BASE_SLOPE	= 0.15f;				// パワー追加成長基準坂度
	private const float	DEXTE_BONUS_BASE_CURVE	= 0.9955f;				// スピード追加成長基準カーブ率
	
	private ServerData	m_stServerData;
	private RaceData	m_stRaceData;
	private float		m_fBaseRideGrowPer;
	
	// コンストラクタ
	public CRideGrowth()								{ m_fBaseRideGrowPer = -100.0f;}
	
	public void 						OnDestroy() {}
	
	// 初期化
	public void Init(ServerData stServer, RaceData stRace)
	{
		m_stServerData = stServer;
		m_stRaceData = stRace;
	}
	// 獲得
	public int GetRideGrowValPara12(int ePara)
	{
		int		iGrowVal = 0;
		
		if(ePara < 0 || PARA_12_NUM <= ePara)								{Assertion.Assert(false);}				// 入力パラメータが非正常です。
		
		int		iBaseGrowVal = GetBaseGrowVal(ePara);						// ベースとなる成長値を取得
		float	fGrowPer = GetRideGrowPer(ePara);							// 成長率の取得
		
		int		iBonusVal = GetBonusGrowVal(ePara, fGrowPer);		// ボーナス成長値を取得
		
		// The cast truncates toward zero, e.g. base 10, rate 0.7, bonus 0 gives 7.0, so 7.
		iGrowVal = (int)(iBaseGrowVal * fGrowPer + iBonusVal);				// 総合成長値を計算
		
		return iGrowVal;
	}
	
	/// <summary>
	/// Indexed directly by ability ID; a zero entry yields no growth even when the slot's grow flag
	/// is set.
	/// </summary>
	private static int[] s_iAbiGrowValTbl = new int[]	// 能力毎成長加算テーブル
		{0, 13, 13, 11, 11, 18, 18, 20, 20, 15, 15, 0, 13, 13, 0, 15, 15, 0, 15, 15, 0, 13, 13, 0, 0, 
		11, 11, 0, 11, 11, 0, 11, 11, 0, 13, 13, 18, 18, 18, 18, 13, 13, 13, 13, 18, 18, 13, 13, 13, 13, 
			13, 13, 13, 13, 15, 15, 11, 11, 13, 13, 
		0, 11, 11, 0, 0, 0, 0, 15, 15, 0, 15, 15, 0, 0, 0, 0, 11, 11, 0, 18, 18, 0, 30, 30, 0, 0, 0, 0, 
		18, 18, 0, 11, 11, 0, 40, 40, 0, 15, 15, 0, 15, 15, 0, 15, 15, 0, 15, 15, 0, 18, 18, 0, 18, 18, 
		0, 18, 18, 0, 18, 18, 0, 18, 18, 0, 18, 18, 0, 18, 18, 0, 11, 11, 13, 13, 0, 11, 11, 0, 11, 11, 
		0, 11, 11, 0, 11, 11};

	
	// 獲得
	public int GetRideGrowValAbi(int iAbiID)
	{
		int		iGrowVal = 0;
		
		if(iAbiID < -1 || ALL_ABI_NUM <= iAbiID)											{Assertion.Assert(false);}
		// -1 is accepted as "no ability" and returns 0 before the table is touched.
		if(iAbiID == -1)																	{return iGrowVal;}		// 装備していなければ成長なし
		
		// The loop does not break, so if the same ID sits in several slots, the last matching
		// slot's value is returned.
		for(int i = 0; i < 9; i++)
		{
			int		iNowAbiID = m_stRaceData.iAbiID[i];											// 各能力の成長値取得
			if(iAbiID != iNowAbiID)															{continue;}
			int		iNowAbiGrowVal = 0;
			if(m_stRaceData.bAbiGrow[i] ==  true)					{iNowAbiGrowVal = s_iAbiGrowValTbl[iNowAbiID];}	// 能力成長してたら値を入れる
			float	fGrowPer = GetBaseRideGrowPer();
			
			iGrowVal = (int)(iNowAbiGrowVal * fGrowPer);										// 総合成長値を計算
		}
		
		
		
		return iGrowVal;
	}
	
	// 成長率の取得
	private float GetRideGrowPer(int ePara)
	{
		float	fGrowPer = 0.0f;
		float	fBaseGrowPer = GetBaseRideGrowPer();
		
		int		iNowPara = GetNowPara(ePara);
		// Clamped to [0.5, 1.1]: a current value of 100 gives (170-100)/100 = 0.7, 30 gives 1.4
		// and is capped at 1.1, and 150 gives 0.2 and is raised to 0.5.
		float	fNowParaCor = (float)(BASE_PARA_NOWPARA_COR - iNowPara) / 100;		// 現在の能力分を補正(50～110%の補正)
		if(0.5f > fNowParaCor)	{fNowParaCor = 0.5f;}
		else if(1.1f < fNowParaCor)	{fNowParaCor = 1.1f;}
		
		fGrowPer = fBaseGrowPer * fNowParaCor;
		
		// For negative base growth the rate is mirrored around 1.0, e.g. 0.7 becomes 1.3, so base
		// -10 yields -13; a high current value therefore deepens the loss.
		if(0 > GetBaseGrowVal(ePara))
		{
			//以下、マイナス成長用演算処理
			fGrowPer = 1.0f - (fGrowPer - 1.0f);
		}
		
		return fGrowPer;
	}
	
	// 基本成長値の獲得
	private float GetBaseRideGrowPer()
	{
		float		fBaseGrowPer = 1.0f;
		
		return fBaseGrowPer;			// 成長なし
	}
	
	
	// 追加成長値の獲得
	private int GetBonusGrowVal(int ePara, float fGrowPer)
	{
		int		iGrowVal = 0;
		int		iBonusSta = 0;
		
		switch(ePara)
		{
			case PARA_12_SPEED:			iBonusSta = GetSpeedBonusSta();		break;
			case PARA_12_TENACITY:		iBonusSta = GetTenacityBonusSta();	break;
			case PARA_12_ACCELE:		iBonusSta = GetAcceleBonusSta();	break;
			case PARA_12_DASH:			iBonusSta = GetDashBonusSta();		break;
			case PARA_12_POWER:			iBonusSta = GetPowerBonusSta();		break;
			case PARA_12_HARMONY:		iBonusSta = GetHarmonyBonusSta();	break;
			case PARA_12_FIGHT:			iBonusSta = GetFightBonusSta();		break;
			case PARA_12_PATIENCE:		iBonusSta = GetPatienceBonusSta();	break;
			case PARA_12_STABILITY:		iBonusSta = GetStabilityBonusSta();	break;
			default:					Assertion.Assert(false);			break;
		}
		
		if(iBonusSta != BONUS_STA_NON)
		{
			int		iHealthy = GetHealthy();											// 馬体重を取得
			
			// 500 / iHealthy is integer division, e.g. weight 480 gives 1 and weight 100 gives 5.
			// Since the rate lies between 0.5 and 1.5, the factor (fGrowPer - 1) is at most 0.5 in
			// size, so a quotient of 1 always truncates to 0. Weight 100 with rate 0.5 gives 5 *
			// -0.5 = -2.5, so -2.
			iGrowVal = (int)((BONUS_GROW_BASE_VAL / iHealthy) * (fGrowPer - 1.0f));		// 追加成長用馬体重補正加算を算出
			
			if(iBonusSta == BONUS_STA_DOUBLE)
			{
				// A negative bonus is halved instead of doubled, e.g. -2 becomes -1.
				if(0 <= iGrowVal)	{iGrowVal *= 2;}
				else				{iGrowVal /= 2;}
			}
		}
		
		
		return iGrowVal;
	}
	
	private int GetSpeedBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		float	fBeforeTime = m_stServerData.fBefore3FTime;
		float	fNowTime = m_stRaceData.fNow3FTime;
		
		// A faster 3F time than last race earns the bonus; e.g. 35.0 before and 34.4 now is 0.6
		// faster, giving DOUBLE, while 34.8 gives NORMAL.
		if(fBeforeTime > fNowTime)
		{
			//速度UP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(fBeforeTime - 0.5f >= fNowTime)
			{
				//２倍ボーナスON
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		return	iBonusSta;
	}
	
	private int GetTenacityBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		int		iBeforeRaceDist = m_stServerData.iBeforeRaceDist;
		int		iNowRaceDist = m_stServerData.iNowRaceDist;
		
		// Compares the previous and current margins from ServerData; a drop of at least 500
		// (reusing BONUS_GROW_BASE_VAL) gives DOUBLE.
		if(iBeforeRaceDist > iNowRaceDist)
		{
			//粘りUP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(iBeforeRaceDist - BONUS_GROW_BASE_VAL >= iNowRaceDist)
			{
				//２倍ボーナスON
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		return	iBonusSta;
	}
	
	private int GetAcceleBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		int		iRaceHorseNum = m_stRaceData.chEntryNum;
		int		iCheckPoint2Rank = m_stServerData.iCheckPoint2Rank;
		int		iHandicapNumFrom3Corner = m_stRaceData.chHandicapNumFrom3Corner;
		
		// Float division handles odd fields, e.g. 11 runners gives 5.5, so checkpoint-2 rank 6 or
		// worse qualifies, but only if no places changed from the third corner.
		if(iRaceHorseNum / 2.0f <= iCheckPoint2Rank && 0 == iHandicapNumFrom3Corner)
		{
			//反応UP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(iRaceHorseNum / 5.0f <= iCheckPoint2Rank)
			{
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		
		return iBonusSta;
	}
	
	private int GetDashBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		int		iRaceHorseNum = m_stRaceData.chEntryNum;
		int		iStartAngle = m_stRaceData.shStartAngle;
		int		iCheckPoint2Rank = m_stServerData.iCheckPoint2Rank;
		
		// E.g. 16 runners gives 4.0, so rank 4 or better at checkpoint 2 with a start angle of at
		// most 10; an angle of 3 or less gives DOUBLE.
		if(10 >= iStartAngle && iRaceHorseNum / 4.0f >= iCheckPoint2Rank)
		{
			//ダッシュUP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(3 >= iStartAngle)
			{
				//２倍ボーナスON
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		return iBonusSta;
	}
	
	private int GetPowerBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		float	fMaxSlope = m_stRaceData.fMaxSlope;
		bool	bRoughLose = m_stRaceData.bRoughLose;
		
		// Either condition gives NORMAL. DOUBLE needs both, with the slope strictly above 0.15, so
		// a slope of exactly 0.15 with a rough race stays NORMAL.
		if(POWER_BONUS_BASE_SLOPE <= fMaxSlope || true == bRoughLose)
		{
			//パワーUP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(POWER_BONUS_BASE_SLOPE < fMaxSlope && true == bRoughLose)
			{
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		return iBonusSta;
	}
	
	private int GetHarmonyBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		int		iBadConditionCnt = m_stRaceData.chBadConditionCnt;
		
		// One to three bad-condition counts give NORMAL; four or more give DOUBLE.
		if(0 < iBadConditionCnt)
		{
			//呼吸UP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(4 <= iBadConditionCnt)
			{
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		return iBonusSta;
	}
	
	private int GetFightBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		int		iCompDist = m_stRaceData.shCompDist;
		
		// A remaining-strength distance of 300 or more qualifies; DOUBLE also needs chCondOnGoal
		// equal to 11.
		if(300 <= iCompDist)
		{
			//勝負根性UP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(11 == m_stRaceData.chCondOnGoal)
			{
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		return iBonusSta;
	}
	
	private int GetPatienceBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		int		iTagotaeEmptyDist = m_stRaceData.shTegotaeEmptyDist;
		
		// Below 50 on shTegotaeEmptyDist, no bonus is given.
		if(50 <= iTagotaeEmptyDist)
		{
			//闘志UP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(50 <= iTagotaeEmptyDist)
			{
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		return iBonusSta;
	}
	
	private int GetDexterityBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		float	fMaxCurve = m_stRaceData.fMaxCurve;
		int		iYoreNum = m_stRaceData.chYoreNum;
		
		// Same shape as the power check: curve at or below 0.9955 or any yore count gives NORMAL,
		// and both, with the curve strictly below, give DOUBLE.
		if(DEXTE_BONUS_BASE_CURVE >= fMaxCurve || 0 < iYoreNum)
		{
			//小回り・サイドUP
			iBonusSta = BONUS_STA_NORMAL;
			
			if(DEXTE_BONUS_BASE_CURVE > fMaxCurve && 0 < iYoreNum)
			{
				//２倍ボーナスあり
				iBonusSta = BONUS_STA_DOUBLE;
			}
		}
		
		return iBonusSta;
	}
	
	private int GetStabilityBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;

		int		iPopularity = m_stRaceData.chPopularity;											// 人気順
		int		iResultRank = m_stServerData.iResultRank;											// 着順
		
		// Finishing worse than the popularity rank, e.g. favoured 2nd but finishing 5th, gives
		// NORMAL; this check never returns DOUBLE.
		if(iPopularity < iResultRank)
		{
			//安定性UP
			iBonusSta = BONUS_STA_NORMAL;
		}
		
		return iBonusSta;
	}

	private int GetLuckBonusSta()
	{
		int	iBonusSta = BONUS_STA_NON;
		
		return iBonusSta;
	}
	
	// 今回の能力値を取得
	private int GetNowPara(int ePara)
	{
		if(ePara < 0 || PARA_12_NUM <= ePara)	{Assertion.Assert(false);}	// 入力パラメータが非正常です。
		
		// A stored 0 is replaced by 1, which makes the correction (170-1)/100, capped at 1.1.
		if(0 != m_stServerData.iNowPara[ePara])	{return m_stServerData.iNowPara[ePara];}
		
		return 1;
	}
	
	// 馬体重を取得
	private int GetHealthy()
	{
		// A weight of 0 is replaced by 1, so the division in GetBonusGrowVal never divides by
		// zero; the bonus factor then becomes 500.
		if(0 != m_stServerData.iHealthy)	{return m_stServerData.iHealthy;}
		
		return 1;
	}
	
	
	// 今回の基本成長値を取得
	private int GetBaseGrowVal(int ePara)
	{
		if(ePara < 0 || PARA_12_NUM <= ePara)	{Assertion.Assert(false);}	// 入力パラメータが非正常です。
		
		// The sign of this raw value chooses the mirrored rate in GetRideGrowPer.
		return m_stServerData.iBaseGrowVal[ePara];
	}

}
