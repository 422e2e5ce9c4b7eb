/*
 * Each frame, this code decides which riding action (whip, sigoki variants, holding back, side
 * pulls, special cases) each active horse is doing, plus its side-pull state, and drives the
 * reins/whip icon shown for the player. MainOnFrame walks the horses once their start motion ends.
 * DecideActSta sends player horses through input-based rules that can fall back to CComThink, and
 * sends COM horses straight to CComThink. Both paths then upgrade sigoki via JudgeSigokiType and
 * keep a timed backup of the previous state. CtrlPointRender runs once per frame afterwards and
 * pushes the icon into CRsBelnelinData, using icon fields shared across horses.
 */
using UnityEngine;

/**
 * 毎フレーム、馬のアクションの状態を更新するクラス
 */

internal class CActionStatus
{
    //サイドバーと手綱の表示に関するもの、６フレームより長い表示をONにする
    public const int LR_S_PULL_NEED_FRAME           = 6;//側面ボタン
    /// <summary>
    /// OSAE_L input must be held for this many consecutive frames before OSAE_L is reported;
    /// CtrlPointRender also uses this value to arm the sigoki icon counter.
    /// </summary>
    public const int OSAE_NEED_FRAME                = 12;//抑えボタン
    /// <summary>
    /// Frames the whip icon counter runs once armed; CtrlPointRender treats 71 (this minus one) as
    /// the first counted frame.
    /// </summary>
    public const int WHIP_POINT_RED_FRAME           = 72;//ムチ
    /// <summary>
    /// Shorter count set on the frame the whip actually strikes, keeping the _2 whip icon for that
    /// many frames.
    /// </summary>
    public const int WHIP_HIT_POINT_RED_FRAME       = 6;//ムチが叩く手前
    /// <summary>
    /// Frames a previous action stays in m_eBackupSta, counted down only on frames whose current
    /// state is NON.
    /// </summary>
    public const int BACKUP_STA_RECORD_FRAME        = 36;

    //アクションの状態
    public enum ACT_STA : uint
    {
        /// <summary>
        /// NON is 0, the default of the state arrays, which is what cancelled horses keep since the
        /// constructor skips them.
        /// </summary>
        NON = 0,
        CHANGE_WHIP,    //右ムチから左ムチへ
        WHIP,           //ムチ     
        SIGOKI_S,
        SIGOKI_M,
        SIGOKI_L,
        OSAE_S,
        OSAE_L,
        HIDARIHIKI,     //左引き
        MIGIHIKI,       //右引き
        REVOLUTION,
        SIGAMITUKI,
        BAGUNNUI,
        YOREMIGIHIKI,
        YOREHIDARIHIKI,
        NUM
    };
    /// <summary>
    /// Both getters index 18-entry arrays, so horse_no must be between 0 and 17.
    /// </summary>
    public ACT_STA GetNowActSta(int horse_no) { return m_eNowSta[horse_no]; }
    /// <summary>
    /// Holds the last non-NON state for up to BACKUP_STA_RECORD_FRAME idle frames; JudgeSigokiType
    /// and isBagunnui read it to escalate or reclassify sigoki.
    /// </summary>
    public ACT_STA GetBackupActSta(int horse_no) { return m_eBackupSta[horse_no]; }

    //横引き、横押さえの状態
    public enum ACT_LR_PULL : uint
    {
        NON = 0,
        HIDARIHIKI_L,
        MIGIHIKI_L,
        HIDARIHIKI_S,
        MIGIHIKI_S,
        NUM,
    }
    public ACT_LR_PULL GetNowLR_PullSta(int horse_no) { return m_eNowLR_Pull[horse_no]; }

    //ムチ持っている手
    public enum ACT_WHIP_HOLD
    {
        L = 0,
        R,
        NUM,
        /// <summary>
        /// NONE shares the value of NUM (2), so it sits just past the two real hands.
        /// </summary>
        NONE = NUM,	//持っていない
    };
    public const ACT_WHIP_HOLD WHIP_HOLD_OFF = ACT_WHIP_HOLD.NONE;
    public ACT_WHIP_HOLD GetWhipHold(int horse_no) { return m_eWhipHold[horse_no]; }

