/// <summary>
/// @brief		[CLASS]レースシステム
/// 
/// 競馬サイドアプリケーションの初期化終了、メイン処理を行うクラス。<br>
/// お約束で、Init()が成功しないとProcess()は実行してはいけないこと。<br>
/// シーンチェンジ的に意味のないinit,releaseはしないこと<br>
/// まあシーンチェンジ時にシーンはreleaseされちゃうけど。<br>
/// シーンの入れ替えはinit,releaseの呼び出し方で対応している。
/// 
/// （例）体調チェック → レース　と同じ事をしたいとき<br>
/// 　体調チェックが終了したら、releaseだけ呼ぶ<br>
/// 　レースシステムはその時点で終了する
/// </summary>
public class RACESYSTEM
{
    /// <summary>
    /// References to shared race singletons fetched once in the constructor; m_inRaceMain is set
    /// only by Init.
    /// </summary>
    private CGeneralPurpose m_inGene;
	private CRsRaceInitData m_inInitData;
	private CRsBelnelinData    m_inTeData;
	private CRaceMain       m_inRaceMain;
	private CInput          m_inInput;

	private bool            m_bRaceInitFlg;
	/// <summary>
	/// The same StartData object is given to CGeneralPurpose.SetStartCount and returned by
	/// GetStartData, so both sides work on one instance.
	/// </summary>
	private CSendToBelnelin.StartData	m_stRaceStartData = new CSendToBelnelin.StartData();
	/// <summary>
	/// Registered with CRsBelnelinData in the constructor and returned by both GetBelnelinData and
	/// GetTecmoData, always as this same object.
	/// </summary>
	private TecmoData		m_stBelnelinData = new TecmoData();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public RACESYSTEM()
	{
		Define.PRINT("***********************************************\n");
		Define.PRINT("* \t\t\t RACE SYSTEM INIT !!! \t\t\t  *\n");
		Define.PRINT("***********************************************\n");

		//=========================================================================
		// RaceInit
		//=========================================================================
		m_inInitData = CRsRaceInitData.Instance();

		//=========================================================================
		// Belnelin
		//=========================================================================
		m_inTeData = CRsBelnelinData.Instance();
		m_inTeData.SetBelnelinData(m_stBelnelinData);

		//=========================================================================
		// General
		//=========================================================================
		m_inGene = CGeneralPurpose.Instance();
		m_inGene.SetStartCount( m_stRaceStartData );

		//=========================================================================
		// Input
		//=========================================================================
		m_inInput = CInput.Instance();

		Define.PRINT("***********************************************\n");
		Define.PRINT("* \t\t\t RACE SYSTEM GO !!! \t\t\t  *\n");
		Define.PRINT("***********************************************\n");
	}

	/// <summary>
	/// スタート状態情報を返す
	/// </summary>
	public CSendToBelnelin.StartData GetStartData()
	{
		return m_stRaceStartData;
	}

	/// <summary>
	/// 表示側に送るデータを返す
	/// </summary>
	public BelnelinData GetBelnelinData()
	{
		return m_stBelnelinData;
	}
	public TecmoData GetTecmoData() { return m_stBelnelinData; }

	/// <summary>
	/// レースで使う基本データを返す
	/// </summary>
	public CSendToBelnelin.RaceInitData GetRaceInitData()
	{
		// Passes straight through to the CRsRaceInitData singleton, so values set here live as
		// long as that singleton, until OnDestroy destroys it.
		return CRsRaceInitData.Instance().GetRaceInitData();
	}

	/// <summary>
	/// レースで使う基本データを設定する
	/// </summary>
	public void SetRaceInitData(CSendToBelnelin.RaceInitData SeedCData)
	{
		CRsRaceInitData.Instance().SetRaceInitData(SeedCData);
	}

	/// <summary>
	/// 今のレースシステムの状態を返す
	/// <returns>状態を返す</returns>
	/// <p>
	/// <pre>
	///  状態一覧
	///  TITLE		シーン立ち上げ時
	///  PADDOCK	パドックのとき
	///  RACE		レースのとき
    ///  GOAL       ゴール後
	///  END		その他。レース終了処理
	/// </pre>
	/// </p>
	/// </summary>
	public Define.RaceState GetCurrentState()
	{
		// The state lives in the CGeneralPurpose singleton, so every user of that singleton sees
		// changes made through SetCurrentState.
		return CGeneralPurpose.Instance().raceState;
	}

	/// <summary>
	/// レースシステムの状態を指定した物にする
	/// </summary>
	/// <param name="state">状態を設定</param>
	public void SetCurrentState(Define.RaceState state)
	{		
		CGeneralPurpose.Instance().raceState = state;
	}

