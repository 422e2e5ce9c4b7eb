/*
 * Runs the gate-start minigame and decides how each horse leaves the gate. A single lazily created
 * instance caches other race singletons, gives a red and a blue needle speeds from the player
 * horse's attributes and condition, resets per-horse state, and is then driven by MainOnFrame each
 * frame. Each horse's result passes through JudgeStart, GetStartTypeDetails, GetStartType and
 * GetWaitSecond in that order, since each step reads the previous step's output. Horses that are
 * not the player are decided when the start count reaches zero, non-COM horses on the first press
 * or at that count, and every horse is released once its wait time has passed.
 */
using System;

//============================================================================
// スタートシステム
//============================================================================

/// <summary>
/// スタートシステム
/// 
/// 仕様書№-19
/// 仕様書№-20
/// </summary>
class CStart
{
    #region 定数
    /// <summary>
    /// Compared against m_fDiffNeedleAngle, which is already scaled to the 0..205 range, not
    /// against the raw 0..100 needle gap; a raw gap up to about 3.66 qualifies.
    /// </summary>
    public const float BEST_START_NEED_DIF = 7.5f;  // ベストスタートの針の差
    /// <summary>
    /// Scale for the needle gap: a full 100-point gap between the needles maps to 205, and
    /// JudgeStart also stores this value when no press happened.
    /// </summary>
    private const float NEED_DIF_MAX = 205.0f;      // 針差の最大角度

    // スタートタイプ
    //  遅れスタート(３段階):  2
    //  遅れスタートデオクレ:  3
    //  遅れスタート完デオクレ:4
    //  通常スタート:          1
    //
    //      0はスタート処理をしていないHORSEのデフォルト値
    public const int START_TYPE_NON = 0;                // スタートしていない
    /// <summary>
    /// GetStartType maps details _0 to _5 to NORMAL, _6 and _7 to DEOKURE_1, _8 to DEOKURE_2 and _9
    /// to DEOKURE_3; isLateStart treats every value other than NORMAL as a late start.
    /// </summary>
    public const int START_TYPE_NORMAL = 1;             // 普通
    public const int START_TYPE_DEOKURE_1 = 2;          // デオクレ 初遅れ(最初遅れ)
    public const int START_TYPE_DEOKURE_2 = 3;          // デオクレ 中遅れ (中遅れ)
    public const int START_TYPE_DEOKURE_3 = 4;          // デオクレ 後遅れ (後遅れ)
    public const int START_TYPE_NUM = 5;                // デオクレタイプ数

    // 針のスピード
    public const float NEEDLE_SPD_MIN = 0.2f;   // スピードの最低値。画面の端から端までに5秒以上かかることを防ぐ
    /// <summary>
    /// Both needle speeds are clamped to NEEDLE_SPD_MIN..NEEDLE_SPD_MAX after their random offset
    /// is added; GetWaitSecond also reuses NEEDLE_SPD_MIN as a wait time.
    /// </summary>
    public const float NEEDLE_SPD_MAX = 3.0f;   // スピードの最高値。これ以上早くなったらスタートバランス崩れる。

    // スペックカード
    public const float ITEM_SLOW_LV1 = 0.5f;     // アイテムの時間延長係数
    public const float ITEM_SLOW_LV2 = 1.0f;     // アイテムの時間延長係数
    public const float ITEM_SLOW_LV3 = 5.0f;     // アイテムの時間延長係数

	// 列挙型
	public enum ADV_DIR
	{
		/// <summary>
		/// MoveNeedle casts the direction to int and multiplies it by the speed, so PLUS adds to a
		/// needle's position and MINUS subtracts from it.
		/// </summary>
		PLUS	= 1,
		MINUS	= -1,
		NUM		= 0,
	};
    // 判定用列挙子
    public enum JudgeType
    {
        /// <summary>
        /// Ordered from best (_0) to worst (_10); MainOnFrame and GetStartTypeDetails compare these
        /// with &gt;= and &lt;=, so reordering members changes which effects and abilities apply.
        /// </summary>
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
        _10,
        _NUM,
        /// <summary>
        /// Each named alias shares the value of the numbered member at the same position, so
        /// comparisons written with the numbered members also cover the names.
        /// </summary>
        DES_DES_TIMING = _0, DES_TIMING = _1, DES_BEST_TIMING = _2, GOOD_TIMING = _3, GOOD_BEST_TIMING = _4, VERY_GOOD_TIMING = _5, VERY_GOOD_BEST_TIMING = _6, NORMAL_TIMING = _7, NORMAL_BEST_TIMING = _8, BAD_TIMING = _9, VERY_BAD_TIMING = _10,
    };
    // 実際に演出するタイプの列挙子
    public enum DetailsType
    {
        /// <summary>
        /// NON is 0 and means no result yet, so _0 has the value 1; GetStartTypeDetails raises late
        /// starts by adding 1 to the underlying int, which relies on this consecutive numbering.
        /// </summary>
        NON = 0,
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
        NUM
    };
    #endregion

