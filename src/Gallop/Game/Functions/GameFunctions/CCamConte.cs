/*
 * Runs a scripted race camera as a singleton. It reads order lists from camdat.camconte_table and
 * point tables from camdat.camdat_table, blends the eye (VP) and target (VR) between two keyed
 * points over a frame count, and writes the result, with roll and field of view, to
 * CRsBelnelinData. CamConteCall picks a list and sets status READ. Each MainOnFrame then reads
 * orders until one loads data, waits or ends, switching to EXEC, and evaluates with rate
 * iCnt/iAllCnt. Status returns to READ once the count passes iAllCnt. Points are placed relative
 * to horses chosen by player, rank or the m_iBuf slots, or relative to fixed frames.
 */
using UnityEngine;

// カメラ撮影用コンテ制御

public class CCamConte
{
    // カメラコンテ
    public const int CAMPOS_MAX = 10;				// カメラコンテの座標最大数
    /// <summary>
    /// Step in radians that AdjustRotYby adds per call while turning m_fRotY toward its target, and
    /// also the dead band: a gap of 0.1 is under 0.15, so the target is returned unchanged.
    /// </summary>
    public const float ROT_Y_CNG_VAL = 0.15f;
    public const float FOV_DEG = 60.0f;

    // コンテ制御コマンド
    public const int C_COMMAND_NON = -1;
    /// <summary>
    /// Values of CAM_DAT.eCmd. C_SET marks a point that is already resolved (written by
    /// MakeInterpDat and CamCallWait), and C_END closes a data table read by CamCallDat.
    /// </summary>
    public const int C_SET = 0;
    public const int C_PAN = 1;
    public const int C_MOV = 2;
    public const int C_ROL = 3;
    public const int C_PRJ = 4;
    public const int C_BLR = 5;
    public const int C_QUK = 6;
    public const int C_END = 7;
    public const int C_COMMAND_NUM = 8;

    // 指示観点
    public const int C_VIEW_NON = -1;
    /// <summary>
    /// Index of the eye (C_VP) and the target (C_VR) in every two-element per-view array: offsets,
    /// active flags, m_stInterp, iDatNum and bPanFlg.
    /// </summary>
    public const int C_VP = 0;
    public const int C_VR = 1;
    public const int C_VIEW_NUM = 2;

    // 指示内容
    public const int C_APPOINT_NON = -1;
    /// <summary>
    /// Values of CAM_DAT.eAppoint that choose how fPara1..3 become a position: offsets along the
    /// reference object's axes (C_POS), angle, distance and height around it (C_ROT), or lateral,
    /// height and distance along the course path (C_VTL).
    /// </summary>
    public const int C_POS = 0;
    public const int C_ROT = 1;
    public const int C_VTL = 2;
    public const int C_APPOINT_NUM = 3;

    // 注目オブジェクト
    public const int C_OBJECT_NON = -1;
    /// <summary>
    /// Values of CAM_DAT.eObject. C_BUF_1..C_BUF_18 read m_iBuf slot obj - C_BUF_1; C_BUF_MID and
    /// C_BUF_OUT read the slot at half of, and at one below, the count of non-cancelled horses.
    /// </summary>
    public const int C_PLAYER = 0;				// ユーザの馬
    public const int C_WIN_PLAYER = 1;			// 実着順１位
    public const int C_ABS = 2;					// 絶対座標
    public const int C_GOAL = 3;				// ゴール板
    public const int C_GOAL_UMA = 4;			// ゴール直前にいる馬
    public const int C_GOAL_EDGE = 5;			// コース最内
    public const int C_GOAL_OUT = 6;			// コース最外
    public const int C_BAGUN_TOP = 7;			// 馬番・先頭位置
    public const int C_BAGUN_MID = 8;			// 馬番・中間位置
    public const int C_BAGUN_LAST = 9;			// 馬番・後尾位置
    public const int C_BUF_1 = 10;				// 検索バッファ
    public const int C_BUF_2 = 11;
    public const int C_BUF_3 = 12;
    public const int C_BUF_4 = 13;
    public const int C_BUF_5 = 14;
    public const int C_BUF_6 = 15;
    public const int C_BUF_7 = 16;
    public const int C_BUF_8 = 17;
    public const int C_BUF_9 = 18;
    public const int C_BUF_10 = 19;
    public const int C_BUF_11 = 20;
    public const int C_BUF_12 = 21;
    public const int C_BUF_13 = 22;
    public const int C_BUF_14 = 23;
    public const int C_BUF_15 = 24;
    public const int C_BUF_16 = 25;
    public const int C_BUF_17 = 26;
    public const int C_BUF_18 = 27;
    public const int C_BUF_MID = 28;			// 検索中間（検索バッファ分の中央からの判定）
    public const int C_BUF_OUT = 29;			// 検索最外周（検索バッファ分の最後からの判定
    public const int C_OBJECT_NUM = 30;

    // リプート時の移動
    public const int C_MOVE_NON = -1;
    /// <summary>
    /// Easing chosen by the destination point's eMove and applied by CamInterpMoveType.
    /// </summary>
    public const int C_EQL = 0;		// 等速
    public const int C_ACL = 1;		// 加速
    public const int C_DEC = 2;		// 減速
    public const int C_MOVE_NUM = 3;

    // コンテ制御ステータス
    public const int CC_STATE_EXEC = 0;
    public const int CC_STATE_READ = 1;
    public const int CC_STATE_NUM = 2;

    // コンテのループ指定
    public const int CC_NONLOOP = 0;
    /// <summary>
    /// CC_LOOP in the iPara of a CC_ORDER_END rewinds RefIndex to 0, and reading continues within
    /// the same call.
    /// </summary>
    public const int CC_LOOP = 1;
    public const int CC_LOOP_NUM = 2;

    // コンテ制御命令
    public const int CC_ORDER_CALL = 0;
    public const int CC_ORDER_RAND_CALL = 1;
    public const int CC_ORDER_WAIT = 2;
    public const int CC_ORDER_CLEAR = 3;
    public const int CC_ORDER_BUF_CLEAR = 4;
    public const int CC_ORDER_EFF_CLEAR = 5;
    public const int CC_ORDER_RANK_SET = 6;
    public const int CC_ORDER_FIXRANK_SET = 7;
    public const int CC_ORDER_UMABAN_SET = 8;
    public const int CC_ORDER_RAND = 9;
    public const int CC_ORDER_ADD = 10;
    public const int CC_ORDER_END = 11;
    public const int CC_ORDER_NUM = 12;

    /********/
    /* 定数 */
    /********/

    // ローテイトフラグ
    int[] rotArray = { 1, -1 };

    /************/
    /* メンバ変数 */
    /************/
    CRsRaceInitData m_inInitData;           // レース初期化情報
    /// <summary>
    /// Receives the final eye, target, FOV and roll in SetCamData.
    /// </summary>
    CRsBelnelinData m_inTeData;                // カメラ設定先
    CGeneralPurpose m_inGene;               // 汎用クラス
    CHorseRender m_inHorseRender;           // 馬基本クラス
    CPathData m_inPathData;                 // PathDataクラス
    /// <summary>
    /// Order cursor (stOrderNow plus RefIndex), status, playback counters iCnt/iAllCnt, speed and
    /// end flag for the running list.
    /// </summary>
    CC_CTRL m_stConteCtrl = new CC_CTRL();      // コンテ制御情報
    /// <summary>
    /// Holds up to CAMPOS_MAX points per view (stPosP for the eye, stPosR for the target). Playback
    /// only blends slot 0 into slot 1.
    /// </summary>
    CD_CTRL m_stDatCtrl = new CD_CTRL();
    /// <summary>
    /// Kept without the world offset; SetCamData adds GetWorldOffsetX/Y/Z when it hands the values
    /// on.
    /// </summary>
    private Vector4 m_vecViewP;             // 視点(絶対座標)
    private Vector4 m_vecViewR;             // 注目点(絶対座標)

