/// <summary>
/// 馬の状態の定義.
/// </summary>
public class HorseStatus
{
	/// <summary>
	/// 性別(HorseTable.GET_SEXの値).
	/// </summary>
	public enum ENUM_SEX
	{
		MALE = 0,	// 牡
		FEMALE,		// 牝
		GELDING,	// セン
	}
}
