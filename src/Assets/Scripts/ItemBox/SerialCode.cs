/// <summary>
/// シリアルコード入力の情報.
/// </summary>
public static class SerialCode
{
	/// <summary>
	/// 入力対象のキャンペーンコード.
	/// </summary>
	public static string CampaignCode = string.Empty;
}
