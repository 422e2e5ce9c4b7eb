/*
 * Builds and places a row of starting gates. The constructor picks the 16- or 20-door frame model
 * from the race init data, and CreateGate adds CGate instances under the manager's root.
 * CreateModel loads the gates and then the frame. Each Update positions the row, spaces the gates
 * and sets the door angle from a counter that UpdateOpen advances.
 */
using System.Collections.Generic;
using UnityEngine;


public class CGateManager : CBaseObject {
	public static float GATE_ONE_WIDTH 			= 0.65f;
	public static float GATE_RAD_MAX            = 0.71f;
	/// <summary>
	/// The full door swing, converted from GATE_RAD_MAX by Define.R2D and used as a Euler angle.
	/// </summary>
	public static float GATE_ROT_MAX			= Define.R2D(GATE_RAD_MAX);
    /// <summary>
    /// Gates at this index and beyond get an extra gap of one width.
    /// </summary>
    public static int GATE_16_UMA_NUM           = 8;
    public static int GATE_20_UMA_NUM           = 12;
    public static int GATE_16_DOOR_NUM          = 16;
    public static int GATE_20_DOOR_NUM          = 20;
    // モデルステータス
	private	static	int		GATE_OPEN_FRAME  	  = 5;
    /// <summary>
    /// Counts from 0 up to GATE_OPEN_FRAME (5), one step per UpdateOpen call.
    /// </summary>
    private int frameCounter = 0;
	
    private List<CGate> gateList = new List<CGate>();
    private string raceTrackerName = string.Empty;

    public CGateManager(GameObject rootObject, string rtName) {
        CreateRootObject("CGateManager", rootObject);
        GetMyObject().transform.parent = rootObject.transform;

        raceTrackerName = rtName;
        CRaceCore inst = CRaceCore.GetInstance();
        if (inst != null && inst.GetSystem() != null) {
            CSendToBelnelin.RaceInitData initdata = inst.GetSystem().GetRaceInitData();
            if (initdata != null) {
                int num = initdata.stRaceInfo.eGateType;
                string[] str16_20 = new[] { "16", "20" };
                // eGateType 0 selects "16" and 1 selects "20". Any other value asserts and returns
                // with no path added, so no frame model is loaded.
                if (num < 0 || str16_20.Length <= num) {
                    Assertion.Assert(false);
                    return;
                }

                AddResourcePath("Stage_" + raceTrackerName + "/gate/" + raceTrackerName + "_gate_" + str16_20[num]);
            }
        }
    }

	public   void	OnDestroy() {
        for (int i = 0; i < gateList.Count; ++i) {
            if (gateList[i] != null) {
                // Because OnDestroy is not virtual and GetMySelf returns a CBaseObject reference,
                // this runs the base OnDestroy of each gate, not CGate.OnDestroy.
                gateList[i].GetMySelf().OnDestroy();
            }
        }
        gateList.Clear();

        base.OnDestroy();
    }

    //=========================================================
    //  ゲートの生成
    //=========================================================
    public void CreateGate(int nNum) {
        // ゲート作成
        for (int i = 0; i < nNum; ++i) {
            // Appends, so repeated calls add more gates.
            gateList.Add(new CGate(GetMyObject(), raceTrackerName));
        }
    }

    //=========================================================
    //  生成ゲート部品の生成
    //=========================================================
    public void CreateModel() {
        CGate gate = null;
        for (int i = 0; i < gateList.Count; ++i) {
            gate = gateList[i];
            if (gate != null) gate.CreateModel();
        }
        // Loads the gates first, then this manager's own frame. GetMySelf is needed because
        // calling CreateModel directly here would recurse.
        GetMySelf().CreateModel();
    }


	//=========================================================
	//  ゲートの更新
	//=========================================================
    public void UpdateOpen() {
		if(frameCounter < GATE_OPEN_FRAME)
	    	frameCounter++;
    }

	//=========================================================
	//  ゲートの更新
	//=========================================================
    public  void	Update(CSendToBelnelin.RaceInitData initData, Vector3 vPos, Quaternion qRot) {
        // Lowers the row by 0.1 before placing it.
        vPos.y -= 0.1f;
        if (GetMyObject() != null) {
            GetMyObject().transform.position = vPos;
            GetMyObject().transform.rotation = qRot;
        }

		int	work = frameCounter;
		// The angle grows linearly with frameCounter. For example, at 2 it is GATE_ROT_MAX * 2 /
		// 5, which is 40% of the full swing. At 5 the doors are fully open, and LimitRange clamps
		// the result to 0 through GATE_ROT_MAX. The value goes into the y component.
		float	eulerZ 	= GATE_ROT_MAX * ((float)work / (float)GATE_OPEN_FRAME);
		eulerZ = Define.LimitRange( eulerZ, 0f, GATE_ROT_MAX );
        Vector3 eulerAngle = Vector3.zero;
        eulerAngle.y = eulerZ;

        Vector3 pos = Vector3.zero;
        // Each gate faces opposite qRot, turned 180 degrees about the up axis.
        Quaternion qRotWork = qRot * Quaternion.AngleAxis(180 ,Vector3.up);
        int  rotType = initData.stRaceInfo.eRotateInfo;// 0の時は右回り1の時は左回り

        bool is16Gate = false;
        if (initData.stRaceInfo.eGateType == 0)
        {
            is16Gate = true;
        }

        for (int i = 0; i < gateList.Count; ++i) {
            if (gateList[i] == null) continue;

            // For example, with the 16-door type and i = 8: x is 0.65 * 8 plus one extra width,
            // giving 5.85. With rotType 1 that becomes -5.85. The y and z offsets are the same for
            // every gate.
            pos.Set(GATE_ONE_WIDTH * i, 0.8023f * GATE_ONE_WIDTH, 1.8468f * GATE_ONE_WIDTH);
            if (is16Gate)
            {
                if (GATE_16_UMA_NUM <= i)
                {
                    pos.x += GATE_ONE_WIDTH;
                }
            }
            else
            {
                if (GATE_20_UMA_NUM <= i)
                {
                    pos.x += GATE_ONE_WIDTH;
                }
            }
            if (rotType == 1)
            {
                pos.x = -pos.x;
            }

            if (gateList[i].GetMyObject() != null) {
                gateList[i].GetMyObject().transform.localPosition = pos;
                // Sets the world rotation, while the position above is local to the manager's
                // root.
                gateList[i].GetMyObject().transform.rotation = qRotWork;
            }
            gateList[i].Update(i, eulerAngle);
        }
    }
}
