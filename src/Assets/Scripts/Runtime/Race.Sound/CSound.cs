/*
 * Plays race-scene audio each frame from a lazily created singleton. MainOnFrame runs CtrlBgm,
 * CtrlSe, CtrlVoice and CtrlFadeInOut in that order, and scene queries on m_inGene decide which
 * BGM switch and which per-scene effect routine runs. Effects are tracked in a five-slot table,
 * m_stPlayData.SEffect, in which a slot whose SeID equals SE_INDEX_RC_WINDMILL counts as empty;
 * the play and stop methods keep that table and the parallel fade arrays in step with their
 * GRSPSoundPlayer calls. Fades step linearly in CtrlFadeInOut, which frees a slot through StopSE
 * once its fade reaches zero.
 */
using UnityEngine;

internal class CSound
{
    private const int SOUND_VOLUME_MAX = 100;
    /// <summary>
    /// Number of CtrlSe passes a non-looping effect may hold its slot; the slot is stopped on the
    /// first pass where its counter exceeds this value.
    /// </summary>
    private const int SE_RESET_FRAME = 3;
    /// <summary>
    /// Upper bound of the random frame delay between gate bump sounds; the lower bound passed with
    /// it, in the constructor and in CtrlSeGate, is SE_VOLUME_HOOF_6, which is 60.
    /// </summary>
    private const int SE_BUMP_GATE_RANCOM_CNT = 180;
    /// <summary>
    /// Seconds used for both the fade-in and the fade-out of the stand cheer in CtrlSeRace.
    /// </summary>
    private const double CHEER_1_FADE_TIME = 7d;
    private const double CHEER_5_PLAY_TIME = 5d;
    private const double CHEER_5_FADEOUT_TIME = 2.5;
    private const double CHEER_7_FADEOUT_TIME = 2d;
    private const double CHEER_8_FADE_TIME = 5d;
    /// <summary>
    /// Used both as the StopBGM fade length and as the wait that CtrlBgm counts down before it
    /// starts the in-race BGM.
    /// </summary>
    public const float MENU_TO_RACE_FADEOUT_TIME = 0.5f;
    public const float MENU_TO_RACE_FADEIN_TIME = 0.5f;
    public const float RACE_TO_RESULT_FADE_TIME = 0.5f;
    public const float RACE_TO_RESULT_WAIT_TIME = 0.5f;
    public const float RACE_TO_RESULT_STOP_TIME = 1f;
    public const float RACE_TO_MENU_FADE_TIME = 2f;
    private const int BGM_VOLUME_KAESHIUMA = 90;
    private const int BGM_VOLUME_RACE = 90;
    private const int BGM_VOLUME_GOAL_AFTER = 90;
    private const int SE_VOLUME_START_COUNT = 70;
    private const int SE_VOLUME_START = 80;
    /// <summary>
    /// Also the upper clamp for the distance-based gate cheer volume in CtrlSeGate.
    /// </summary>
    private const int SE_VOLUME_IN_GATE = 100;
    /// <summary>
    /// Also the lower clamp for the distance-based gate cheer volume in CtrlSeGate.
    /// </summary>
    private const int SE_VOLUME_BUMP_GATE = 40;
    private const int SE_VOLUME_OPEN_GATE = 100;
    private const int SE_VOLUME_WHIP = 90;
    private const int SE_VOLUME_WINDMILL = 90;
    private const int SE_VOLUME_HOOF_1 = 80;
    private const int SE_VOLUME_HOOF_4 = 100;
    private const int SE_VOLUME_HOOF_5 = 65;
    private const int SE_VOLUME_HOOF_6 = 60;
    private const int SE_VOLUME_CHEER_1 = 90;
    private const int SE_VOLUME_CHEER_2 = 100;
    private const int SE_VOLUME_CHEER_3 = 100;
    private const int SE_VOLUME_CHEER_4 = 100;
    private const int SE_VOLUME_CHEER_5 = 55;
    private const int SE_VOLUME_CHEER_6 = 80;
    private const int SE_VOLUME_CHEER_7 = 80;
    private const int SE_VOLUME_CHEER_8 = 15;
    private const int SE_VOLUME_CHEER_9 = 70;
    private const int SE_VOLUME_CHEER_10 = 50;
    private const int SE_ABILITY_VOLUME = 100;
    public const int SE_VOLUME_START_STOP_1 = 100;
    public const int SE_VOLUME_START_STOP_2 = 100;
    public const int SE_VOLUME_BUMP_HRS = 100;
    public const int SE_VOLUME_ABI = 100;
    public const int SE_VOLUME_ITEM = 100;
    public const int SE_VOLUME_HELP = 100;