    /// <summary>
    /// When false, the decide methods still run but then force the current state to NON; the
    /// constructor sets it true for every non-cancelled horse.
    /// </summary>
    public bool isUpdateOK(int horse_no) { return m_bUpdateFlg[horse_no]; }
    public void SetUpdateFlg(int horse_no, bool flg) { m_bUpdateFlg[horse_no] = flg; }

    public void OnDestroy()
    {
    }

    private CGeneralPurpose     m_inGene;
    private CInput              m_inInput;

    /// <summary>
    /// Every per-horse array is fixed at 18 entries while loops run to GetHorseNum, so the horse
    /// count must not exceed 18.
    /// </summary>
    private ACT_STA[]      m_eNowSta = new ACT_STA[18];
    private ACT_STA[]      m_eBackupSta = new ACT_STA[18];
    private int[]               m_iBackupCnt = new int[18];
    private ACT_LR_PULL[]       m_eNowLR_Pull = new ACT_LR_PULL[18];
    private ACT_LR_PULL[]       m_eBackupLR_Pull = new ACT_LR_PULL[18];

    private ACT_WHIP_HOLD[]     m_eWhipHold = new ACT_WHIP_HOLD[18];
    private bool[]              m_bUpdateFlg = new bool[18];

    //手綱情報配置場所
    private RaceEnum.POINT m_ePoint;

    private CRsRaceInitData m_inInitData;
    private CRsBelnelinData m_inTeData;

    //横引き、横押さえをLSより長く表示フラグ
    private int[] m_iLR_SPullCnt = new int[18];

    //抑え表示をONにする
    private int[] m_iOsaeCnt = new int[18];
    /// <summary>
    /// Sigoki icon countdown; like m_ePoint and the whip counter it is one value for the player
    /// icon, not per horse.
    /// </summary>
    private int m_iSigokiPointCnt = 0;
    //ムチ表示をONにする
    private int m_iWhipPointCnt = 0;

    /// <summary>
    /// m_eRevPoint and m_eRevRevPoint form a two-slot queue of whip icon points to replay once the
    /// whip counter runs out; a value of 0 marks an empty slot.
    /// </summary>
    private RaceEnum.POINT m_eRevPoint;
    private RaceEnum.POINT m_eRevRevPoint;
    /// <summary>
    /// These two flags are class-wide, not per horse, and only the constructor clears them, so once
    /// player input sets one it stays set for this instance.
    /// </summary>
    private bool m_IsAssignPlayerDotyu = false;
    private bool m_IsAssignPlayerBagundume = false;

    /****************************************************************
     * 作成.
     */

    private static CActionStatus    pInstance = null;

