/// <summary>
/// 受け渡しデータ（シリアライズ済みのバイト列）
/// </summary>
public class DeliveryData
{
	public byte[] bytes
	{
		get;
		protected set;
	}
}
