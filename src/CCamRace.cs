/*
 * Drives the race camera from the race phase: each frame MainOnFrame checks the phase flags from
 * CGeneralPurpose and makes one CamConteCall when the phase changes, tracking progress in
 * m_eStatus so that each call is made once. During the race it also plays the whip and reverse
 * camera cuts, applies pending view requests and updates a sideways offset from the player's
 * side-move input. CCamConte.MainOnFrame runs last each frame, so it handles whatever was
 * requested on that frame.
 */
using UnityEngine;

internal class CCamRace
{
    public const int CAM_RY_NML = 0;
    public const int CAM_RY_RESET = 1;
    public const int CAM_RY_STOP = 2;
    public const int CAM_RY_STA_NUM = 3;

    /// <summary>
    /// Values stored in m_eStatus; MainOnFrame moves forward through 0, 1, 2 and 3 in order and can
    /// jump to 4 to 8 from any state.
    /// </summary>
    public const int CAM_STA_TITLE = 0;
    public const int CAM_STA_GATE = 1;
    public const int CAM_STA_RACE = 2;
    public const int CAM_STA_GOAL = 3;
    public const int CAM_STA_REPLAY = 4;
    public const int CAM_STA_PHOTO = 5;
    public const int CAM_STA_WINNINGRUN = 6;
    public const int CAM_STA_LOSE = 7;
    public const int CAM_STA_RESULT = 8;
    public const int CAM_STA_NUM = 9;

    /// <summary>
    /// Values stored in m_eSikakeStatus by CtrlRaceCam.
    /// </summary>
    public const int CAM_SIKAKE_NON = 0;
    public const int CAM_SIKAKE_GO = 1;
    public const int CAM_SIKAKE_END = 2;
    public const int CAM_SIKAKE_REVERSE = 3;
    public const int CAM_SIKAKE_NUM = 4;

    public enum JOCKEY_VIEW
    {
        NORMAL = 0,
        OVERLOOK = 1,
        NUM = 2,
        INVALID = -1,
        /// <summary>
        /// Aliases share the numbers of NORMAL and OVERLOOK, so either name works in the switches
        /// below.
        /// </summary>
        VIEW_NORMAL = NORMAL, NERAWAKA = OVERLOOK,
    }

    private const float THREE_CAM_CHECK_LAST_DIST = 30f;

    private const float PITCH_SLOPE_RATE = 40f;
    private const float PITCH_SLOPE_LIMIT = 1.8f;
    private const float PITCH_SLOPE_SPD = 50f;

    private const float PITCH_SLOPE_RATE_2 = 0.013f;

    private const int ROLL_VX_RATE_SPD = 240;
    private const float ROLL_VX_OI_SPD = 0.8f;
    private const float ROLL_VX_LIMIT = 1f;

    private const float ROLL_CURVE_RATE = 60f;
    private const float ROLL_CURVE_LR_RATE = 15f;
    private const float ROLL_CURVE_LIMIT = 4f;
    private const int ROLL_OX_CHANGE_SPD = 10;
    private const float ROLL_OX_SPD_MAX = 0.2f;

    private const float ROLL_RZ_RATE = 0.03f;
    private const int ROLL_RZ_CHANGE_SPD = 60;
    private const float ROLL_RZ_LIMIT = 0.01f;

    private CRsRaceInitData m_inInitData;
    private CGeneralPurpose m_inGene;
    private CCamConte m_inCamConte;
    private CHorseMove m_inHorseMove;
    private CMotionStatus m_inMotionStatus;

    private int m_eStatus;
    /// <summary>
    /// Starts at 0 and is only ever set to 1, 2 or 3 here, so the whip cut in isSikakeCameraTiming
    /// fires at most once per instance.
    /// </summary>
    private int m_eSikakeStatus;
    /// <summary>
    /// Id replayed by the end-timing branch of CtrlRaceCam: 0 after the whip cut, 0x0C (12) after
    /// the reverse cut.
    /// </summary>
    private int m_iJkyNormalID;

