/*
 * Singleton that finds horses blocking each other, using each horse's distance run (GetDist) and
 * lateral position (GetX_far). isSlowdownDisturb finds the nearest slower horse ahead in the same
 * lane, and isLR_MoveDisturb vetoes a sideways move into a nearby horse's lane. Both of these
 * record the player's horse in m_bMoveStop. MainOnFrame clears the left and right flags and
 * recomputes BACK, so a left or right flag lasts only until the next MainOnFrame.
 */
using UnityEngine;

/// <summary>
/// 馬同士の進路妨害。
/// ・前の馬に進路をふさがれている馬 (同じ進路で 1 馬身以内に遅い馬がいる) を返す
/// ・横移動で隣や直後の馬の進路に入る動きを止める
/// ・プレイヤーの馬が止められた向きを覚え、レースヘルプに渡す
/// </summary>
class CDisturbance
{
	/// <summary>
	/// 動きを止められた向き (騎手から見て)
	/// </summary>
	public enum MOVE_STOP_DIR
	{
		RIGHT = 0,	// 右へ動けない
		LEFT,		// 左へ動けない
		BACK,		// 前がふさがって下がらされている
		NUM,
	}

	public const float BLOCK_FRONT_DIST	= Define.BASIN_DIFF1;	// 前の馬にふさがれる距離 (1 馬身)
	public const float BLOCK_SIDE_DIST	= Define.HORSE_LENGTH;	// 横に並んでいるとみなす前後の距離
	public const float LANE_WIDTH		= Define.HORSE_WIDTH;	// 同じ進路とみなす横幅

	private static CDisturbance pInstance = null;

	protected CRsRaceInitData	m_inInitData;
	protected CGeneralPurpose	m_inGene;

	protected bool[]	m_bMoveStop = new bool[(int)MOVE_STOP_DIR.NUM];	// プレイヤーの馬が止められた向き

	private CDisturbance()
	{
		m_inInitData = CRsRaceInitData.Instance();
		m_inGene = CGeneralPurpose.Instance();
	}

	public static CDisturbance Instance()
	{
		if (pInstance == null)
		{
			pInstance = new CDisturbance();
		}
		return pInstance;
	}

	public static void Destroy()
	{
		pInstance = null;
	}

	/// <summary>
	/// 毎フレーム: 横の止めはそのフレームで使い終わり、前のふさがりを見直す
	/// </summary>
	public void MainOnFrame()
	{
		m_bMoveStop[(int)MOVE_STOP_DIR.RIGHT] = false;
		m_bMoveStop[(int)MOVE_STOP_DIR.LEFT] = false;
		// BACK is true only during the race and when some horse blocks the player's horse from the
		// front.
		m_bMoveStop[(int)MOVE_STOP_DIR.BACK] = m_inGene.isRace() && -1 != isSlowdownDisturb(m_inInitData.GetPlayerID());
	}

	/// <summary>
	/// プレイヤーの馬がその向きに止められているか
	/// </summary>
	public bool isMoveStop(MOVE_STOP_DIR dir)
	{
		return m_bMoveStop[(int)dir];
	}

	/// <summary>
	/// 前をふさいでいる馬: 同じ進路で 1 馬身以内の前にいて、自分より遅い馬のうち一番近い馬 (いなければ -1)
	/// </summary>
	public int isSlowdownDisturb(int horse_no)
	{
		CHorseMove move = CHorseMove.Instance();
		CHorseSpeed speed = CHorseSpeed.Instance();
		float my_dist = move.GetDist(horse_no);
		float my_x = move.GetX_far(horse_no);
		int block_no = -1;
		// block_dist starts at one length and shrinks to each accepted gap, so the loop ends on
		// the closest match. For example, slower same-lane horses 0.8 and 0.3 ahead give the one
		// at 0.3.
		float block_dist = BLOCK_FRONT_DIST;
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (i == horse_no || m_inGene.isCancel(i) || m_inGene.isGoal(i)) continue;
			float diff = move.GetDist(i) - my_dist;
			if (diff <= 0f || block_dist <= diff) continue;
			if (LANE_WIDTH <= Mathf.Abs(move.GetX_far(i) - my_x)) continue;
			// An equally fast or faster horse does not count as blocking.
			if (speed.GetRunSpd(horse_no) <= speed.GetRunSpd(i)) continue;
			block_no = i;
			block_dist = diff;
		}
		return block_no;
	}

	/// <summary>
	/// 横移動 x_val で、横に並んでいる馬か直後 1 馬身以内の馬の進路に入るなら true (動かさない)。
	/// プレイヤーが入力して止められたときはその向きを覚える。
	/// </summary>
	public bool isLR_MoveDisturb(int horse_no, float x_val, float side_input)
	{
		if (0f == x_val)
		{
			return false;
		}
		CHorseMove move = CHorseMove.Instance();
		float my_dist = move.GetDist(horse_no);
		float my_x = move.GetX_far(horse_no);
		bool disturb = false;
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (i == horse_no || m_inGene.isCancel(i)) continue;
			float ahead = my_dist - move.GetDist(i);
			// Horses count when they are less than BLOCK_SIDE_DIST ahead of this one or less than
			// BLOCK_FRONT_DIST behind it.
			if (ahead <= -BLOCK_SIDE_DIST || BLOCK_FRONT_DIST <= ahead) continue;
			float x = move.GetX_far(i);
			// A move is blocked only when it enters a lane: the other horse is at least LANE_WIDTH
			// away now and closer than LANE_WIDTH after the move. A horse already overlapping can
			// therefore still move.
			if (LANE_WIDTH <= Mathf.Abs(my_x - x) && Mathf.Abs(my_x + x_val - x) < LANE_WIDTH)
			{
				disturb = true;
				break;
			}
		}
		if (disturb && 0f != side_input && m_inInitData.GetPlayerID() == horse_no)
		{
			// X は外へ向かって増える。左回りなら外は右、右回りなら外は左
			bool outward = 0f < x_val;
			bool left_turn = RaceEnum.RotateInfo.LEFT == m_inInitData.GetRotateInfo();
			// On a left-hand course an outward move (x_val > 0) is recorded as RIGHT and an inward
			// one as LEFT; on other courses it is the reverse.
			m_bMoveStop[(int)((outward == left_turn) ? MOVE_STOP_DIR.RIGHT : MOVE_STOP_DIR.LEFT)] = true;
		}
		return disturb;
	}
}
