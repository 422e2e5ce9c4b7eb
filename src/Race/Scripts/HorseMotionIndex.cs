/// <summary>
/// ウマモーションインデックス用のクラス
/// </summary>
public class HorseMotionIndex
{
	// モーションインデックス番号
	// ウマ体
	public int iBodyMotionIndex;
	// ウマ首
	public int iNeckMotionIndex;
	// ウマ尾
	public int iTailMotionIndex;
	// ウマたてがみ
	public int iManeMotionIndex;
	// ウマ各パーツのブレンド率
	public float fHrsBodyMotPer;
	/// <summary>
	/// Blend rates for neck, tail and mane, paired by name with the index fields above.
	/// </summary>
	public float fHrsNeckMotPer;
	public float fHrsTailMotPer;
	public float fHrsManeMotPer;

	// クリアインデックス
	public bool bClearIndex;
}
//=========================================================================
// End of Source
//=========================================================================