    /// <summary>
    /// Lazily creates the shared instance; the constructor fetches the CRsRaceInitData,
    /// CRsBelnelinData, CGeneralPurpose and CInput instances and reads the horse count, so race
    /// data should be set up before the first call.
    /// </summary>
    public static CActionStatus Instance()
    {
        if (pInstance == null) {
            pInstance = new CActionStatus();
        }
        return pInstance;
    }
    /// <summary>
    /// Drops the instance so the next Instance() call builds fresh state, including the starting
    /// whip hand and the class-wide flags.
    /// </summary>
    public static void Destroy()
    {
        if (pInstance != null) {
            pInstance.OnDestroy();
        }
        pInstance = null;
    }
    private CActionStatus()
    {
        m_inInitData = CRsRaceInitData.Instance();
        m_inTeData = CRsBelnelinData.Instance();
        m_inGene = CGeneralPurpose.Instance();
        m_inInput = CInput.Instance();

        // Cancelled horses are skipped and keep array defaults: NON states, update flag false and
        // whip hold L.
        for (int horse_index = 0; horse_index < m_inGene.GetHorseNum(); horse_index++) {
            if (m_inGene.isCancel(horse_index)) {
					continue;
				}
				
            m_eNowSta[horse_index] = ACT_STA.NON;
            m_eBackupSta[horse_index] = ACT_STA.NON;
            m_iBackupCnt[horse_index] = 0;

            m_eNowLR_Pull[horse_index] = ACT_LR_PULL.NON;
            m_eBackupLR_Pull[horse_index] = ACT_LR_PULL.NON;
            m_iLR_SPullCnt[horse_index] = 0;

            m_iOsaeCnt[horse_index] = 0;

            m_bUpdateFlg[horse_index] = true;

            //ムチをどの手で持っているか
            if (m_inInitData.GetRotateInfo() == 1) {
                m_eWhipHold[horse_index] = ACT_WHIP_HOLD.L;
                m_inTeData.SetWhipHoldLeft(horse_index, true);
            } else {
                m_eWhipHold[horse_index] = ACT_WHIP_HOLD.R;
                m_inTeData.SetWhipHoldLeft(horse_index, false);
            }
        }

        m_ePoint = RaceEnum.POINT.NORMAL_ICON;

        m_iSigokiPointCnt = 0;
        m_iWhipPointCnt = 0;
        m_eRevPoint = RaceEnum.POINT.NORMAL_ICON;
        m_eRevRevPoint = RaceEnum.POINT.NORMAL_ICON;

        m_IsAssignPlayerDotyu = false;
        m_IsAssignPlayerBagundume = false;
    }

    /****************************************************************
     * メイン.
     */
    public void MainOnFrame()
    {
        // Horses still in their start motion keep their previous state, because DecideActSta is
        // skipped for them.
        for (int horse_index = 0; horse_index < m_inGene.GetHorseNum(); horse_index++) {
            if (m_inGene.isCancel(horse_index)) {
					continue;
				}
				
            if (!CMotionMain.Instance().isStartMotEnd(horse_index)) {
					continue;  //スタートモーション中はスルー
				}
				
            DecideActSta(horse_index);
        }

        // Runs after the horse loop so it sees this frame's state of the player horse.
        CtrlPointRender();
    }

    /****************************************************************
     * アクションステート変更.
     */
    private void DecideActSta(int horse_no)
    {
        // A horse that is neither player nor COM trips an assertion and its state is left
        // unchanged.
        if (m_inGene.isPlayer(horse_no)) {
            DecidePlayerActSta(horse_no);
        } else if (m_inGene.isCom(horse_no)) {
            DecideComActSta(horse_no);
        } else {
            Assertion.Assert(false);
        }
    }

