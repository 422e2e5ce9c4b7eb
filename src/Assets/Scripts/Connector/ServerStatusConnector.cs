/*
 * Requests the server status through ConnectorBase. The given callback runs only when
 * ReceiveGetServerStatus concludes END and the base URL is now set; any other outcome is returned
 * to the queue without calling it.
 */
using UnityEngine;

/// <summary>
/// サーバーステータス（接続先、サーバーの知らせるアプリの版）の取得
/// </summary>
public class ServerStatusConnector : ConnectorBase
{
	/// <summary>
	/// 取得できた時に呼ぶ処理
	/// </summary>
	public delegate void Notify();

	/// <summary>
	/// サーバーステータスを取得する（メンテナンス、バージョンアップは共通のダイアログ）
	/// </summary>
	public void SendServerStatus(Notify notify)
	{
		this.AddGetServerStatus(
			(ConnectResult result) =>
			{
				ConnectInformation.ConnectResultType resultType = this.ReceiveGetServerStatus(result);
				if (resultType == ConnectInformation.ConnectResultType.END && IsAlreadySetBaseURL() && notify != null)
				{
					notify();
				}
				return resultType;
			}, true, CommonCheckFlag.JUMP);
		this.StartQueue(false);
	}
}