    /// <summary>
    /// Binds the shared singletons, marks all five effect slots empty and arms the first gate bump
    /// delay; it is private, so instances come only from Instance.
    /// </summary>
    private CSound()
    {
        m_inInitData = CRsRaceInitData.Instance();
        m_inTeData = CRsBelnelinData.Instance();
        m_inGene = CGeneralPurpose.Instance();
        m_inTime = CTime.Instance();

        m_stPlayData = new SoundData();
        m_stPlayData.BgmVolume = 0;
        // Filling SeID with the empty marker makes every slot available to GetEmptyBoxNo.
        for (int i = 0; i < 5; i++)
        {
            m_stPlayData.SEffect[i].SeID = RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL;
            m_stPlayData.SEffect[i].SeVolume = 0;
            m_stPlayData.SEffect[i].SeLoopFlg = false;
        }
        m_eBgmSta = BGM_STA.INIT;
        // Seeding 3 means that a start count of 3 on the first gate frame is not seen as a change,
        // so no countdown sound plays for it.
        m_iTmpStartCnt = 3;
        m_iBumpGateCnt = Define.RandRange(SE_VOLUME_HOOF_6, SE_BUMP_GATE_RANCOM_CNT);
        m_bStandCheerFlg = false;
        m_bTopGoalCheerFlg = false;

        m_bBGM_FadeFlg = false;
        m_iBGM_FadeVol = 0;
        m_iBGM_FadeVolDiff = 0;
        m_dBGM_FadeNowVol = 0.0;
        m_dBGM_FadeTime = 0.0;

        for (int i = 0; i < 5; i++)
        {
            m_iSeResetCnt[i] = 0;

            m_bSE_FadeFlg[i] = false;
            m_iSE_FadeVol[i] = 0;
            m_iSE_FadeVolDiff[i] = 0;
            m_dSE_FadeNowVol[i] = 0.0;
            m_dSE_FadeTime[i] = 0.0;
        }

        // 盤面の子供右側になるように
        m_vecStandPos.x = m_inInitData.GetWorldOffsetX() - 420f;
        // This point is the reference that CtrlSeGate measures the player horse against when it
        // sets the gate cheer volume.
        m_vecStandPos.y = m_inInitData.GetWorldOffsetY() + 20f;
        m_vecStandPos.z = m_inInitData.GetWorldOffsetZ();
        m_vecStandPos.w = 1;

        // BGM遷移時の待機
        m_fWaitTime = 0f;
    }

    public SoundData GetSoundData()
    {
        return m_stPlayData;
    }

    /// <summary>
    /// Clears all slots and fades out every effect through StopAllSE on pInstance.
    /// </summary>
    public void OnDestroy()
    {
        pInstance.StopAllSE();
    }
    /// <summary>
    /// Creates the instance on first use; after Destroy, the next call builds a new one with all
    /// slot, fade and cheer state reset.
    /// </summary>
    public static CSound Instance()
    {
        if (pInstance == null)
        {
            pInstance = new CSound();
        }
        return pInstance;
    }
    /// <summary>
    /// Stops all effects before it drops the reference, so tracked effects do not outlive the
    /// instance; when there is no instance, it only reassigns null.
    /// </summary>
    public static void Destroy()
    {
        if (pInstance != null)
        {
            pInstance.OnDestroy();
        }
        pInstance = null;

    }

    /// <summary>
    /// The order matters: CtrlSe may start or stop effects and set up fades, and CtrlFadeInOut then
    /// advances those fades in the same frame.
    /// </summary>
    public void MainOnFrame()
    {
        CtrlBgm();
        CtrlSe();
        CtrlVoice();
        CtrlFadeInOut();
    }