    #region メンバ変数
    //参照クラス
    private CRsRaceInitData	m_inInitData;
	private CRsBelnelinData	m_inTeData;
	private CGeneralPurpose m_inGene;
	private CInput			m_inInput;
    private CSound          m_inSound;
	private CTime			m_inTime;

	/// <summary>
	/// Latest input state read from CInput in MainOnFrame.
	/// </summary>
	private CInput.STATE	m_eSta;
    /// <summary>
    /// All per-horse arrays are sized PLAYER_NUM_MAX and indexed by horse number; the constructor
    /// resets only horses that are not cancelled.
    /// </summary>
    private JudgeType[]     m_eStartJudge   = new JudgeType[(int)Define.RacePlayerNum.PLAYER_NUM_MAX];  // スタートの判定結果
    private DetailsType[]   m_eStartTypeDetails  = new DetailsType[(int)Define.RacePlayerNum.PLAYER_NUM_MAX]; // スタートの判定による実際に演出するタイプ
	/// <summary>
	/// Latched true on the first PRESS and not cleared by any code here; it stops needle movement
	/// and makes JudgeStart measure the needle gap instead of returning the worst judge.
	/// </summary>
	private bool			m_bInputFlg;
	/// <summary>
	/// Set once the non-COM horses have been judged; from then on MainOnFrame returns before
	/// reading input or moving needles, so that judgement runs only once per instance.
	/// </summary>
	private bool			m_bDecideFlg;
	/// <summary>
	/// Holds START_TYPE_* values; START_TYPE_NON marks a horse whose start is not yet decided,
	/// which the first decision loop in MainOnFrame uses to decide each horse once.
	/// </summary>
	private int[]           m_eStartType = new int[(int)Define.RacePlayerNum.PLAYER_NUM_MAX]; // 遅れスタートか否か
    /// <summary>
    /// Seconds of real time since the start that must pass before the horse is released; 1000 until
    /// a decision replaces it.
    /// </summary>
    private float[]         m_fWaitSec = new float[(int)Define.RacePlayerNum.PLAYER_NUM_MAX]; // スタートを遅らせる時間
	/// <summary>
	/// Becomes true once the wait has passed and is never cleared here.
	/// </summary>
	private bool[]			m_bStartProcessFlg  = new bool[(int)Define.RacePlayerNum.PLAYER_NUM_MAX]; // スタート処理をスキップするかどうかのフラグ 
    /// <summary>
    /// Set by GetStartTypeDetails when the DEOKUREGUSE ability turned the start into a late one.
    /// </summary>
    private bool[]          m_bDeokureguseFlg   = new bool[(int)Define.RacePlayerNum.PLAYER_NUM_MAX]; // デオクレ能力発揮しましたフラグ 
	// スタートバランス
	private float			m_fDiffNeedleAngle;			// 針の差の角度 NEED_ANGLE
	/// <summary>
	/// Needle positions run over 0..100 and bounce between the ends in MoveNeedle; red starts at 0
	/// moving up and blue at 100 moving down.
	/// </summary>
	private float			m_fRedNeedle;				// 赤い針:プレイヤー
	private float			m_fRedSpeed;				// 赤い針スピード
	private ADV_DIR			m_iRedAdvDir;				// 赤い針進む方向
	private	float			m_fBlueNeedle;				// 青い針
	private float			m_fBlueSpeed;				// 青い針スピード
	private ADV_DIR			m_iBlueAdvDir;				// 青い針進む方向
	#endregion メンバ変数