    private void DecidePlayerActSta(int horse_no)
    {
        // sta_b is captured before any change so the backup logic below can detect a transition.
        ACT_STA sta_b = m_eNowSta[horse_no];
        // Reading input also updates the shared icon point, the osae counter and the whip counter
        // as side effects.
        ACT_STA sta_i = GetActStaFromInput(horse_no);

        CComThink comthink = CComThink.Instance();
        int comsta = comthink.GetComSta(horse_no);

        float rest_dist = m_inGene.GetRestDist(horse_no);
        // Within 800 of remaining distance a whip input takes over at once and sets both
        // m_IsAssignPlayer flags, which changes how the branches below treat later input.
        if (rest_dist <= 800.0f) {
            //行動優先順位が変更になるばあい
            if (isWhipGroup(sta_i)) {
                m_eNowSta[horse_no] = sta_i;
                m_IsAssignPlayerDotyu = m_IsAssignPlayerBagundume = true;
            }
        }

        // COM status values up to 4 and above 4 use different takeover rules; the value comes from
        // CComThink.
        if (comsta <= 4) {

            CAbility abi = CAbility.Instance();
            float dist = CHorseMove.Instance().GetDist(horse_no);

            // Within 100 of CHorseMove distance, a horse with DEMUTI or DEMUTI_HYPER gets its whip
            // input applied before any other rule in this branch.
            if ((dist <= 100.0f) && isWhipGroup(sta_i) && 
                (abi.isAbiHave(horse_no, HorseTable.ABI.DEMUTI) ||
                abi.isAbiHave(horse_no, HorseTable.ABI.DEMUTI_HYPER))) {
                m_eNowSta[horse_no] = sta_i;
            }else if (m_IsAssignPlayerDotyu) {
                if(!isWhipGroup(sta_i)){
                    m_eNowSta[horse_no] = sta_i;
                }
            } else {
                // Sigoki or osae input sets Dotyu; long side-pull input is used without setting
                // it; anything else takes the COM decision.
                if (isSigokiGroup(sta_i) || isOsaeGroup(sta_i)) {
                    m_eNowSta[horse_no] = sta_i;
                    m_IsAssignPlayerDotyu = true;
                } else if (isHikiLGroup(sta_i)) {
                    m_eNowSta[horse_no] = sta_i;
                } else {
                    m_eNowSta[horse_no] = CComThink.Instance().GetComActSta(horse_no);
                }
            }

        } else {

            // With Bagundume set, the raw input is always used, even NON.
            if (m_IsAssignPlayerBagundume) {
                m_eNowSta[horse_no] = sta_i;
            }else if(isWhipGroup(sta_i) || isSigokiGroup(sta_i) || isOsaeGroup(sta_i)){

                m_eNowSta[horse_no] = sta_i;
                m_IsAssignPlayerBagundume = true;
            }else if(isHikiLGroup(sta_i)){

                m_eNowSta[horse_no] = sta_i;
            }else{
                m_eNowSta[horse_no] = CComThink.Instance().GetComActSta(horse_no);

                // When the COM decision fills in here, its whip and change-whip states become
                // SIGOKI_L, so the player horse does not whip on the COM's behalf in this branch.
                if (m_eNowSta[horse_no] == ACT_STA.WHIP || 
                    m_eNowSta[horse_no] == ACT_STA.CHANGE_WHIP) {
                    m_eNowSta[horse_no] = ACT_STA.SIGOKI_L;
                }
            }
        }

        // Escalation runs before the update-flag check and before backup recording, because it
        // reads m_eBackupSta as left by earlier frames.
        JudgeSigokiType(horse_no);

        //影響範囲外ならステータスを解除
        if (!m_bUpdateFlg[horse_no]) {
            m_eNowSta[horse_no] = ACT_STA.NON;
        }

        //前回のステータスを記録
        if (m_eNowSta[horse_no] != sta_b && (sta_b != ACT_STA.NON)) {
            m_eBackupSta[horse_no] = sta_b;
            m_iBackupCnt[horse_no] = BACKUP_STA_RECORD_FRAME;
        }
        if ((0 < m_iBackupCnt[horse_no]) && (m_eNowSta[horse_no] == ACT_STA.NON)) {
            m_iBackupCnt[horse_no]--;

            if (m_iBackupCnt[horse_no] == 0) {
                m_eBackupSta[horse_no] = ACT_STA.NON;
            }
        }

        //横引き、横押さえのステート決定
        ACT_LR_PULL sta_pull_b = m_eNowLR_Pull[horse_no];
        // The side-pull backup changes only on a transition and has no timer, unlike the action
        // backup.
        m_eNowLR_Pull[horse_no] = GetLR_PullStaFromInput(horse_no);

        if (m_eNowLR_Pull[horse_no] != sta_pull_b) {
            m_eBackupLR_Pull[horse_no] = sta_pull_b;
        }

    }

