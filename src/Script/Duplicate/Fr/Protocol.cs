namespace com.dortedor.protocol
{
	/// <summary>
	/// サーバーとの通信の結果コード.
	/// </summary>
	public class Protocol
	{
		// 成功 (コネクタが通知する結果 0)
		public const int RESULT_STS_OK = 0;
	}
}