    // [取得]スタートの判定結果
    public JudgeType GetStartJudge(int horse_no){ return m_eStartJudge[horse_no]; }
    // [取得]スタートの判定による実際に演出するタイプ
    public DetailsType GetStartTypeDetails(int horse_no){ return m_eStartTypeDetails[horse_no]; }
    // [取得]スタートしているか？
	public int GetStartType(int horse_no){return m_eStartType[horse_no];}
	/// <summary>
	/// True only after MainOnFrame has seen the real time since start pass this horse's wait
	/// seconds.
	/// </summary>
	public bool isStartProcess(int horse_no){return m_bStartProcessFlg[horse_no];}
	public float GetDiffNeedleAngle() { return m_fDiffNeedleAngle; }
    public bool isDeokureguse(int horse_no) {return m_bDeokureguseFlg[horse_no];}
    // [取得]スタート針
	public float GetStartRedNeedle() {return m_fRedNeedle;}
	public float GetStartBlueNeedle() {return m_fBlueNeedle;}

    // [設定]スタートの判定による実際に演出するタイプ
    public void SetStartTypeDetails(int horse_no, DetailsType eType) { m_eStartTypeDetails[horse_no] = eType; }

	/// <summary>
	/// Single shared instance; Instance creates it on first use and Destroy drops it, so the next
	/// Instance call rebuilds all start state and rolls new needle speeds.
	/// </summary>
	private static CStart pInstance = null;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	private CStart()
	{
		// The cached singletons must be set before the speed helpers below, because
		// GetBaseRedNeedleMove reads m_inInitData and GetBaseBlueNeedleMove reads m_inGene and
		// m_inInitData.
		m_inInitData        = CRsRaceInitData.Instance();
		m_inTeData		    = CRsBelnelinData.Instance();
		m_inGene		    = CGeneralPurpose.Instance();
		m_inInput		    = CInput.Instance();
        m_inSound           = CSound.Instance();
		m_inTime		    = CTime.Instance();
		// スタートバランス
		m_fDiffNeedleAngle	= 0.0f;
		m_fRedNeedle		= 0.0f;
		m_fRedSpeed			= GetBaseRedNeedleMove();
		m_iRedAdvDir		= ADV_DIR.PLUS;
		m_fBlueNeedle		= 100.0f;
		m_fBlueSpeed		= GetBaseBlueNeedleMove();
		m_iBlueAdvDir		= ADV_DIR.MINUS;

		m_eSta              = CInput.STATE.NONE;
		m_bInputFlg         = false;
		m_bDecideFlg        = false;

		//---------------------------------------------------------------
		// 出走しているウマの数だけ作成
		//---------------------------------------------------------------
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			//---------------------------------------------------------------
			// 判定フラグ
			//---------------------------------------------------------------
			if (m_inGene.isCancel(i))	continue;
			
			//---------------------------------------------------------------
			// 初期値を代入
			//---------------------------------------------------------------
			m_eStartJudge[i]		= JudgeType._NUM;
			m_eStartTypeDetails[i]  = DetailsType.NON;
			m_eStartType[i]			= START_TYPE_NON;
			// A wait of 1000 seconds keeps MainOnFrame from releasing the horse before a real wait
			// time is set; cancelled horses are skipped and keep the arrays' default values.
			m_fWaitSec[i]			= 1000.0f;
			m_bStartProcessFlg[i]	= false;
			m_bDeokureguseFlg[i]	= false;
		}

		//---------------------------------------------------------------
		//	表示側へ針の情報を送る
		//---------------------------------------------------------------
		m_inTeData.SetTargetSpeed((char)m_fRedNeedle);
		m_inTeData.SetRunningSpeed((char)m_fBlueNeedle);
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	public void OnDestroy()
	{
		
	}

	/// <summary>
	/// インスタンスを返す
	/// </summary>
	public static CStart Instance()
	{
		if(pInstance == null)
		{
			pInstance = new CStart();
		}
		
		return pInstance;
	}

	/// <summary>
	/// 削除
	/// </summary>
	public static void Destroy()
	{
		if(pInstance != null)
		{
			// OnDestroy is empty, so Destroy in effect only drops the reference.
			pInstance.OnDestroy();
		}
		pInstance = null;
	}

	/// <summary>
	/// メインの情報更新
	/// </summary>
	public void MainOnFrame()
	{
		//---------------------------------------------------------------
		// 各ウマのスタート待ち（演出スキップ用）
		//---------------------------------------------------------------
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (m_inGene.isCancel(i)) continue;

			// A horse is released on the first frame where real time since start strictly exceeds
			// its wait; for example a wait of 0.175 releases it on the first frame after 0.175
			// seconds.
			if (!m_bStartProcessFlg[i] && m_inTime.GetRealTimeIncStart() > m_fWaitSec[i])
			{
			    m_bStartProcessFlg[i] = true;
			}
		}

