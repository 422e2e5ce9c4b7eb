/// <summary>
/// 騎手モーションインデックス用のクラス
/// </summary>
public class JockeyMotionIndex
{
	// モーションインデックス番号
	public int iBaseMotionIndex;	// 基本部分
	public int iNeckMotionIndex;	// 首部分
	public int iArmMotionIndex;		// 腕部分

	// モーションインデックスのブレンド率
	public float fJkyBaseMotPer;
	/// <summary>
	/// Blend rates follow the same base, neck and arm order as the indices above.
	/// </summary>
	public float fJkyNeckDirPer;
	public float fJkyArmMotPer;
	
	// クリアフラグ
	public bool bClearIndex;
	
	// ムチを左手で持っているか
	public bool bWhipHoldLeft;
	// ムチモーション再生中
	public bool bWhipPlaying;
}
//=========================================================================
// End of Source
//=========================================================================
