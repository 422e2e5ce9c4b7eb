/*
 * Plays one horse's and jockey's pre-goal motion by writing animation indices and a shared
 * progress ratio into the CRsBelnelinData singleton. The setters store the per-part motion ids and
 * the remaining frame count, and Init binds the horse number and enables playback. InitMotReq then
 * pushes the ids and a starting ratio, and MainOnFrame advances that ratio each frame. MainOnFrame
 * reads the ratio back from the body motion, so InitMotReq must run first.
 */
using UnityEngine;

internal class CMotionPhoto
{
    #region コンストラクタ
    public CMotionPhoto()
    {
        m_inTeData = CRsBelnelinData.Instance();
    }
    #endregion
    #region メンバー変数
    bool m_bMotPlayFlg;
    CRsBelnelinData m_inTeData;
    int m_iHorseNo;
    int m_iMotFrameBeforeGoal;
    /// <summary>
    /// Holds one motion id per ANM_TYPE value, indexed by that enum.
    /// </summary>
    int[] m_iMotIdBeforeGoal = new int[(int)CMotionRace.ANM_TYPE.NUM]; 
    #endregion
    #region メソッド

    #region memberget
    public void SetMotIdBeforeGoal(int index, int id)
    {
        m_iMotIdBeforeGoal[index] = id;
    }
    public void SetMotFrameBeforeGoal(int frame)
    {
        m_iMotFrameBeforeGoal = frame;
    }
    public void SetMotPlayFlg(bool flg)
    {
        m_bMotPlayFlg = flg;
    }
    #endregion
    public void OnDestroy()
    {
    }

    public void Init(int horse_no)
    {
        m_iHorseNo = horse_no;
        m_bMotPlayFlg = true;
    }

    public void InitMotReq()
    {	//馬のモーション
        m_inTeData.SetRaceHrsBodyMotIndex(m_iHorseNo, m_iMotIdBeforeGoal[(int)CMotionRace.ANM_TYPE.BODY]);
        m_inTeData.SetRaceHrsNeckMotIndex(m_iHorseNo, m_iMotIdBeforeGoal[(int)CMotionRace.ANM_TYPE.NECK]);
        m_inTeData.SetRaceHrsTailMotIndex(m_iHorseNo, m_iMotIdBeforeGoal[(int)CMotionRace.ANM_TYPE.TAIL]);
        m_inTeData.SetRaceHrsManeMotIndex(m_iHorseNo, m_iMotIdBeforeGoal[(int)CMotionRace.ANM_TYPE.MANE]);

        //騎手モーション
        m_inTeData.SetRaceJkyBaseMotIndex(m_iHorseNo, m_iMotIdBeforeGoal[(int)CMotionRace.ANM_TYPE.JKY_MAIN]);
        m_inTeData.SetRaceJkyArmMotIndex(m_iHorseNo, m_iMotIdBeforeGoal[(int)CMotionRace.ANM_TYPE.JKY_ARM]);
        // Worked example: 3 remaining frames give 1 - 3/12 = 0.75. This start ratio is not
        // clamped.
        float iRestFrame = GetPerFramRestFrame(m_iMotFrameBeforeGoal);
        SetPerForBelnelinData(iRestFrame);

    }

    public void MainOnFrame()
    {
		// Init sets the flag to true. SetMotPlayFlg(false) freezes the ratio at its last value.
		if (!m_bMotPlayFlg) return; 

		float fPer = m_inTeData.GetHrsBodyMotPer(m_iHorseNo);
		// Each frame adds (3/12)/150 = 1/600, so the ratio goes from 0.75 to 1.0 in 150 frames.
		fPer += 1.0f * (m_fBeforeFrame / m_fOneFrame) / m_fUseFrame ;
		// Clamping holds the motion on its final pose once it reaches 1.0.
		fPer = Define.LimitRange(fPer, 0.0f, 1.0f);
		SetPerForBelnelinData(fPer);
    }
    private float GetPerFramRestFrame(int iRestFrame)
    {
        float fRest = (float)iRestFrame;

        /** 12フレーム / 毎秒 とする。 */
        float fPer = fRest / m_fOneFrame;
        fPer = 1.0f - fPer;
        return fPer;
    }
    static private float m_fBeforeFrame = 3.0f;	// ゴール前モーション残り
	static private float m_fOneFrame = 12.0f;		// 毎秒の再生速度
	static private float m_fUseFrame = 150.0f;	// ゴール前にアニメーションシーケンスをまわす為の時間

    private void SetPerForBelnelinData(float fPer)
    {
        // Every part gets the same ratio so that they stay in step. Mane receives an index in
        // InitMotReq but no ratio here.
        m_inTeData.SetHrsBodyMotPer(m_iHorseNo, fPer);
        m_inTeData.SetHrsNeckMotPer(m_iHorseNo, fPer);
        m_inTeData.SetHrsTailMotPer(m_iHorseNo, fPer);
        //騎手モーション
        m_inTeData.SetJkyBaseMotPer(m_iHorseNo, fPer);
        m_inTeData.SetJkyNeckDirPer(m_iHorseNo, fPer);
        m_inTeData.SetJkyArmMotPer(m_iHorseNo, fPer);

    }
    #endregion
}
