/// <summary>
/// Runs a per-horse motion state machine that moves each non-cancelled horse through the gate,
/// race, replay, photo and canter phases, one step per frame. A single instance, built lazily by
/// Instance(), creates five phase controllers for each horse. Initialize resets them all and sets
/// one shared starting phase. MainOnFrame runs the controller for each horse's current phase, then
/// reads the game state from CGeneralPurpose to decide whether to switch phase. Before a switch it
/// copies the goal-time motion ids, and for photo the frame, from the race controller into the next
/// controller. The race-time accessors forward to the race controller, which drives both horse and
/// jockey.
/// </summary>
internal class CMotionMain
{
    public enum MOT_STA
    {
        GATE,
        RACE,
        REPLAY,
        PHOTO,
        CANTER,
        NUM,
    };
    /// <summary>
    /// These values are copied straight from CMotionRace constants, so they always match the codes
    /// the race controller uses.
    /// </summary>
    public enum ANM_CONDITION { HRS_PULL = CMotionRace.RMS_HRS_JKY_PULL, JKY_MOT = CMotionRace.RMS_JKY_ACTION }

    /// <summary>
    /// Cancelled horses get no controllers and their slots stay null, so every per-horse call must
    /// pass a non-cancelled horse number below 18.
    /// </summary>
    private CMotionMain()
    {
        // The arrays are declared at the end of the class, but C# runs field initializers before
        // this body, so they already exist here.
        m_inGene = CGeneralPurpose.Instance();
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if( m_inGene.isCancel(i) )continue;

            m_iStatus[i] = MOT_STA.GATE;

            m_inMotionCanter[i] = new CMotionCanter();
            m_inMotionGate[i] = new CMotionGate();
            m_inMotionReplay[i] = new CMotionReplay();
            m_inMotionPhoto[i] = new CMotionPhoto();
            m_inMotionRace[i] = new CMotionRace();
        }
    }
    static private CMotionMain pInstance = null;
    private CGeneralPurpose m_inGene;

    // #################  競争馬も騎手もレース中はやることが一緒なのでCMotionRaceにて、両方のモーションを操作する
    public int GetAnmStatus(int horse_no, int type)
    {
        return m_inMotionRace[horse_no].GetAnmStatus(type);
    }
    public int SetAnmStatus(int horse_no, int type, int status)
    {
        return m_inMotionRace[horse_no].SetRaceAnmStatus(type, status);
    }
    public int GetRaceMotChar(int horse_no, int type)
    {
        return m_inMotionRace[horse_no].GetRaceMotChar(type);
    }
    public void SetRaceMotChar(int horse_no, int type, int mot_char)
    {
        m_inMotionRace[horse_no].SetRaceMotChar(type, mot_char);
    }
    public int GetFrameNextMot(int horse_no, int type, int status)
    {
        return m_inMotionRace[horse_no].GetFrameNextMot(type, status);
    }
    public int GetWhipHitFrame()
    {
        return CMotionRace.WHIP_HIT_FRAME;
    }

    public void BeBefore30FrameOfGoal(int horse_no)
    {
        m_inMotionRace[horse_no].BeBefore30FrameOfGoal();
    }
    /// <summary>
    /// This returns the id saved for the goal replay, which differs from GetJkyMotIdBeforeGoal's
    /// pre-goal id.
    /// </summary>
    public int GetJkyMotIdGoalReplay(int horse_no)
    {
        return m_inMotionRace[horse_no].GetMotIdGoalReplay((int)CMotionRace.ANM_TYPE.JKY_MAIN);
    }
    public void BeBefore6FrameOfGoal(int horse_no)
    {
        m_inMotionRace[horse_no].BeBefore6FrameOfGoal();
    }
    public int GetJkyMotIdBeforeGoal(int horse_no)
    {
        return m_inMotionRace[horse_no].GetMotIdBeforeGoal((int)CMotionRace.ANM_TYPE.JKY_MAIN);
    }
    public void SetMotPlayFlg(int horse_no, bool flg)
    {
        m_inMotionPhoto[horse_no].SetMotPlayFlg(flg);
    }

    /// <summary>
    /// MainOnFrame polls this to leave the GATE phase.
    /// </summary>
    public bool isStartMotEnd(int horse_no)
    {
        return m_inMotionGate[horse_no].isStartMotEnd();
    }// ゲートから、完全に外に出たら true
    public void OnDestroy()
    {
    }
    public static CMotionMain Instance()
    {
        if (pInstance == null)
        {
            pInstance = new CMotionMain();
        }
        return pInstance;
    }

    /// <summary>
    /// OnDestroy is empty, so this only clears the reference, and the next Instance() call builds
    /// fresh controllers.
    /// </summary>
    public static void Destroy()
	{
		if (pInstance != null)
		{
            pInstance.OnDestroy();
		}
		pInstance = null;		// シーン遷移ごとにインスタンスを破棄したい場合
	}
    // 初期化処理
    public void Initialize(MOT_STA sta)
    {
        // This re-inits the existing controllers with their horse index and creates none, so it
        // relies on the slots made in the constructor.
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if( m_inGene.isCancel(i) )continue;

            m_inMotionGate[i].Init(i);
            m_inMotionRace[i].Init(i);
            m_inMotionReplay[i].Init(i);
            m_inMotionPhoto[i].Init(i);
            m_inMotionCanter[i].Init(i);

            m_iStatus[i] = sta;
        }
    }
    public void MainOnFrame()
    {
        // While the title state holds, every frame resets all horses to GATE, so the controllers
        // start fresh when a race begins.
        if (m_inGene.isTitle())
        {
            Initialize(MOT_STA.GATE);
        }

        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if( m_inGene.isCancel(i) )continue;

            if (m_iStatus[i] == MOT_STA.GATE)
            {
                m_inMotionGate[i].MainOnFrame();
                // Instance() returns this same object, so this is the gate controller's
                // isStartMotEnd for horse i.
                if (Instance().isStartMotEnd( i ))
                {
                    m_inMotionRace[i].InitMotReq();
                    m_iStatus[i] = MOT_STA.RACE;
                }
            }
            else if (m_iStatus[i] == MOT_STA.RACE)
            {
                m_inMotionRace[i].MainOnFrame();
                // The checks run in the order replay, photo, then winning or losing run, and a
                // horse changes phase at most once per frame.
                if (m_inGene.isReplay())
                {
                    for (int j = 0; j < (int)CMotionRace.ANM_TYPE.NUM; j++)
                    {
                        // One id is copied for each ANM_TYPE, 0 to NUM-1, before InitMotReq so the
                        // replay can start from the race's goal motion.
                        m_inMotionReplay[i].SetMotIdBeforeGoal(j, m_inMotionRace[i].GetMotIdGoalReplay(j));
                    }
                    m_inMotionReplay[i].InitMotReq();

                    m_iStatus[i] = MOT_STA.REPLAY;
                }
                else if (m_inGene.isPhoto())
                {
                    for (int j = 0; j < (int)CMotionRace.ANM_TYPE.NUM; j++)
                    {
                        m_inMotionPhoto[i].SetMotIdBeforeGoal(j, m_inMotionRace[i].GetMotIdBeforeGoal(j));
                    }
                    m_inMotionPhoto[i].SetMotFrameBeforeGoal(m_inMotionRace[i].GetMotFrameBeforeGoal());
                    m_inMotionPhoto[i].InitMotReq();

                    m_iStatus[i] = MOT_STA.PHOTO;
                }
                else if (m_inGene.isWinningRun() || m_inGene.isLoseRun())
                {
                    m_inMotionCanter[i].InitMotReq();
                    m_iStatus[i] = MOT_STA.CANTER;
                }
            }
            else if (m_iStatus[i] == MOT_STA.REPLAY)
            {
                m_inMotionReplay[i].MainOnFrame();
                if (m_inGene.isPhoto())
                {
                    for (int j = 0; j < (int)CMotionRace.ANM_TYPE.NUM; j++)
                    {
                        // The photo data still comes from the race controller, not the replay one,
                        // so the photo starts from the race's pre-goal pose and frame.
                        m_inMotionPhoto[i].SetMotIdBeforeGoal(j, m_inMotionRace[i].GetMotIdBeforeGoal(j));
                    }
                    m_inMotionPhoto[i].SetMotFrameBeforeGoal(m_inMotionRace[i].GetMotFrameBeforeGoal());
                    m_inMotionPhoto[i].InitMotReq();

                    m_iStatus[i] = MOT_STA.PHOTO;
                }
                else if (m_inGene.isWinningRun() || m_inGene.isLoseRun())
                {
                    m_inMotionCanter[i].InitMotReq();
                    m_iStatus[i] = MOT_STA.CANTER;
                }
            }
            else if (m_iStatus[i] == MOT_STA.PHOTO)
            {
                m_inMotionPhoto[i].MainOnFrame();

                // CANTER has no way out here, and only Initialize moves a horse back to another
                // phase.
                if (m_inGene.isWinningRun() || m_inGene.isLoseRun())
                {
                    m_inMotionCanter[i].InitMotReq();
                    m_iStatus[i] = MOT_STA.CANTER;
                }
            }
            else if (m_iStatus[i] == MOT_STA.CANTER)
            {
                m_inMotionCanter[i].MainOnFrame();
            }
        }

    }
    /// <summary>
    /// Every per-horse array has 18 slots, which caps GetHorseNum() at 18.
    /// </summary>
    private CMotionCanter[] m_inMotionCanter = new CMotionCanter[18];
    private CMotionGate[] m_inMotionGate = new CMotionGate[18];
    private CMotionReplay[] m_inMotionReplay = new CMotionReplay[18];
    private CMotionPhoto[] m_inMotionPhoto = new CMotionPhoto[18];
    private CMotionRace[] m_inMotionRace = new CMotionRace[18];

    /// <summary>
    /// Each entry defaults to GATE, the enum's zero value, even for cancelled horses, which the
    /// loops skip.
    /// </summary>
    private MOT_STA[] m_iStatus = new MOT_STA[18];
}
