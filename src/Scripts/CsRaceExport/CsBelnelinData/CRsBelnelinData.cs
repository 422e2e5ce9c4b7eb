/*
 * Holds one shared copy of race data and exposes its fields through pairs of getters and setters.
 * Instance() creates the single object lazily, and Destroy() drops it so the next Instance()
 * returns a blank one. SetBelnelinData must run before any accessor: it stores the given
 * BelnelinData and keeps shortcut fields to its parts, including the base, movement and motion
 * records of each of the 18 entries. Accessors then work on those stored fields. Horse and gate
 * rotation accessors reorder quaternion components, while camera rotation accessors keep them in
 * order.
 */
using UnityEngine;
using static RaceEnum;

// 全体で共通して使うパラメータ
class CRsBelnelinData
{
	/// <summary>
	/// Root object from SetBelnelinData. Only SetRaceGateFlag reaches data through it; every other
	/// accessor uses the shortcut fields below.
	/// </summary>
	private BelnelinData		m_stBelnelin;				// 連携データ構造体
	/// <summary>
	/// Used by the race-wide accessors. Four setters skip the write when this is null, but the
	/// getters and other setters dereference it directly.
	/// </summary>
	private	TeRaceData		m_stTeRs;				// レース情報構造体
	private VECTOR					m_stTeGateVect;		// ゲートの座標
	private QUATERNION				m_stTeGateQuat;		// ゲートの回転
	private HorseRadar				m_stTeRadar;		// 能力値上昇演出情報
	private TeRaceAfterData			m_stTeRsAfter;		// レース後情報構造体
	private TeRaceResultData		m_stTeRsResult;		// リザルト情報構造体
	private TeCameraSetting			m_stTeCamera;		// カメラの設定

	/// <summary>
	/// The five per-horse arrays are indexed by horse_no and filled by SetBelnelinData from
	/// stEntryPlayer[0] to [17]. The literal 18 here matches CSendToBelnelin.MAX_ENTRY_PLAYER, but
	/// the two are not linked.
	/// </summary>
	private RacePlayer			[] m_stTeRsPlayer = new RacePlayer[18];		// 出走プレイヤー情報
	private PlayerBaseInfo		[] m_stTeRsBase = new PlayerBaseInfo[18];	// 基本情報
	private MoveData			[] m_stTeRsMove = new MoveData[18];			// 移動情報
	private HorseMotionIndex	[] m_stTeRsHrsMotIndex = new HorseMotionIndex[18];	// 馬のモーション情報
	private JockeyMotionIndex	[] m_stTeRsJkyMotIndex = new JockeyMotionIndex[18];	// 騎手のモーション情報

	/// <summary>
	/// A private constructor means the only way to get an object is through Instance().
	/// </summary>
	private CRsBelnelinData()
	{
	}

	/// <summary>
	/// Shared single object. It is null before the first Instance() call and again after Destroy().
	/// </summary>
	private static CRsBelnelinData pInstance = null;

	/// <summary>
	/// Empty; Destroy calls it before dropping the object.
	/// </summary>
	public void OnDestroy()
	{
	}

	// インスタンスの返却
	public static CRsBelnelinData Instance()
	{
		// Creates the object on first use only. Its fields stay unset until SetBelnelinData is
		// called.
		if (pInstance == null)
		{
			pInstance = new CRsBelnelinData();
		}
		return pInstance;
	}
	// インスタンスの削除
	public static void Destroy()
	{
		if (pInstance != null)
		{
			pInstance.OnDestroy();
		}
		// The object is dropped even when it was already null, so calling Destroy twice is
		// harmless.
		pInstance = null;
	}


