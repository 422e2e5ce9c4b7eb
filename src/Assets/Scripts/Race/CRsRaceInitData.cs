/*
 * Holds one shared, lazily created wrapper around a race setup record that outside code supplies
 * through SetRaceInitData. Per-horse getters index the record's entry array by horse number 0 to
 * 17, and race-wide getters read its race info block. Result setters write ranks, times and speeds
 * back into that same record, which GetRaceInitData returns. Instance creates the wrapper with no
 * data and Destroy discards it, so data must be set again after each Destroy before the unchecked
 * getters are used.
 */
using UnityEngine;

/** 
Manager Class：レース初期データクラス
*/
class CRsRaceInitData
{
	/// <summary>
	/// Null until SetRaceInitData runs. Only GetPlayerID, getHorseAtt, GetResultRank, GetDist and
	/// the world offset getters check for null; every other accessor dereferences it directly.
	/// </summary>
	private CSendToBelnelin.RaceInitData	m_stRaceInitData;
	
	/// <summary>
	/// The constructor is private, so the only way to get an instance is Instance().
	/// </summary>
	private	CRsRaceInitData(){}
	
	private static CRsRaceInitData pInstance = null;
	
	// プレイヤーIDの取得
	public int GetPlayerID()
	{
		// Gives 0 rather than failing when no record has been set.
		if(m_stRaceInitData != null)	{return m_stRaceInitData.ID;}
		
		return 0;
	}
	
	// 出走属性の取得
	public RaceEnum.EntryAttribute GetEntryAtr(int horse_no)
	{
		// The bound of 18 matches the horse numbers 0 to 17 used by every per-horse accessor.
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		RaceEnum.EntryAttribute	eAtr = m_stRaceInitData.stEntryPlayer[horse_no].eEntryAttribute;
		return eAtr;
	}
	
