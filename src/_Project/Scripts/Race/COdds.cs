/*
 * Turns each horse's race FH into a win probability, ranks the horses by it into popularity, and
 * prices every bet type from those probabilities. Init fills m_fWinProb with exp-scaled weights
 * that sum to 1, and InitPopularity ranks the horses by those weights. SetPopularity can then
 * impose an outside order by handing the same probabilities out again by rank. Every GetOdds
 * method builds a finishing-order probability with the Harville chain in GetProbOrder and turns it
 * into odds with ToOdds. The constructor ranks on still-zero probabilities, which orders the
 * horses by number, so InitPopularity must run again after Init to rank them by FH.
 */
using UnityEngine;

/// <summary>
/// オッズと人気。
/// 各馬のレースFH から単勝の的中確率を決め、人気順に並べ、
/// 各馬券のオッズを確率 (着順は Harville 式) と払戻率から計算する。
/// </summary>
class COdds
{
	private const int HORSE_MAX = Define.MAX_ENTRY_NUM;
	private const float FH_ODDS_SCALE = 100f;	// FH 差 100 で勝率が e 倍

	// 払戻率
	private const float RETURN_WIN				= 0.8f;		// 単勝
	private const float RETURN_SHOW				= 0.8f;		// 複勝
	private const float RETURN_BRACKET_QUINELLA	= 0.775f;	// 枠連
	private const float RETURN_QUINELLA			= 0.775f;	// 馬連
	private const float RETURN_EXACTA			= 0.75f;	// 馬単
	private const float RETURN_QUINELLA_PLACE	= 0.775f;	// ワイド
	private const float RETURN_TRIO				= 0.75f;	// 3連複
	private const float RETURN_TRIFECTA			= 0.725f;	// 3連単

	private const float ODDS_MIN = 1.0f;			// 元返し
	private const float ODDS_MAX = 99999.9f;

	private static COdds pInstance = null;

	protected CRsRaceInitData	m_inInitData;
	protected CGeneralPurpose	m_inGene;

	protected float[]	m_fWinProb = new float[HORSE_MAX];		// 1着になる確率
	protected int[]		m_iPopularity = new int[HORSE_MAX];	// 人気 (0 が 1番人気, -1 は取消)

	private COdds()
	{
		m_inInitData = CRsRaceInitData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		InitPopularity();
	}

	public static COdds Instance()
	{
		if (pInstance == null)
		{
			pInstance = new COdds();
		}
		return pInstance;
	}

	public static void Destroy()
	{
		pInstance = null;
	}

	/// <summary>
	/// 人気の表示文字列 (popularity は 0 が 1番人気)
	/// </summary>
	public static string GetPopularityText(int popularity)
	{
		return (popularity + 1) + "番人気";
	}

	/// <summary>
	/// 各馬の勝率をレースFH から決める
	/// </summary>
	public void Init()
	{
		int horse_num = m_inGene.GetHorseNum();
		int max_fh = int.MinValue;
		for (int i = 0; i < horse_num; i++)
		{
			if (m_inGene.isCancel(i)) continue;
			max_fh = Mathf.Max(max_fh, GetRaceFH(i));
		}

		float total = 0f;
		for (int i = 0; i < HORSE_MAX; i++)
		{
			m_fWinProb[i] = 0f;
			if (i >= horse_num || m_inGene.isCancel(i)) continue;
			// Subtracting the top FH keeps the exponent at or below zero, so Exp stays within (0,
			// 1]. For example, FH 250 against a best of 300 gives exp(-0.5), about 0.607, before
			// normalising.
			m_fWinProb[i] = (float)System.Math.Exp((GetRaceFH(i) - max_fh) / FH_ODDS_SCALE);
			total += m_fWinProb[i];
		}
		// The total is positive only if at least one horse is not cancelled, because the best
		// horse adds exp(0) = 1.
		Assertion.Assert(0f < total);
		for (int i = 0; i < HORSE_MAX; i++)
		{
			m_fWinProb[i] /= total;
		}
	}

