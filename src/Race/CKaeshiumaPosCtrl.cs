/*
 * Shows the entered horses one at a time. Each chosen horse gets a random distance-and-speed pair
 * and one of five camera shots, and the on-screen info panel is filled for it. OnInit must run
 * first to fetch the singletons, and SetRaceCore must run before Update, because SetDispHorse
 * reads horses, jockeys and the UI through raceCore. Update counts 3000 ms per horse, moves on to
 * the next non-cancelled horse, and returns true once none are left. OnFrameMove pushes the shown
 * horse forward each call, and UpdateInvisible hides every other horse plus the gate.
 */
using UnityEngine;

using Coroutine;
using park.briretia.precious;

class CKaeshiumaPosCtrl
{
	/// <summary>
	/// Must match the row count of s_apfKaeshiumaPos, because m_nPosNo indexes it.
	/// </summary>
	const int KAESHIUMA_POS_NUM				= 5;					//返し馬位置取り数
	/// <summary>
	/// Distance added on each OnFrameMove call. It is not scaled by frame time.
	/// </summary>
	const float KAESHIUMA_MOVE_SPD				= 0.2f;					//返し馬移動速度
	const float KAESHIUMA_MOVE_SPD_WALK				= 0.028f;					//返し馬ウォーク移動速度
	const int KAESHIUMA_CAM_NUM				= 5;					//返し馬でのカメラ番号数
	/// <summary>
	/// In milliseconds, since Update adds deltaTime * 1000.
	/// </summary>
	const float KAESHIUMA_TIME_MAX			= 3000f;				//返し馬1間隔時間

	const int KAESHIUMA_POS_00 = 0;
	const int KAESHIUMA_POS_01 = 1;
	const int KAESHIUMA_POS_02 = 2;
	const int KAESHIUMA_POS_03 = 3;
	const int KAESHIUMA_POS_04 = 4;
	
	CRsRaceInitData m_inInitData;
	CRsBelnelinData m_inTeData;
	CGeneralPurpose m_inGene;
	CCamConte m_inCamConte;
	CHorseMove m_inHorseMove;
	CHorseRender m_inHorseRender;
	CMotionMain m_inMotionMain;

	COdds m_inOdds;

	CRaceCore raceCore;
	KaeshiumaUI kaeshiumaUI;

	/// <summary>
	/// -1 means no horse shown yet. Update uses that value to show horse 0 on its first call.
	/// </summary>
	int m_nNumber;		// 表示中の馬番号
	/// <summary>
	/// Row index into s_apfKaeshiumaPos, kept in 0..4.
	/// </summary>
	int m_nPosNo;		// 馬の位置 0:画面奥2/3
	int m_nCamNo;		// カメラの番号
	/// <summary>
	/// Entry count captured once in OnInit. It bounds SetDispHorse and OnFrameMove.
	/// </summary>
	int m_nEntryNum;

	float progressTime;

	// 距離, 移動速度
	static float [] s_afKaeshiumaPos00 = {100.0f, 8.0f};
	static float [] s_afKaeshiumaPos01 = {300.0f, 6.5f};
	static float [] s_afKaeshiumaPos02 = {500.0f, 6.0f};
	static float [] s_afKaeshiumaPos03 = {700.0f, 7.0f};
	static float [] s_afKaeshiumaPos04 = {900.0f, 7.5f};
	
	/// <summary>
	/// Each row is {distance subtracted from the race distance, speed}. For example, with a race
	/// distance of 2000 and row 2, the horse is put at 1500 with speed 6.0.
	/// </summary>
	static float [][] s_apfKaeshiumaPos =
	{
		s_afKaeshiumaPos00,
		s_afKaeshiumaPos01,
		s_afKaeshiumaPos02,
		s_afKaeshiumaPos03,
		s_afKaeshiumaPos04,
	};
	
	// 返し馬カメラコール関数
	void KaeshiumaCamCall(int nCamNo)
	{
	    // Out-of-range numbers return before any camera call. Valid ones map to conte ids 30..34.
	    if (Define.isOutside(nCamNo, 0, KAESHIUMA_CAM_NUM - 1))
	    {
	        Define.PRINT("KAESHIUMA CAM NO ERROR!! [%d]\n", nCamNo);
	        return;
	    }

	    // カムコンテアポイントセット
	    m_inCamConte.CamConteAppointSet(0, m_nNumber);

	    // カムコンテ呼び出し
	    m_inCamConte.CamConteCall(30 + nCamNo);
	}
	