    //プレイヤーのInputから機能のステータスを取得
    private ACT_STA GetActStaFromInput(int horse_no)
    {
        // Reins position is read first, then the sigoki button can override it, then a whip input
        // overrides both; the returned state comes from the last step that applied.
        ACT_STA now_sta = ACT_STA.NON;//デフォで行動なし

        switch (m_inInput.GetL_Pos()) {
        case CInput.L_POS.NO:
            m_ePoint = RaceEnum.POINT.REINS_NORMAL;
            break;
        case CInput.L_POS.MUHANNOU:
            // Most positions reset the osae hold counter, so OSAE_L needs an unbroken hold; NO,
            // OSAE_S and SIGOKI_S leave it alone.
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_SIGOKI_2;
            break;
        case CInput.L_POS.OSAE_S:
            now_sta = ACT_STA.OSAE_S;
            m_ePoint = RaceEnum.POINT.REINS_OSAE;
            break;
        case CInput.L_POS.OSAE_L:
            // Example: starting from 0, holding OSAE_L returns NON while the counter is 1 to 11
            // and OSAE_L from the 12th frame on.
            m_iOsaeCnt[horse_no]++;
            if (OSAE_NEED_FRAME <= m_iOsaeCnt[horse_no]) {
                now_sta = ACT_STA.OSAE_L;
            }
            m_ePoint = RaceEnum.POINT.REINS_OSAE;
            break;
        case CInput.L_POS.HIDARIHIKI_S:
            // Short side pulls give no action here; GetLR_PullStaFromInput reports them as
            // ACT_LR_PULL states instead.
            now_sta = ACT_STA.NON;  //motion内に定義,左ひきやめ
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_LEFT;
            break;
        case CInput.L_POS.HIDARIHIKI_L:
            now_sta = ACT_STA.HIDARIHIKI;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_LEFT;
            break;
        case CInput.L_POS.MIGIHIKI_S:
            now_sta = ACT_STA.NON;  //motion内に定義,右ひきやめ
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_RIGHT;
            break;
        case CInput.L_POS.MIGIHIKI_L:
            now_sta = ACT_STA.MIGIHIKI;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_RIGHT;
            break;
        case CInput.L_POS.OSAEHIDARIHIKI:
            now_sta = ACT_STA.OSAE_S;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_OSAE_LEFT;
            break;
        case CInput.L_POS.OSAEMIGIHIKI:
            now_sta = ACT_STA.OSAE_S;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_OSAE_RIGHT;
            break;
        // SIGOKI_S leaves the state at NON and the icon point as it was from the previous frame.
        case CInput.L_POS.SIGOKI_S:
            break;
        case CInput.L_POS.SIGOKI_HIDARI:
            now_sta = ACT_STA.SIGOKI_S;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_SIGOKI_1;
            break;
        case CInput.L_POS.SIGOKI_MIGI:
            now_sta = ACT_STA.SIGOKI_S;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_SIGOKI_1;
            break;
        default:
            Assertion.Assert(false);
            break;
        }

        //しごくボタンが押されているなら
        if (m_inInput.GetSigokiInputFlg()) {
            now_sta = ACT_STA.SIGOKI_S;
        }


        //ムチ
        switch (m_inInput.GetWhip()) {
        case CInput.WHIP.NO:
            break;
        case CInput.WHIP.L:
            now_sta = ACT_STA.WHIP;
            // The hand of the last whip input persists in m_eWhipHold and CRsBelnelinData after
            // the input ends.
            m_eWhipHold[horse_no] = ACT_WHIP_HOLD.L;
            m_inTeData.SetWhipHoldLeft(horse_no, true);
            m_ePoint = RaceEnum.POINT.WHIP_LEFT_1;
            // The whip counter is only armed when idle, so repeated whip input does not extend it.
            if (m_iWhipPointCnt == 0) {
                m_iWhipPointCnt = WHIP_POINT_RED_FRAME;
            }
            break;
        case CInput.WHIP.R:
            now_sta = ACT_STA.WHIP;
            m_eWhipHold[horse_no] = ACT_WHIP_HOLD.R;
            m_inTeData.SetWhipHoldLeft(horse_no, false);
            m_ePoint = RaceEnum.POINT.WHIP_RIGHT_1;
            if (m_iWhipPointCnt == 0) {
                m_iWhipPointCnt = WHIP_POINT_RED_FRAME;
            }
            break;
        default:
            Assertion.Assert(false);
            break;
        }

        return now_sta;
    }

