/// <summary>
/// レース結果などに使う定数.
/// </summary>
public static class ConstantValue
{
	/// <summary>
	/// 未設定(進行中のレースなし).
	/// </summary>
	public const int INITIALIZE = -1;
	/// <summary>
	/// 勝利.
	/// </summary>
	public const int WIN = 1;
	/// <summary>
	/// 敗北.
	/// </summary>
	public const int LOSE = 2;
}
