/*
 * These are plain data types for a camera script. CAM_CONTE is one instruction, an order code 0 to
 * 11 with one integer parameter, built through named factories, and CC_CTRL holds the instruction
 * arrays and counters used while stepping through them. CAM_DAT is one camera command with its
 * parameters, also created by factories that fix its cmd, view and move codes, and CD_CTRL holds
 * two ten-entry CAM_DAT tables. CAM_VAL groups a flag, a move type, two counters and three
 * parameters.
 */
using UnityEngine;

/// <summary>
/// Both order fields reference CAM_CONTE arrays, and iConteNo indexes the current instruction among
/// them, per its own comment.
/// </summary>
public class CC_CTRL {
    //命令バッファへのポインタ
    public CAM_CONTE[] stOrderNow;
    public CAM_CONTE[] stOrderTop;

    public int iConteNo;     //今の命令のINDEX
    public int iDatNo;
    public int eStatus;
    public int iCnt;
    public int iAllCnt;
    public int iSpd;
    public bool bEndFlg;
    public uint RefIndex;
}
internal class CAM_VAL {
    public bool bFlg;
    public int eMoveType;
    public int iCnt;
    public int iAllCnt;
    public float fPara1;
    public float fPara2;
    public float fPara3;
}
//--------------------------------------------------
//　カメラ演算に使う値
//--------------------------------------------------
internal class CD_CTRL {
    public CAM_DAT[] stPosP = new CAM_DAT[10];
    public CAM_DAT[] stPosR = new CAM_DAT[10];

    public int[] iDatNum = new int[2];
    public bool[] bPanFlg = new bool[2];

    /// <summary>
    /// Fills every slot of both tables with a zeroed CAM_DAT so callers can write fields without
    /// null checks; iDatNum and bPanFlg have two entries each.
    /// </summary>
    public CD_CTRL() {
        for (int dat_index = 0; dat_index < 10; dat_index += 1) {
            stPosP[dat_index] = new CAM_DAT();
            stPosR[dat_index] = new CAM_DAT();
        }
    }
}
public class CAM_CONTE {
    //命令の種類
    public int eOrder;
    //パラメータ
    public int iPara;

    /// <summary>
    /// Each factory below fixes the order code, from 0 for CAM_CALL up to 11 for CAM_END; factories
    /// without an argument store parameter 0.
    /// </summary>
    public CAM_CONTE(int order, int para) {
        eOrder = order;
        iPara = para;
    }

    public static CAM_CONTE CAM_CALL(int arg) {
        return (new CAM_CONTE(0, arg));
    }

    public static CAM_CONTE CAM_RAND_CALL() {
        return (new CAM_CONTE(1, 0));
    }

    public static CAM_CONTE CAM_WAIT(int arg) {
        return (new CAM_CONTE(2, arg));
    }

    public static CAM_CONTE CAM_CLEAR() {
        return (new CAM_CONTE(3, 0));
    }

    public static CAM_CONTE CAM_BUF_CLEAR() {
        return (new CAM_CONTE(4, 0));
    }

    public static CAM_CONTE CAM_EFF_CLEAR() {
        return (new CAM_CONTE(5, 0));
    }

    public static CAM_CONTE CAM_RANK_SET() {
        return (new CAM_CONTE(6, 0));
    }

    public static CAM_CONTE CAM_FIXRANK_SET() {
        return (new CAM_CONTE(7, 0));
    }

    public static CAM_CONTE CAM_UMABAN_SET() {
        return (new CAM_CONTE(8, 0));
    }

    public static CAM_CONTE CAM_RAND(int arg) {
        return (new CAM_CONTE(9, arg));
    }

    public static CAM_CONTE CAM_ADD(int arg) {
        return (new CAM_CONTE(10, arg));
    }

    public static CAM_CONTE CAM_END(int arg) {
        return (new CAM_CONTE(11, arg));
    }
}
//カメラの動きの基本データ
public class CAM_DAT {
    //コマンド
    public int eCmd;
    /// <summary>
    /// eView is 0 for the C_ factories and 1 for the T_ factories; the ROL, PRJ and BLR factories,
    /// C_QUK_SET and C_DAT_END set it to -1 and also set eAppoint and eObject to -1.
    /// </summary>
    public int eView;
    public int eAppoint;
    public int eObject;
    /// <summary>
    /// eMove 0, 1 and 2 select the EQL, ACL and DEC variants; C_QUK_SET and C_DAT_END store -1.
    /// </summary>
    public int eMove;
    public int iCnt;
    public float fPara1;
    public float fPara2;
    public float fPara3;

    public CAM_DAT() {
        this.eCmd = 0;
        this.eView = 0;
        this.eAppoint = 0;
        this.eObject = 0;
        this.eMove = 0;
        this.iCnt = 0;
        this.fPara1 = 0.0f;
        this.fPara2 = 0.0f;
        this.fPara3 = 0.0f;
    }