    /// <summary>
    /// Y rotation applied to the reference object's X and Z axes in CamCalcVec_Pos. It is
    /// recomputed at the start of every CamConteExec.
    /// </summary>
    private float m_fRotY;					// ゴール板を向かせるための回転
    private float m_fInputRotY;				// ゴール板を向かせるための回転(自由(X)制御含む)
    private float m_fRotZ;					// 横軸回転
    /// <summary>
    /// Field of view in degrees sent to SetFOV. It holds its last value after the projection effect
    /// ends and is zeroed by CamConteEffClear.
    /// </summary>
    private float m_fPrj;
    /// <summary>
    /// Element 0 is the eye and element 1 is the target, filled by SetOffX. The same layout holds
    /// for the Y and Z arrays.
    /// </summary>
    private float[] m_fOffX = new float[2]; // Ｘ補正
    private float[] m_fOffY = new float[2]; // Ｙ補正
    private float[] m_fOffZ = new float[2]; // Ｚ補正
    /// <summary>
    /// When a view's flag is false, CamConteSetView drops its computed position, so the value from
    /// SetViewP/SetViewR or from an earlier frame stays.
    /// </summary>
    private bool[] m_bConteActiveFlg = new bool[2];			// コンテ操作の許可 
    /// <summary>
    /// Roll effect: eased from fPara1 to fPara2 over iAllCnt frames while bFlg is set. The other
    /// CAM_VAL fields below follow the same pattern.
    /// </summary>
    private CAM_VAL m_stRol = new CAM_VAL();				// コンテロールチェック用
    private CAM_VAL m_stPrj = new CAM_VAL();
    private CAM_VAL m_stBlur = new CAM_VAL();				// ブラーチェック用
    private CAM_VAL m_stQuake = new CAM_VAL();
    /// <summary>
    /// When true, the next MainOnFrame copies m_stInterp into slot 0 of each view after reading
    /// orders and before executing, then clears the flag.
    /// </summary>
    private bool m_bInterpReq;
    private CAM_DAT[] m_stInterp = new CAM_DAT[2];
    /// <summary>
    /// Table number used by CC_ORDER_RAND_CALL. CC_ORDER_RAND draws it from Define.Rand(iPara), and
    /// CC_ORDER_ADD shifts it, so RAND then ADD 10 moves the drawn value up by 10.
    /// </summary>
    private int m_iRand;									// ランダムバッファ

    /// <summary>
    /// One slot per horse index, filled by the rank, final-rank and horse-number orders or by
    /// CamConteAppointSet. C_BUF_n objects read from it.
    /// </summary>
    private int[] m_iBuf = new int[18];				// 汎用検索バッファ
    /// <summary>
    /// Last rotation produced when AdjustRotYby actually stepped; it is not updated inside the dead
    /// band.
    /// </summary>
    private float m_fPointRotate = 0;

    // 演算用
    private CAM_DAT[] m_cdat = { new CAM_DAT(), new CAM_DAT() };
    private CAM_DAT m_tmpCamDat = new CAM_DAT();
    private Vector4 m_vTmpVec = Vector4.zero;            // ベクトル演算用 	
    private Vector4 m_vTmpVec0 = Vector4.zero;           // ベクトル演算用 	
    private Vector4 m_vTmpVec1 = Vector4.zero;           // ベクトル演算用 	

    /* コンストラクタ */
    private CCamConte()
    {
        // 参照クラスを取得
        m_inInitData = CRsRaceInitData.Instance(); // レース初期化情報
        m_inTeData = CRsBelnelinData.Instance();      // カメラ設定先
        m_inGene = CGeneralPurpose.Instance();     // 汎用クラス
        m_inHorseRender = CHorseRender.Instance(); // 馬基本クラス
        m_inPathData = CPathData.Instance();       // PathDataクラス

        // 各変数初期化
        CMathLib.SetVector(ref m_vecViewP, 0, 0, 0, 0);
        CMathLib.SetVector(ref m_vecViewR, 0, 0, 0, 0);
        m_fRotY = 0.0f;
        m_fInputRotY = 0.0f;
        m_fRotZ = 0.0f;
        m_fPrj = 0.0f;
        m_fOffX[0] = 0;
        m_fOffX[1] = 0;
        m_fOffY[0] = 0;
        m_fOffY[1] = 0;
        m_fOffZ[0] = 0;
        m_fOffZ[1] = 0;
        m_bConteActiveFlg[0] = true;
        m_bConteActiveFlg[1] = true;
        m_bInterpReq = false;
        m_iRand = 0;
        // Cancelled horses are skipped. GetHorseNum must not exceed the 18 slots of m_iBuf.
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if (m_inGene.isCancel(i))
            {
                continue;
            }
            m_iBuf[i] = 0;
        }

