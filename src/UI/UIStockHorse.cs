using UnityEngine;

/// <summary>
/// ストック馬のダイアログ。レースのチュートリアルはその案内の種類 (ページ) を使う。
/// </summary>
public class UIStockHorse : MonoBehaviour
{
	public enum StockWhipDialogType
	{
		Guide01 = 0,
		Guide02,
		Guide03,
		Guide04,
		Guide05,
		Guide06,
		Guide07,
	}
}
