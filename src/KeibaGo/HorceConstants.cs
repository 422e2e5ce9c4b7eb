/// <summary>
/// 馬の定数. マイベストホースのカテゴリ(UserInfo.BestCardListの番号).
/// </summary>
public static class HorceConstants
{
	public const int CATEGORY_SPRINT = 0;	// 短距離
	public const int CATEGORY_MILE = 1;		// マイル
	public const int CATEGORY_MIDDLE = 2;	// 中距離
	public const int CATEGORY_DISTANCE = 3;	// 長距離
	public const int CATEGORY_DART = 4;		// ダート
	public const int CATEGORY_TURF = 5;		// ディスタフ
	public const int CATEGORY_CLASSIC = 6;	// クラシック
	public const int CATEGORY_MAX = 7;
}