	/// <summary>
	/// 勝率の高い順に人気を付ける (同じ勝率は馬番の若い方が上)
	/// </summary>
	public void InitPopularity()
	{
		for (int i = 0; i < HORSE_MAX; i++)
		{
			m_iPopularity[i] = -1;
			if (m_inGene == null || i >= m_inGene.GetHorseNum() || m_inGene.isCancel(i)) continue;
			int rank = 0;
			for (int j = 0; j < m_inGene.GetHorseNum(); j++)
			{
				if (j == i || m_inGene.isCancel(j)) continue;
				// A horse's rank counts the horses ahead of it. On equal probability, the lower
				// number goes ahead, so horses 0 and 2 tied at 0.2 get ranks r and r+1.
				if (m_fWinProb[j] > m_fWinProb[i] || (m_fWinProb[j] == m_fWinProb[i] && j < i)) rank++;
			}
			m_iPopularity[i] = rank;
		}
	}

	/// <summary>
	/// 人気を外から決める (CRaceCore の人気順。horse_no 番目が人気)。
	/// 勝率は人気の順に付け替え、オッズと人気が食い違わないようにする。
	/// </summary>
	public void SetPopularity(int[] popularity)
	{
		if (popularity == null)
		{
			return;
		}
		int horse_num = Mathf.Min(m_inGene.GetHorseNum(), popularity.Length);
		// sorted[k] holds the probability of the horse now at rank k.
		float[] sorted = new float[HORSE_MAX];
		for (int i = 0; i < horse_num; i++)
		{
			if (m_inGene.isCancel(i) || m_iPopularity[i] < 0) continue;
			sorted[m_iPopularity[i]] = m_fWinProb[i];
		}
		// Each horse takes the probability that belongs to its new rank. If the new ranks are a
		// permutation, the probabilities still sum to 1.
		for (int i = 0; i < horse_num; i++)
		{
			if (m_inGene.isCancel(i) || popularity[i] < 0 || HORSE_MAX <= popularity[i]) continue;
			m_iPopularity[i] = popularity[i];
			m_fWinProb[i] = sorted[popularity[i]];
		}
	}

	/// <summary>
	/// 人気 (0 が 1番人気)
	/// </summary>
	public int GetPopularity(int horse_no)
	{
		return m_iPopularity[horse_no];
	}

	// 単勝
	public float GetOddsWin(int horse_no)
	{
		return ToOdds(RETURN_WIN, m_fWinProb[horse_no]);
	}

	/// <summary>
	/// 複勝: 1～3着 (first, second, third) のうち rank 着の馬の複勝オッズ
	/// </summary>
	public float GetOddsShow(int rank, int first, int second, int third)
	{
		int[] horse = { first, second, third };
		Assertion.Assert(0 <= rank && rank < horse.Length);
		return ToOdds(RETURN_SHOW, GetProbInTop3(horse[rank]));
	}

	// 枠連
	public float GetOddsBracketQuinella(int waku_1, int waku_2)
	{
		int horse_num = m_inGene.GetHorseNum();
		float prob = 0f;
		for (int i = 0; i < horse_num; i++)
		{
			for (int j = i + 1; j < horse_num; j++)
			{
				int wi = m_inGene.GetWakuNo(i, horse_num);
				int wj = m_inGene.GetWakuNo(j, horse_num);
				if ((wi == waku_1 && wj == waku_2) || (wi == waku_2 && wj == waku_1))
				{
					// Both finishing orders of each pair count. Cancelled horses have probability
					// 0 and add nothing.
					prob += GetProbOrder(i, j) + GetProbOrder(j, i);
				}
			}
		}
		return ToOdds(RETURN_BRACKET_QUINELLA, prob);
	}

	// 馬連
	public float GetOddsQuinella(int horse_1, int horse_2)
	{
		return ToOdds(RETURN_QUINELLA, GetProbOrder(horse_1, horse_2) + GetProbOrder(horse_2, horse_1));
	}

