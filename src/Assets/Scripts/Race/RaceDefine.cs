/// <summary>
/// レースまわりの定義 (天候・季節・結果・ヒストリーレースの部)
/// </summary>
public static class RaceDefine
{
	public const int DataNone = -1;	// テーブルの値なし (限定なしなど)

	/// <summary>
	/// 天候の種類 (RaceSettingsTable の天候列の値)
	/// </summary>
	public static class WeatherType
	{
		public const int SUNNY		= 0;	// 晴れ
		public const int RAINFALL	= 2;	// 雨
		public const int HARD_RAIN	= 3;	// 大雨
		public const int SNOWFALL	= 4;	// 雪
		public const int HARD_SNOW	= 5;	// 大雪
	}

	/// <summary>
	/// 季節 (ステージのカラー設定列の番号を兼ねる)
	/// </summary>
	public static class PrmSeason
	{
		public const int SUMMER			= 1;	// 夏
		public const int AUTUMN			= 2;	// 秋
		public const int MONSOON		= 4;	// 梅雨 (秋の色を使う)
		public const int AUTUMN_MONSOON	= 5;	// 秋雨 (夏の色を使う)
	}

	/// <summary>
	/// レース結果 (GameInfo.RaceResult の値)
	/// </summary>
	public enum Result
	{
		NONE = 0,	// 未出走
		VICTORY,	// 勝ち
		DEFEAT,		// 負け
	}

	/// <summary>
	/// ヒストリーレースの部
	/// </summary>
	public enum Part_ID
	{
		Part_A = 0,
		Part_B,
		Part_C,
	}

	/// <summary>
	/// ヒストリーレースの進行中の場面
	/// </summary>
	public enum HistoryScene
	{
		None = 0,
	}
}