	// カメラ情報位置ランダム取得
	public void RandomPosCamNo()
	{
		// 乱数で各番号取得
		int nPosNo = Define.RandExc(KAESHIUMA_POS_NUM);
		// A draw equal to the previous value is moved up by one with wraparound. For example,
		// previous 4 and drawn 4 gives 5, which wraps to 0, so the next horse gets a different
		// slot.
		int nCamNo = Define.RandExc(KAESHIUMA_CAM_NUM);

		// 前回の番号と同じなら位置を一つずらす
		if (m_nPosNo == nPosNo)
		{
			nPosNo++;

			if (nPosNo == KAESHIUMA_POS_NUM)
			{
				nPosNo = 0;
			}
		}

		//前回の番号と同じならカメラ番号を一つずらす
		if (m_nCamNo == nCamNo)
		{
			nCamNo++;

			if (nCamNo == KAESHIUMA_CAM_NUM)
			{
				nCamNo = 0;
			}
		}

		// デバグ
		if (Define.isOutside(nPosNo, 0, KAESHIUMA_POS_NUM - 1) || Define.isOutside(nCamNo, 0, KAESHIUMA_CAM_NUM - 1))
		{
			Define.PRINT("KAESHIUMA RANDAOM POS OR CAM NO ERROR!!  PosNo=[%d]  CamNo=[%d]\n", nPosNo, nCamNo);
			// Falls back to 0 for both numbers, whatever the previous values were.
			nPosNo = 0;
			nCamNo = 0;
		}

		m_nPosNo = nPosNo;
		m_nCamNo = nCamNo;
	}
	
	// 初期化
	public void OnInit()
	{
		// 基礎情報取得
		m_inInitData  = CRsRaceInitData.Instance();
		m_inTeData    = CRsBelnelinData.Instance();
		m_inGene      = CGeneralPurpose.Instance();
		m_inCamConte  = CCamConte.Instance();
		m_inHorseMove = CHorseMove.Instance();
		m_inHorseRender  = CHorseRender.Instance();
		m_inMotionMain = CMotionMain.Instance();
		m_inOdds      = COdds.Instance();

		// 返し馬クラス初期化
		m_nNumber  = -1 ;
		// Starting at 0 means a first draw of 0 is still bumped to 1.
		m_nPosNo   = 0;
		m_nCamNo   = 0;
		m_nEntryNum = m_inGene.GetHorseNum();

		progressTime = 0f;
	}

	/// <summary>
	/// Drops the cached references, then puts every horse back at its initial position, resets
	/// render info and sets the motion state to GATE.
	/// </summary>
	public void OnDestroy()
	{

		if (kaeshiumaUI != null)
		{
			kaeshiumaUI = null;
		}

		if (raceCore != null)
		{
			raceCore = null;
		}

		InitUmaposAll();
		m_inHorseRender.InitRenderInfo();
		m_inMotionMain.Initialize(CMotionMain.MOT_STA.GATE);
	}

	// 馬のモーションを取得
	int GetRaceHorseBodyMotionNo( int horse_no )
	{
		return m_inTeData.GetRaceHrsBodyMotIndex( horse_no );
	}
	
	// 前進
	public void OnFrameMove()
	{
	    int nMotionIndex = 0;
	    float moveVal = KAESHIUMA_MOVE_SPD;

	    if ( Define.isInside(m_nNumber, 0, m_nEntryNum - 1) )
	    {
	        nMotionIndex = GetRaceHorseBodyMotionNo(m_nNumber);

	        // Motion index 21 or 22 uses the slower walk step of 0.028 instead of 0.2.
	        if (nMotionIndex == 21 || nMotionIndex == 22)
	        {
	            moveVal = KAESHIUMA_MOVE_SPD_WALK;
	        }

	        CHorseMove.Instance().SetDist(m_nNumber, CHorseMove.Instance().GetDist(m_nNumber) + moveVal);
	    }
	}

	// 更新
	public bool Update()
	{
		// Horse 0 is set directly here; the cancel check only applies to later switches.
		if (m_nNumber == -1)
		{
			SetDispHorse(0);
		}

		progressTime += Time.deltaTime * 1000;

		if (KAESHIUMA_TIME_MAX <= progressTime)
		{
			progressTime = 0.0f;

            int number = 0;

            // Scans forward from the current horse, skipping cancelled ones. For example, with
            // horse 3 shown, 4 cancelled and 5 not cancelled, number ends at 5.
            for (number = m_nNumber +1; number < m_inGene.GetHorseNum(); number++)
            {
                if (m_inGene.isCancel(number))
                {
                    continue;
                }
                break;
            }

            // The scan ran past the last horse, so the sequence is over. The timer has already
            // been reset.
            if (m_inGene.GetHorseNum() <= number)
            {
                return true;
            }
            else
            {
                //セット
                SetDispHorse(number);
            }
		}
		return false;
	}