    private ACT_STA GetLR_PullLStaFromInput(int horse_no)
    {
        ACT_STA now_sta = ACT_STA.NON;
        switch (m_inInput.GetL_Pos()) {
        case CInput.L_POS.HIDARIHIKI_L:
            now_sta = ACT_STA.HIDARIHIKI;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_LEFT;
            break;
        case CInput.L_POS.MIGIHIKI_L:
            now_sta = ACT_STA.MIGIHIKI;
            m_iOsaeCnt[horse_no] = 0;
            m_ePoint = RaceEnum.POINT.REINS_RIGHT;
            break;
        default:
            break;
        }

        return now_sta;
    }

    /// <summary>
    /// Maps reins position to a side-pull state; osae with a side and sigoki with a side count as
    /// short pulls, and only HIDARIHIKI_L and MIGIHIKI_L give long pulls.
    /// </summary>
    private ACT_LR_PULL GetLR_PullStaFromInput(int horse_no)
    {
        ACT_LR_PULL now_sta = ACT_LR_PULL.NON;
        switch (m_inInput.GetL_Pos()) {
        case CInput.L_POS.NO:
        case CInput.L_POS.MUHANNOU:

            break;
        case CInput.L_POS.OSAE_S:
        case CInput.L_POS.OSAE_L:
        case CInput.L_POS.SIGOKI_S:
            m_iLR_SPullCnt[horse_no] = 0;
            break;
        case CInput.L_POS.HIDARIHIKI_S:
        case CInput.L_POS.OSAEHIDARIHIKI:
        case CInput.L_POS.SIGOKI_HIDARI:
            now_sta = ACT_LR_PULL.HIDARIHIKI_S;
            break;
        case CInput.L_POS.HIDARIHIKI_L:
            m_iLR_SPullCnt[horse_no] = 0;
            now_sta = ACT_LR_PULL.HIDARIHIKI_L;
            break;
        case CInput.L_POS.MIGIHIKI_S:
        case CInput.L_POS.OSAEMIGIHIKI:
        case CInput.L_POS.SIGOKI_MIGI:
            now_sta = ACT_LR_PULL.MIGIHIKI_S;
            break;
        case CInput.L_POS.MIGIHIKI_L:
            m_iLR_SPullCnt[horse_no] = 0;
            now_sta = ACT_LR_PULL.MIGIHIKI_L;
            break;
        default:
            Assertion.Assert(false);
            break;
        }

        // During the long sigoki motion the sigoki X position overrides the mapping: 0<x<200 gives
        // HIDARIHIKI_S and 600<x<802 gives MIGIHIKI_S. For example x 150 is a short left pull,
        // while x 400 keeps the mapped value.
        if (m_inGene.isNowMotShigokiL(horse_no)) {
            float x = m_inInput.GetX_PosOnSigoki();
            if (0 < x && x < 200) {
                now_sta = ACT_LR_PULL.HIDARIHIKI_S;
            } else if (600 < x && x < 800 + 2) {
                now_sta = ACT_LR_PULL.MIGIHIKI_S;
            }
        }

        return now_sta;
    }

    //NPCのアクションのステートを変更
    private void DecideComActSta(int horse_no)
    {
        ACT_STA sta_b = m_eNowSta[horse_no];
        // COM horses take both states entirely from CComThink, then go through the same sigoki
        // escalation, update-flag and backup steps as player horses.
        m_eNowSta[horse_no] = CComThink.Instance().GetComActSta(horse_no);

        JudgeSigokiType(horse_no);

        if (!m_bUpdateFlg[horse_no]) {
            m_eNowSta[horse_no] = ACT_STA.NON;
        }

        //前回のステータスを記録
        if (m_eNowSta[horse_no] != sta_b && (sta_b != ACT_STA.NON)) {
            m_eBackupSta[horse_no] = sta_b;
            m_iBackupCnt[horse_no] = BACKUP_STA_RECORD_FRAME;
        }
        if ((0 < m_iBackupCnt[horse_no]) && (m_eNowSta[horse_no] == ACT_STA.NON)) {
            m_iBackupCnt[horse_no]--;

            if (m_iBackupCnt[horse_no] == 0) {
                m_eBackupSta[horse_no] = ACT_STA.NON;
            }
        }

        //横引き、横押さえのステート決定
        ACT_LR_PULL sta_pull_b = m_eNowLR_Pull[horse_no];
        m_eNowLR_Pull[horse_no] = CComThink.Instance().GetComPullSta(horse_no);

        if (m_eNowLR_Pull[horse_no] != sta_pull_b) {
            m_eBackupLR_Pull[horse_no] = sta_pull_b;
        }
    }