    private CCamRace.JOCKEY_VIEW m_JkyView;
    /// <summary>
    /// INVALID means no view change is pending.
    /// </summary>
    private CCamRace.JOCKEY_VIEW m_RequestJkyView;

    private float m_fCorrectX;

    /// <summary>
    /// Sideways offset built by LR_CamCorrect and kept within ±ROLL_VX_LIMIT; m_fVX_Bak holds its
    /// value when accumulation stopped, the starting point of the decay back to 0.
    /// </summary>
    private float m_fVX_Now;
    private float m_fVX_Bak;
    private int m_iVX_Cnt;
    private bool m_bVX_Flg;

    private CCamRace()
    {
        this.m_inInitData = CRsRaceInitData.Instance();
        this.m_inGene = CGeneralPurpose.Instance();
        this.m_inCamConte = CCamConte.Instance();
        this.m_inHorseMove = CHorseMove.Instance();
        this.m_inMotionStatus = CMotionStatus.Instance();
        this.m_eStatus = 0;
        this.m_eSikakeStatus = 0;
        this.m_JkyView = CCamRace.JOCKEY_VIEW.NORMAL;
        this.m_RequestJkyView = CCamRace.JOCKEY_VIEW.INVALID;
        this.m_iJkyNormalID = 0;
        this.m_fCorrectX = 0f;
        this.m_fVX_Now = 0f;
        this.m_fVX_Bak = 0f;
        this.m_iVX_Cnt = 0;
        this.m_bVX_Flg = false;

        // Starts with the same track-dependent call as the result phase: 42 plus the track id.
        int raceTrackID = this.m_inInitData.GetRaceTrackID();
        this.m_inCamConte.CamConteCall(42 + raceTrackID);
    }

    private static CCamRace pInstance = null;

    public CCamRace.JOCKEY_VIEW GetNowJkyView()
    {
        return this.m_JkyView;
    }

    public void RequestJkyView(CCamRace.JOCKEY_VIEW view)
    {
        this.m_RequestJkyView = view;
    }

    public float GetCamCorrectX()
    {
        return this.m_fCorrectX;
    }

    public void OnDestroy()
    {
        CCamConte.Destroy();
    }

    public static CCamRace Instance()
    {
        // Lazily created singleton; the constructor caches the other singletons and makes its
        // first camera call.
        if (pInstance == null)
        {
            pInstance = new CCamRace();
        }

        return pInstance;
    }

    public static void Destroy()
    {
        if (pInstance != null)
        {
            // Destroys the CCamConte singleton as well, so the next Instance() rebuilds both.
            pInstance.OnDestroy();
        }

        pInstance = null;
    }