        m_fPointRotate = 0;
    }

    private static CCamConte pInstance = null;

    /// <summary>
    /// True from CamConteCall until any CC_ORDER_END is read, including a looping one, which keeps
    /// running after this turns false.
    /// </summary>
    public bool isCamConteExec()
    {
        return !m_stConteCtrl.bEndFlg;
    }

    public void GetViewP(ref Vector4 vec)
    {
        CMathLib.CopyVector(ref vec, m_vecViewP);
    }
    public void GetViewR(ref Vector4 vec)
    {
        CMathLib.CopyVector(ref vec, m_vecViewR);
    }
    /// <summary>
    /// view must be C_VP (0) or C_VR (1); there is no range check.
    /// </summary>
    public float GetOffX(int view)
    {
        return m_fOffX[view];
    }
    public float GetOffY(int view)
    {
        return m_fOffY[view];
    }
    public float GetOffZ(int view)
    {
        return m_fOffZ[view];
    }
    public float GetRotY()
    {
        return m_fRotY;
    }
    public float GetPointRotate()
    {
        return m_fPointRotate;
    }

    public int GetNowConteNo()
    {
        return m_stConteCtrl.iConteNo;
    }

    public void SetViewP(Vector4 vec)
    {
        CMathLib.CopyVector(ref m_vecViewP, vec);
    }
    public void SetViewR(Vector4 vec)
    {
        CMathLib.CopyVector(ref m_vecViewR, vec);
    }

    public void SetConteActiveFlg(int view, bool flg)
    {
        m_bConteActiveFlg[view] = flg;
    }

    /// <summary>
    /// The first argument goes to the eye, the second to the target; the Y and Z setters follow the
    /// same order.
    /// </summary>
    public void SetOffX(float VP_off, float VR_off)
    {
        m_fOffX[0] = VP_off;
        m_fOffX[1] = VR_off;
    }
    public void SetOffY(float VP_off, float VR_off)
    {
        m_fOffY[0] = VP_off;
        m_fOffY[1] = VR_off;
    }
    public void SetOffZ(float VP_off, float VR_off)
    {
        m_fOffZ[0] = VP_off;
        m_fOffZ[1] = VR_off;
    }
    public void SetRotZ(float rot_z)
    {
        m_fRotZ = rot_z;
    }

    /// <summary>
    /// After this call m_cdat is null, so CamConteSetView can no longer run on this object. Destroy
    /// drops the singleton afterwards, so the next Instance builds a new one.
    /// </summary>
    public void OnDestroy()
    {
        for (int i = 0; i < m_cdat.Length; ++i)
        {
            m_cdat[i] = null;
        }
        m_cdat = null;
    }

    public static CCamConte Instance()
    {
        if (pInstance == null)
        {
            pInstance = new CCamConte();
        }
        return pInstance;
    }

    public static void Destroy()
    {
        if (pInstance != null)
        {
            pInstance.OnDestroy();
        }

        pInstance = null;
    }

    // メイン処理（毎フレーム処理内で呼ばれる）
    public void MainOnFrame()
    {
        // Reading comes first, so a status set back to READ by the previous frame's count overflow
        // loads its next data before this frame is evaluated.
        CamConteRead();

        // The snapshot copy comes after reading, so it overwrites the slot 0 that CamCallDat or
        // CamCallWait may just have set, and the blend starts from the snapshot.
        if (m_bInterpReq)
        {
            GetInterpDat(C_VP);
            GetInterpDat(C_VR);
            m_bInterpReq = false;
        }
        CamConteExec();
    }

    // カメラコンテ処理付加
    public void CamConteCall(int conte_no)
    {
        // 参照する命令をポインタで指示
        m_stConteCtrl.stOrderTop = camdat.camconte_table[conte_no];
        m_stConteCtrl.stOrderNow = m_stConteCtrl.stOrderTop;
        m_stConteCtrl.RefIndex = 0;

        m_stConteCtrl.iConteNo = conte_no;
        m_stConteCtrl.iDatNo = 0;

        // ステータスを読み込みに設定
        m_stConteCtrl.eStatus = CC_STATE_READ;

        // カウンタ初期化
        m_stConteCtrl.iCnt = 0;
        // A nonzero length keeps the rate iCnt/iAllCnt finite if the first data table gives no
        // C_END count.
        m_stConteCtrl.iAllCnt = 1;

        // 進行スピード設定
        m_stConteCtrl.iSpd = 1;

        // 終了フラグOFF
        m_stConteCtrl.bEndFlg = false;

    }

    // 補間データ作成
    public void MakeInterpDat()
    {
        // Snapshot of the current blend for both views. At iCnt 15 and iAllCnt 60 the rate is
        // 0.25, so a C_EQL fPara1 going from 0 to 8 is stored as 2.
        float rate = (float)m_stConteCtrl.iCnt / (float)m_stConteCtrl.iAllCnt;

        CAM_DAT[] cd = new CAM_DAT[2];
        for (int i = 0; i < 2; ++i)
        {
            if (i == 0)
            {
                cd[0] = m_stDatCtrl.stPosP[0];
                cd[1] = m_stDatCtrl.stPosP[1];
            }
            else if (i == 1)
            {
                cd[0] = m_stDatCtrl.stPosR[0];
                cd[1] = m_stDatCtrl.stPosR[1];
            }
            else
            {
                Assertion.Assert(false);
            }
            // The easing comes from the destination point, matching CamConteSetView. The result is
            // marked C_SET so it counts as a resolved point.
            int mov = cd[1].eMove;
            m_stInterp[i] = cd[0];
            m_stInterp[i].fPara1 = CamInterpMoveType(cd[0].fPara1, cd[1].fPara1, mov, rate);
            m_stInterp[i].fPara2 = CamInterpMoveType(cd[0].fPara2, cd[1].fPara2, mov, rate);
            m_stInterp[i].fPara3 = CamInterpMoveType(cd[0].fPara3, cd[1].fPara3, mov, rate);
            m_stInterp[i].eCmd = C_SET;
        }
    }

    /// <summary>
    /// rate runs from 0 to 1 and every easing reaches f1 at 1. For f0 0, f1 10 and rate 0.5: C_EQL
    /// gives 5; C_ACL gives 10·(1−cos 45°) ≈ 2.93, slow then fast; C_DEC gives 10·sin 45° ≈ 7.07,
    /// fast then slow. Any other mov, C_MOVE_NON included, returns 0 rather than f0.
    /// </summary>
    public float CamInterpMoveType(float f0, float f1, int mov, float rate)
    {
        float diff = f1 - f0;
        switch (mov)
        {
            case C_EQL:
                return f0 + diff * rate;
            case C_ACL:
                return f0 + diff * (1 + Mathf.Sin(-1.570796f + 1.570796f * rate));
            case C_DEC:
                return f0 + diff * Mathf.Sin(1.570796f * rate);
        }
        return 0.0f;
    }

    //  コンテ実行(コンテ制御のみ)
    private void CamConteRead()
    {
        bool bBreakFlg = false;
        // コンテ制御以外はスルー
        if (m_stConteCtrl.eStatus != CC_STATE_READ)
        {
            return;
        }

        while (true)
        {
            // 命令格納
            int cmd = m_stConteCtrl.stOrderNow[m_stConteCtrl.RefIndex].eOrder;

            switch (cmd)
            {
                // テーブル設定関数実行
                case CC_ORDER_CALL:
                    CamCallDat(m_stConteCtrl.stOrderNow[m_stConteCtrl.RefIndex].iPara);
                    bBreakFlg = true;
                    break;
                // Loads the data table picked earlier by CC_ORDER_RAND and CC_ORDER_ADD.
                case CC_ORDER_RAND_CALL:
                    CamCallDat(m_iRand);
                    bBreakFlg = true;
                    break;
                case CC_ORDER_WAIT:
                    CamCallWait(m_stConteCtrl.stOrderNow[m_stConteCtrl.RefIndex].iPara);
                    bBreakFlg = true;
                    break;
                case CC_ORDER_CLEAR:
                    CamConteClear();
                    break;
                case CC_ORDER_BUF_CLEAR:
                    CamConteBufClear();
                    break;
                case CC_ORDER_EFF_CLEAR:
                    CamConteEffClear();
                    break;
                case CC_ORDER_RANK_SET:
                    CamConteRankSet();
                    break;
                case CC_ORDER_FIXRANK_SET:
                    CamConteFixedRankSet();
                    break;
                case CC_ORDER_UMABAN_SET:
                    CamConteUmabanSet();
                    break;
                case CC_ORDER_RAND:
                    m_iRand = Define.Rand(m_stConteCtrl.stOrderNow[m_stConteCtrl.RefIndex].iPara);
                    break;
                case CC_ORDER_ADD:
                    m_iRand += m_stConteCtrl.stOrderNow[m_stConteCtrl.RefIndex].iPara;
                    break;
                case CC_ORDER_END:
                    // With CC_LOOP, reading continues from the list start within this same call. A
                    // looping list therefore needs at least one CALL, RAND_CALL or WAIT, or this
                    // while never exits.
                    if (m_stConteCtrl.stOrderNow[m_stConteCtrl.RefIndex].iPara == CC_LOOP)
                    {
                        m_stConteCtrl.RefIndex = 0;
                    }
                    else
                    {
                        bBreakFlg = true;
                    }

                    // 終了フラグON
                    m_stConteCtrl.bEndFlg = true;
                    break;
                default:
                    Assertion.Assert(false);
                    break;
            }

            // カメラコンテ終了命令以外はデータ位置のインデックスを進める
            if (cmd != CC_ORDER_END)
            {
                m_stConteCtrl.RefIndex++;
            }

            if (bBreakFlg)
            {
                break;
            }

        }

        // ステータスを実行に設定
        m_stConteCtrl.eStatus = CC_STATE_EXEC;
    }

    // カメラデータ作成
    private void CamCallDat(int cam_dat_no)
    {
        // 参照するテーブルをポインタで指示
        CAM_DAT[] cd = camdat.camdat_table[cam_dat_no];

        bool bExitLoopFlg = false;
        bool bInitFlg = false;

        m_stConteCtrl.iDatNo = cam_dat_no;
        int index = 0;
        while (true)
        {
            // 視点数分繰り返して判定１回eCmd
            // eCmdがC_POS,C_ROT,C_VTLのときは追加演算の初期化を行う
            int dat = cd[index].eCmd;
            // C_POS, C_ROT and C_VTL equal 0, 1 and 2, so this test matches eCmd C_SET, C_PAN and
            // C_MOV. The first positional entry in a table resets both views' point counts and pan
            // flags, once.
            if ((dat == C_POS) || (dat == C_ROT) || (dat == C_VTL))
            {
                if (!bInitFlg)
                {
                    m_stDatCtrl.iDatNum[C_VP] = 0;
                    m_stDatCtrl.iDatNum[C_VR] = 0;
                    m_stDatCtrl.bPanFlg[C_VP] = false;
                    m_stDatCtrl.bPanFlg[C_VR] = false;
                    bInitFlg = true;
                }
            }
            switch (dat)
            {
                // C_POS equals C_SET, so this case takes C_SET and C_PAN. Filling every slot makes
                // slot 1 equal slot 0 when no C_MOV follows, which gives a static shot.
                case C_POS:
                case C_PAN:
                    // Any eView other than C_VP is treated as the target.
                    if (cd[index].eView == C_VP)
                    {
                        for (int i = 0; i < CAMPOS_MAX; ++i)
                        {
                            m_stDatCtrl.stPosP[i].Copy(cd[index]);
                        }

                        // A pan flag makes CamConteSetView compute this view only at iCnt 0 and
                        // then leave it frozen for the rest of the data.
                        if (dat == C_PAN)
                        {
                            m_stDatCtrl.bPanFlg[C_VP] = true;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < CAMPOS_MAX; ++i)
                        {
                            m_stDatCtrl.stPosR[i].Copy(cd[index]);
                        }

                        if (dat == C_PAN)
                        {
                            m_stDatCtrl.bPanFlg[C_VR] = true;
                        }
                    }
                    break;
                case C_MOV:
                    if (cd[index].eView == C_VP)
                    {
                        // On the first move of a table, slot 1 still holds the previous
                        // destination, or the point just set. Copying it into slot 0 makes the
                        // move start there.
                        if (m_stDatCtrl.iDatNum[C_VP] == 0)
                        {
                            m_stDatCtrl.stPosP[m_stDatCtrl.iDatNum[C_VP]].Copy(m_stDatCtrl.stPosP[m_stDatCtrl.iDatNum[C_VP] + 1]);
                        }
                        // The move's destination goes into slot 1. Further C_MOV entries fill
                        // slots 2 onward, which playback does not read.
                        m_stDatCtrl.iDatNum[C_VP]++;
                        m_stDatCtrl.stPosP[m_stDatCtrl.iDatNum[C_VP]].Copy(cd[index]);
                    }
                    else
                    {
                        if (m_stDatCtrl.iDatNum[C_VR] == 0)
                        {
                            m_stDatCtrl.stPosR[m_stDatCtrl.iDatNum[C_VR]].Copy(m_stDatCtrl.stPosR[m_stDatCtrl.iDatNum[C_VR] + 1]);
                        }
                        m_stDatCtrl.iDatNum[C_VR]++;
                        m_stDatCtrl.stPosR[m_stDatCtrl.iDatNum[C_VR]].Copy(cd[index]);
                    }
                    break;
                // The roll restarts from count 0 and runs from fPara1 to fPara2 over iCnt frames
                // with the entry's easing.
                case C_ROL:
                    m_stRol.bFlg = true;
                    m_stRol.eMoveType = cd[index].eMove;
                    m_stRol.iCnt = 0;
                    m_stRol.iAllCnt = cd[index].iCnt;
                    m_stRol.fPara1 = cd[index].fPara1;
                    m_stRol.fPara2 = cd[index].fPara2;
                    m_stRol.fPara3 = 0f;
                    break;
                case C_PRJ:
                    m_stPrj.bFlg = true;
                    m_stPrj.eMoveType = cd[index].eMove;
                    m_stPrj.iCnt = 0;
                    m_stPrj.iAllCnt = cd[index].iCnt;
                    // A negative start means "continue from the previous end": the old fPara2 is
                    // taken before the next line overwrites it, so successive zooms chain without
                    // a jump.
                    if (0f > cd[index].fPara1)
                    {
                        m_stPrj.fPara1 = m_stPrj.fPara2;
                    }
                    else
                    {
                        m_stPrj.fPara1 = cd[index].fPara1;
                    }
                    m_stPrj.fPara2 = cd[index].fPara2;
                    m_stPrj.fPara3 = 0f;
                    break;
                case C_BLR:
                    m_stBlur.bFlg = true;
                    m_stBlur.eMoveType = cd[index].eMove;
                    m_stBlur.iCnt = 0;
                    m_stBlur.iAllCnt = cd[index].iCnt;
                    m_stBlur.fPara1 = cd[index].fPara1;
                    m_stBlur.fPara2 = cd[index].fPara2;
                    m_stBlur.fPara3 = 0f;
                    break;
                // No easing; fPara3 holds the frame delay before shaking begins, which
                // CamConteSetView compares against the effect counter.
                case C_QUK:
                    m_stQuake.bFlg = true;
                    m_stQuake.eMoveType = C_MOVE_NON;
                    m_stQuake.iCnt = 0;
                    m_stQuake.iAllCnt = cd[index].iCnt;
                    m_stQuake.fPara1 = cd[index].fPara1;
                    m_stQuake.fPara2 = cd[index].fPara2;
                    m_stQuake.fPara3 = cd[index].fPara3;
                    break;
                case C_END:
                    // 引数が入っている場合はコンテ制御が終了するまでの時間
                    if (0 < cd[index].iCnt)
                    {
                        m_stConteCtrl.iAllCnt = cd[index].iCnt;
                        m_stConteCtrl.iCnt = 0;
                    }
                    bExitLoopFlg = true;
                    break;
                default:
                    Assertion.Assert(false);
                    break;
            }

            if (bExitLoopFlg)
            {
                break;
            }

            index++;
        }
    }

    // カメラ位置設定
    private void CamCallWait(int cnt)
    {
        m_stConteCtrl.iCnt = 0;
        m_stConteCtrl.iAllCnt = cnt;

        // インターバルなし
        m_stDatCtrl.stPosP[1].eCmd = C_SET;
        m_stDatCtrl.stPosR[1].eCmd = C_SET;
        m_stDatCtrl.stPosP[0].Copy(m_stDatCtrl.stPosP[1]);
        m_stDatCtrl.stPosR[0].Copy(m_stDatCtrl.stPosR[1]);
    }

    /// <summary>
    /// Resets the search buffer and the effects together.
    /// </summary>
    private void CamConteClear()
    {
        CamConteBufClear();
        CamConteEffClear();
    }

    /// <summary>
    /// Zeroes m_iRand and the slots of non-cancelled horses; cancelled slots keep their values.
    /// </summary>
    private void CamConteBufClear()
    {
        m_iRand = 0;
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if (m_inGene.isCancel(i))
            {
                continue;
            }
            m_iBuf[i] = 0;
        }
    }

    /// <summary>
    /// Stops every effect and resets roll and field of view to 0, so the next SetCamData sends 0
    /// for both.
    /// </summary>
    private void CamConteEffClear()
    {
        m_stRol.bFlg = false;
        m_fRotZ = 0f;
        m_stPrj.bFlg = false;
        m_fPrj = 0.0f;
        m_stBlur.bFlg = false;
        m_stQuake.bFlg = false;
    }

    /// <summary>
    /// Slot i receives horse i's current rank from CHorseMove.
    /// </summary>
    public void CamConteRankSet()
    {
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if (m_inGene.isCancel(i))
            {
                continue;
            }
            m_iBuf[i] = CHorseMove.Instance().GetRank(i);
        }
        return;
    }

    /// <summary>
    /// Slot i receives horse i's result rank from the race init data, so it does not change during
    /// the race.
    /// </summary>
    public void CamConteFixedRankSet()
    {
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if (m_inGene.isCancel(i))
            {
                continue;
            }
            m_iBuf[i] = m_inInitData.GetResultRank(i);
        }
    }

    /// <summary>
    /// Slot i receives i. GetCamReplaceEntryID then returns the slot value for C_BUF_1 to C_BUF_13,
    /// so C_BUF_n picks horse index n−1.
    /// </summary>
    public void CamConteUmabanSet()
    {
        for (int i = 0; i < m_inGene.GetHorseNum(); i++)
        {
            if (m_inGene.isCancel(i))
            {
                continue;
            }
            m_iBuf[i] = i; // 初期配置順が馬番順になっている
        }
    }

    /// <summary>
    /// Writes one slot directly; index must lie in 0..17.
    /// </summary>
    public void CamConteAppointSet(int index, int val)
    {
        m_iBuf[index] = val;
    }

    // 補間データ取得
    private void GetInterpDat(int view)
    {
        if (view == C_VP)
        {
            m_stDatCtrl.stPosP[C_POS].Copy(m_stInterp[view]);
        }
        else
        {
            m_stDatCtrl.stPosR[C_POS].Copy(m_stInterp[view]);
        }
    }

    // カメラコンテ実行
    private void CamConteExec()
    {
        // カメラコンテのY軸回転情報(直接加算用)取得および現在値(直接参照用)の取得入力込み
        // UpdateCourse()の中でカメラコンテの前に退避しているのでカメラコンテ中で行うのはまずい
        m_fInputRotY = AdjustRotYby(0.0f);
        m_fRotY = CMathLib.RadianCorrect(m_fInputRotY);

        // コンテ実行中の場合
        if (m_stConteCtrl.eStatus == CC_STATE_EXEC)
        {
            CamConteSetView();
        }

        // スピード分『だけ』進行処理を行う
        m_stConteCtrl.iCnt += m_stConteCtrl.iSpd;
        // 終了時間まで経過した場合
        if (m_stConteCtrl.iCnt > m_stConteCtrl.iAllCnt)
        {
            m_stConteCtrl.eStatus = CC_STATE_READ;
            m_stConteCtrl.iCnt = m_stConteCtrl.iAllCnt;
        }

        // ロール軸回転のチェック
        CamConteAddCnt(ref m_stRol, m_stConteCtrl.iSpd);
        CamConteAddCnt(ref m_stPrj, m_stConteCtrl.iSpd);
        CamConteAddCnt(ref m_stBlur, m_stConteCtrl.iSpd);
        CamConteAddCnt(ref m_stQuake, m_stConteCtrl.iSpd);
    }

    // カメラコンテのY軸回転情報(直接加算用)取得および現在値(直接参照用)の取得
    private float AdjustRotYby(float rot_y)
    {
        if (m_inGene.isReplay() || m_inGene.isPhoto() || m_inGene.isResult())
        {
            return 0.0f;
        }

        if (System.Math.Abs(m_fRotY - rot_y) < CCamConte.ROT_Y_CNG_VAL)
        {
            return rot_y;
        }

        // 最前列を向かせるための回転
        float rot = m_fRotY;
        float rot_val = 0.0f;
        float diff_rot = rot - rot_y;

        // 見す学的に最前列と逆方向を向いていたらゆっくり回転させる
        if ((0 < diff_rot && diff_rot <= 3.141592f) || (diff_rot < -1 * 3.141592f))
        {
            rot_val = -1 * ROT_Y_CNG_VAL;
        }
        else
        {
            rot_val = ROT_Y_CNG_VAL;
        }

        rot += rot_val;
        rot = CMathLib.RadianCorrect(rot);

        m_fPointRotate = rot;

        return rot;
    }

    // カメラ位置設定
    private void CamConteSetView()
    {
        // 一時的な座標設定用
        m_tmpCamDat.Clear();
        m_vTmpVec.Set(0.0f, 0.0f, 0.0f, 0.0f);

        m_vTmpVec0.Set(0.0f, 0.0f, 0.0f, 0.0f);
        m_vTmpVec1.Set(0.0f, 0.0f, 0.0f, 0.0f);

        // 視点・注視点をそれぞれ
        for (int view = 0; view < 2; ++view)
        {
            // A panned view keeps the position computed at iCnt 0; its m_vecView is left untouched
            // after that.
            if (m_stDatCtrl.bPanFlg[view] && (m_stConteCtrl.iCnt > 0))
            {
                continue;
            }
            if (view == CCamConte.C_VP)
            {
                m_cdat[0].Copy(m_stDatCtrl.stPosP[0]);
                m_cdat[1].Copy(m_stDatCtrl.stPosP[1]);
            }
            else if (view == CCamConte.C_VR)
            {
                m_cdat[0].Copy(m_stDatCtrl.stPosR[0]);
                m_cdat[1].Copy(m_stDatCtrl.stPosR[1]);
            }
            else
            {
                Assertion.Assert(false);
            }

            // 座標の指示方法確定
            int appoint = m_cdat[0].eAppoint;
            if (m_cdat[1].eAppoint != appoint)
            {
                appoint = C_POS;	// 補間の指定が異なる場合は無理矢理統一
            }
            if ((appoint == C_ROT) && (m_cdat[0].eAppoint != m_cdat[1].eAppoint))
            {
                appoint = C_POS;	// 回転の指定は両方合致していないと使えない
            }

            // 指示に基づいて座標設定
            int mov = m_cdat[1].eMove;

            // Both counts zero gives 0/0, which is NaN, and is treated as the start of the move.
            float rate = (float)m_stConteCtrl.iCnt / (float)m_stConteCtrl.iAllCnt;
            if (float.IsNaN(rate))
            {
                rate = 0.0f;
            }

            switch (appoint)
            {
                // 座標指定
                case C_POS:
                    CamCalcVec(ref m_vTmpVec0, ref m_cdat[0], view);	// from
                    CamCalcVec(ref m_vTmpVec1, ref m_cdat[1], view);	// to
                    CamInterpPos(ref m_vTmpVec, m_vTmpVec0, m_vTmpVec1, mov, rate);
                    break;

                // 回転指定
                case C_ROT:
                    CamInterpRot(ref m_tmpCamDat, ref m_cdat[0], ref m_cdat[1], mov, rate);
                    CamCalcVec(ref m_vTmpVec, ref m_tmpCamDat, view);
                    break;

                // バーチャル指定
                case C_VTL:
                    CamInterpVtl(ref m_tmpCamDat, ref m_cdat[0], ref m_cdat[1], mov, rate);
                    CamCalcVec(ref m_vTmpVec, ref m_tmpCamDat, view);
                    break;

                case C_APPOINT_NON:
                default:
                    Assertion.Assert(false);
                    break;
            }

            // The computed position is kept only when that view's conte control is enabled.
            if (view == C_VP)
            {
                if (m_bConteActiveFlg[C_VP])
                {
                    CMathLib.CopyVector(ref m_vecViewP, m_vTmpVec);
                }
            }
            else if (view == C_VR)
            {
                if (m_bConteActiveFlg[C_VR])
                {
                    CMathLib.CopyVector(ref m_vecViewR, m_vTmpVec);
                }
            }
            else
            {
                Assertion.Assert(false);
            }
        }

        // ロール軸回転
        if (m_stRol.bFlg)
        {
            if (m_stRol.iAllCnt == 0)
            {
                Assertion.Assert(false);
            }

            float rate = (float)m_stRol.iCnt / (float)m_stRol.iAllCnt;
            float rot_z = CamInterpMoveType(m_stRol.fPara1, m_stRol.fPara2, m_stRol.eMoveType, rate);

            // 大きすぎたら戻す
            rot_z = rot_z % 6.283184f;
            if (rot_z > 3.141592f)
            {
                rot_z -= 6.283184f;
            }
            if (rot_z < -1 * 3.141592f)
            {
                rot_z += 6.283184f;
            }
            m_fRotZ = rot_z;
        }

        if (m_stPrj.bFlg)
        {
            if (m_stPrj.iAllCnt == 0)
            {
                Assertion.Assert(false);
            }

            float rate = (float)m_stPrj.iCnt / (float)m_stPrj.iAllCnt;
            // The eased value is turned into an angle through acos and then into degrees. An eased
            // value of 0 gives cosx 0, acos π/2, so 90 degrees. Values large enough to push cosx
            // past 1 make Math.Acos return NaN.
            float fovy = CamInterpMoveType(m_stPrj.fPara1, m_stPrj.fPara2, m_stPrj.eMoveType, rate);

            // 当る辺との関係から、FOVから画角（横60mを撮影するための縦方向の広さ）を計算
            float cosx = (float)(fovy / System.Math.Sqrt(fovy * fovy + 4194304.0f)) * 2;
            m_fPrj = (float)System.Math.Acos(cosx);
            m_fPrj = Define.R2D(m_fPrj);
        }

        // The shake touches only the eye, and only once the effect counter reaches the delay in
        // fPara3, truncated to int.
        if (m_stQuake.bFlg)
        {
            if (m_stQuake.iCnt >= (int)m_stQuake.fPara3)
            {
                Vector4 vCng = Vector4.zero;
                m_vTmpVec0.Set(0.0f, 0.0f, 0.0f, 0.0f);
                m_vTmpVec1.Set(0.0f, 0.0f, 0.0f, 0.0f);

                CamMakeQuake(ref m_vTmpVec0, ref m_vTmpVec1);
                CMathLib.CopyVector(ref vCng, m_vecViewP);
                CMathLib.AddVector(ref vCng, vCng, m_vTmpVec0);
                CMathLib.AddVector(ref vCng, vCng, m_vTmpVec1);
                CMathLib.CopyVector(ref m_vecViewP, vCng);
            }
        }

        // カメラレイヤの設定関数を実行する
        SetCamData();
    }

    // カメラ演算用ベクトル取得
    private void CamCalcVec(ref Vector4 vec, ref CAM_DAT cd, int view)
    {
        switch (cd.eAppoint)
        {
            case C_POS:
                CamCalcVec_Pos(ref vec, ref cd, view);
                break;

            case C_ROT:
                CamCalcVec_Rot(ref vec, ref cd);
                break;

            case C_VTL:
                CamCalcVec_Vtl(ref vec, ref cd);
                break;

            case C_APPOINT_NON:
            default:
                Assertion.Assert(false);
                return;
        }
    }

    // カメラ演算用ベクトル取得＿座標指示
    private void CamCalcVec_Pos(ref Vector4 vec, ref CAM_DAT cd, int view)
    {
        Vector4 vTmp = Vector4.zero;
        Vector4 vZ = Vector4.zero;
        Vector4 vX = Vector4.zero;
        Vector4 vX_org = Vector4.zero;
        Vector4 vZ_org = Vector4.zero;
        Vector4 vTmpX = Vector4.zero;
        Vector4 vTmpZ = Vector4.zero;

        // 基準座標の決定
        int obj = cd.eObject;
        GetCamBaseTrans(ref vTmp, obj);
        GetCamBaseZVector(ref vZ, obj);
        GetCamBaseXVector(ref vX, obj);

        // Ｙ軸回転をかけて実際のカメラ位置を作る
        CMathLib.CopyVector(ref vX_org, vX);
        CMathLib.CopyVector(ref vZ_org, vZ);
        // Rotating both axes by m_fRotY turns the whole offset around the reference point.
        CMathLib.GetRotVectorY(ref vX, vX_org, m_fRotY);
        CMathLib.GetRotVectorY(ref vZ, vZ_org, m_fRotY);

        // 演算開始
        CMathLib.CopyVector(ref vec, vTmp);

        // 高さはそのまま足す
        vec.y -= cd.fPara2;					// Y座標はそのまま加算
        vec.y += m_fOffY[view];				// 指定Ｙ補正

        // Ｘ軸回転フラグによって補正値を変える
        int rot_flg = m_inInitData.GetRotateInfo();
        float val_x = -1 * rotArray[rot_flg] * m_fOffX[view];

        // Ｘ位置を正しい方向に合わせてから座標に足す
        CMathLib.ScaleVector(ref vTmpX, vX, cd.fPara1 + val_x); 	// fPara は横移動のオフセット
        CMathLib.ScaleVector(ref vTmpZ, vZ, cd.fPara3);				// fPara3 前後に移動のオフセット

        // ２つ合成
        CMathLib.AddVector(ref vTmpX, vTmpX, vTmpZ);
        CMathLib.AddVector(ref vec, vec, vTmpX);
    }

    // カメラ演算用ベクトル取得＿回転指示
    private void CamCalcVec_Rot(ref Vector4 vec, ref CAM_DAT cd)
    {
        Vector4 vTmp = Vector4.zero;
        Vector4 vZ = Vector4.zero;
        Vector4 vOut = Vector4.zero;

        // 基準座標の決定
        int obj = cd.eObject;
        GetCamBaseTrans(ref vTmp, obj);
        GetCamBaseZVector(ref vZ, obj);

        int rot_flg = m_inInitData.GetRotateInfo();

        CMathLib.CopyVector(ref vec, vTmp);
        CMathLib.GetRotVectorY(ref vOut, vZ, -1 * cd.fPara1 * rotArray[rot_flg]);
        CMathLib.ScaleVector(ref vOut, vOut, cd.fPara2);
        CMathLib.AddVector(ref vec, vec, vOut);
        vec.y += cd.fPara3;
    }

    // カメラ演算用ベクトル取得＿バーチャル指示
    private void CamCalcVec_Vtl(ref Vector4 vec, ref CAM_DAT cd)
    {
        CPathData.PathInfo path_info = new CPathData.PathInfo();
        Vector4 vTmp = Vector4.zero;

        Vector4 vVtl = Vector4.zero;
        // fPara3 is a distance along the course; negative values are clamped to 0.
        float new_dist = cd.fPara3;

        if (0.0f > new_dist)
        {
            new_dist = 0.0f;
        }

        // Fills path_info with the course section and spline position at that distance, which the
        // Bezier calls below read.
        m_inPathData.UpdateSectInfo(ref path_info, new_dist);

        // 伸縮座標を基準にカメラ位置を算出
        CMathLib.GetBezierPos2D(ref vec, path_info.link.data.bezier_point, path_info.now_spline);
        CMathLib.GetBezierCurve2D(ref vVtl, path_info.link.data.bezier_point, path_info.now_spline);
        vec.y = -1.0f * m_inPathData.GetCrsHeight(path_info.link.data, path_info.now_spline);

        // Ｘ軸回転フラグによって回転方向を変える
        int rot_flg = m_inInitData.GetRotateInfo();

        // カメラに対して直角方向へ少しずらす
        CMathLib.GetRotVectorY(ref vTmp, vVtl, 1.570796f * rotArray[rot_flg]);
        CMathLib.ScaleVector(ref vTmp, vTmp, cd.fPara1);		// fPara は横移動のオフセット
        CMathLib.AddVector(ref vec, vec, vTmp);
        vec.y -= cd.fPara2;						// fPara2 は高さのオフセット

        // wは便宜上1で
        vec.w = 1.0f;
    }

    // 補間計算_座標移動
    private void CamInterpPos(ref Vector4 vec, Vector4 vec0, Vector4 vec1, int mov, float rate)
    {
        vec.x = CamInterpMoveType(vec0.x, vec1.x, mov, rate);
        vec.y = CamInterpMoveType(vec0.y, vec1.y, mov, rate);
        vec.z = CamInterpMoveType(vec0.z, vec1.z, mov, rate);
        vec.w = 1.0f;
    }

    // 補間計算_回転
    private void CamInterpRot(ref CAM_DAT cd, ref CAM_DAT cd0, ref CAM_DAT cd1, int mov, float rate)
    {
        cd.Copy(cd1);
        cd.fPara1 = CamInterpMoveType(cd0.fPara1, cd1.fPara1, mov, rate);
        cd.fPara2 = CamInterpMoveType(cd0.fPara2, cd1.fPara2, mov, rate);
        cd.fPara3 = CamInterpMoveType(cd0.fPara3, cd1.fPara3, mov, rate);
    }

    // 補間計算_VTL
    private void CamInterpVtl(ref CAM_DAT cd, ref CAM_DAT cd0, ref CAM_DAT cd1, int mov, float rate)
    {
        cd.Copy(cd0);

        // 基準オブジェクト判定
        int obj0 = cd0.eObject;
        int obj1 = cd1.eObject;

        // Ｘ補正値は敷幅に足す
        float fpara10 = GetCamBaseWidth(obj0) + cd0.fPara1;
        float fpara11 = GetCamBaseWidth(obj1) + cd1.fPara1;
        cd.fPara1 = CamInterpMoveType(fpara10, fpara11, mov, rate);

        // Ｙ補正値は高さに足す
        float fpara20 = GetCamBaseHeight(obj0) + cd0.fPara2;
        float fpara21 = GetCamBaseHeight(obj1) + cd1.fPara2;
        cd.fPara2 = CamInterpMoveType(fpara20, fpara21, mov, rate);

        // Ｚ補正値はコース上の距離に足す
        float fpara30 = GetCamBaseDist(obj0) + cd0.fPara3;
        float fpara31 = GetCamBaseDist(obj1) + cd1.fPara3;
        // Example: start C_ABS with fPara3 100 and destination C_GOAL with fPara3 −20 give a
        // linear midpoint of (100 + GetDist() − 20) / 2.
        cd.fPara3 = CamInterpMoveType(fpara30, fpara31, mov, rate);
    }

    // 基準コース敷幅取得
    private float GetCamBaseWidth(int obj)
    {
        float fVal = 0.0f;
        int entry_id = 0;

        // バッファ固定○○
        if ((C_BUF_1 <= obj) && (obj <= C_BUF_18))
        {
            // For buffer codes GetCamReplaceEntryID picks the id from the object code itself; its
            // horse_no argument only matters for C_BUF_MID and C_BUF_OUT.
            entry_id = GetCamReplaceEntryID(obj, m_iBuf[obj - C_BUF_1]);
            return CHorseMove.Instance().GetX_far(entry_id);
        }

        switch (obj)
        {
            // オブジェクトから取得
            case C_PLAYER:
                fVal = CHorseMove.Instance().GetX_far(m_inInitData.GetPlayerID());
                break;
            case C_WIN_PLAYER:
            // C_GOAL_UMA uses the final first-place horse here, the same as C_WIN_PLAYER.
            case C_GOAL_UMA:
                fVal = CHorseMove.Instance().GetX_far(m_inGene.GetHorseNoFromFinalRank(0));
                break;

            // ゼロで来てほしいオブジェクト等
            case C_ABS:
            case C_GOAL:
            case C_BAGUN_TOP:
            case C_BAGUN_MID:
            case C_BAGUN_LAST:
                fVal = 0.0f;
                break;

            // 最内
            case C_GOAL_EDGE:
                fVal = (float)m_inInitData.GetCourseAxis();
                break;
            // ゴールに一番近い外側
            case C_GOAL_OUT:
                fVal = GetCamGoalHorseX_far();
                break;

            case C_BUF_MID:
                {
                    // With 9 non-cancelled horses, C_BUF_MID reads slot 4 and C_BUF_OUT reads slot
                    // 8.
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum / 2];
                    entry_id = GetCamReplaceEntryID(obj, uma_buffer);
                    fVal = CHorseMove.Instance().GetX_far(entry_id);
                }
                break;

            case C_BUF_OUT:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum - 1];
                    entry_id = GetCamReplaceEntryID(obj, uma_buffer);
                    fVal = CHorseMove.Instance().GetX_far(entry_id);
                }
                break;
            case C_OBJECT_NON:
                fVal = 0.0f;
                break;
            default:
                fVal = 0.0f;
                break;
        }

        return fVal;
    }

    // 基準コース高さ取得
    private float GetCamBaseHeight(int obj)
    {
        obj = 0;

        // 現在高さ情報なし
        return 0.0f;
    }

    // 基準コース距離取得
    private float GetCamBaseDist(int obj)
    {
        float fVal = 0.0f;
        int entry_id = 0;

        // バッファ固定○○
        if ((C_BUF_1 <= obj) && (obj <= C_BUF_18))
        {
            entry_id = GetCamReplaceEntryID(obj, m_iBuf[obj - C_BUF_1]);
            return CHorseMove.Instance().GetDist(entry_id);
        }

        switch (obj)
        {
            // オブジェクトから取得
            case C_PLAYER:
                fVal = CHorseMove.Instance().GetDist(m_inInitData.GetPlayerID());
                break;
            case C_WIN_PLAYER:
                fVal = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromFinalRank(0));
                break;

            // ゼロで来てほしいオブジェクト
            case C_ABS:
                fVal = 0.0f;
                break;

            // ゴール直前の馬等
            case C_GOAL:
            case C_GOAL_UMA:
            case C_GOAL_EDGE:
            case C_GOAL_OUT:
                fVal = m_inInitData.GetDist();
                break;

            // 先頭,中間,最後尾の馬
            case C_BAGUN_TOP:
                // GetCamReplaceEntryID recomputes the leader for C_BAGUN_TOP, so the rank lookup
                // passed in does not decide the id.
                entry_id = GetCamReplaceEntryID(obj, m_inGene.GetHorseNoFromRank(0));
                fVal = CHorseMove.Instance().GetDist(entry_id);
                break;
            case C_BAGUN_MID:
                // With 10 non-cancelled horses, the middle is rank index 5 and the last is rank
                // index 9.
                entry_id = GetCamReplaceEntryID(obj, m_inGene.GetHorseNoFromRank(m_inGene.GetHorseNumExcCancel() / 2));
                fVal = CHorseMove.Instance().GetDist(entry_id);
                break;
            case C_BAGUN_LAST:
                entry_id = GetCamReplaceEntryID(obj, m_inGene.GetHorseNoFromRank(m_inGene.GetHorseNumExcCancel() - 1));
                fVal = CHorseMove.Instance().GetDist(entry_id);
                break;

            case C_BUF_MID:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum / 2];
                    entry_id = GetCamReplaceEntryID(obj, uma_buffer);
                    fVal = CHorseMove.Instance().GetDist(entry_id);
                }
                break;
            case C_BUF_OUT:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum - 1];
                    entry_id = GetCamReplaceEntryID(obj, uma_buffer);
                    fVal = CHorseMove.Instance().GetDist(entry_id);
                }
                break;
            case C_OBJECT_NON:
                fVal = 0.0f;
                break;
            default:
                fVal = 0.0f;
                break;
        }
        return fVal;
    }

    // 基準Ｘベクトル取得
    private void GetCamBaseXVector(ref Vector4 vec, int obj)
    {
        int entry_id = 0;
        Vector4 vTmp = Vector4.zero;

        // バッファ固定○○
        if ((C_BUF_1 <= obj) && (obj <= C_BUF_18))
        {
            entry_id = GetCamReplaceEntryID(obj, m_iBuf[obj - C_BUF_1]);
            GetHorseXVector(ref vTmp, entry_id);
            CMathLib.CopyVector(ref vec, vTmp);
            return;
        }

        switch (obj)
        {
            case C_PLAYER:
                GetHorseXVector(ref vTmp, m_inInitData.GetPlayerID());
                CMathLib.CopyVector(ref vec, vTmp);
                break;

            case C_WIN_PLAYER:
                GetHorseXVector(ref vTmp, m_inGene.GetHorseNoFromFinalRank(0));
                CMathLib.CopyVector(ref vec, vTmp);
                break;

            case C_ABS:
            case C_GOAL:
                CMathLib.SetVector(ref vec, 1.0f, 0.0f, 0.0f, 1.0f);
                break;

            case C_BUF_MID:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum / 2];
                    entry_id = GetCamReplaceEntryID(obj, uma_buffer);
                    GetHorseXVector(ref vTmp, entry_id);
                    CMathLib.CopyVector(ref vec, vTmp);
                }
                break;

            case C_BUF_OUT:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum - 1];
                    // Uses the slot value directly, the same id GetCamReplaceEntryID returns for
                    // C_BUF_OUT.
                    GetHorseXVector(ref vTmp, uma_buffer);
                    CMathLib.CopyVector(ref vec, vTmp);
                    break;
                }
            case C_OBJECT_NON:
            case C_GOAL_UMA:
            case C_GOAL_EDGE:
            case C_GOAL_OUT:
            case C_BAGUN_TOP:
            case C_BAGUN_MID:
            case C_BAGUN_LAST:
            default:
                break;
        }
    }

    /// <summary>
    /// In the paddock nothing is written, so the caller's zero vector stays.
    /// </summary>
    private void GetHorseXVector(ref Vector4 vec, int horse_no)
    {
        if (!m_inGene.isPaddock())
        {
            m_inHorseRender.GetX_Vector(ref vec, horse_no);
        }
    }

    // 基準Ｚベクトル取得
    private void GetCamBaseZVector(ref Vector4 vec, int obj)
    {
        int entry_id = 0;
        Vector4 vTmp = Vector4.zero;

        // バッファ固定○○
        if ((C_BUF_1 <= obj) && (obj <= C_BUF_18))
        {
            entry_id = GetCamReplaceEntryID(obj, m_iBuf[obj - C_BUF_1]);
            GetHorseZVector(ref vTmp, entry_id);
            CMathLib.CopyVector(ref vec, vTmp);
            return;
        }

        switch (obj)
        {
            case C_PLAYER:
                GetHorseZVector(ref vTmp, m_inInitData.GetPlayerID());
                CMathLib.CopyVector(ref vec, vTmp);
                break;

            case C_WIN_PLAYER:
                GetHorseZVector(ref vTmp, m_inGene.GetHorseNoFromFinalRank(0));
                CMathLib.CopyVector(ref vec, vTmp);
                break;

            case C_ABS:
            case C_GOAL:
                CMathLib.SetVector(ref vec, 0.0f, 0.0f, 1.0f, 1.0f);
                break;

            case C_BUF_MID:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum / 2];
                    entry_id = GetCamReplaceEntryID(obj, uma_buffer);
                    GetHorseZVector(ref vTmp, entry_id);
                    CMathLib.CopyVector(ref vec, vTmp);
                    break;
                }
            case C_BUF_OUT:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum - 1];
                    GetHorseZVector(ref vTmp, uma_buffer);
                    CMathLib.CopyVector(ref vec, vTmp);
                    break;
                }
            case C_OBJECT_NON:
            case C_GOAL_UMA:
            case C_GOAL_EDGE:
            case C_GOAL_OUT:
            case C_BAGUN_TOP:
            case C_BAGUN_MID:
            case C_BAGUN_LAST:
            default:
                break;
        }
    }

    private void GetHorseZVector(ref Vector4 vec, int horse_no)
    {
        if (!m_inGene.isPaddock())
        {
            m_inHorseRender.GetZ_Vector(ref vec, horse_no);
        }
    }

    // 基準座標取得
    private void GetCamBaseTrans(ref Vector4 vec, int obj)
    {
        int entry_id = 0;
        Vector4 vTmp = Vector4.zero;

        // バッファ固定○○
        if ((C_BUF_1 <= obj) && (obj <= C_BUF_18))
        {
            entry_id = GetCamReplaceEntryID(obj, m_iBuf[obj - C_BUF_1]);
            GetHorseTrans(ref vTmp, entry_id);
            CMathLib.CopyVector(ref vec, vTmp);
            return;
        }

        switch (obj)
        {
            case C_PLAYER:
                GetHorseTrans(ref vTmp, m_inInitData.GetPlayerID());
                CMathLib.CopyVector(ref vec, vTmp);
                break;

            case C_WIN_PLAYER:
                GetHorseTrans(ref vTmp, m_inGene.GetHorseNoFromFinalRank(0));
                CMathLib.CopyVector(ref vec, vTmp);
                break;

            case C_ABS:
            case C_GOAL:
            case C_GOAL_UMA:
            case C_GOAL_EDGE:
            case C_GOAL_OUT:
            case C_BAGUN_TOP:
            case C_BAGUN_MID:
            case C_BAGUN_LAST:
                CMathLib.SetVector(ref vec, 0.0f, 0.0f, 0.0f, 1.0f);
                break;

            case C_BUF_MID:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum / 2];
                    entry_id = GetCamReplaceEntryID(obj, uma_buffer);
                    GetHorseTrans(ref vTmp, entry_id);
                    CMathLib.CopyVector(ref vec, vTmp);
                    break;
                }
            case C_BUF_OUT:
                {
                    int horsenum = m_inGene.GetHorseNumExcCancel();
                    int uma_buffer = m_iBuf[horsenum - 1];
                    GetHorseTrans(ref vTmp, uma_buffer);
                    CMathLib.CopyVector(ref vec, vTmp);
                    break;
                }
            case C_OBJECT_NON:
            default:
                break;
        }
    }

    private void GetHorseTrans(ref Vector4 vec, int horse_no)
    {
        if (!m_inGene.isPaddock())
        {
            m_inHorseRender.GetTrans(ref vec, horse_no);
        }
    }

    // 置き換えルール取得
    private int GetCamReplaceEntryID(int obj, int horse_no)
    {
        int entry_id = 0;

        switch (obj)
        {
            case C_PLAYER:
            case C_WIN_PLAYER:
            case C_GOAL:
            case C_GOAL_UMA:
            case C_GOAL_EDGE:
            case C_GOAL_OUT:
                Assertion.Assert(false);
                break;

            // 先頭
            case C_BAGUN_TOP:
                entry_id = m_inGene.GetHorseNoFromRank(0);
                break;

            // 中間
            case C_BAGUN_MID:
                entry_id = m_inGene.GetHorseNoFromRank(m_inGene.GetHorseNumExcCancel() / 2);
                break;

            // 最後尾
            case C_BAGUN_LAST:
                entry_id = m_inGene.GetHorseNoFromRank(m_inGene.GetHorseNumExcCancel() - 1);
                break;

            // C_BUF_1 to C_BUF_13 map to slots 0 to 12.
            case C_BUF_1:
                entry_id = m_iBuf[0];
                break;
            case C_BUF_2:
                entry_id = m_iBuf[1];
                break;
            case C_BUF_3:
                entry_id = m_iBuf[2];
                break;
            case C_BUF_4:
                entry_id = m_iBuf[3];
                break;
            case C_BUF_5:
                entry_id = m_iBuf[4];
                break;
            case C_BUF_6:
                entry_id = m_iBuf[5];
                break;
            case C_BUF_7:
                entry_id = m_iBuf[6];
                break;
            case C_BUF_8:
                entry_id = m_iBuf[7];
                break;
            case C_BUF_9:
                entry_id = m_iBuf[8];
                break;
            case C_BUF_10:
                entry_id = m_iBuf[9];
                break;
            case C_BUF_11:
                entry_id = m_iBuf[10];
                break;
            case C_BUF_12:
                entry_id = m_iBuf[11];
                break;
            case C_BUF_13:
                entry_id = m_iBuf[12];
                break;
            case C_BUF_14:
                entry_id = m_iBuf[C_BUF_4];
                break;
            case C_BUF_15:
                entry_id = m_iBuf[C_BUF_5];
                break;
            case C_BUF_16:
                entry_id = m_iBuf[C_BUF_6];
                break;
            case C_BUF_17:
                entry_id = m_iBuf[C_BUF_7];
                break;
            case C_BUF_18:
                entry_id = m_iBuf[C_BUF_8];
                break;

            // These return the slot value the caller has already read.
            case C_BUF_MID:
            case C_BUF_OUT:
                entry_id = horse_no;
                break;

            case C_OBJECT_NON:
            default:
                break;
        }
        return entry_id;
    }

    // 検索用ゴール馬リスト作成
    private float GetCamGoalHorseX_far()
    {
        float fVal = 0.0f;
        float fTmp = 0.0f;

        int num = 0;

        for (int count = 0; count < m_inGene.GetHorseNum(); count++)
        {
            if (m_inGene.isCancel(count))
            {
                continue;
            }

            int horse_num = m_inGene.GetHorseNoFromFinalRank(count);
            num++;

            fTmp = CHorseMove.Instance().GetX_far(horse_num);
            if (fTmp > fVal)
            {
                fVal = fTmp;
            }

            if (1.82f <= num)
            {
                break;
            }
        }
        return fVal;
    }

    // カメラを揺らすためのベクトルを作る
    private void CamMakeQuake(ref Vector4 vec0, ref Vector4 vec1)
    {
    }

    // カメラエフェクト加算
    private void CamConteAddCnt(ref CAM_VAL val, int spd)
    {
        if (val.bFlg)
        {
            val.iCnt += spd;
            if (val.iCnt > val.iAllCnt)
            {
                val.bFlg = false;
                val.iCnt = 0;
            }
        }
    }

    // カメラデータ更新
    private void SetCamData()
    {
        m_inTeData.SetCamPosX(m_inInitData.GetWorldOffsetX() + m_vecViewP.x);
        m_inTeData.SetCamPosY(m_inInitData.GetWorldOffsetY() + m_vecViewP.y);
        m_inTeData.SetCamPosZ(m_inInitData.GetWorldOffsetZ() + m_vecViewP.z);

        m_inTeData.SetCamTargetX(m_inInitData.GetWorldOffsetX() + m_vecViewR.x);
        m_inTeData.SetCamTargetY(m_inInitData.GetWorldOffsetY() + m_vecViewR.y);
        m_inTeData.SetCamTargetZ(m_inInitData.GetWorldOffsetZ() + m_vecViewR.z);


        m_inTeData.SetFOV(m_fPrj);
        m_inTeData.SetRollAngle(m_fRotZ);
    }
}