    /// <summary>
    /// Issues one BGM change per scene entry. Each branch runs only while m_eBgmSta differs from
    /// the state that branch sets, and the branches are tested in the order title, replay, photo,
    /// post-goal run, result.
    /// </summary>
    private void CtrlBgm()
    {
        // This is a two-phase switch. On the first frame m_fWaitTime is 0, so the else branch
        // fades out the current BGM and sets a 0.5 wait. Later frames count the wait down with
        // Time.deltaTime, and once it reaches zero the in-race BGM starts with a 0.5 fade-in.
        if (m_inGene.isTitle() && m_eBgmSta != BGM_STA.TITLE)
        {
            // 待機していない場合は、フェードアウトさせてから再生する
            if (0f < m_fWaitTime)
            {
                m_fWaitTime -= Time.deltaTime;

                // 待機完了
                if (m_fWaitTime <= 0.0f)
                {
                    if (SingletonMonoBehaviour<CommonObject>.Instance != null)
                    {
                        if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
                        {
                            RaceSettingsTable table = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetRaceSettingsTable();
                            if (table != null)
                            {
                                GRSPSoundPlayer.PlayBGMFade(table.GetInRaceBGMFilename(), BGM_VOLUME_RACE, MENU_TO_RACE_FADEIN_TIME, true);
                            }
                        }
                    }

                    // The state is set even when the settings table could not be read, so the
                    // switch is not retried on later frames.
                    m_eBgmSta = BGM_STA.TITLE;
                    m_fWaitTime = 0.0f;
                }
            }
            else
            {
                GRSPSoundPlayer.StopBGM(MENU_TO_RACE_FADEOUT_TIME);
                m_fWaitTime = MENU_TO_RACE_FADEOUT_TIME;
            }
        }
        // ---------TITLE---------
        else if (m_inGene.isReplay() && m_eBgmSta != BGM_STA.REPLAY)
        {
            GRSPSoundPlayer.StopBGM(MENU_TO_RACE_FADEOUT_TIME);
            m_eBgmSta = BGM_STA.REPLAY;
        }
        // ---------REPLAY---------
        else if (m_inGene.isPhoto() && m_eBgmSta != BGM_STA.PHOTO)
        {
            GRSPSoundPlayer.StopBGM(MENU_TO_RACE_FADEOUT_TIME);
            m_eBgmSta = BGM_STA.PHOTO;
        }
        // ---------PHOTO---------
        else if ((m_inGene.isWinningRun() || m_inGene.isLoseRun()) && m_eBgmSta != BGM_STA.GOAL_AFTER)
        {
            if (SingletonMonoBehaviour<CommonObject>.Instance != null)
            {
                if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
                {
                    // レース結果BGMに差し替える
                    RaceSettingsTable table = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetRaceSettingsTable();
                    if (table != null)
                    {
                        // A winning run fades to the result BGM without looping, while a losing
                        // run only fades the current BGM out over one second.
                        if (m_inGene.isWinningRun())
                        {
                            GRSPSoundPlayer.PlayBGMFade(table.GetRaceResultBGMFilename(), BGM_VOLUME_RACE, RACE_TO_RESULT_FADE_TIME, false);
                        }
                        else
                        {
                            GRSPSoundPlayer.StopBGM(RACE_TO_RESULT_STOP_TIME);
                        }
                    }
                }
            }
            // Set whether or not the table lookup succeeded, so this branch runs once per entry.
            m_eBgmSta = BGM_STA.GOAL_AFTER;
        }
        else if (m_inGene.isResult() && m_eBgmSta != BGM_STA.RANK_ALL)
        {
            GameInfo pGameInformation = null;
            if (SingletonMonoBehaviour<CommonObject>.Instance != null)
            {
                if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
                {
                    pGameInformation = (GameInfo)SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
                }
            }

            if (pGameInformation != null)
            {
                // A return value of 3 selects GSP_DREAMRACE and any other value selects GSP_HOME;
                // both fade in over two seconds at full volume.
                if (pGameInformation.GetSceneCheck() == 3)
                {
                    GRSPSoundPlayer.PlayBGMFade(GRSPSoundPlayer.BGM.GSP_DREAMRACE, SOUND_VOLUME_MAX, RACE_TO_MENU_FADE_TIME);
                }
                else
                {
                    GRSPSoundPlayer.PlayBGMFade(GRSPSoundPlayer.BGM.GSP_HOME, SOUND_VOLUME_MAX, RACE_TO_MENU_FADE_TIME);
                }
            }
            m_eBgmSta = BGM_STA.RANK_ALL;
        }
    }

    /// <summary>
    /// Ages the occupied slots, stops non-looping ones after a few passes, and then runs the
    /// routine for the current scene.
    /// </summary>
    private void CtrlSe()
    {
        // 再生中の効果音を管理
        for (int i = 0; i < 5; i++)
        {
            // 現在は、設定していなければfalseとなる
            if (m_stPlayData.SEffect[i].SeID == RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL)
            {
                continue;
            }

            // The counter grows for every occupied slot, looping ones included, but only
            // non-looping slots act on it.
            m_iSeResetCnt[i]++;
            if (!m_stPlayData.SEffect[i].SeLoopFlg)
            {
                // With SE_RESET_FRAME at 3, the stop happens on the pass where the counter reaches
                // 4, and the count then restarts at 0. Other stop paths leave the counter
                // unchanged, so a reused slot can carry an earlier count.
                if (SE_RESET_FRAME < m_iSeResetCnt[i])
                {
                    // 再生パターンが同一ではないので、ループがredタイミング以外にも
                    // 入ってしまい、ループのSEが途中で停止してしまう事を防ぐ為
                    // ループを解除しておく
                    StopSE(m_stPlayData.SEffect[i].SeID);
                    m_iSeResetCnt[i] = 0;
                }
            }
        }

        // The title check is a separate if, so the chain below still runs on a title frame. Gate
        // takes precedence over race or goaled, then replay, photo, lose run, winning run and
        // result.
        if (m_inGene.isTitle())
        {
            CtrlSeTitle();
        }
        if (m_inGene.isGate())
        {
            CtrlSeGate();
        }
        else if(m_inGene.isRace() || m_inGene.isGoaled())
        {
            CtrlSeRace();
        }
        else if (m_inGene.isReplay())
        {
            CtrlSeReplay();
        }
        else if (m_inGene.isPhoto())
        {
            CtrlSePhoto();
        }
        else if (m_inGene.isLoseRun())
        {
            CtrlSeLoseRun();
        }
        else if (m_inGene.isWinningRun())
        {
            CtrlSeWinningRun();
        }
        else if (m_inGene.isResult())
        {
            CtrlSeResult();
        }

    }

    private void CtrlVoice()
    {
    }