    //しごきの種類の判定
    private void JudgeSigokiType(int horse_no)
    {
        // Only SIGOKI_S is reclassified, and under isLimitedHerdSpeed it stays SIGOKI_S. Otherwise
        // the backup escalates it: backup SIGOKI_S gives SIGOKI_M, and WHIP, SIGOKI_M or SIGOKI_L
        // give SIGOKI_L. For example, sigoki shortly after a whip becomes SIGOKI_L.
        if (m_eNowSta[horse_no] == ACT_STA.SIGOKI_S) {
            if (CHorseSpeed.Instance().isLimitedHerdSpeed(horse_no)) {
                m_eNowSta[horse_no] = ACT_STA.SIGOKI_S;
            } else {
                switch (m_eBackupSta[horse_no]) {
                case ACT_STA.SIGOKI_S:
                    m_eNowSta[horse_no] = ACT_STA.SIGOKI_M;
                    break;
                case ACT_STA.WHIP:
                case ACT_STA.SIGOKI_M:
                case ACT_STA.SIGOKI_L:
                    m_eNowSta[horse_no] = ACT_STA.SIGOKI_L;
                    break;
                default:
                    m_eNowSta[horse_no] = ACT_STA.SIGOKI_S;
                    break;
                }

                //群れを抜いていたか
                if (this.isBagunnui(horse_no)) {
                    m_eNowSta[horse_no] = ACT_STA.BAGUNNUI;
                }
            }
        }
    }


