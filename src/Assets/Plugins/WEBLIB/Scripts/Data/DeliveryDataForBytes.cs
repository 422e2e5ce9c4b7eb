/// <summary>
/// バイト列の受け渡しデータ
/// </summary>
public class DeliveryDataForBytes : DeliveryData
{
	public DeliveryDataForBytes(byte[] data)
	{
		bytes = data;
	}
}