    public void MainOnFrame()
    {
        int playerID = this.m_inInitData.GetPlayerID();
        // Only one branch of this chain runs per frame, and the order sets priority: a replay
        // frame never reaches the lose, photo, winning, result or race branches, even when its
        // inner check fails.
        if (this.m_inGene.isGate() && this.m_eStatus == 0)
        {
            this.m_inCamConte.CamConteCall(29);
            this.m_eStatus = 1;
        }
        else if (this.m_inGene.GetStartCount() == 0 && this.m_eStatus == 1)
        {
            switch (this.m_JkyView)
            {
                case CCamRace.JOCKEY_VIEW.NORMAL:
                    this.m_inCamConte.CamConteCall(3);
                    break;
                case CCamRace.JOCKEY_VIEW.OVERLOOK:
                    this.m_inCamConte.CamConteCall(5);
                    break;
                default:
                    Assertion.Assert(false);
                    break;
            }
            this.m_eStatus = 2;
        }
        else if (this.m_inGene.isGoal(playerID) && this.m_eStatus == 2)
        {
            this.m_inCamConte.CamConteCall(9);
            this.m_eStatus = 3;
        }
        else if (this.m_inGene.isReplay())
        {
            // Re-entry is blocked by status 4, so the replay call is made once, after CHorseMove
            // reports replay initialisation.
            if (CHorseMove.Instance() != null && CHorseMove.Instance().IsInitReplayFlag() && this.m_eStatus != 4)
            {
                Debug.Log("call m_inCamConte.CamConteCall( (int)CC.REPLAY_STRAIGHT2 )");
                this.m_inCamConte.CamConteCall(211);
                this.m_eStatus = 4;
            }
        }
        else if (this.m_inGene.isLoseRun() && this.m_eStatus != 7)
        {
            this.m_inCamConte.CamConteCall(40);
            this.m_eStatus = 7;
        }
        else if (this.m_inGene.isPhoto() && this.m_eStatus != 5)
        {
            this.m_inCamConte.CamConteCall(38);
            this.m_eStatus = 5;
        }
        else if (this.m_inGene.isWinningRun() && this.m_eStatus != 6)
        {
            this.m_inCamConte.CamConteCall(39);
            this.m_eStatus = 6;
        }
        else if (this.m_inGene.isResult() && this.m_eStatus != 8)
        {
            int raceTrackID = this.m_inInitData.GetRaceTrackID();
            this.m_inCamConte.CamConteCall(42 + raceTrackID);
            this.m_eStatus = 8;
        }
        else if (this.m_inGene.isRace())
        {
            // Reached only on race frames where no phase call fired, for example status 2 before
            // the player reaches the goal.
            this.CtrlRaceCam();
        }

        // These run every frame whatever the phase.
        this.RaceCameraRotYCtrl();
        this.RaceCamViewCtrl();
        this.UpdownCamCorrect();
        this.LR_CamCorrect();

        this.m_inCamConte.MainOnFrame();
    }

    private void CtrlRaceCam()
    {
        // The timed cuts apply only in NORMAL view.
        if (this.m_JkyView != CCamRace.JOCKEY_VIEW.NORMAL)
        {
            return;
        }

        int playerID = this.m_inInitData.GetPlayerID();

        // Nothing changes once the remaining distance is 30 or less; for example, at a remaining
        // distance of exactly 30 the method returns.
        if (!(THREE_CAM_CHECK_LAST_DIST < this.m_inGene.GetRestDist(playerID)))
        {
            return;
        }

        if (this.isSikakeCameraTiming(playerID))
        {
            // MakeInterpDat runs before each cut.
            this.m_inCamConte.MakeInterpDat();
            this.m_eSikakeStatus = 1;
            this.m_iJkyNormalID = 0;
            this.m_inCamConte.CamConteCall(11);
        }
        else if (this.isSikakeCameraEndTiming(playerID))
        {
            this.m_inCamConte.MakeInterpDat();
            this.m_eSikakeStatus = 2;
            this.m_inCamConte.CamConteCall(this.m_iJkyNormalID);
        }
        else if (this.isReverseCameraTiming(playerID))
        {
            this.m_inCamConte.MakeInterpDat();
            this.m_eSikakeStatus = 3;
            this.m_iJkyNormalID = 0x0C;
            this.m_inCamConte.CamConteCall(12);
        }
    }

