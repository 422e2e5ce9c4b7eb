/*
 * Stores text as UTF-8 bytes; null text leaves bytes null.
 */
using System.Text;

/// <summary>
/// 文字列の受け渡しデータ（UTF-8 で保持する）
/// </summary>
public class DeliveryDataForString : DeliveryData
{
	public DeliveryDataForString(string text)
	{
		bytes = (text != null) ? Encoding.UTF8.GetBytes(text) : null;
	}
}
