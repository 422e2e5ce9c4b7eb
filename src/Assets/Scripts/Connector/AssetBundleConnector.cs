/*
 * Fetches asset bundles through ConnectorBase, either from the server's bundle directory or from a
 * given URL, and asks a server script for a file's version. The callback and the cache flag are
 * kept in fields and read when the answer arrives, so they belong to the latest request sent. On a
 * successful cached fetch the bundle is registered with ResourceLoader under its name plus
 * ".unity3d" before the callback runs.
 */
using UnityEngine;

/// <summary>
/// アセットバンドルの取得.
/// サーバーの AssetBundle/Android/ 以下から取り、ToLocal はバイト列のまま（ResultByte）、ToCache はキャッシュへ入れて ResourceLoader に名前で登録する.
/// </summary>
public class AssetBundleConnector : ConnectorBase
{
	// バンドルの置き場所
	protected const string ASSET_DIRECTORY = "AssetBundle/Android/";

	// 版の問い合わせ
	protected const string VERSION_PHP_FILE = "AssetVersion.php";

	/// <summary>
	/// 取得終了時に呼ぶ処理
	/// </summary>
	public delegate void NotifyData(bool existError, ConnectResult result);

	/// <summary>
	/// 版の問い合わせ終了時に呼ぶ処理（失敗時の版は -1）
	/// </summary>
	public delegate void NotifyVersion(bool existError, int version);

	protected NotifyData notifyData;
	protected NotifyVersion notifyVersion;
	protected bool isToCache;

	/// <summary>
	/// ファイルの版を問い合わせる
	/// </summary>
	public void SendGetAssetFileVersion(string filename, NotifyVersion notify)
	{
		notifyVersion = notify;

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add("e", "m");
		form.Add("f", filename);
		this.SendHttp(VERSION_PHP_FILE, form, ReceiveVersion, false, true, true, CommonCheckFlag.JUMP);
	}

	/// <summary>
	/// ファイルをバイト列のまま取る（キャッシュしない）
	/// </summary>
	public void SendGetAssetFilePathToLocal(string filename, int version, NotifyData notify, CommonCheckFlag checkFlag)
	{
		isToCache = false;
		// The version argument is not used; 0 is sent instead.
		Send(ProtocolType.Http, ASSET_DIRECTORY + filename, filename, 0, notify, checkFlag);
	}

	/// <summary>
	/// ファイルを版付きでキャッシュへ取る
	/// </summary>
	public void SendGetAssetFilePathToCache(string filename, int version, NotifyData notify, CommonCheckFlag checkFlag)
	{
		isToCache = true;
		Send(ProtocolType.Http, ASSET_DIRECTORY + filename, filename, version, notify, checkFlag);
	}

	/// <summary>
	/// 前に取ったURLからキャッシュへ取る
	/// </summary>
	public void SendGetAssetFileToCache(string url, string filename, int version, NotifyData notify, CommonCheckFlag checkFlag)
	{
		isToCache = true;
		Send(ProtocolType.Direct, url, filename, version, notify, checkFlag);
	}

	protected void Send(ProtocolType protocolType, string url, string filename, int version, NotifyData notify, CommonCheckFlag checkFlag)
	{
		notifyData = notify;
		this.SendAssetBundle(protocolType, url, filename, version, ReceiveData, false, checkFlag == CommonCheckFlag.JUMP, null, checkFlag);
		this.StartQueue(false);
	}

	protected ConnectInformation.ConnectResultType ReceiveData(ConnectResult result)
	{
		bool existError = (result.ResultType != ConnectInformation.ConnectResultType.SUCCEEDED);
		if (!existError && isToCache)
		{
			// A bundle already delivered with the result is used as is; otherwise one is built
			// from the received bytes.
			ResourceLoader.AddAssetBundle(result.TargetConnectInformation.bundleName + ".unity3d", result.ResultAssetBundle ?? AssetBundle.CreateFromMemory(result.ResultByte).assetBundle);
		}
		if (notifyData != null)
		{
			notifyData(existError, result);
		}
		// Always END, whatever the outcome.
		return ConnectInformation.ConnectResultType.END;
	}

	protected ConnectInformation.ConnectResultType ReceiveVersion(ConnectResult result)
	{
		DataAccesser accesser = null;
		// -1 stands for no version: a failed request or an answer without "version" gives -1 and
		// reports an error, while 0 and above count as success.
		int version = -1;
		if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
		{
			accesser = this.MakeAccesserByte(result);
			version = accesser.GetInt("version", -1);
		}
		if (notifyVersion != null)
		{
			notifyVersion(version < 0, version);
		}
		ConnectInformation.ConnectResultType conclusion = ConnectInformation.ConnectResultType.END;
		// END is only a starting value, since an out argument is always assigned by the call;
		// after a failure the check receives a null accesser.
		CommonResultCheck(accesser, out conclusion);
		return conclusion;
	}
}