    private bool isSikakeCameraTiming(int horse_no)
    {
        // True only once: with no cut yet, the player inside the straight (remaining distance
        // below the straight distance) and a whip in progress.
        if (this.m_eSikakeStatus == 0)
        {
            if (this.m_inGene.GetStraightDist() > this.m_inGene.GetRestDist(horse_no))
            {
                if (CMotionStatus.Instance().isExecWhip(horse_no))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool isSikakeCameraEndTiming(int horse_no)
    {
        return false;
    }

    private bool isReverseCameraTiming(int horse_no)
    {
        // Follows only the whip cut (status 1) and needs GetTegotae to return 0; it sets status 3,
        // so it too can fire once.
        if (this.m_eSikakeStatus == 1 && CHorseTegotae.Instance().GetTegotae(horse_no) == 0)
        {
            return true;
        }

        return false;
    }

    private void RaceCameraRotYCtrl()
    {
        
    }

    private void RaceCamViewCtrl()
    {
        // A request stays pending until it differs from the current view, a race is running and no
        // conte is executing; one that matches the current view is left in place, not cleared.
        if (this.m_RequestJkyView == CCamRace.JOCKEY_VIEW.INVALID)
        {
            return;
        }
        else if (this.m_RequestJkyView == this.m_JkyView)
        {
            return;
        }
        else if (!this.m_inGene.isRace())
        {
            return;
        }
        else if (this.m_inCamConte.isCamConteExec())
        {
            return;
        }

        this.m_JkyView = this.m_RequestJkyView;
        this.m_RequestJkyView = CCamRace.JOCKEY_VIEW.INVALID;

        // Both views recreate the race mark icon before their camera call.
        switch (this.m_JkyView)
        {
            case CCamRace.JOCKEY_VIEW.NORMAL:
                RaceMarkIcon.Create();
                this.m_inCamConte.CamConteCall(0);
                break;
            case CCamRace.JOCKEY_VIEW.OVERLOOK:
                RaceMarkIcon.Create();
                this.m_inCamConte.CamConteCall(2);
                break;
            default:
                Assertion.Assert(false);
                break;
        }
    }

    private void UpdownCamCorrect()
    {

    }

    private void LR_CamCorrect()
    {
        int playerID = this.m_inInitData.GetPlayerID();
        float x_far = CHorseMove.Instance().GetX_far(playerID);
        // x_far must lie strictly between 0.455 and 0.455 short of the course axis for a side-move
        // start to count.
        float xLimit = this.m_inInitData.GetCourseAxis() - 0.454999983f;

        if (0.454999983f < x_far && xLimit > x_far)
        {
            CMotionStatus.SIDE_MOVE_MOT_STA sideMoveMotSta = this.m_inMotionStatus.GetSideMoveMotSta(playerID);
            if (sideMoveMotSta == CMotionStatus.SIDE_MOVE_MOT_STA.START)
            {
                // A new START resets the counter while already accumulating, which extends the
                // accumulation by another 240 frames.
                this.m_iVX_Cnt = 0;
                this.m_bVX_Flg = true;
            }
        }

        if (this.m_bVX_Flg)
        {
            // Each frame adds side-move input times -0.8; after ROLL_VX_RATE_SPD (240) frames the
            // total is saved to m_fVX_Bak.
            this.m_fVX_Now -= this.m_inHorseMove.GetSideMoveInput(playerID) * ROLL_VX_OI_SPD;
            if (++this.m_iVX_Cnt >= ROLL_VX_RATE_SPD)
            {
                this.m_fVX_Bak = this.m_fVX_Now;
                this.m_bVX_Flg = false;
            }
        }
        else
        {
            // Decay runs the counter down from 240: at 240 the factor is 0 and the value stays at
            // m_fVX_Bak, and at 120 it is 0.5 of the way to 0. With the counter at 0, the floor at
            // 0 keeps the value at 0.
            this.m_fVX_Now = this.m_inCamConte.CamInterpMoveType(this.m_fVX_Bak, 0f, 1, 1f - this.m_iVX_Cnt / 240f);
            if (--this.m_iVX_Cnt <= 0)
            {
                this.m_iVX_Cnt = 0;
                this.m_fVX_Now = 0f;
            }
        }

        // Clamped to [-1, 1]; for example, an accumulated -1.6 becomes -1.
        this.m_fVX_Now = Define.LimitRange(this.m_fVX_Now, -ROLL_VX_LIMIT, ROLL_VX_LIMIT);
    }
}