	// 設定
	public void SetBelnelinData(BelnelinData data)
	{
		// Kept for SetRaceGateFlag, which writes through this root instead of m_stTeRs.
		m_stBelnelin = data;

		m_stTeRs = data.stTeRaceData;
		// 出走プレイヤー情報の情報取得
		for (int cnt = 0; cnt < 18; cnt++)
		{
			// The loop reads exactly 18 entries, so stEntryPlayer must have at least 18 elements
			// or the array index throws. Any entries past 17 are ignored.
			m_stTeRsPlayer[cnt] = data.stTeRaceData.stEntryPlayer[cnt];
			// 出馬
			m_stTeRsBase[cnt] = data.stTeRaceData.stEntryPlayer[cnt].stPlayerBaseInfo;
			// 出馬-移動
			m_stTeRsMove[cnt] = data.stTeRaceData.stEntryPlayer[cnt].stPlayerBaseInfo.stHorseMoveData;
			// 馬のモーション情報
			m_stTeRsHrsMotIndex[cnt] = data.stTeRaceData.stEntryPlayer[cnt].stHorseMotionIndex;
			// 騎手のモーション情報
			m_stTeRsJkyMotIndex[cnt] = data.stTeRaceData.stEntryPlayer[cnt].stJockeyMotionIndex;
		}
		// ゲート(座席)の情報取得
		m_stTeGateVect = data.stTeRaceData.vGatePos;
		// Gate position and rotation are kept apart from the per-horse data, and the gate
		// accessors below work only on these two fields.
		m_stTeGateQuat = data.stTeRaceData.qGateRotate;
		// 能力値上昇演出情報
		m_stTeRadar = data.stTeRaceData.stHorseRadar;
		// レース後情報取得
		m_stTeRsAfter = data.stTeRaceAfterData;
		// リザルト情報取得
		m_stTeRsResult = data.stTeRaceResultData;
		// カメラの設定
		m_stTeCamera = data.stTeCameraSetting;
	}
	// ゲートの座標
	public void GetRaceGatePos(ref Vector4 ret)
	{
		// Copies the stored vector and forces w to 1. For example, a stored (3, 0, 5, 0) comes
		// back as (3, 0, 5, 1). SetRaceGatePos stores pos as given, including its w.
		ret = m_stTeGateVect.v;
		ret.w = 1.0f;
	}
	// ゲートの座標
	public void SetRaceGatePos(Vector4 pos)
	{
		// The stored w is overwritten with whatever pos carries. GetRaceGatePos forces it back to
		// 1 on every read.
		m_stTeGateVect.v = pos;
	}

	// ゲートの回転
	public void GetRaceGateRotate(ref Quaternion ret)
	{
		// Components are shifted on read: stored w becomes x, x becomes y, y becomes z and z
		// becomes w. SetRaceGateRotate does the reverse, so setting (1, 2, 3, 4) stores w=1, x=2,
		// y=3, z=4, and the next get returns (1, 2, 3, 4).
		ret.x	= m_stTeGateQuat.q.w;
		ret.y	= m_stTeGateQuat.q.x;
		ret.z	= m_stTeGateQuat.q.y;
		ret.w	= m_stTeGateQuat.q.z;
	}
	// ゲートの回転
	public void SetRaceGateRotate(Quaternion quat)
	{
		// This is the inverse of the mapping in GetRaceGateRotate; the two must be changed
		// together or the round trip breaks.
		m_stTeGateQuat.q.w	= quat.x;
		m_stTeGateQuat.q.x	= quat.y;
		m_stTeGateQuat.q.y	= quat.z;
		m_stTeGateQuat.q.z	= quat.w;
	}