	/// <summary>
	///  レースシステムの終了処理
	/// </summary>
	public void OnDestroy()
	{
	 	// Destroys every race singleton so the next Instance calls start from fresh state;
	 	// CStart.Destroy, for example, makes the next race roll new needle speeds.
	 	CRsRaceInitData.Destroy();
		CRsBelnelinData.Destroy();
		CGeneralPurpose.Destroy();
		CRaceMain.Destroy();

		CAbility.Destroy();
		CActionStatus.Destroy();
		CCamConte.Destroy();
		CCamRace.Destroy();
		CComThink.Destroy();
		CDisturbance.Destroy();
		CHorseCondition.Destroy();
		CHorseMove.Destroy();
		CHorseRender.Destroy();
		CHorseSpeed.Destroy();
		CHorseTegotae.Destroy();
		CItidori.Destroy();
		CMotionMain.Destroy();
		CMotionStatus.Destroy();
		CInput.Destroy();
		COdds.Destroy();
		CPace.Destroy();
		CPathData.Destroy();
		CProcessUnit.Destroy();
		CRaceHelp.Destroy();
		CRevolution.Destroy();
		CRideGrading.Destroy();
		CSound.Destroy();
		CStart.Destroy();
		CTime.Destroy();

		Define.PRINT("***********************************************\n");
		Define.PRINT("* \t\t\t \tRACE SYSTEM END !!! \t\t  *\n");
		Define.PRINT("***********************************************\n");
	}

	/// <summary>
	/// レースの初期化
	/// </summary>
	public bool Init()
	{
		// Init does its work only in the title state and returns true in every case; m_inRaceMain
		// is assigned only here, so Process depends on Init having run.
		if(m_inGene.isTitle())
		{
			Define.PRINT("***********************************************\n");
			Define.PRINT("* \t\t\t \t\tRACE INIT !!! \t\t\t  *\n");
			Define.PRINT("***********************************************\n");

			//アビリティ使用時にレーダーを光らせる時間
			m_inTeData.SetAbiWinkTime(0.8f);
			//アビリティ使用時にレーダーを光らせる回数
			m_inTeData.SetAbiWinkNum(3);

			m_inGene.Init();
			m_inRaceMain = CRaceMain.Instance();

			Define.PRINT("***********************************************\n");
			Define.PRINT("* \t\t\t \t\tRACE GO !!! \t\t\t  *\n");
			Define.PRINT("***********************************************\n");
		}
		else
		{
            Assertion.Assert(false);
		}

		return true;
	}

	/// <summary>
	/// 毎フレームの処理
	/// </summary>
	public bool Process(float fTime)
	{
		// 未使用
		fTime = 0.0f;

		// During the paddock the race main loop is not stepped.
		if(!m_inGene.isPaddock())
		{
			m_inRaceMain.MainOnFrame();
		}

		return true;
	}

    /// <summary>
    /// 入力処理(表示側からレースシステムへ)
    /// </summary>
    public void OnInput(RaceInputCatcher inputCatcher, RaceInputCatcher.InputType currentInputType)
    {
        // Forwards display input to CInput, whose GetStatus is what CStart reads to catch the
        // start press.
        m_inInput.MainInput(inputCatcher, currentInputType);
    }

    /// <summary>
    /// プレイヤーを指定した着順まで移動させる
    /// <param name="rank">着順</param>
    /// </summary>
    public void SetPlayerRank(int rank)
    {
        // horse_i counts finishing positions filled and horse_j walks horse numbers, skipping the
        // player; at position rank - 1 the player moves instead. Each move sets a horse to the
        // race distance and steps MainOnFrame once, so horses cross in this order. With player 2,
        // rank 2 and four horses the order is horse 0, the player, horse 1, horse 3.
        CHorseMove  inHorMove   = CHorseMove.Instance();

	    int playerid    = m_inInitData.GetPlayerID();
		int horse_i     = 0;
		int horse_j     = 0;

        while(horse_i < m_inGene.GetHorseNumExcCancel())
        {
		    if(playerid == horse_j)
		    {
			    horse_j++;
		    }
		    else
		    {
                if ((horse_i+1) == rank)
                {
                    // プレイヤーの距離位置を強引に動かす
                    CHorseMove.Instance().SetDist(playerid, m_inInitData.GetDist());
                    m_inRaceMain.MainOnFrame();
                }
                else
                {
                    CHorseMove.Instance().SetDist(horse_j, m_inInitData.GetDist());
                    m_inRaceMain.MainOnFrame();
                    horse_j++;
                }
			    horse_i++;
		    }
        }
    }
};
//=========================================================================
// End of Source
//=========================================================================