    public CAM_DAT(int cmd, int view, int appoint, int obj, int move, int cnt, float para1, float para2, float para3) {
        this.eCmd = cmd;
        this.eView = view;
        this.eAppoint = appoint;
        this.eObject = obj;
        this.eMove = move;
        this.iCnt = cnt;
        this.fPara1 = para1;
        this.fPara2 = para2;
        this.fPara3 = para3;
    }

    /// <summary>
    /// Resets every field to the same values as the parameterless constructor.
    /// </summary>
    public void Clear() {
        this.eCmd = 0;
        this.eView = 0;
        this.eAppoint = 0;
        this.eObject = 0;
        this.eMove = 0;
        this.iCnt = 0;
        this.fPara1 = 0.0f;
        this.fPara2 = 0.0f;
        this.fPara3 = 0.0f;
    }

    /// <summary>
    /// Copies field by field into this object, so later changes to cd do not affect it.
    /// </summary>
    public void Copy(CAM_DAT cd) {
        this.eCmd = cd.eCmd;
        this.eView = cd.eView;
        this.eAppoint = cd.eAppoint;
        this.eObject = cd.eObject;
        this.eMove = cd.eMove;
        this.iCnt = cd.iCnt;
        this.fPara1 = cd.fPara1;
        this.fPara2 = cd.fPara2;
        this.fPara3 = cd.fPara3;
    }

    /// <summary>
    /// The set, pan and move factories negate the second value: C_SET_VAL(a, o, 1, 2, 3) stores
    /// fPara1 1, fPara2 -2 and fPara3 3. eCmd is 0 for set, 1 for pan and 2 for move, and iCnt
    /// stays 0.
    /// </summary>
    public static CAM_DAT C_SET_VAL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(0, 0, appoint, obj, 0, 0, d0, -d1, d2));
    }

    public static CAM_DAT C_PAN_VAL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(1, 0, appoint, obj, 0, 0, d0, -d1, d2));
    }

    public static CAM_DAT C_MOV_EQL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(2, 0, appoint, obj, 0, 0, d0, -d1, d2));
    }

    public static CAM_DAT C_MOV_ACL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(2, 0, appoint, obj, 1, 0, d0, -d1, d2));
    }

    public static CAM_DAT C_MOV_DEC(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(2, 0, appoint, obj, 2, 0, d0, -d1, d2));
    }

    public static CAM_DAT T_SET_VAL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(0, 1, appoint, obj, 0, 0, d0, -d1, d2));
    }

    public static CAM_DAT T_PAN_VAL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(1, 1, appoint, obj, 0, 0, d0, -d1, d2));
    }

    public static CAM_DAT T_MOV_EQL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(2, 1, appoint, obj, 0, 0, d0, -d1, d2));
    }

    public static CAM_DAT T_MOV_ACL(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(2, 1, appoint, obj, 1, 0, d0, -d1, d2));
    }

    public static CAM_DAT T_MOV_DEC(int appoint, int obj, float d0, float d1, float d2) {
        return (new CAM_DAT(2, 1, appoint, obj, 2, 0, d0, -d1, d2));
    }

    /// <summary>
    /// The ROL, PRJ and BLR factories pass d0 and d1 unchanged, put cnt in iCnt and use eCmd 3, 4
    /// and 5; fPara3 is 0.
    /// </summary>
    public static CAM_DAT C_ROL_EQL(float d0, float d1, int cnt) {
        return (new CAM_DAT(3, -1, -1, -1, 0, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_ROL_ACL(float d0, float d1, int cnt) {
        return (new CAM_DAT(3, -1, -1, -1, 1, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_ROL_DEC(float d0, float d1, int cnt) {
        return (new CAM_DAT(3, -1, -1, -1, 2, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_PRJ_EQL(float d0, float d1, int cnt) {
        return (new CAM_DAT(4, -1, -1, -1, 0, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_PRJ_ACL(float d0, float d1, int cnt) {
        return (new CAM_DAT(4, -1, -1, -1, 1, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_PRJ_DEC(float d0, float d1, int cnt) {
        return (new CAM_DAT(4, -1, -1, -1, 2, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_BLR_EQL(float d0, float d1, int cnt) {
        return (new CAM_DAT(5, -1, -1, -1, 0, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_BLR_ACL(float d0, float d1, int cnt) {
        return (new CAM_DAT(5, -1, -1, -1, 1, cnt, d0, d1, 0.0f));
    }

    public static CAM_DAT C_BLR_DEC(float d0, float d1, int cnt) {
        return (new CAM_DAT(5, -1, -1, -1, 2, cnt, d0, d1, 0.0f));
    }

    /// <summary>
    /// cnt1 goes to iCnt while cnt0 is converted to float and stored in fPara3.
    /// </summary>
    public static CAM_DAT C_QUK_SET(float d0, float d1, int cnt0, int cnt1) {
        return (new CAM_DAT(6, -1, -1, -1, -1, cnt1, d0, d1, cnt0));
    }

    /// <summary>
    /// eCmd 7 marks the end entry and carries only cnt, with all parameters 0.
    /// </summary>
    public static CAM_DAT C_DAT_END(int cnt) {
        return (new CAM_DAT(7, -1, -1, -1, -1, cnt, 0.0f, 0.0f, 0.0f));
    }
}