	// 馬単
	public float GetOddsExacta(int horse_1, int horse_2)
	{
		return ToOdds(RETURN_EXACTA, GetProbOrder(horse_1, horse_2));
	}

	/// <summary>
	/// ワイド: 1～3着 (first, second, third) のうち rank_1 着と rank_2 着の組
	/// </summary>
	public float GetOddsQuinellaPlace(int rank_1, int rank_2, int first, int second, int third)
	{
		int[] horse = { first, second, third };
		// rank_1 and rank_2 must be 0 to 2, because they index the three finishers.
		int a = horse[rank_1];
		int b = horse[rank_2];
		float prob = 0f;
		for (int k = 0; k < m_inGene.GetHorseNum(); k++)
		{
			if (k == a || k == b || m_inGene.isCancel(k)) continue;
			// Summing over every possible third horse k gives the chance that a and b both finish
			// in the top three.
			prob += GetProbTrio(a, b, k);
		}
		return ToOdds(RETURN_QUINELLA_PLACE, prob);
	}

	// 3連複
	public float GetOddsTrio(int horse_1, int horse_2, int horse_3)
	{
		return ToOdds(RETURN_TRIO, GetProbTrio(horse_1, horse_2, horse_3));
	}

	// 3連単
	public float GetOddsTrifecta(int horse_1, int horse_2, int horse_3)
	{
		return ToOdds(RETURN_TRIFECTA, GetProbOrder(horse_1, horse_2, horse_3));
	}

	//------------------------------------------------------------------------
	private int GetRaceFH(int horse_no)
	{
		return m_inInitData.getHorseAtt(horse_no).freeHandy.raceFH;
	}

	// 確率と払戻率からオッズ (0.1 倍単位で切り捨て)
	private static float ToOdds(float return_rate, float prob)
	{
		if (prob <= 0f)
		{
			// A horse with probability 0, such as a cancelled one, is priced at the maximum.
			return ODDS_MAX;
		}
		// Example: rate 0.8 and prob 0.3 give 2.666…, then ×10 and floored to 26, so odds 2.6. If
		// prob exceeds the rate, the clamp returns 1.0.
		float odds = Mathf.Floor(return_rate / prob * 10f) / 10f;
		return Mathf.Clamp(odds, ODDS_MIN, ODDS_MAX);
	}

	// horse[0], horse[1], ... の順に入線する確率 (Harville)
	private float GetProbOrder(params int[] horse)
	{
		float prob = 1f;
		float rest = 1f;
		for (int i = 0; i < horse.Length; i++)
		{
			// The remaining probability reaches 0 when the horses already placed hold all of it,
			// so the order cannot occur.
			if (rest <= 0f)
			{
				return 0f;
			}
			// Harville: the next horse's chance is its win probability divided by the share not
			// yet placed. Example: with 0.5 then 0.3, P = 0.5 × 0.3 / (1 − 0.5) = 0.3.
			prob *= m_fWinProb[horse[i]] / rest;
			rest -= m_fWinProb[horse[i]];
		}
		return prob;
	}

	// 3頭が 1～3着を順不同で占める確率
	private float GetProbTrio(int a, int b, int c)
	{
		return GetProbOrder(a, b, c) + GetProbOrder(a, c, b) + GetProbOrder(b, a, c)
			+ GetProbOrder(b, c, a) + GetProbOrder(c, a, b) + GetProbOrder(c, b, a);
	}

	// 3着以内に入る確率
	private float GetProbInTop3(int horse_no)
	{
		int horse_num = m_inGene.GetHorseNum();
		// Winning counts directly. Then j before the horse covers second place, and j, k before it
		// covers third.
		float prob = m_fWinProb[horse_no];
		for (int j = 0; j < horse_num; j++)
		{
			if (j == horse_no || m_inGene.isCancel(j)) continue;
			prob += GetProbOrder(j, horse_no);
			for (int k = 0; k < horse_num; k++)
			{
				if (k == horse_no || k == j || m_inGene.isCancel(k)) continue;
				prob += GetProbOrder(j, k, horse_no);
			}
		}
		return prob;
	}
}