	// 枠番の取得
	public int GetGateNo(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].iGateNo;
	}
	
	// 騎手スキル：スタート
	public int GetJkyStart(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stJockeySkill.m_usStart;
	}
	
	// 騎手スキル：ポジショニング
	public int GetJkyPositioning(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stJockeySkill.m_usPositioning;
	}
	
	// 騎手スキル：状態
	public int GetJkyState(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stJockeySkill.m_usState;
	}
	
	// 騎手スキル：ペース判断
	public int GetJkyPaceJudge(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stJockeySkill.m_usPaceJudg;
	}
	
	// 馬属性の取得
	public HorseAttribute getHorseAtt(int horse_no)
	{
		// Unlike the plain Assert checks elsewhere, this range check also returns null, so an
		// index outside 0 to 17 never reaches the array.
		if(Define.isOutside(horse_no, 0, 17))
		{
			Assertion.AssertMessage(false, "Error: horse_no = " + horse_no);
			return null;
		}
		
		// A null record or a null attribute on the entry both yield null, so callers must handle
		// null.
		if(m_stRaceInitData != null && m_stRaceInitData.stEntryPlayer[horse_no].stHorseAttribute != null)
		{
			return m_stRaceInitData.stEntryPlayer[horse_no].stHorseAttribute;
		}
		
		return null;
	}
	
	// 能力IDの取得
	public HorseTable.ABI GetAbiID(int horse_no, int abi_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		// abi_no selects one of 9 slots, and the stored value is cast to HorseTable.ABI.
		Assertion.Assert(0 <= abi_no && abi_no < 9);
		return (HorseTable.ABI)m_stRaceInitData.stEntryPlayer[horse_no].eAbiIndex[abi_no];
	}
	
	// 能力状態の取得
	public RaceEnum.ABI_STATE GetAbiState(int horse_no, int abi_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		Assertion.Assert(0 <= abi_id && abi_id < 9);
		return m_stRaceInitData.stEntryPlayer[horse_no].eAbiState[abi_id];
	}
	
	// 能力状態の設定
	public void SetAbiState(int horse_no, int abi_id, RaceEnum.ABI_STATE abi_sta)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		Assertion.Assert(0 <= abi_id && abi_id < 9);
		// Writes into the stored record in place, so later GetAbiState calls and GetRaceInitData
		// see the change.
		m_stRaceInitData.stEntryPlayer[horse_no].eAbiState[abi_id] = abi_sta;
	}
	
	// 能力状態バックアップの取得
	public RaceEnum.ABI_STATE GetAbiStateBackup(int horse_no, int abi_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		Assertion.Assert(0 <= abi_id && abi_id < 9);
		return m_stRaceInitData.stEntryPlayer[horse_no].eAbiStateBackup[abi_id];
	}
	
	// 能力状態バックアップの設定
	public void SetAbiStateBackup(int horse_no, int abi_id, RaceEnum.ABI_STATE abi_sta)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		Assertion.Assert(0 <= abi_id && abi_id < 9);
		// The backup array is separate from eAbiState, and nothing in this class copies one into
		// the other.
		m_stRaceInitData.stEntryPlayer[horse_no].eAbiStateBackup[abi_id] = abi_sta;
	}
	
	// 着順の設定
	public void SetResultRank(int horse_no, int iRank)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iRank = iRank;
	}
	
	// 2角の順位の設定
	public void Set2CornerRank(int horse_no, int iRank)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		// Checkpoint slots: 0 is the second corner, 1 the third corner and 2 the straight. The
		// matching getters read the same slots.
		m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iCheckPointRank[0] = iRank;
	}
	
	// 3角の順位の設定
	public void Set3CornerRank(int horse_no, int iRank)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iCheckPointRank[1] = iRank;
	}
	
	// 直線の順位の設定
	public void SetStraightRank(int horse_no, int iRank)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iCheckPointRank[2] = iRank;
	}
	
	// ゴールタイムの設定
	public void SetResultTime(int horse_no, float fTime)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.fGoalTime = fTime;
	}
	
	// ゴール速度の設定
	public void SetGoalSpeed(int horse_no, int speed)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iGoalSpeed = speed;
	}
	
	// 着順の取得
	public int GetResultRank(int horse_no)
	{
		// The only result getter that tolerates bad input. It returns -1 for a missing record, a
		// negative index, an index past the actual array length, or a null entry, and it checks
		// the real array length rather than 18.
		if(m_stRaceInitData == null || horse_no < 0 || m_stRaceInitData.stEntryPlayer.Length <= horse_no || m_stRaceInitData.stEntryPlayer[horse_no] == null)
		{
			return -1;
		}
		
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iRank;
	}
	
	// 2角の順位の取得
	public int Get2CornerRank(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iCheckPointRank[0];
	}
	
	// 3角の順位の取得
	public int Get3CornerRank(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iCheckPointRank[1];
	}
	
	// 直線の順位の取得
	public int GetStraightRank(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iCheckPointRank[2];
	}
	
	// ゴールタイムの取得
	public float GetResultTime(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.fGoalTime;
	}
	
	// ゴール速度の取得
	public int GetGoalSpeed(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		return m_stRaceInitData.stEntryPlayer[horse_no].stRsResultData.iGoalSpeed;
	}
	
	// レース情報
	public int GetRaceID()				{return m_stRaceInitData.stRaceInfo.eRaceID;}
	/// <summary>
	/// These race-info getters, like GetRaceID above, dereference the record and stRaceInfo without
	/// null checks.
	/// </summary>
	public int GetCourseID()			{return m_stRaceInitData.stRaceInfo.eCourseID;}
	public int GetRaceTrackID()			{return m_stRaceInitData.stRaceInfo.eRaceTrackID;}
	public int GetGrade()				{return m_stRaceInitData.stRaceInfo.eGrade;}
	public int GetWeather()				{return m_stRaceInitData.stRaceInfo.eWeather;}
	public bool IsSharpTurn()			{return m_stRaceInitData.stRaceInfo.bSharpTurn;}
	public int GetRaceTrackState()		{return m_stRaceInitData.stRaceInfo.eRaceCourseState;}
	public int GetRaceTrackRoughState()	{return m_stRaceInitData.stRaceInfo.eRaceCourseRoughState;}
	
	// 距離の取得
	public float GetDist()
	{
		// Both the record and its race info must exist; otherwise the distance is 0. usDistance is
		// widened to float.
		if(m_stRaceInitData != null && m_stRaceInitData.stRaceInfo != null)
		{
			return m_stRaceInitData.stRaceInfo.usDistance;
		}
		
		return 0.0f;
	}
	
	public int GetGateType()			{return m_stRaceInitData.stRaceInfo.eGateType;}
	public int GetGroundInfo()			{return m_stRaceInitData.stRaceInfo.eGroundInfo;}
	public int GetRotateInfo()			{return m_stRaceInitData.stRaceInfo.eRotateInfo;}
	public float GetCourseAxis()		{return m_stRaceInitData.stRaceInfo.fCourseAxis;}
	public int GetMarkHorseNo()			{return m_stRaceInitData.stRaceInfo.iMarkHorseNo;}
	public bool isRaceHelpOn()			{return m_stRaceInitData.stRaceInfo.bRaceHelpOn;}
	
	// ワールドオフセットの取得
	public float GetWorldOffsetX()
	{
		// Each axis reads vWorldOffset and falls back to 0 independently when no record is set.
		if(m_stRaceInitData != null)	{return m_stRaceInitData.vWorldOffset.x;}
		
		return 0.0f;
	}
	
	public float GetWorldOffsetY()
	{
		if(m_stRaceInitData != null)	{return m_stRaceInitData.vWorldOffset.y;}
		
		return 0.0f;
	}
	
	public float GetWorldOffsetZ()
	{
		if(m_stRaceInitData != null)	{return m_stRaceInitData.vWorldOffset.z;}
		
		return 0.0f;
	}
	
	/// <summary>
	/// Destroy calls this before dropping the instance; it currently does nothing.
	/// </summary>
	public void OnDestroy() {}
	
	// インスタンスの取得
	public static CRsRaceInitData Instance()
	{
		// Creation is lazy and unlocked, so the first call from any caller builds the instance.
		if(pInstance == null)	{pInstance = new CRsRaceInitData();}
		
		return pInstance;
	}
	
	// インスタンスの破棄
	public static void Destroy()
	{
		if(pInstance != null)	{pInstance.OnDestroy();}
		
		// The next Instance() builds a fresh object whose record is null.
		pInstance = null;
	}
	
	public CSendToBelnelin.RaceInitData GetRaceInitData()
	{
		return m_stRaceInitData;
	}
	
	public void SetRaceInitData(CSendToBelnelin.RaceInitData data)
	{
		// Stores the reference as given. Passing null returns the null-checked getters to their
		// defaults.
		m_stRaceInitData = data;
	}
	
	public bool isValidDigest()
	{
		// Returns true unconditionally, so GetRunDist always applies the distance caps below.
		return true;
	}
	
	// 実際に走る距離の取得
	public float GetRunDist()
	{
		float	fDist = GetDist();
		
		if(isValidDigest())
		{
			// A distance below WARP1_RACE_DIST is run in full. Otherwise a distance below
			// WARP2_RACE_DIST is run as 1600 and any longer one as 1800.
			if(fDist < CHorseMove.WARP1_RACE_DIST)	{return fDist;}
			if(fDist < CHorseMove.WARP2_RACE_DIST)	{return 1600.0f;}
			
			return 1800.0f;
		}
		
		return fDist;
	}
}
