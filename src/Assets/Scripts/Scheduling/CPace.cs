/*
 * Singleton that, on every race frame, adds each horse's running speed while it is between 200m
 * and 600m. On the first frame a horse reaches 600m, it averages those samples, compares the
 * average with that horse's best speed, and stores the horse's pace. The first horse judged fixes
 * the race pace, which GetPace groups into slow, normal and high. Each horse is judged once; after
 * that, a non-NON entry is skipped.
 */
using UnityEngine;

/// <summary>
/// レースのペース。
/// 各馬がスタート後 200m～600m の区間を走った平均速度を、その馬のベスト速度と比べて
/// ペース (PaceDetails) を判定する。最初に 600m を通過した馬 (先頭) のペースがレースのペースになる。
/// </summary>
class CPace
{
	/// <summary>
	/// ペースの詳細 (遅い順)。NON は未判定。
	/// </summary>
	public enum PaceDetails
	{
		NON = 0,
		SSLOW,		// 超スロー
		SLOW,		// スロー
		MSLOW,		// ややスロー
		MHIGH,		// ややハイ
		HIGH,		// ハイ
		SHIGH,		// 超ハイ
		HYPER_HIGH,	// 判定の範囲外 (出ない)
		NUM,
	}

	/// <summary>
	/// Indexed by PaceDetails, so its order must match the enum.
	/// </summary>
	public static readonly string[] PaceDetailsStr = { "--", "超スロー", "スロー", "ややスロー", "ややハイ", "ハイ", "超ハイ", "ハイパー" };

	public const float JUDGE_START_DIST	= 200f;		// 計測開始 (スタートからの距離)
	public const float JUDGE_END_DIST	= 600f;		// 判定地点 (スタートからの距離)

	// ベスト速度との差 (1/100km/h) の区切り。これ未満なら該当のペース
	private static readonly float[] s_fPaceBorder = { -300f, -150f, 0f, 150f, 300f };
	/// <summary>
	/// Paired with s_fPaceBorder index by index; a diff at or above the last border gives SHIGH in
	/// Judge.
	/// </summary>
	private static readonly PaceDetails[] s_ePaceOfBorder = { PaceDetails.SSLOW, PaceDetails.SLOW, PaceDetails.MSLOW, PaceDetails.MHIGH, PaceDetails.HIGH };

	private static CPace pInstance = null;

	protected CRsRaceInitData	m_inInitData;
	protected CGeneralPurpose	m_inGene;

	protected float[]		m_fSpdSum		= new float[Define.MAX_ENTRY_NUM];	// 計測区間の速度の合計
	protected int[]			m_iSpdCnt		= new int[Define.MAX_ENTRY_NUM];	// 計測区間のフレーム数
	protected PaceDetails[]	m_ePaceDetails	= new PaceDetails[Define.MAX_ENTRY_NUM];	// 各馬のペース
	protected PaceDetails	m_eRacePace		= PaceDetails.NON;				// レースのペース

	private CPace()
	{
		m_inInitData = CRsRaceInitData.Instance();
		m_inGene = CGeneralPurpose.Instance();
	}

	public static CPace Instance()
	{
		if (pInstance == null)
		{
			pInstance = new CPace();
		}
		return pInstance;
	}

	public static void Destroy()
	{
		pInstance = null;
	}

	/// <summary>
	/// 毎フレーム: 計測区間の速度を溜め、判定地点を越えた馬のペースを決める
	/// </summary>
	public void MainOnFrame()
	{
		if (!m_inGene.isRace())
		{
			return;
		}
		CHorseMove move = CHorseMove.Instance();
		CHorseSpeed speed = CHorseSpeed.Instance();
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (m_inGene.isCancel(i) || PaceDetails.NON != m_ePaceDetails[i]) continue;

			float dist = move.GetDist(i);
			// Checked before the accumulation branch, so the frame that crosses 600m is not added
			// to the sum.
			if (JUDGE_END_DIST <= dist)
			{
				m_ePaceDetails[i] = Judge(i);
				if (PaceDetails.NON == m_eRacePace)
				{
					// Horses are scanned in index order, so when two cross 600m in the same frame,
					// the lower index sets the race pace.
					m_eRacePace = m_ePaceDetails[i];
				}
			}
			else if (JUDGE_START_DIST <= dist)
			{
				m_fSpdSum[i] += speed.GetRunSpd(i);
				m_iSpdCnt[i]++;
			}
		}
	}

	/// <summary>
	/// レースのペース (判定前は NON)
	/// </summary>
	public PaceDetails GetPaceDetails()
	{
		return m_eRacePace;
	}

	/// <summary>
	/// その馬が走ったペース (判定地点を越える前は NON)
	/// </summary>
	public PaceDetails GetPaceDetails(int horse_no)
	{
		return m_ePaceDetails[horse_no];
	}

	/// <summary>
	/// レースのペース。判定前は先頭の馬のここまでの速度で見積もる
	/// </summary>
	public PaceDetails GetRacePaceDetails()
	{
		if (PaceDetails.NON != m_eRacePace)
		{
			return m_eRacePace;
		}
		// Before the race pace is fixed, the current leader (rank 0) is judged on the spot, and
		// the result is not stored.
		return Judge(m_inGene.GetHorseNoFromRank(0));
	}

	/// <summary>
	/// レースのペースの大分け (スロー・平均・ハイ。判定前は NON)
	/// </summary>
	public RaceEnum.PACE GetPace()
	{
		switch (m_eRacePace)
		{
			case PaceDetails.SSLOW:
			case PaceDetails.SLOW:
				return RaceEnum.PACE.SLOW;
			case PaceDetails.MSLOW:
			case PaceDetails.MHIGH:
				return RaceEnum.PACE.NORMAL;
			case PaceDetails.HIGH:
			case PaceDetails.SHIGH:
			case PaceDetails.HYPER_HIGH:
				return RaceEnum.PACE.HIGH;
		}
		return RaceEnum.PACE.NON;
	}

	/// <summary>
	/// ペースを判定する地点の残り距離
	/// </summary>
	public float GetJudgeDist()
	{
		// For example, 1600 - 600 = 1000; distances of 600 or less give 0.
		return Mathf.Max(m_inInitData.GetDist() - JUDGE_END_DIST, 0f);
	}

	// 計測区間の平均速度とベスト速度の差からペースを決める (計測前は今の速度で見る)
	private PaceDetails Judge(int horse_no)
	{
		CHorseSpeed speed = CHorseSpeed.Instance();
		// With no samples, e.g. a horse first seen past 600m, the current running speed is used,
		// which avoids dividing by zero.
		float ave_spd = (0 < m_iSpdCnt[horse_no]) ? m_fSpdSum[horse_no] / m_iSpdCnt[horse_no] : speed.GetRunSpd(horse_no);
		float diff = ave_spd - speed.GetBestSpd(horse_no);
		for (int i = 0; i < s_fPaceBorder.Length; i++)
		{
			// Example: an average of 1450 against a best of 1600 gives a diff of -150. That is not
			// below -300 or -150 but is below 0, so the result is MSLOW.
			if (diff < s_fPaceBorder[i])
			{
				return s_ePaceOfBorder[i];
			}
		}
		return PaceDetails.SHIGH;
	}
}