    //横引きを伴うしごき
    private bool isBagunnui(int horse_no)
    {
        // Only a long side pull still held in the backup qualifies. The surrounding-horse query is
        // followed by reads of the shared static CGeneralPurpose.count_buf, and any count in slots
        // 1, 5 or 6 returns true.
        if (m_eBackupSta[horse_no] == ACT_STA.HIDARIHIKI || m_eBackupSta[horse_no] == ACT_STA.MIGIHIKI) {

            m_inGene.GetAroundInfo(horse_no, 1.82f, 4.004f, 0.5915f, 0.5915f);

            if (CGeneralPurpose.count_buf[1] > 0 ||
                CGeneralPurpose.count_buf[5] > 0 ||
                CGeneralPurpose.count_buf[6] > 0) {

                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// Drives the single icon for the player horse only (GetPlayerID), starting from the point left
    /// by this frame's input handling.
    /// </summary>
    private void CtrlPointRender()
    {
        bool b_render_ok = true;
        int hno = m_inInitData.GetPlayerID();

        // While the sigoki check is active, the point is forced back to REINS_SIGOKI_1 and the
        // counter is rearmed whenever it reaches 0.
        if (m_inInput.isNowSigokiCheck()) {
            m_ePoint = RaceEnum.POINT.REINS_SIGOKI_1;
            if (m_iSigokiPointCnt == 0) {
                m_iSigokiPointCnt = OSAE_NEED_FRAME;
            }
        }

        //しごき最初の赤色表示
        if (m_ePoint == RaceEnum.POINT.REINS_SIGOKI_1) {
            // Example: armed at 12, the counter drops to 11..7 on the first five frames with
            // SIGOKI_1 shown, and reaches 6 (LR_S_PULL_NEED_FRAME) on the sixth, switching to
            // SIGOKI_2.
            if (0 < m_iSigokiPointCnt) {
                m_iSigokiPointCnt--;

                //数フレーム経過したら白くする
                if (m_iSigokiPointCnt <= LR_S_PULL_NEED_FRAME) {
                    m_ePoint = RaceEnum.POINT.REINS_SIGOKI_2;
                }
            }
        } else {
            m_iSigokiPointCnt = 0;
        }


        //ムチカウンターが作動していない場合（通常）
        if (m_iWhipPointCnt == 0 && Define.isInside((int)m_eRevPoint, 9, 16)) {
            m_ePoint = m_eRevPoint;
            m_eRevPoint = RaceEnum.POINT.NORMAL_ICON;
            m_iWhipPointCnt = WHIP_POINT_RED_FRAME; 
        }
        //ムチの表示が赤色に表示されているとき
        if (0 < m_iWhipPointCnt) {
            m_iWhipPointCnt--;

            //叩いた瞬間なら数フレーム赤くする（ムチ部分のみ）
            if (CMotionStatus.Instance().isExecWhip(hno)) {
                RaceEnum.POINT rpoint = m_inTeData.GetPoint();
                if (rpoint == RaceEnum.POINT.WHIP_LEFT_1) {
                    m_ePoint =RaceEnum.POINT.WHIP_LEFT_2;
                } else if (rpoint == RaceEnum.POINT.WHIP_RIGHT_1) {
                    m_ePoint =RaceEnum.POINT.WHIP_RIGHT_2;
                } else if (rpoint == RaceEnum.POINT.SWHIP_LEFT_1) {
                    m_ePoint =RaceEnum.POINT.SWHIP_LEFT_2;
                } else {
                    m_ePoint =RaceEnum.POINT.SWHIP_RIGHT_2;
                }

                m_iWhipPointCnt = WHIP_HIT_POINT_RED_FRAME;
            } else {
                // With no strike and a point outside the 9 to 16 range, SetPoint is not called
                // this frame.
                if (Define.isOutside((int)m_ePoint, 9, 16)) {
                    b_render_ok = false;
                }
            }


            // Moves the second queue slot forward once the first is empty; otherwise records the
            // current point while the player horse is whipping.
            if ((int)m_eRevPoint == 0 &&
                (int)m_eRevRevPoint != 0) {
                m_eRevPoint = m_eRevRevPoint;
                m_eRevRevPoint = RaceEnum.POINT.NORMAL_ICON;
            } else {
                //ムチアイコンが表示中の場合
                if ((m_iWhipPointCnt != WHIP_POINT_RED_FRAME - 1) && 
                    (m_eNowSta[hno] == ACT_STA.WHIP)) {
                    if ((int)m_eRevPoint != 0) {
                        m_eRevRevPoint = m_ePoint;
                    } else {
                        m_eRevPoint = m_ePoint;
                    }
                }
            }
        }

        // Rotation is reset every frame, even when SetPoint is skipped.
        m_inTeData.SetPointRotate(0.0f);
        if (b_render_ok) {
            m_inTeData.SetPoint(m_ePoint);
        }
    }

    //--------------------------------
    public static bool isWhipGroup(ACT_STA sta)
    {
        switch (sta) {
        case ACT_STA.CHANGE_WHIP:
        case ACT_STA.WHIP:
            return true;
        default:
            return false;
        }
    }
    public static bool isSigokiGroup(ACT_STA sta)
    {
        switch (sta) {
        case ACT_STA.SIGOKI_S:
        case ACT_STA.SIGOKI_M:
        case ACT_STA.SIGOKI_L:
            return true;
        default:
            return false;
        }
    }
    public static bool isOsaeGroup(ACT_STA sta)
    {
        switch (sta) {
        case ACT_STA.OSAE_S:
        case ACT_STA.OSAE_L:
            return true;
        default:
            return false;
        }
    }
    public static bool isHikiLGroup(ACT_STA sta)
    {
        switch (sta) {
        case ACT_STA.HIDARIHIKI:
        case ACT_STA.MIGIHIKI:
            return true;
        default:
            return false;
        }
    }


}