	// 座標
	public void GetRacePos(int horse_no, ref Vector4 ret)
	{
		// Every per-horse accessor with this Assert limits horse_no to 0 through 17, which is the
		// length of the shortcut arrays.
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		ret = m_stTeRsMove[horse_no].vPosition;
		// As with the gate, the returned position always has w set to 1, whatever SetRacePos
		// stored.
		ret.w = 1.0f;
	}
	// 構造体からのフラグを更新する
	public void SetRaceHorseFlag(int horse_no, int flag){
		// There is no range Assert here, so only the array bounds limit horse_no.
		m_stTeRsPlayer[horse_no].visibleFlag = flag;
	}
	// ゲートの表示非表示フラグを更新する
	public void SetRaceGateFlag(int flag){
		// Writes the gate visibility through m_stBelnelin.stTeRaceData. m_stTeRs was taken from
		// that same field in SetBelnelinData.
		m_stBelnelin.stTeRaceData.visibleFlag = flag;
	}
	// 座標
	public void SetRacePos(int horse_no, Vector4 pos)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsMove[horse_no].vPosition = pos;
	}

	// 回転
	public void GetRaceRotate(int horse_no, ref Quaternion ret)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		// Uses the same component shift as the gate rotation. SetRaceRotate at the next method is
		// its inverse.
		ret.x	= m_stTeRsMove[horse_no].qRotation.w;
		ret.y	= m_stTeRsMove[horse_no].qRotation.x;
		ret.z	= m_stTeRsMove[horse_no].qRotation.y;
		ret.w	= m_stTeRsMove[horse_no].qRotation.z;
	}
	// 回転
	public void SetRaceRotate(int horse_no, Quaternion quat)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		// The stored w takes quat.x, and so on. Keep this in step with GetRaceRotate.
		m_stTeRsMove[horse_no].qRotation.w	= quat.x;
		m_stTeRsMove[horse_no].qRotation.x	= quat.y;
		m_stTeRsMove[horse_no].qRotation.y	= quat.z;
		m_stTeRsMove[horse_no].qRotation.z	= quat.w;
	}

	// プレイヤーID
	public int GetRacePlayerID(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsBase[horse_no].PlayerID;
	}
	// プレイヤーID
	public void SetRacePlayerID(int horse_no, int id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsBase[horse_no].PlayerID = id;
	}

	// 走行済みの距離
	public float GetRaceDist(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsMove[horse_no].fDistance;
	}
	// 走行済みの距離
	public void SetRaceDist(int horse_no, float dist)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsMove[horse_no].fDistance = dist;
	}
	// 走行済みの距離（超遠)
	public float GetRaceX_far(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		// X_far lives in the same movement record as fDistance and is read and written separately
		// from it.
		return m_stTeRsMove[horse_no].X_far;
	}
	// 走行済みの距離（超遠)
	public void SetRaceX_far(int horse_no, float X_far)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsMove[horse_no].X_far = X_far;
	}
	// 速度
	public float GetRaceSpeed(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsMove[horse_no].fSpeed;
	}
	// 速度
	public void SetRaceSpeed(int horse_no, float spd)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsMove[horse_no].fSpeed = spd;
	}

	// 馬モーションのクリア
	public void ResetRaceHrsMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		// Only raises bClearIndex. Nothing in this class sets it back to false.
		m_stTeRsHrsMotIndex[horse_no].bClearIndex = true;
	}

	// 馬：胴体のモーションIndex
	public int GetRaceHrsBodyMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		// Each body-part index for the horse (body, neck, tail, mane) is a separate int in the
		// same motion record.
		return m_stTeRsHrsMotIndex[horse_no].iBodyMotionIndex;
	}
	// 馬：胴体のモーションIndex
	public void SetRaceHrsBodyMotIndex(int horse_no, int mot_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsHrsMotIndex[horse_no].iBodyMotionIndex = mot_id;
	}

	// 馬：首のモーションIndex
	public int GetRaceHrsNeckMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsHrsMotIndex[horse_no].iNeckMotionIndex;
	}
	// 馬：首のモーションIndex
	public void SetRaceHrsNeckMotIndex(int horse_no, int mot_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsHrsMotIndex[horse_no].iNeckMotionIndex = mot_id;
	}

	// 馬：尻尾のモーションIndex
	public int GetRaceHrsTailMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsHrsMotIndex[horse_no].iTailMotionIndex;
	}
	// 馬：尻尾のモーションIndex
	public void SetRaceHrsTailMotIndex(int horse_no, int mot_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsHrsMotIndex[horse_no].iTailMotionIndex = mot_id;
	}

	// 馬：たてがみのモーションIndex
	public int GetRaceHrsManeMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsHrsMotIndex[horse_no].iManeMotionIndex;
	}
	// 馬：たてがみのモーションIndex
	public void SetRaceHrsManeMotIndex(int horse_no, int mot_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsHrsMotIndex[horse_no].iManeMotionIndex = mot_id;
	}

	// 騎手：基本モーションIndex
	public int GetRaceJkyBaseMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsJkyMotIndex[horse_no].iBaseMotionIndex;
	}
	// 騎手モーションのクリア
	public void ResetRaceJkyMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		// Like the horse version, this only raises bClearIndex and never lowers it.
		m_stTeRsJkyMotIndex[horse_no].bClearIndex = true;
	}

	// 騎手：基本モーションIndex
	public void SetRaceJkyBaseMotIndex(int horse_no, int mot_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsJkyMotIndex[horse_no].iBaseMotionIndex = mot_id;
	}

	// 騎手：首方向モーションIndex
	public int GetRaceJkyNeckMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsJkyMotIndex[horse_no].iNeckMotionIndex;
	}
	// 騎手：首方向モーションIndex
	public void SetRaceJkyNeckMotIndex(int horse_no, int mot_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsJkyMotIndex[horse_no].iNeckMotionIndex = mot_id;
	}

	// 騎手：腕モーションIndex
	public int GetRaceJkyArmMotIndex(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsJkyMotIndex[horse_no].iArmMotionIndex;
	}
	// 騎手：腕モーションIndex
	public void SetRaceJkyArmMotIndex(int horse_no, int mot_id)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsJkyMotIndex[horse_no].iArmMotionIndex = mot_id;
	}

	// 馬胴体モーション再生
	public float GetHrsBodyMotPer(int horse_no)
	{
		// None of the motion-playback, whip or goal accessors check horse_no with an Assert; an
		// index outside the array throws from the array access.
		return m_stTeRsHrsMotIndex[horse_no].fHrsBodyMotPer;
	}
	// 馬胴体モーション再生
	public void SetHrsBodyMotPer(int horse_no, float per)
	{
		m_stTeRsHrsMotIndex[horse_no].fHrsBodyMotPer = per;
	}
	// 馬首モーション再生
	public float GetHrsNeckMotPer(int horse_no)
	{
		return m_stTeRsHrsMotIndex[horse_no].fHrsNeckMotPer;
	}
	// 馬首モーション再生
	public void SetHrsNeckMotPer(int horse_no, float per)
	{
		m_stTeRsHrsMotIndex[horse_no].fHrsNeckMotPer = per;
	}
	// 馬尻モーション再生
	public float GetHrsTailMotPer(int horse_no)
	{
		return m_stTeRsHrsMotIndex[horse_no].fHrsTailMotPer;
	}
	// 馬尻モーション再生
	public void SetHrsTailMotPer(int horse_no, float per)
	{
		m_stTeRsHrsMotIndex[horse_no].fHrsTailMotPer = per;
	}
	// 馬たてがみモーション再生
	public float GetHrsManeMotPer(int horse_no)
	{
		return m_stTeRsHrsMotIndex[horse_no].fHrsManeMotPer;
	}
	// 馬たてがみモーション再生
	public void SetHrsManeMotPer(int horse_no, float per)
	{
		m_stTeRsHrsMotIndex[horse_no].fHrsManeMotPer = per;
	}
	// 騎手基本モーション再生
	public float GetJkyBaseMotPer(int horse_no)
	{
		// The jockey playback values sit in the same jockey motion record as the motion indices
		// above.
		return m_stTeRsJkyMotIndex[horse_no].fJkyBaseMotPer;
	}
	// 騎手基本モーション再生
	public void SetJkyBaseMotPer(int horse_no, float per)
	{
		m_stTeRsJkyMotIndex[horse_no].fJkyBaseMotPer = per;
	}
	// 騎手首モーション再生
	public float GetJkyNeckDirPer(int horse_no)
	{
		return m_stTeRsJkyMotIndex[horse_no].fJkyNeckDirPer;
	}
	// 騎手首モーション再生
	public void SetJkyNeckDirPer(int horse_no, float per)
	{
		m_stTeRsJkyMotIndex[horse_no].fJkyNeckDirPer = per;
	}
	// 騎手腕モーション再生
	public float GetJkyArmMotPer(int horse_no)
	{
		return m_stTeRsJkyMotIndex[horse_no].fJkyArmMotPer;
	}
	// 騎手腕モーション再生
	public void SetJkyArmMotPer(int horse_no, float per)
	{
		m_stTeRsJkyMotIndex[horse_no].fJkyArmMotPer = per;
	}

	// ムチの持ち手系
	public bool isWhipHoldLeft(int horse_no)
	{
		// Whip hand and whip playing are two separate flags per horse in the jockey motion record.
		return m_stTeRsJkyMotIndex[horse_no].bWhipHoldLeft;
	}
	// ムチの持ち手系
	public void SetWhipHoldLeft(int horse_no, bool flg)
	{
		m_stTeRsJkyMotIndex[horse_no].bWhipHoldLeft = flg;
	}
	// ムチ再生系
	public bool isWhipPlaying(int horse_no)
	{
		return m_stTeRsJkyMotIndex[horse_no].bWhipPlaying;
	}
	// ムチ再生系
	public void SetWhipPlaying(int horse_no, bool flg)
	{
		m_stTeRsJkyMotIndex[horse_no].bWhipPlaying = flg;
	}
	// タイム
	public float GetResultTime(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		// Per-horse result values (time, speed, grading point) come from the RacePlayer entries
		// rather than the movement records.
		return m_stTeRsPlayer[horse_no].fTime;
	}
	// タイム
	public void SetResultTime(int horse_no, float time)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsPlayer[horse_no].fTime = time;
	}
	// スピード
	public int GetResultSpeed(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		return m_stTeRsPlayer[horse_no].iSpeed;
	}
	// スピード
	public void SetResultSpeed(int horse_no, int speed)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		m_stTeRsPlayer[horse_no].iSpeed = speed;
	}
	// 乗馬グレード増減値
	public int GetRideGradingPoint(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);

		// The grading point is a per-horse int stored on the entry itself, apart from the
		// race-after data.
		return m_stTeRsPlayer[horse_no].iRideGradingPoint;
	}
	// 乗馬グレード増減値
	public void SetRideGradingPoint(int horse_no, int point)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		
		m_stTeRsPlayer[horse_no].iRideGradingPoint = point;
	}

	// コンディションメーターデータ
	public CondMeterData GetCondMeterData()
	{
		// Returns whatever m_stTeRs holds. There is no null guard, so calling this before
		// SetBelnelinData fails.
		return m_stTeRs.stCondMeterData;
	}
	// コンディションメーターデータ
	public void SetCondMeterData(CondMeterData data)
	{
		m_stTeRs.stCondMeterData = data;
	}

	// 能力値上昇演出情報
	// 「踏ん張る！！」が起きたフレームか？
	public bool GetTegotaeMax(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		// The Assert limits horse_no to 0 through 17, so bTegotaeMax must hold at least 18
		// elements.
		return m_stTeRadar.bTegotaeMax[horse_no];
	}
	// 「踏ん張る！！」が起きたフレームか？
	public void SetTegotaeMax(int horse_no, bool flg)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stTeRadar.bTegotaeMax[horse_no] = flg;
	}

	// 発動集中線終了時間
	public float GetAbiWinkTime()
	{
		// One value for the whole race rather than per horse, unlike fSpartWinkTime below.
		return m_stTeRadar.fAbiWinkTime;
	}
	// 発動集中線終了時間
	public void SetAbiWinkTime(float time)
	{
		m_stTeRadar.fAbiWinkTime = time;
	}

	// 発動順
	public int GetAbiWinkNum()
	{
		return m_stTeRadar.iAbiWinkNum;
	}
	// 発動順
	public void SetAbiWinkNum(int num)
	{
		m_stTeRadar.iAbiWinkNum = num;
	}

	// 「こいつ スパート！」演出終了時間
	public float GetSpartWinkTime(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		// Per-horse end time, indexed like bTegotaeMax and held in the same radar record.
		return m_stTeRadar.fSpartWinkTime[horse_no];
	}
	// 「こいつ スパート！」演出終了時間
	public void SetSpartWinkTime(int horse_no, float time)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stTeRadar.fSpartWinkTime[horse_no] = time;
	}

	// 「こいつ やりおる」演出が起きたフレームか？
	public bool GetRevolution(int horse_no)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		// Per-horse flag in the same radar record, bounded by the same 0 to 17 Assert.
		return m_stTeRadar.bRevolution[horse_no];
	}
	// 「こいつ やりおる」演出が起きたフレームか？
	public void SetRevolution(int horse_no, bool flg)
	{
		Assertion.Assert(0 <= horse_no && horse_no < 18);
		m_stTeRadar.bRevolution[horse_no] = flg;
	}

	// 効果音
	public SoundData GetSoundData()
	{
		// Sound data sits in the race record, not the per-horse data.
		return m_stTeRs.stSound;
	}
	// 効果音
	public void SetSoundData(SoundData sound)
	{
		m_stTeRs.stSound = sound;
	}

	// 目標速度
	public char GetRunningSpeed()
	{
		// GetRunningSpeed and SetRunningSpeed use chTargetSpeed, while GetTargetSpeed and
		// SetTargetSpeed use chRunningSpeed. Callers must pair methods by name, not by field.
		return m_stTeRs.chTargetSpeed;
	}
	// 目標速度
	public void SetRunningSpeed(char run_spd)
	{
		// When m_stTeRs is null because SetBelnelinData has not run, the value is silently
		// dropped. The matching getter has no such check.
		if (m_stTeRs != null) {
			m_stTeRs.chTargetSpeed = run_spd;
		}
	}

	// 実際の速度
	public char GetTargetSpeed()
	{
		// Reads chRunningSpeed, the field written by SetTargetSpeed.
		return m_stTeRs.chRunningSpeed;
	}
	// 実際の速度
	public void SetTargetSpeed(char tgt_spd)
	{
		if (m_stTeRs != null) {
			m_stTeRs.chRunningSpeed = tgt_spd;
		}
	}

	// ムチの入力
	public char GetWhip()
	{
		return m_stTeRs.chWhip;
	}
	// ムチの入力
	public void SetWhip(char whip)
	{
		if (m_stTeRs != null) {
			// Same null guard as the speed setters: before SetBelnelinData the whip value is
			// discarded.
			m_stTeRs.chWhip = whip;
		}
	}

	// ゴールまでの距離
	public short GetRestDistance()
	{
		// Stored as a short, so values are limited to -32768 through 32767.
		return m_stTeRs.shRestDistance;
	}
	// ゴールまでの距離
	public void SetRestDistance(short dist)
	{
		// Unlike SetProgressTime, this setter has no null check on m_stTeRs.
		m_stTeRs.shRestDistance = dist;
	}

	// レース時間
	public float GetProgressTime()
	{
		return m_stTeRs.fProgressTime;
	}
	// レース時間
	public void SetProgressTime(float pro_time)
	{
		if (m_stTeRs != null) {
			// Only the elapsed time is guarded; the lap time setters below are not.
			m_stTeRs.fProgressTime = pro_time;
		}
	}

	// ラップタイム(順位を指定)
	public float GetProgressLapTime(int order)
	{
		// order indexes fProgressLapTime directly, with no Assert; its valid range is the array's
		// length.
		return m_stTeRs.fProgressLapTime[order];
	}
	// ラップタイム
	public void SetProgressLapTime(int order, float lap_time)
	{
		m_stTeRs.fProgressLapTime[order] = lap_time;
	}

	// ラップタイムの色(順位を指定)
	public int GetLapTimeColor(int order)
	{
		// Colors are stored as plain ints indexed by order, the same way as the lap times.
		return m_stTeRs.eLapTimeColor[order];
	}
	// ラップタイムの色
	public void SetLapTimeColor(int order, int color)
	{
		m_stTeRs.eLapTimeColor[order] = color;
	}

	// ポイント
	public POINT GetPoint()
	{
		// The point value is an enum stored in the race record, with its rotation angle kept in a
		// separate float.
		return m_stTeRs.ePoint;
	}
	// ポイント
	public void SetPoint(POINT point)
	{
		m_stTeRs.ePoint = point;
	}

	// ポイント回転角度
	public float GetPointRotate()
	{
		return m_stTeRs.fPointRotate;
	}
	// ポイント回転角度
	public void SetPointRotate(float rot)
	{
		m_stTeRs.fPointRotate = rot;
	}
	
	// ヘルプ
	public RACE_HELP GetRaceHelpID()
	{
		// The help ID is an enum value stored in the race record.
		return m_stTeRs.eRaceHelpID;
	}
	
	// ヘルプ
	public void SetRaceHelpID(RACE_HELP help_id)
	{
		m_stTeRs.eRaceHelpID = help_id;
	}
	
	// SLOT
	public SLOT_STATUS GetSlotStatus(int slot_id)
	{
		// slot_id indexes eSlotSta directly, with no range check in this class.
		return m_stTeRs.eSlotSta[slot_id];
	}
	
	// SLOT
	public void SetSlotStatus(int slot_id, SLOT_STATUS sta)
	{
		m_stTeRs.eSlotSta[slot_id] = sta;
	}
	
	// ポイント通過地点の距離の取得
	public float GetCheckPointDist(int point)
	{
		// point indexes fCheckPointDist directly; the distances are floats with no range check
		// here.
		return m_stTeRs.fCheckPointDist[point];
	}
	
	// ポイント通過地点の距離の更新
	public void SetCheckPointDist(int point, float dist)
	{
		m_stTeRs.fCheckPointDist[point] = dist;
	}

	// 乗馬グレード情報
	public RideGrowthData GetRideGrowthData()
	{
		// Goes through m_stTeRsAfter, the race-after record stored by SetBelnelinData.
		return m_stTeRsAfter.stRideGrowthData;
	}
	
	// 乗馬グレード情報
	public void SetRideGrowthData(RideGrowthData stData)
	{
		m_stTeRsAfter.stRideGrowthData = stData;
	}

	// ゴール時の写し|
	public GOAL_READ GetGoalRead(int horse_no)
	{
		// Goal arrays are indexed by horse_no without an Assert.
		return m_stTeRsResult.eGoalRead[horse_no];
	}
	// ゴール時の写し|
	public void SetGoalRead(int horse_no, GOAL_READ read)
	{
		m_stTeRsResult.eGoalRead[horse_no] = read;
	}
	
	// ゴール時の頭数差
	public float GetGoalBasinDiff(int horse_no)
	{
		return m_stTeRsResult.fGoalBasinDiff[horse_no];
	}
	// ゴール時の頭数差
	public void SetGoalBasinDiff(int horse_no, float read)
	{
		m_stTeRsResult.fGoalBasinDiff[horse_no] = read;
	}

	// 単勝
	public int GetDiviWin()
	{
		// Single payout values sit beside the arrays indexed by order (iDiviShow,
		// iDiviQuinellaPlace), all in the result record.
		return m_stTeRsResult.iDiviWin;
	}
	// 単勝
	public void SetDiviWin(int win)
	{
		m_stTeRsResult.iDiviWin = win;
	}
	// 複勝
	public int GetDiviShow(int order)
	{
		// order indexes iDiviShow directly, so its range is the array's length.
		return m_stTeRsResult.iDiviShow[order];
	}
	// 複勝
	public void SetDiviShow(int order, int show)
	{
		m_stTeRsResult.iDiviShow[order] = show;
	}

	// 枠連
	public int GetDiviBracketQuinella()
	{
		return m_stTeRsResult.iDiviBracketQuinella;
	}
	// 枠連
	public void SetDiviBracketQuinella(int brk_qun)
	{
		m_stTeRsResult.iDiviBracketQuinella = brk_qun;
	}

	// 馬連
	public int GetDiviQuinella()
	{
		return m_stTeRsResult.iDiviQuinella;
	}
	// 馬連
	public void SetDiviQuinella(int qun)
	{
		m_stTeRsResult.iDiviQuinella = qun;
	}

	// 馬単
	public int GetDiviExacta()
	{
		return m_stTeRsResult.iDiviExacta;
	}
	// 馬単
	public void SetDiviExacta(int exa)
	{
		m_stTeRsResult.iDiviExacta = exa;
	}

	// ワイド(順位を指定)
	public int GetDiviQuinellaPlace(int order)
	{
		// Like iDiviShow, this array is indexed by order with no range check.
		return m_stTeRsResult.iDiviQuinellaPlace[order];
	}
	// ワイド
	public void SetDiviQuinellaPlace(int order, int qun_plc)
	{
		m_stTeRsResult.iDiviQuinellaPlace[order] = qun_plc;
	}

	// 3連複
	public int GetDiviTrio()
	{
		return m_stTeRsResult.iDiviTrio;
	}
	// 3連複
	public void SetDiviTrio(int trio)
	{
		m_stTeRsResult.iDiviTrio = trio;
	}

	// 3連単
	public int GetDiviTrifecta()
	{
		return m_stTeRsResult.iDiviTrifecta;
	}
	// 3連単
	public void SetDiviTrifecta(int trf)
	{
		m_stTeRsResult.iDiviTrifecta = trf;
	}

	// カメラの設定
	// ターゲット指定方式を使用するか
	public bool GetUseTarget()
	{
		// All camera accessors read and write m_stTeCamera's fields directly, one component at a
		// time.
		return m_stTeCamera.bUseTargetMethod;
	}
	// ターゲット指定方式を使用するか
	public void SetUseTarget(bool flg)
	{
		m_stTeCamera.bUseTargetMethod = flg;
	}
	// カメラ位置X
	public float GetCamPosX()
	{
		// Position and target are set per axis, so a full move takes three setter calls.
		return m_stTeCamera.vPosition.x;
	}
	// カメラ位置X
	public void SetCamPosX(float pos_x)
	{
		m_stTeCamera.vPosition.x = pos_x;
	}
	// カメラ位置Y
	public float GetCamPosY()
	{
		return m_stTeCamera.vPosition.y;
	}
	// カメラ位置Y
	public void SetCamPosY(float pos_y)
	{
		m_stTeCamera.vPosition.y = pos_y;
	}
	// カメラ位置Z
	public float GetCamPosZ()
	{
		return m_stTeCamera.vPosition.z;
	}
	// カメラ位置Z
	public void SetCamPosZ(float pos_z)
	{
		m_stTeCamera.vPosition.z = pos_z;
	}
	// 水平FOV
	public float GetFOV()
	{
		return m_stTeCamera.fFOV_X;
	}
	// 水平FOV
	public void SetFOV(float fov)
	{
		m_stTeCamera.fFOV_X = fov;
	}
	// ターゲットX
	public float GetCamTargetX()
	{
		return m_stTeCamera.vTargetPos.x;
	}
	// ターゲットX
	public void SetCamTargetX(float tar_x)
	{
		m_stTeCamera.vTargetPos.x = tar_x;
	}
	// ターゲットY
	public float GetCamTargetY()
	{
		return m_stTeCamera.vTargetPos.y;
	}
	// ターゲットY
	public void SetCamTargetY(float tar_y)
	{
		m_stTeCamera.vTargetPos.y = tar_y;
	}
	// ターゲットZ
	public float GetCamTargetZ()
	{
		return m_stTeCamera.vTargetPos.z;
	}
	// ターゲットZ
	public void SetCamTargetZ(float tar_z)
	{
		m_stTeCamera.vTargetPos.z = tar_z;
	}
	// カメラのロール回転値
	public float GetRollAngle()
	{
		return m_stTeCamera.fRollAngle;
	}
	// カメラのロール回転値
	public void SetRollAngle(float angle)
	{
		m_stTeCamera.fRollAngle = angle;
	}
	// x軸回転角度
	public float GetCamRotX()
	{
		// Unlike the horse and gate rotations, camera quaternion components keep their order: x
		// stays x, and w is exposed as R.
		return m_stTeCamera.qQuaternion.x;
	}
	// x軸回転角度
	public void SetCamRotX(float rot_x)
	{
		m_stTeCamera.qQuaternion.x = rot_x;
	}
	// y軸回転角度
	public float GetCamRotY()
	{
		return m_stTeCamera.qQuaternion.y;
	}
	// y軸回転角度
	public void SetCamRotY(float rot_y)
	{
		m_stTeCamera.qQuaternion.y = rot_y;
	}
	// z軸回転角度
	public float GetCamRotZ()
	{
		return m_stTeCamera.qQuaternion.z;
	}
	// z軸回転角度
	public void SetCamRotZ(float rot_z)
	{
		m_stTeCamera.qQuaternion.z = rot_z;
	}
	// Rに入る値
	public float GetCamRotR()
	{
		// R maps to qQuaternion.w with no reordering.
		return m_stTeCamera.qQuaternion.w;
	}
	// Rに入る値
	public void SetCamRotR(float rot_r)
	{
		m_stTeCamera.qQuaternion.w = rot_r;
	}
}