	// みえるための処理
	public void UpdateVisible()
	{
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (m_inGene.isCancel(i))
			{
				continue;
			}

			   // 馬全体描画
            m_inTeData.SetRaceHorseFlag(i, 0);

            // Clearing the motion ids on both horse and jockey of each shown entry.
            CHorse horse = raceCore.GetHorse(i);
            horse.ClearPlayMotionId();

            CJockey jockey = raceCore.GetJockey(i);
            jockey.ClearPlayMotionId();
			
		}
		m_inTeData.SetRaceGateFlag( 0 ); // 表示
	}

	// 見えなくするための処理
	public void UpdateInvisible()
	{
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
		    if (m_inGene.isCancel(i))
		    {
		        continue;
		    }

	        // The displayed horse is skipped so it stays visible while the others are hidden.
	        if (i == m_nNumber)
	        {
	            continue;
	        }
	        
			   // 馬全体非表示
            m_inTeData.SetRaceHorseFlag(i, 1);
		}

		m_inTeData.SetRaceGateFlag( 1 ); // 非表示
	}

	// 馬のキャラ位置セット
	void InitUmaposAll()
	{
	    m_inHorseMove.InitHorsePos();
	}

	// 速度セット
	void SetUmaposVx( int no, float vx )
	{
	    CHorseMove.Instance().SetX_far(no, vx);
	}

    public void SetRaceCore(CRaceCore core)
    {
        raceCore = core;
    }

    /**
     * 返し馬に出す馬をセットする
     */
    public bool SetDispHorse(int number)
    {
        // Reshowing the same horse or passing an out-of-range number returns false with nothing
        // changed.
        if (m_nNumber == number || Define.isOutside(number, 0, m_nEntryNum-1))
        {
            return false;
        }

        m_nNumber = number;

        CHorse horse = raceCore.GetHorse(number);
        horse.ClearPlayMotionId();

        CJockey jockey = raceCore.GetJockey(number);
        jockey.ClearPlayMotionId();


        
        // New position and camera are drawn before placement, so the row read below is the fresh
        // one.
        RandomPosCamNo();

		// 馬のキャラ位置セット
        InitUmaposAll();

        // セットされた馬の距離を変える
        float dist = m_inInitData.GetDist() - s_apfKaeshiumaPos[m_nPosNo][0];

        CHorseMove.Instance().SetDist(m_nNumber, dist);

        // セットされた馬のスピードを変える
        SetUmaposVx(m_nNumber, s_apfKaeshiumaPos[m_nPosNo][1]);

        // カメラセット
        KaeshiumaCamCall(m_nCamNo);

        
        // 情報をセット
        CSendToBelnelin.RaceInitData belnelinData = raceCore.GetSystem().GetRaceInitData();
        
        // The UI is fetched from raceCore only once and cached.
        if (kaeshiumaUI == null)
        {
            CRaceUI raceUI      = raceCore.GetRaceUI();
            kaeshiumaUI = raceUI.GetKaeshiumaUI();
        }
        kaeshiumaUI.SetHorseID(belnelinData.stEntryPlayer[m_nNumber].umaID);
        kaeshiumaUI.SetUmaban(m_inGene.GetHorseNum(), m_nNumber);
        GameInfo gameInfo = null;
        if (SingletonMonoBehaviour<CommonObject>.Instance != null)
        {
          gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }
        // When the scene check is 0, popularity and win odds are read by the horse's own number.
        // Otherwise popularity goes through CRaceCore.GetPopularity and odds are hidden. In both
        // cases the shown rank is one more than COdds returns.
        if(gameInfo.GetSceneCheck() == 0){
            kaeshiumaUI.SetPopulary(m_inOdds.GetPopularity(m_nNumber) + 1);
            kaeshiumaUI.SetOdds(m_inOdds.GetOddsWin(m_nNumber));
        }
        else
        {
            kaeshiumaUI.SetPopulary(m_inOdds.GetPopularity(CRaceCore.GetPopularity(m_nNumber)) + 1);
            kaeshiumaUI.SetOddsVisible(false);
        }
            
        Define.PRINT("*********************\n");
        Define.PRINT("* CAM SET      CAM_NO [%d]\n", m_nCamNo);
        Define.PRINT("* UMA POS SET  POS_NO [%d]\n", m_nPosNo);
        Define.PRINT("*              DIST   [%f]\n", dist);
        Define.PRINT("*              VX     [%f]\n", s_apfKaeshiumaPos[m_nPosNo][1]);
        Define.PRINT("*********************\n");

        // True tells the caller the horse, camera and UI were switched.
        return true;
    }

    public int GetDispHorse()
    {
        return m_nNumber;
    }
}
