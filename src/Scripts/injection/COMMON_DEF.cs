/// <summary>
/// 共通定義.
/// </summary>
public static class COMMON_DEF
{
	/// <summary>
	/// 1レースの最大頭数.
	/// </summary>
	public const int MAX_UMA_NUM = 12;
}
