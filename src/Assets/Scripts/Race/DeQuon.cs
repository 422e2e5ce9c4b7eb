/// <summary>
/// 馬の調子 (CHorseCondition の初期根性テーブルの添字)
/// </summary>
public enum DeQuon
{
	EXCELLENT = 0,	// 絶好調
	GOOD,			// 好調
	NORMAL,			// 普通
	NOT_GOOD,		// 不調
	BAD,			// 絶不調
	DAMAGE,			// 故障
	NATURAL,		// 自然
}