		//---------------------------------------------------------------
		// スタートタイミングの場合
		//---------------------------------------------------------------
		if (m_inGene.isRace() && m_inGene.GetStartCount() == 0)
		{
			//---------------------------------------------------------------
			// スタートタイプ(遅れか否か)を決める
			//---------------------------------------------------------------
            for (int i = 0; i < m_inGene.GetHorseNum(); i++)
			{
				if (m_inGene.isCancel(i))					continue;
				if (m_inGene.isPlayer(i))					continue; // プレイヤーはスタート針を決める
				if (m_eStartType[i] != START_TYPE_NON)	    continue; // スタートタイプが決まっていたらスルー

				// 判定
				m_eStartJudge[i]        = JudgeStart(i);
				// 演出
				m_eStartTypeDetails[i]  = GetStartTypeDetails(i, m_eStartJudge[i]);
				// スタートタイプ(遅れか否かの判定)
				m_eStartType[i]         = GetStartType(m_eStartTypeDetails[i]);
				// スタートを待つ秒数
				m_fWaitSec[i]           = GetWaitSecond(m_eStartTypeDetails[i]);
			}
		}

		//---------------------------------------------------------------
		// 針判定、針の進行
		//---------------------------------------------------------------
		// 判定したらスルー
		if (m_bDecideFlg)								return;

		// ゲートインから1秒経つまではスルー
		if (1.0 > m_inTime.GetRealTimeInGate())		return;

		//---------------------------------------------------------------
		// 入力状態を取得
		//---------------------------------------------------------------
		m_eSta = m_inInput.GetStatus();
		// PRESS latches m_bInputFlg, so releasing the button afterwards does not undo the press.
		if( m_eSta == CInput.STATE.PRESS )
		{
			m_bInputFlg = true;
		}

		//---------------------------------------------------------------
		// 判定
		//---------------------------------------------------------------
		if(m_bInputFlg || (m_inGene.GetStartCount() == 0))
		{
			// Set before the loop so that later frames return early instead of judging again.
			m_bDecideFlg = true;
            for (int i = 0; i < m_inGene.GetHorseNum(); i++)
			{
				if (m_inGene.isCancel(i))				continue;
				// Only non-COM horses are judged here; COM judges come from the first loop through
				// CComThink.
				if (m_inGene.isCom(i))					continue;

				// 判定
				m_eStartJudge[i]        = JudgeStart(i);

				// GREATエフェクト再生
				if(JudgeType._2 >= m_eStartJudge[i])
				{
					RaceStartScene.RequestPerformance(RaceStartScene.PerformanceType.Greate);
				}
				// GOODエフェクト再生
				else if(JudgeType._4 >= m_eStartJudge[i])
				{
					RaceStartScene.RequestPerformance(RaceStartScene.PerformanceType.Good);
				}

				// 演出
				m_eStartTypeDetails[i]  = GetStartTypeDetails(i, m_eStartJudge[i]);
				// スタートの判定
				m_eStartType[i]         = GetStartType(m_eStartTypeDetails[i]);
				// 秒数
				m_fWaitSec[i]           = GetWaitSecond(m_eStartTypeDetails[i]);

				// ベストスタートだったらSE再生とジャスト停止
				if (JudgeType._2 >= m_eStartJudge[i])
				{
					m_inSound.PlaySE(
						RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_START_STOP_1
						,100
						,false
					);

					RaceStartScene.SetJustStop(true);
				}
				// それ以外の場合もSE再生
				else
				{
					m_inSound.PlaySE(
						RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_START_STOP_2
						,100
						,false
					);
				}
			}
		}

