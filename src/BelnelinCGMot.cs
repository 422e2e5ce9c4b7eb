/// <summary>
/// 表示側 (Belnelin) の騎手モーション番号。JockeyMotionData の各テーブルのモーションID と同じ値。
/// </summary>
public class BelnelinCGMot
{
	/// <summary>
	/// 騎手の基本 (体) モーション
	/// </summary>
	public enum Horse
	{
		SH_RE_CHANGE_SLOW		= 9,	// ムチ持ち替え (右→左 通常) ～
		SH_RE_CHANGE_PUCH		= 12,	// ～ ムチ持ち替え (左→右 しごき)
		SH_RE_START3			= 13,	// しごき S ～
		SH_RE_LEFTHANDLE		= 16,	// しごき L ～
		SH_RE_SANDBACK			= 19,	// ～ 馬群縫い 左
		SH_RE_WHIP_SLOW			= 20,	// ムチ 右 ～
		SH_RE_PUCH_NORMAL2		= 25,	// ～ ムチ 左
		SH_RE_RIGHTHANDYORE		= 71,	// 左ヨレの右引き
		SH_RE_LEFTHANDYORE		= 72,	// 右ヨレの左引き
	}

	/// <summary>
	/// 騎手の腕モーション (小引きの抑え)
	/// </summary>
	public enum Arm
	{
		RE_OSAE_RIGHT_S1		= 81,	// 右小引き
		RE_OSAE_LEFT_S1			= 82,	// 左小引き
		RE_OSAE_RIGHT_EH		= 83,
		RE_OSAE_LEFT_EH			= 84,
		RE_OSAE_RIGHT_PH		= 85,
		RE_OSAE_LEFT_PH			= 86,
		RE_OSAE_RIGHT_EX1		= 87,	// 右小引き 抑え小
		RE_OSAE_LEFT_EX1		= 88,	// 左小引き 抑え小
		RE_OSAE_RIGHT_PX1		= 89,	// 右小引き 抑え大
		RE_OSAE_LEFT_PX1		= 90,	// 左小引き 抑え大
		CG_S_RE_OSAE_RIGHT_S1	= 91,	// 右小引き しごき
		CG_S_RE_OSAE_LEFT_S1	= 92,	// 左小引き しごき
		CG_S_RE_OSAE_RIGHT_PX1	= 93,
		CG_S_RE_OSAE_LEFT_PX1	= 94,
	}
}