    /// <summary>
    /// Moves each active fade one linear step toward its target, once per frame.
    /// </summary>
    private void CtrlFadeInOut()
    {
        // BGM
        if (m_bBGM_FadeFlg)
        {
            // Each frame adds the full volume change times the share of the fade time that this
            // frame covers. For example, a change of 90 over 7, with a frame time of 1/60 in the
            // same unit, adds about 0.21 per frame.
            double dNowVol = m_dBGM_FadeNowVol + (m_iBGM_FadeVolDiff * (m_inTime.GetFrameTime() / m_dBGM_FadeTime));
            m_dBGM_FadeNowVol = dNowVol;

            // The sign of the change picks the comparison, so the step that reaches or passes the
            // target snaps to it and ends the fade; a change of zero ends on the first step.
            if (0 <= m_iBGM_FadeVolDiff)
            {
                if (m_iBGM_FadeVol <= m_dBGM_FadeNowVol)
                {
                    m_dBGM_FadeNowVol = m_iBGM_FadeVol;
                    m_bBGM_FadeFlg = false;
                }
            }
            else
            {
                if (m_iBGM_FadeVol >= m_dBGM_FadeNowVol)
                {
                    m_dBGM_FadeNowVol = m_iBGM_FadeVol;
                    m_bBGM_FadeFlg = false;
                }
            }
            // Truncated to int, so during a fade the stored volume can trail the exact value by
            // less than one.
            m_stPlayData.BgmVolume = (int)m_dBGM_FadeNowVol;

            // フェードイン・フェードアウトではSound.SetVolumeするタイミングはない様だ
        }

        // SE
        for (int i = 0; i < 5; i++)
        {
            if (m_bSE_FadeFlg[i])
            {
                double dNowVol = m_dSE_FadeNowVol[i] + (m_iSE_FadeVolDiff[i] * (m_inTime.GetFrameTime() / m_dSE_FadeTime[i]));
                m_dSE_FadeNowVol[i] = dNowVol;

                if (0 <= m_iSE_FadeVolDiff[i])
                {
                    if (m_iSE_FadeVol[i] <= m_dSE_FadeNowVol[i])
                    {
                        m_dSE_FadeNowVol[i] = m_iSE_FadeVol[i];
                        m_bSE_FadeFlg[i] = false;
                        // A fade that lands on zero frees the slot through StopSE, which also
                        // clears this slot's fade arrays.
                        if (m_iSE_FadeVol[i] == 0)
                        {
                            StopSE(m_stPlayData.SEffect[i].SeID);
                        }
                    }
                }
                else
                {
                    if (m_iSE_FadeVol[i] >= m_dSE_FadeNowVol[i])
                    {
                        m_dSE_FadeNowVol[i] = m_iSE_FadeVol[i];
                        m_bSE_FadeFlg[i] = false;
                        if (m_iSE_FadeVol[i] == 0)
                        {
                            StopSE(m_stPlayData.SEffect[i].SeID);
                        }
                    }
                }
                // The slot volume follows the fade only from here; PlaySE_FadeIn leaves SeVolume
                // at its old value until the first step.
                m_stPlayData.SEffect[i].SeVolume = (int)m_dSE_FadeNowVol[i];

                // 音声マネージャー側でCSoundでFadeさせたボリュームからSoundManager側で増減させる様にしました
                // フェードイン・フェードアウトではSound.SetVolumeするタイミングはない様だ
            }
        }
    }

    // シーンタイトル
    private void CtrlSeTitle()
    {
    }
    // シーンゲート
    private void CtrlSeGate()
    {
        // ゲートカウントダウン＆ゲートオープン
        if (m_inGene.GetStartCount() != m_iTmpStartCnt)
        {
            // A count change to zero opens the gate, so the start and gate-open sounds play
            // together; any other change plays the countdown tick.
            if (m_inGene.GetStartCount() == 0)
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_START, SE_VOLUME_START, false);
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_OPEN_GATE, SE_VOLUME_OPEN_GATE, false);

