/// <summary>
/// 共通定義.
/// </summary>
public static class CommonDefine
{
	/// <summary>
	/// ムチの種類. UserInfoの所持ムチの番号と同じ.
	/// </summary>
	public static class WhipType
	{
		public const int NONE = -1;
		public const int FRIENDSHIP = 0;	// 友情のムチ
		public const int LOVE = 1;			// 愛のムチ
		public const int MAX = 2;
	}
}
