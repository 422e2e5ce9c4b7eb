/*
 * Drives one horse's and its jockey's replay motion through the shared data singleton. Init binds
 * the horse number and enables playback. SetMotIdBeforeGoal fills the stored motion ids, which
 * InitMotReq applies after resetting the motion requests, then sets every blend percentage to 1.0.
 * MainOnFrame later sets the percentages to 0.0 each frame while playback is enabled.
 */
using UnityEngine;

// リプレイ用のモーション出力クラス
internal class CMotionReplay
{
	//================================================
	// コンストラクタ
	//================================================
	public CMotionReplay()
	{
		m_inTeData = CRsBelnelinData.Instance();
	}
	//================================================
	// セッター
	//================================================
	public void SetMotIdBeforeGoal(int index, int id)
	{
		// The index must be 0 to 6, or the array access throws.
		m_iMotIdBeforeGoal[index] = id;
	}
	public void SetMotPlayFlg(bool flg)
	{
		m_bMotPlayFlg = flg;
	}
	//================================================
	// メンバー関数
	//================================================
	public void OnDestroy()
	{
	}
	public void Init(int horse_no)
	{
		m_iHorseNo = horse_no;
		// Init re-enables playback, overriding an earlier SetMotPlayFlg(false).
		m_bMotPlayFlg = true;
	}
	public void InitMotReq()
	{
		// モーションリクエストのリセット
		m_inTeData.ResetRaceHrsMotIndex(m_iHorseNo);	// 馬
		m_inTeData.ResetRaceJkyMotIndex(m_iHorseNo);	// 騎手

		// Slots 0 to 3 feed horse body, neck, tail and mane; slots 5 and 6 feed jockey base and
		// arm.
		m_inTeData.SetRaceHrsBodyMotIndex(m_iHorseNo,	m_iMotIdBeforeGoal[0]);
		m_inTeData.SetRaceHrsNeckMotIndex(m_iHorseNo,	m_iMotIdBeforeGoal[1]);
		m_inTeData.SetRaceHrsTailMotIndex(m_iHorseNo,	m_iMotIdBeforeGoal[2]);
		m_inTeData.SetRaceHrsManeMotIndex(m_iHorseNo,	m_iMotIdBeforeGoal[3]);

		m_inTeData.SetRaceJkyBaseMotIndex(m_iHorseNo,	m_iMotIdBeforeGoal[5]);
		m_inTeData.SetRaceJkyArmMotIndex(m_iHorseNo,	m_iMotIdBeforeGoal[6]);

		// 姿勢をモーション終了の状態にしておく
		SetPerForBelnelinData(1.0f);
	}
	public void MainOnFrame()
	{
		// While disabled, the percentages keep the last values set.
		if (m_bMotPlayFlg == false)
		{
			return;
		}

		SetPerForBelnelinData(0.0f);
	}
	//================================================
	// privateメンバー関数
	//================================================
	private float GetPerFramRestFrame(int iRestFrame)
	{
		float	fRestFrame	= (float)iRestFrame;
		// With 12 as the divisor, 3 remaining frames give 1 - 3/12 = 0.75, 12 give 0, and 0 give
		// 1.
		float	fPer		= 1.0f - fRestFrame / m_fOneFrame;

		return fPer;
	}
	private void SetPerForBelnelinData(float fPer)
	{
		// Mane gets no percentage here, while jockey neck direction does.
		m_inTeData.SetHrsBodyMotPer(m_iHorseNo, fPer);		// 馬
		m_inTeData.SetHrsNeckMotPer(m_iHorseNo, fPer);		// 馬
		m_inTeData.SetHrsTailMotPer(m_iHorseNo, fPer);		// 馬
		m_inTeData.SetJkyBaseMotPer(m_iHorseNo, fPer);		// 騎手
		m_inTeData.SetJkyNeckDirPer(m_iHorseNo, fPer);		// 騎手首方向
		m_inTeData.SetJkyArmMotPer(m_iHorseNo, fPer);		// 騎手腕
	}
	//================================================
	// privateメンバー変数
	//================================================
	private int[]	m_iMotIdBeforeGoal		= new int[7];	// ゴールの何フレーム前のモーションか
	private int		m_iHorseNo;								// どの馬のモーションの制御をするか
	private bool	m_bMotPlayFlg			= false;		// モーションを再生してよいか
	CRsBelnelinData	m_inTeData				= null;			// データクラスのインスタンス
	/// <summary>
	/// Static, so every instance shares this divisor.
	/// </summary>
	static float	m_fOneFrame				= 12.0f;		// 1フレーム何度モーションをつけるか
}