                // ドリーム杯なら子供応援の音を入れるタイミング
                if (m_inInitData.GetGrade() == 3)
                {
                    int iCheerVol = 0;

                    Vector4 vecPos = Vector4.zero;
                    // Fills vecPos with the player horse position, which is then measured against
                    // m_vecStandPos.
                    m_inTeData.GetRacePos(m_inInitData.GetPlayerID(), ref vecPos);
                    float fDist = CMathLib.GetLength2Pos(vecPos, m_vecStandPos);

                    // The volume drops by one for each started 80 units beyond 500 and is clamped
                    // to 40..100. A distance of 660 gives (160/80)+1 = 3, so 97; from 5220 onward
                    // the result bottoms out at 40.
                    if (500f >= fDist)
                    {
                        iCheerVol = SE_VOLUME_IN_GATE;
                    }
                    else
                    {
                        int iDiff = (int)((fDist - 500f) / 80f) + 1;
                        iCheerVol = SE_VOLUME_IN_GATE - iDiff;
                    }

                    iCheerVol = Define.LimitRange(iCheerVol, SE_VOLUME_BUMP_GATE, SE_VOLUME_IN_GATE);

                    PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_2, iCheerVol, false);
                }

            }
            else
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_START_COUNT, SE_VOLUME_START_COUNT, false);
            }
        }
        // Storing the count means each countdown value triggers its sound only once.
        m_iTmpStartCnt = m_inGene.GetStartCount();

        // ゲートループ音
        if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_IN_GATE))
        {
            // Restarts the looping gate sound whenever isSePlaying does not report it.
            PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_IN_GATE, SE_VOLUME_IN_GATE, true);
        }

        // ゲート蹄音ランダム
        if (0 < m_iBumpGateCnt)
        {
            // Counts frames down while in the gate. At zero it plays one bump and draws a new
            // delay between the same bounds the constructor used.
            m_iBumpGateCnt--;
            if (m_iBumpGateCnt == 0)
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_BUMP_GATE, SE_VOLUME_BUMP_GATE, false);
                m_iBumpGateCnt = Define.RandRange(SE_VOLUME_HOOF_6, SE_BUMP_GATE_RANCOM_CNT);
            }
        }
    }
    // シーンレース
    private void CtrlSeRace()
    {
        int iPlayerHorseNo = m_inInitData.GetPlayerID();
        // Rank 0 is the leading horse; its remaining distance drives both crowd cheers below.
        int iTopHorseNo = m_inGene.GetHorseNoFromRank(0);
        float fTopRestDist = m_inGene.GetRestDist(iTopHorseNo);

        // ゲート閉まる音を再生中ならループ音を止めておく
        if(isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_IN_GATE))
        {
            // While the gate loop is still reported, this frame only stops the gate sounds and
            // returns, so hoof, whip and cheer handling begins on a later frame.
            StopSE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_IN_GATE);
            StopSE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_BUMP_GATE);
            return;
        }

        // 蹄音ループ
        if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_1))
        {
            PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_1, SE_VOLUME_HOOF_1, true);
        }

        // 鞭（プレイヤーが鞭を打った瞬間）
        if (CMotionStatus.Instance().isExecWhip(iPlayerHorseNo))
        {
            // A whip press plays the windmill sound while CRevolution is in GO, and the whip sound
            // otherwise. Because that id is also the empty-slot marker, the slot table never
            // recognizes the windmill sound as playing.
            if (CRevolution.Instance().GetRevoSta() == CRevolution.REVO_STA.GO)
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL, SE_VOLUME_WINDMILL, false);
            }
            else
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WHIP, SE_VOLUME_WHIP, false);
            }
        }

        // スタンドの観客のコール
        if (!m_bStandCheerFlg)
        {
            // The stand cheer fades in over 7 once the leader is within the straight distance plus
            // 120. It fades out over 7 once the last horse has less than 30 left, and then
            // m_bStandCheerFlg keeps it from starting again.
            if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1))
            {
                // 直線に入って120mでスタートさせる
                if ((m_inGene.GetStraightDist() + 120f) >= fTopRestDist)
                {
                    PlaySE_FadeIn(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1, SE_VOLUME_CHEER_1, true, CHEER_1_FADE_TIME);
                }
            }
            else if (isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1))
            {
                // Rank index GetHorseNumExcCancel() - 1 is treated as last place; with 8 counted
                // horses, that is rank 7.
                int iLastHorseNo = m_inGene.GetHorseNoFromRank((m_inGene.GetHorseNumExcCancel() - 1));
                if (30f > m_inGene.GetRestDist(iLastHorseNo))
                {
                    StopSE_FadeOut(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1, CHEER_1_FADE_TIME);
                    m_bStandCheerFlg = true;
                }
            }
        }

        // トップゴール付近のコール
        if (!m_bTopGoalCheerFlg)
        {
            // Plays the goal cheer once, on the first frame on which the leader has 40 or less
            // left.
            if (40f >= fTopRestDist)
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_2, SE_VOLUME_CHEER_2, false);
                m_bTopGoalCheerFlg = true;
            }
        }
    }

    // シーンリプレイ
    private void CtrlSeReplay()
    {
        // 他SE中だったら止める
        if (isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_1))
        {
            // Entering replay with hoof sounds still reported clears every effect and skips the
            // cheer for this frame, so the looping cheer starts on a later frame.
            StopAllSE();
            return;
        }

        if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1))
        {
            PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1, SE_VOLUME_CHEER_1, true);
        }
    }

    // シーン撮影
    private void CtrlSePhoto()
    {
        // 他SE中だったら止める
        if (isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_1) ||
            isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1))
        {
            // Photo mode only clears leftover race sounds; it starts none of its own.
            StopAllSE();
            return;
        }
    }

    // シーン負けランウイン
    private void CtrlSeLoseRun()
    {
        int iPlayerHorseNo = m_inInitData.GetPlayerID();

        // 他SE中だったら止める
        if (isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_1) ||
            isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1))
        {
            StopAllSE();
            return;
        }

        // After the race sounds are cleared, the looping hoof sound starts. When the player's
        // result rank is 0, a single CHEER_10 plays with it; both happen only while HOOF_5 is not
        // reported.
        if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_5))
        {
            PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_5, SE_VOLUME_HOOF_5, true);

            if (m_inInitData.GetResultRank(iPlayerHorseNo) == 0)
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_10, SE_VOLUME_CHEER_10, false);
            }
        }
    }

    // シーン勝ちランウイン
    private void CtrlSeWinningRun()
    {
        int iPlayerHorseNo = m_inInitData.GetPlayerID();

        // 他SE中だったら止める
        if (isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_1) ||
            isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_1))
        {
            StopAllSE();
            return;
        }

        if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_5))
        {
            PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_5, SE_VOLUME_HOOF_5, true);

            if (m_inInitData.GetResultRank(iPlayerHorseNo) == 0)
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_10, SE_VOLUME_CHEER_10, false);
            }
            
        }

        // 根性時再生
        if (m_inGene.isNowMotGuts(iPlayerHorseNo))
        {
            // While the player's horse is in its guts motion, a looping CHEER_7 is kept running.
            if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_7))
            {
                PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_7, SE_VOLUME_CHEER_7, true);
            }
        }

        // ウイニング区間結果時
        if (!isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_10))
        {
            PlaySE(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_CHEER_7, SE_VOLUME_CHEER_10, true);
        }
    }

    // シーンリザルト
    private void CtrlSeResult()
    {
        // 他SE中だったら止める
        if (isSePlaying(RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_HOOF_5))
        {
            // The result scene clears the run's hoof loop, and every other effect, in one step.
            StopAllSE();
            return;
        }
    }

    // シーンタイトル
    private void CtrlVoiceTitle()
    {
    }

    // シーンゲート
    private void CtrlVoiceGate()
    {

    }

    // シーンレース
    private void CtrlVoiceRace()
    {
    }

    // シーンリプレイ
    private void CtrlVoiceReplay()
    {
    }

    // シーン撮影
    private void CtrlVoicePhoto()
    {
    }

    // シーン負けランウイン
    private void CtrlVoiceLoseRun()
    {
    }

    // シーン勝ちランウイン
    private void CtrlVoiceWinningRun()
    {
    }

    // シーンリザルト
    private void CtrlVoiceResult()
    {
    }




    // 音を止める。
    private void StopBGM()
    {
        // Only resets the stored volume and the BGM fade state; it makes no player call.
        m_stPlayData.BgmVolume = 0;

        // Fadeの設定をリセット
        // ※Fadeせずにstopも可能なので、リセットしておく
        m_bBGM_FadeFlg = false;
        m_iBGM_FadeVol = 0;
        m_iBGM_FadeVolDiff = 0;
        m_dBGM_FadeNowVol = 0.0;
        m_dBGM_FadeTime = 0.0;
    }
    private void StopBGM_FadeOut(double dTime)
    {
    }

    // SE再生
    public void PlaySE(RaceEnum.eSoundEffectFileIndex eSeId, int iVol, bool bLoopFlg)
    {
        // SE再生OK

        int iBoxNo = GetPlayingBoxNo2(eSeId);
        // For a sound that is already tracked, only the volume changes, and the loop flag keeps
        // its earlier value.
        if (Define.isInside(iBoxNo, 0, 4))
        {
            // 既に再生中
            m_stPlayData.SEffect[iBoxNo].SeVolume = iVol;

            // 音声マネージャー側でCSoundで設定したボリュームを変更できる様にするのをここに追加しました

            // 再生中なので、ボリュームだけ変更させておく
            GRSPSoundPlayer.SetVolumeSE(eSeId, iVol);
        }
        else if (iBoxNo == -1)
        {
            // 再生出来るかどうかは関係なく
            // 新規再生前に、再生中を判定する為
            // 再生できない場合は古い音を停止する為
            // ここで再生する。

            // 再生できる場合は、何かしらの音を再生しているはずなので
            // -1が帰る事はない。
            // ここから新規で追加する
            int iBoxNo2 = GetEmptyBoxNo();
            // When the table is full, the sound still plays below but stays untracked, so CtrlSe
            // does not age it and no fade can be applied to it.
            if (Define.isInside(iBoxNo2, 0, 4))
            {
                m_stPlayData.SEffect[iBoxNo2].SeID = eSeId;
                m_stPlayData.SEffect[iBoxNo2].SeVolume = iVol;
                m_stPlayData.SEffect[iBoxNo2].SeLoopFlg = bLoopFlg;
            }
            else
            {
                // バッファフル以外はアサートにしておく
                // -1が帰ってきたら、バッファフル
                // CSEが増えて、空きバッファが無いとかありえるので
                if (iBoxNo2 != -1)
                {
                    Assertion.Assert(false);
                }
            }
            // Playback is requested for both newly tracked and untracked sounds, with the enum
            // cast straight to GRSPSoundPlayer.SE.
            GRSPSoundPlayer.PlaySE((GRSPSoundPlayer.SE)eSeId, iVol, bLoopFlg);
        }
        else
        {
            Assertion.Assert(false);
        }


    }

    /// <summary>
    /// Plays an effect once, at SE_ABILITY_VOLUME, which is 100.
    /// </summary>
    public void PlayAbiSE(RaceEnum.eSoundEffectFileIndex eSeId)
    {
        PlaySE(eSeId, SE_ABILITY_VOLUME, false);
    }

    /// <summary>
    /// If the sound is already tracked, this does nothing: it neither changes the volume nor
    /// restarts the fade.
    /// </summary>
    public void PlaySE_FadeIn(RaceEnum.eSoundEffectFileIndex eSeId, int iVol, bool bLoopFlg, double dTime)
    {
        // SEフェイドイン再生OK
        int iBoxNo = GetPlayingBoxNo2(eSeId);
        int iBoxNo2;
        int iSeVolOld;
        if (Define.isInside(iBoxNo, 0, 4))
        {
        }
        else if (iBoxNo == -1)
        {
            // 再生中の音が無いので
            // 新規に再生・フェードイン

            iBoxNo2 = GetEmptyBoxNo();

            // 音声マネージャー側でCSoundで設定したフェードをしもくもを真似
            GRSPSoundPlayer.PlaySEFade((GRSPSoundPlayer.SE)eSeId, iVol, bLoopFlg, (float)dTime);

            if (Define.isInside(iBoxNo2, 0, 4))
            {
                // The fade starts from whatever volume the empty slot last held, normally 0 after
                // StopSE, StopAllSE or construction; so fading CHEER_1 in to 90 sets a change of
                // +90.
                iSeVolOld = m_stPlayData.SEffect[iBoxNo2].SeVolume;

                m_bSE_FadeFlg[iBoxNo2] = true;

                m_stPlayData.SEffect[iBoxNo2].SeID = eSeId;
                m_stPlayData.SEffect[iBoxNo2].SeLoopFlg = bLoopFlg;
                m_iSE_FadeVol[iBoxNo2] = iVol;
                m_iSE_FadeVolDiff[iBoxNo2] = (iVol - iSeVolOld);
                m_dSE_FadeNowVol[iBoxNo2] = iSeVolOld;
                m_dSE_FadeTime[iBoxNo2] = dTime;

            }
            else
            {
                // バッファフル以外はアサートにしておく
                // -1が帰ってきたらバッファフル。
                if (iBoxNo2 != -1)
                {
                    Assertion.Assert(false);
                }
            }
        }
        else
        {
            Assertion.Assert(false);
        }
    }


    // SE停止
    private void StopSE(RaceEnum.eSoundEffectFileIndex eSeId)
    {
        // The slot index comes from GetPlayingBoxNo, which searches m_inTeData's sound data, and
        // that index is then cleared in m_stPlayData. The player stop is sent only when a slot is
        // found.
        int iBoxNo = GetPlayingBoxNo(eSeId);
        if (Define.isInside(iBoxNo, 0, 4))
        {
            m_stPlayData.SEffect[iBoxNo].SeID = RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL;
            m_stPlayData.SEffect[iBoxNo].SeVolume = 0;
            m_stPlayData.SEffect[iBoxNo].SeLoopFlg = false;

            m_bSE_FadeFlg[iBoxNo] = false;
            m_iSE_FadeVol[iBoxNo] = 0;
            m_iSE_FadeVolDiff[iBoxNo] = 0;
            m_dSE_FadeNowVol[iBoxNo] = 0.0;
            m_dSE_FadeTime[iBoxNo] = 0.0;

            GRSPSoundPlayer.StopSE(eSeId);
        }
        else
        {
            if (iBoxNo != -1)
            {
                Assertion.Assert(false);
            }
        }
    }

    // SEフェードアウトして停止
    private void StopSE_FadeOut(RaceEnum.eSoundEffectFileIndex eSeId, double dTime)
    {
        int iBoxNo = GetPlayingBoxNo(eSeId);
        if (Define.isInside(iBoxNo, 0, 4))
        {
            // A fade to zero that is already under way is left alone, so calling this every frame
            // does not restart the fade from a lower volume.
            if (m_bSE_FadeFlg[iBoxNo] && 0 == m_iSE_FadeVol[iBoxNo])
            {
                return;
            }

            bool bLoopFlg = m_stPlayData.SEffect[iBoxNo].SeLoopFlg;
            int iSeVolOld = m_stPlayData.SEffect[iBoxNo].SeVolume;

            m_bSE_FadeFlg[iBoxNo] = true;

            m_stPlayData.SEffect[iBoxNo].SeID = eSeId;
            m_stPlayData.SEffect[iBoxNo].SeLoopFlg = bLoopFlg;
            m_iSE_FadeVol[iBoxNo] = 0;

            // FadeOutはボリューム0に向かう差分なので
            // 現在のボリューム値が差分
            m_iSE_FadeVolDiff[iBoxNo] = (0 - iSeVolOld);
            // Fading out from 90 over 7 sets a change of -90 starting at 90; CtrlFadeInOut frees
            // the slot with StopSE when the volume reaches 0.
            m_dSE_FadeNowVol[iBoxNo] = iSeVolOld;
            m_dSE_FadeTime[iBoxNo] = dTime;

            // The player runs its own timed fade alongside the stepped volume kept in this class.
            GRSPSoundPlayer.StopSE(eSeId, (float)dTime);
        }
        else
        {
            if (iBoxNo != -1)
            {
                Assertion.Assert(false);
            }
        }
    }

    // 全てのSE停止
    private void StopAllSE()
    {
        // Frees every slot and drops all fades without checking what is playing, then fades out
        // all effects in the player over one second.
        for (int i = 0; i < 5; i++)
        {
            m_stPlayData.SEffect[i].SeID = RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL;
            m_stPlayData.SEffect[i].SeVolume = 0;
            m_stPlayData.SEffect[i].SeLoopFlg = false;

            m_bSE_FadeFlg[i] = false;
            m_iSE_FadeVol[i] = 0;
            m_iSE_FadeVolDiff[i] = 0;
            m_dSE_FadeNowVol[i] = 0.0;
            m_dSE_FadeTime[i] = 0.0;
        }

        GRSPSoundPlayer.StopSEAll(1.0f);
    }


    /// <summary>
    /// Returns the first slot in m_inTeData's sound data that holds eSeId, or -1, skipping marker
    /// slots. isSePlaying, StopSE and StopSE_FadeOut use this search, while PlaySE and
    /// PlaySE_FadeIn use GetPlayingBoxNo2.
    /// </summary>
    private int GetPlayingBoxNo(RaceEnum.eSoundEffectFileIndex eSeId)
    {
        for (int i = 0; i < 5; i++)
        {
            RaceEnum.eSoundEffectFileIndex eNowSE = m_inTeData.GetSoundData().SEffect[i].SeID;
            if (eNowSE == RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL)
            {
                // 未設定
                continue;
            }

            if (eSeId == eNowSE)
            {
                return i;
            }
        }
        return -1;

    }


    /// <summary>
    /// Runs the same search over this class's own m_stPlayData and returns the lowest matching
    /// slot, or -1.
    /// </summary>
    private int GetPlayingBoxNo2(RaceEnum.eSoundEffectFileIndex eSeId)
    {
        // 再生中の判定にはこの関数を使うのを忘れずに
        // こっちの関数はm_stPlayDataを参照している
        for (int i = 0; i < 5; i++)
        {
            RaceEnum.eSoundEffectFileIndex eNowSE = m_stPlayData.SEffect[i].SeID;
            if (eNowSE == RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL)
            {
                // 未設定
                continue;
            }

            if (eSeId == eNowSE)
            {
                return i;
            }
        }
        return -1;
    }

    // 空き再生中バッファ場所を返す※未使用バッファ場所
    private int GetEmptyBoxNo()
    {
        // Returns the lowest slot that holds the empty marker, or -1 when all five are taken.
        for (int i = 0; i < 5; i++)
        {
            if (m_stPlayData.SEffect[i].SeID == RaceEnum.eSoundEffectFileIndex.SE_INDEX_RC_WINDMILL)
            {
                return i;
            }
        }
        return -1;
    }

    // SE再生中かどうかを返す
    private bool isSePlaying(RaceEnum.eSoundEffectFileIndex eSeId)
    {
        // Any slot from 0 to 4 means playing and -1 means not playing; other values trigger the
        // assertion and report false.
        int iBoxNo = GetPlayingBoxNo(eSeId);
        if (Define.isInside(iBoxNo, 0, 4))
        {
            return true;
        }
        else if (iBoxNo == -1)
        {
            return false;
        }
        else
        {
            Assertion.Assert(false);
        }
        return false;
    }

    private static CSound pInstance;

    // SE
    private int[] m_iSeResetCnt = new int[5]; // ループループせずに、再生出来ているかどうか、ここでモニタリングしている
    /// <summary>
    /// Per-slot fade state, indexed like m_stPlayData.SEffect: the active flag, target volume,
    /// total change, current fractional volume and duration.
    /// </summary>
    private bool[] m_bSE_FadeFlg = new bool[5];
    private int[] m_iSE_FadeVol = new int[5];
    private int[] m_iSE_FadeVolDiff = new int[5];
    private double[] m_dSE_FadeNowVol = new double[5];
    private double[] m_dSE_FadeTime = new double[5];
    // BGMキー
    private enum BGM_STA
    {
        /// <summary>
        /// Records which scene's BGM change CtrlBgm has already issued; INIT means none yet.
        /// </summary>
        INIT = 0, // 初期化
        TITLE,
        RACE,
        REPLAY,
        PHOTO,
        GOAL_AFTER,
        RANK_ALL,
        NUM // 数
    }
    /// <summary>
    /// Cached instances, bound once in the constructor.
    /// </summary>
    private CRsRaceInitData m_inInitData; // シングルトン
    private CRsBelnelinData m_inTeData; // シングルトン
    private CGeneralPurpose m_inGene;
    private CTime m_inTime; // シングルトン
    /// <summary>
    /// Holds the five effect slots and the BGM volume; the empty marker in SeID defines which slots
    /// are free.
    /// </summary>
    private SoundData m_stPlayData;
    private BGM_STA m_eBgmSta;
    /// <summary>
    /// Last start count seen by CtrlSeGate, compared each frame to detect a change.
    /// </summary>
    private int m_iTmpStartCnt;
    /// <summary>
    /// Frames left until the next gate bump sound.
    /// </summary>
    private int m_iBumpGateCnt;
    /// <summary>
    /// Set after the stand cheer fades out, as m_bTopGoalCheerFlg is after the goal cheer plays.
    /// Neither flag is cleared outside the constructor, so each cheer plays at most once per
    /// instance.
    /// </summary>
    private bool m_bStandCheerFlg;
    private bool m_bTopGoalCheerFlg;

    // BGM
    private bool m_bBGM_FadeFlg;
    /// <summary>
    /// BGM fade state, stepped by CtrlFadeInOut and reset by StopBGM.
    /// </summary>
    private int m_iBGM_FadeVol;
    private int m_iBGM_FadeVolDiff;
    private double m_dBGM_FadeNowVol;
    private double m_dBGM_FadeTime;

    // 左隅の子供の位置
    private Vector4 m_vecStandPos;

    // BGM遷移時の待機時間
    private float m_fWaitTime;
};