		//---------------------------------------------------------------
		// 針の移動
		//---------------------------------------------------------------
		if(!m_bInputFlg)
		{
			MoveNeedle();
		}
	}

	/// <summary>
	/// スタートタイプを取得
	/// </summary>
	public bool isLateStart(int horse_no)
	{
		//---------------------------------------------------------------
		// スタートしてない処理ならアサート
		//---------------------------------------------------------------
		if(m_eStartType[horse_no] == START_TYPE_NON)
		{
			// Calling this before the start type is decided triggers the assertion; any type other
			// than NORMAL, including all three DEOKURE types, counts as late.
			Assertion.Assert(false);
		}

		//---------------------------------------------------------------
		// 普通のスタートかどうか?
		//---------------------------------------------------------------
		return m_eStartType[horse_no] == START_TYPE_NORMAL
				? false
				: true;
	}

	/// <summary>
	/// プレイヤーの馬の能力から針スピードを導き出す
	/// </summary>
	private float GetBaseRedNeedleMove()
	{
		// Returns 0.0 without clamping when init data or the player's attribute is missing, which
		// is below NEEDLE_SPD_MIN.
		if(m_inInitData == null)
		{
			return 0.0f;
		}

		int iPlayerID = m_inInitData.GetPlayerID();
		//		ブランクチェック
		if (m_inInitData.getHorseAtt(iPlayerID) == null)				return 0.0f;

		// Higher harmony slows the red needle and higher fight speeds it up.
		int iHarmony = m_inInitData.getHorseAtt(iPlayerID).harmony;
		int iFighting = m_inInitData.getHorseAtt(iPlayerID).fight;

		// 針スピードを求める
		float fSpeed = (130 - iHarmony + iFighting)*2.0f / 100.0f + 0.5f;

		// 幅を持たせる ±0.3
		int iWidth = 30;
		// The base speed is (130 - harmony + fight) * 2 / 100 + 0.5, so harmony 80 and fight 50
		// give 2.5; the offset of Define.RandRange(-30, 30) / 100 moves it to roughly 2.2..2.8,
		// and the clamp keeps it within 0.2..3.0.
		float fRand = Define.RandRange(-iWidth, iWidth)/ 100.0f;
		fSpeed += fRand;

		// 範囲内に収める
		fSpeed = Define.LimitRange(fSpeed, NEEDLE_SPD_MIN, NEEDLE_SPD_MAX);

		return fSpeed;
	}

	/// <summary>
	/// 青い針のスピードを導く
	/// -0.3 ～ 0.3の幅を持たせる
	/// </summary>
	private float GetBaseBlueNeedleMove()
	{
		// 体調ごとの針スピード
		//                                 ０     １     ２      ３      ４         ５      ６
		//                         PDK_COND_VERY_GOOD ～ PDK_COND_VERY_BAD
		float[] fNormalArray = {2.0f,  1.6f,  2.4f,   3.0f,   3.4f,     4.4f,    5.4f,   -1.0f};

		// The player horse's condition index selects a base speed from fNormalArray.
		int iPDKcond = m_inGene.GetPdkCond(m_inInitData.GetPlayerID());
		if (iPDKcond == (int)Define.PdkCondArrayNum.PDK_COND_UNSEEN)
		{
			Assertion.Assert(false);
		}
		// The index is used unchecked, so it must fall within the eight entries of fNormalArray.
		float fSpeed = fNormalArray[iPDKcond];

		// 幅を持たせる ±0.3
		int iWidth = 30;
		// Entries above 3.0 end at NEEDLE_SPD_MAX after the clamp: 3.4 minus the largest offset is
		// still about 3.1, so it becomes 3.0, and the -1.0 entry ends at NEEDLE_SPD_MIN.
		float fRand = Define.RandRange(-iWidth, iWidth)/ 100.0f;
		fSpeed += fRand;

		// 範囲内に収める
		fSpeed = Define.LimitRange(fSpeed, NEEDLE_SPD_MIN, NEEDLE_SPD_MAX);

		return fSpeed;
	}

	/// <summary>
	/// 針の移動
	/// </summary>
	private void MoveNeedle()
	{
		//---------------------------------------------------------------
		// ゲート開いてなかったらスルー
		//---------------------------------------------------------------
		bool isGate = m_inGene.isGate();
		// Needles only move while isGate is true; each call moves them by their speed, not scaled
		// by frame time.
		if(!isGate)
		{
			return;
		}
        // 移動方向にスピードを掛ける
        m_fRedNeedle += m_fRedSpeed * (int)m_iRedAdvDir;
        // For example red at 99 with speed 2.5 becomes 101.5 here.
        m_fBlueNeedle += m_fBlueSpeed * (int)m_iBlueAdvDir;

		//****************************************************************
		// 最小値、最大値の計算
		//****************************************************************
		m_fRedNeedle = Define.LimitRange(m_fRedNeedle, 0.0f, 100.0f);
		// Clamping before the edge checks makes them exact: 101.5 becomes 100, which turns red
		// back to MINUS on this same call.
		m_fBlueNeedle = Define.LimitRange(m_fBlueNeedle, 0.0f, 100.0f);

		//****************************************************************
		// 進行方向の変更(限界ポイントで折り返す)
		//****************************************************************
		// プラス方向の限界	→	マイナス方向へ
		if(m_fRedNeedle >= 100.0f)
		{
			m_iRedAdvDir = ADV_DIR.MINUS;
		}
		// ゼロの方向		→	プラス方向へ
		else if(m_fRedNeedle <= 0.0f)
		{
			m_iRedAdvDir = ADV_DIR.PLUS;
		}

		// プラス方向の限界	→	マイナス方向へ
		if(m_fBlueNeedle >= 100.0f)
		{
			m_iBlueAdvDir = ADV_DIR.MINUS;
		}
		// ゼロの方向		→	プラス方向へ
		else if(m_fBlueNeedle <= 0.0f)
		{
			m_iBlueAdvDir = ADV_DIR.PLUS;
		}

		//****************************************************************
		// 表示側へ送る
		//****************************************************************
		m_inTeData.SetTargetSpeed((char)m_fRedNeedle);
		m_inTeData.SetRunningSpeed((char)m_fBlueNeedle);
	}

	/// <summary>
	/// スタートの判定
	/// </summary>
	JudgeType JudgeStart(int horse_no)
	{
		// COM horses take their judge from CComThink and leave the needle gap untouched.
		if (m_inGene.isCom(horse_no))
		{
			return CComThink.Instance().GetComStartJudge(horse_no);
		}

		// 判定の[初期値]はスタートを切っていない時と同じになるように10にしてあります。
		JudgeType eRet = JudgeType._10;

		// スタートストップがされていなかったら一番遅い判定
		if (!m_bInputFlg)
		{
			// With no press the gap is set to its maximum, so the display sees the worst angle
			// along with the worst judge.
			m_fDiffNeedleAngle = NEED_DIF_MAX;

			return eRet;
		}

		float fDif = Math.Abs(m_fRedNeedle - m_fBlueNeedle);
		// The gap is the absolute difference of the two needles times 205 / 100; red 40 and blue
		// 50 give 20.5, which falls in the 15..30 band and yields _4.
		m_fDiffNeedleAngle = fDif * NEED_DIF_MAX / 100;

		//---------------------------------------------------------------
		// 針差でスタートを判定(0を最高とし、10を最低とする)
		//---------------------------------------------------------------
		if (BEST_START_NEED_DIF >= m_fDiffNeedleAngle)
		{
			//---------------------------------------------------------------
			// ロケットスタート／スタートダッシュ／通常
			//---------------------------------------------------------------
			if(CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.ROCKET))
			{
				// Within BEST_START_NEED_DIF, ROCKET takes priority over START_DASH, so a horse
				// with both gets _0 and one with neither gets _2; red 40 and blue 43 give 6.15,
				// which lands here.
				eRet = JudgeType._0;
			}
			else if(CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.START_DASH))
			{
				eRet = JudgeType._1;
			}
			else
			{
				eRet = JudgeType._2;
			}
		}
		else if (15 > m_fDiffNeedleAngle)
		{
			// Bands exclude their upper bound: a scaled gap of exactly 15 gets _4, not _3.
			eRet = JudgeType._3;
		}
		else if (30 > m_fDiffNeedleAngle)
		{
			eRet = JudgeType._4;
		}
		else if (45 > m_fDiffNeedleAngle)
		{
			eRet = JudgeType._5;
		}
		else if (60 > m_fDiffNeedleAngle)
		{
			eRet = JudgeType._6;
		}
		else if (75 > m_fDiffNeedleAngle)
		{
			eRet = JudgeType._7;
		}
		else if (90 > m_fDiffNeedleAngle)
		{
			eRet = JudgeType._8;
		}
		else if (105 > m_fDiffNeedleAngle)
		{
			eRet = JudgeType._9;
		}
		else
		{
			// Gaps of 105 up to the maximum of 205 get _10.
			eRet = JudgeType._10; // 大外れの判定
		}

		//---------------------------------------------------------------------------
		// 結果を返す
		//---------------------------------------------------------------------------
		return eRet;
	}

	//****************************************************************
	// スタートの判定と癖からどの演出をするか取得する。
	//****************************************************************
	/// <summary>
	/// 演出方法の判定
	/// </summary>
	DetailsType GetStartTypeDetails(int horse_no, JudgeType eStartJudge)
	{
		// Stays NON when no case or habit matches, which GetStartType and GetWaitSecond then
		// assert on.
		DetailsType eRet     = DetailsType.NON;

		// 癖
		HorseAttribute.Habit eHabit = m_inInitData.getHorseAtt(horse_no).habit;

		// 判定で状況を読む
		switch (eStartJudge)
		{
			// ロケットスタート能力
			case JudgeType._0:

				eRet = DetailsType._0;
			break;

			// スタートダッシュ能力
			case JudgeType._1:

				eRet = DetailsType._1;
			break;

			// ベストの場合 癖で判定
			case JudgeType._2:
				// Judges _2 to _6 pick among details _2 to _5 by the horse's habit, and the
				// mapping differs per judge; for example _6 gives _5 for HEAD and PRECEDE but _2
				// for BEHIND and TAIL.
				switch (eHabit)
				{
					case HorseAttribute.Habit.HEAD:		eRet = DetailsType._2;		break;	// 先頭癖
					case HorseAttribute.Habit.PRECEDE:	eRet = DetailsType._3;		break;	// 先行癖
					case HorseAttribute.Habit.BEHIND:	eRet = DetailsType._4;		break;	// 後方癖
					case HorseAttribute.Habit.TAIL:		eRet = DetailsType._5;		break;	// 最後方癖
					default: Assertion.Assert(false);			break;
				}
				break;

			// 針差15未満は良スタート,癖で判定
			case JudgeType._3:
				switch (eHabit)
				{
					case HorseAttribute.Habit.HEAD:		eRet = DetailsType._3;		break;	// 先頭癖
					case HorseAttribute.Habit.PRECEDE:	eRet = DetailsType._2;		break;	// 先行癖
					case HorseAttribute.Habit.BEHIND:	eRet = DetailsType._3;		break;	// 後方癖
					case HorseAttribute.Habit.TAIL:		eRet = DetailsType._4;		break;	// 最後方癖
					default: Assertion.Assert(false);			break;
				}
				break;

			// 針差30未満,癖で判定
			case JudgeType._4:
				switch (eHabit)
				{
					case HorseAttribute.Habit.HEAD:		eRet = DetailsType._3;		break;	// 先頭癖
					case HorseAttribute.Habit.PRECEDE:	eRet = DetailsType._3;		break;	// 先行癖
					case HorseAttribute.Habit.BEHIND:	eRet = DetailsType._4;		break;	// 後方癖
					case HorseAttribute.Habit.TAIL:	    eRet = DetailsType._5;		break;	// 最後方癖
					default: Assertion.Assert(false);			break;
				}
				break;

			// 針差45未満,癖で判定
			case JudgeType._5:
				switch (eHabit)
				{
					case HorseAttribute.Habit.HEAD:		eRet = DetailsType._4;		break;	// 先頭癖
					case HorseAttribute.Habit.PRECEDE:	eRet = DetailsType._4;		break;	// 先行癖
					case HorseAttribute.Habit.BEHIND:	eRet = DetailsType._5;		break;	// 後方癖
					case HorseAttribute.Habit.TAIL:	    eRet = DetailsType._3;		break;	// 最後方癖
					default: Assertion.Assert(false);			break;
				}
				break;

			// 針差60未満,癖で判定
			case JudgeType._6:
				switch (eHabit)
				{
					case HorseAttribute.Habit.HEAD:		eRet = DetailsType._5;		break;	// 先頭癖
					case HorseAttribute.Habit.PRECEDE:	eRet = DetailsType._5;		break;	// 先行癖
					case HorseAttribute.Habit.BEHIND:	eRet = DetailsType._2;		break;	// 後方癖
					case HorseAttribute.Habit.TAIL:	    eRet = DetailsType._2;		break;	// 最後方癖
					default: Assertion.Assert(false);			break;
				}
				break;

			// 針差75未満は小デオクレ
			case JudgeType._7:
				// Judge _7 gives detail _6 and judges _8 to _10 give _7; these are the only
				// late-start details this method returns.
				eRet = DetailsType._6;
				break;

			// 針差90未満は中デオクレ
			case JudgeType._8:
				eRet = DetailsType._7;
				break;

			// それ以上も中デオクレ
			case JudgeType._9:
			case JudgeType._10:
				eRet = DetailsType._7;
				break;

			// ここまで
			default:
				Assertion.Assert(false);
				break;
		}

		//****************************************************************
		// デオクレ能力の発動条件を満たしていたら
		//****************************************************************
		if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.DEOKUREGUSE))
		{
			//			判定5以上は50%
			if((eStartJudge >= JudgeType._5 && Define.PerCheck(50.0f)) ||
				//			判定9以上は100%
				(eStartJudge >= JudgeType._9))
			{
				// Adding one and clamping to _6.._7 turns any detail into a late start: _3 becomes
				// _6, and _7 becomes _8 then clamps back to _7. It applies at 50% for judge _5 and
				// worse, and always for _9 and _10.
				int iType = (int)eRet + 1;
				iType = Define.LimitRange(iType, (int)DetailsType._6, (int)DetailsType._7);
				eRet = (DetailsType)iType;
				m_bDeokureguseFlg[horse_no] = true;
			}
		}

		// 結果を返す
		return eRet;
	}

	//****************************************************************
	// 演出タイプからスタートタイプを決める。
	// 通常、初遅れ、中遅れ、後遅れ
	//****************************************************************
	/// <summary>
	/// 遅れスタートか否かを判断
	/// </summary>
	int GetStartType(DetailsType eStartTypeDetails)
    {
		// Stays NORMAL for NON or unknown details after the assertion.
		int iRet = START_TYPE_NORMAL; // 通常デフォルト

		switch (eStartTypeDetails)
		{
			//----------------------------------
			//　通常スタート
			//----------------------------------
			case DetailsType._0:        // ロケットスタート
			case DetailsType._1:        // スタートダッシュ
			case DetailsType._2:        // ベストスタート
			case DetailsType._3:        // スタート成功
			case DetailsType._4:        // スタート失敗
			case DetailsType._5:        // 大失敗
					iRet = START_TYPE_NORMAL;
				break;

			//----------------------------------
			//	初遅れ
			//----------------------------------
			case DetailsType._6:        // 小デオクレ
			case DetailsType._7:        // 中デオクレ
					iRet = START_TYPE_DEOKURE_1;
				break;

			//----------------------------------
			//	中遅れ
			//----------------------------------
			case DetailsType._8:        // 大デオクレ
					iRet = START_TYPE_DEOKURE_2;
				break;
			
			//----------------------------------
			//	後遅れ
			//----------------------------------
			case DetailsType._9:        // 完デオクレ
					iRet = START_TYPE_DEOKURE_3;
				break;

			//----------------------------------
			//	Error
			//----------------------------------
			case DetailsType.NON:       // ありえない値なのでアサート
				Assertion.Assert(false);
				break;

			//----------------------------------
			//	ここまで
			//----------------------------------
			default:      			// やはりデフォルトは有り得ない
				Assertion.Assert(false);
				break;
		}

		return iRet;
	}

	/// <summary>
	/// スタートを待つSEC
	/// </summary>
	float GetWaitSecond(DetailsType eStartTypeDetails)
	{
		// Stays 0.0 for NON or unknown details after the assertion.
		float fRet = 0.0f;

		switch (eStartTypeDetails)
		{
			//----------------------------------
			//	通常スタート
			//----------------------------------
			case DetailsType._0:        // ロケットスタート
				// For normal starts the wait grows with a worse detail, from about 0.125 for _0 to
				// 0.25 for _5 in steps of about 0.025.
				fRet = 0.12499998f;
				break;

			case DetailsType._1:        // スタートダッシュ
				fRet = 0.14999998f;
				break;

			case DetailsType._2:        // ベストスタート
				fRet = 0.17499998f;
				break;

			case DetailsType._3:        // スタート成功
				fRet = 0.19999999f;
				break;

			case DetailsType._4:        // スタート失敗
				fRet = 0.225f;
				break;

			case DetailsType._5:        // 大失敗
				fRet = 0.25f;
				break;

			//----------------------------------
			//	遅れスタート
			//----------------------------------
			case DetailsType._6:        // 小デオクレ
				// Late-start details use 0.055 and 0.08 here, and _8 and _9 use NEEDLE_SPD_MIN,
				// which is 0.2.
				fRet = 0.055f;
				break;

			case DetailsType._7:        // 中デオクレ
				fRet = 0.08f;
				break;

			case DetailsType._8:        // 大デオクレ
                fRet = NEEDLE_SPD_MIN;   // 「NEEDLE_SPD_MIN」を使用
				break;

			case DetailsType._9:        // 完デオクレ
                fRet = NEEDLE_SPD_MIN;   // 「NEEDLE_SPD_MIN」を使用
				break;


			//----------------------------------
			//	Error
			//----------------------------------
			case DetailsType.NON:       // ありえない値なのでアサート
				Assertion.Assert(false);
				break;

			//----------------------------------
			//	ここまで
			//----------------------------------
			default:      			// やはりデフォルトは有り得ない
				Assertion.Assert(false);
				break;
		}


		return fRet;
	}
}
//=========================================================================
// End of Source
//=========================================================================
