/*
 * Queues HTTP, HTTPS, fixed-host and asset-bundle requests and sends them one at a time through
 * the shared WWWObject. The first request after start-up or a reset is preceded by a server-status
 * request, which fills the static base URLs that later requests are built on. Each completed
 * request reports back through OnReceive, which calls the caller's receiver and uses the returned
 * result type to start the next queued item, wait for a retry, or clear the queue. Server replies
 * can be checked for maintenance, bans, version updates and asset data updates, which show dialogs
 * that send the user back to the title scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-instance state is the request queue and the loading flag; the base URLs and their set flag
/// are static, so every connector shares them.
/// </summary>
public class ConnectorBase
{
	// 固定URL
	protected const string firstFixedSchemeAndHost = "https://203.0.113.10/";


	// 連携請求を止めるエラー番号 共通情報
	protected const int ERROR_SESSION = 9;
	protected const int ERROR_NONE = 0;
	public const int RESULT_NO_ERROR = 0;
	public const int RESULT_REPAIR = 2;

	// サーバー情報
	protected const string KeyServerHTTP = "sv2http";
	protected const string KeyServerHTTPS = "sv2https";
	protected const string KeyServerDIR = "sv2dir";
	protected const string KeyServerLIVE = "sv2live";

	// 共通情報
	const string COMMON_KEY_VERSION = "ver_android";
	const string COMMON_KEY_ASSETTABLEDATE = "atd_android";
	const string COMMON_KEY_MAINTE = "mainte";
	const string COMMON_KEY_BAN = "ban";

	const int BAN_NONE = 0;
	const int BAN_UNKNOWN = -1;
	const int BAN_VALID = 1;

	/// <summary>
	/// Fixed prefixes the fixed host, Http and Https prefix the base URLs from the server status,
	/// and any other value uses the URL as given.
	/// </summary>
	public enum ProtocolType
	{
		Fixed = 0,
		Http,
		Https,
		Direct
	}

	/// <summary>
	/// JUMP lets failures and common-check hits show dialogs and end the queue; the other two
	/// values pass failures to the receiver instead, and NOJUMP_IGNORE also makes CommonResultCheck
	/// return false.
	/// </summary>
	public enum CommonCheckFlag
	{
		JUMP = 0,
		NOJUMP_IGNORE,
		NOJUMP
	}

	// 接続用パラメーター
	private class ConnectParameter
	{
		/// <summary>
		/// One queued request: the connector that owns it, the request data, how to build its URL,
		/// the caller's receiver and whether a failure offers a retry.
		/// </summary>
		protected ConnectorBase connector;
		protected ConnectInformation connectInformation;
		protected ProtocolType protocolType;
		protected string url;
		protected ConnectInformation.OnReceiveReturnType originalReceiver;
		protected bool existRetry;

		public ConnectParameter(ConnectorBase baseConnector, ProtocolType protocolType, string url, ConnectInformation param, ConnectInformation.OnReceiveReturnType receiver, bool retry)
		{
			this.connector = baseConnector;
			this.protocolType = protocolType;
			this.url = url;
			this.connectInformation = param;
			this.originalReceiver = receiver;
			this.existRetry = retry;
		}

		//================
		// 接続の開始
		//================
		public bool StartConnect()
		{
			// The full URL is built here, when the item leaves the queue, so Http and Https items
			// queued before the server status arrives still pick up the base URLs it sets.
			WWWObject wwwObject = CommonObject.Instance.WWWObject;

			// URL設定

			connectInformation.SetReceiveEvent(this.OnReceive);

			// プロトコル分岐 
			switch (protocolType)
			{
				case ProtocolType.Fixed:
					connectInformation.url = connector.GetFirstFixedURL() + url;
					break;
				case ProtocolType.Http:
					connectInformation.url = connector.GetHTTPBaseURL() + url;
					break;
				case ProtocolType.Https:
					connectInformation.url = connector.GetHTTPSBaseURL() + url;
					break;
				default:
					connectInformation.url = url;
					break;
			}
			// Every request with a form also carries the application version number and the
			// platform name.
			if (connectInformation.form != null)
			{
				connectInformation.form.Add("ApplicationVer", 1103);
				string platform = string.Empty;
				{
					platform = "ANDROID";
				}
				connectInformation.form.Add("ApplicationPlatform", platform);
			}

			// 転送開始
			if (wwwObject.StartConnect(connectInformation))
			{
			}
			// Always reports true, whatever WWWObject.StartConnect returns.
			return true;
		}

		//================
		// 接続処理終了時
		//================
		protected ConnectInformation.ConnectResultType OnReceive(ConnectResult result)
		{
			// Guards the call below; with no connector the result is CLEAR, so no further queue
			// handling happens.
			if (connector == null)
			{
				Debug.LogError("connector is null");
				return ConnectInformation.ConnectResultType.CLEAR;
			}
			// Passes the stored receiver and retry setting on, so the connector can decide what
			// runs next.
			return connector.OnReceive(connectInformation, result, originalReceiver, existRetry);
		}
	}

	/// <summary>
	/// Set by the latest Send or SendAssetBundle, and read when the queue ends to decide whether to
	/// close the connecting screen.
	/// </summary>
	protected bool isShowLoading = false;
	/// <summary>
	/// Requests wait here until StartQueue takes the next one; OnReceive starts each following item
	/// after the previous one finishes.
	/// </summary>
	private Queue<ConnectParameter> connectQueue = new Queue<ConnectParameter>();

	//------------ ここから static

	protected static string httpBaseURL = string.Empty;

	protected static string httpsBaseURL = string.Empty ;

	/// <summary>
	/// Once true, Send no longer queues a server-status request first; ResetBaseURL sets it back to
	/// false.
	/// </summary>
	protected static bool isSetBaseURL = false;
	//------------------------------------------------------------------------------

	//------------------------------------------------------------------------------
	//------------ 通信エントリ関数

	public void SendHttp(string phpname, WWWFormWrapper form, bool showLoading, bool retry)
	{
		// Runs with no receiver, so a success only moves the queue on.
		this.Send(ConnectorBase.ProtocolType.Http, phpname, form, null, showLoading, retry, true, CommonCheckFlag.JUMP, null);
	}

	// HTTPでの通信リクエスト
	public void SendHttp(string phpname, WWWFormWrapper form, ConnectInformation.OnReceiveReturnType receiver, bool showLoading = false) {
		// Retry follows GetDefaultRetry, which subclasses can override.
		this.Send(ConnectorBase.ProtocolType.Http, phpname, form, receiver, showLoading, GetDefaultRetry(), true, CommonCheckFlag.JUMP, null);
	}

	// HTTPでの通信リクエスト、リトライ設定付き、手動スタート
	public void SendHttp(string phpname, WWWFormWrapper form, ConnectInformation.OnReceiveReturnType receiver, 
		bool showLoading, bool retry, bool autoStart) {
		this.Send(ConnectorBase.ProtocolType.Http, phpname, form, receiver, showLoading, retry, autoStart, CommonCheckFlag.JUMP, null);
	}

	public void SendHttp(string phpname, WWWFormWrapper form, ConnectInformation.OnReceiveReturnType receiver,
									bool showLoading, bool retry, bool autoStart, CommonCheckFlag checkFlag)
	{
		this.Send(ConnectorBase.ProtocolType.Http, phpname, form, receiver, showLoading, retry, autoStart, checkFlag, null);
	}

	public void SendHttp(string phpname, WWWFormWrapper form, ConnectInformation.OnReceiveReturnType receiver, bool showLoading, bool retry, bool autoStart, CommonCheckFlag checkFlag, ConnectInformation.NotifyProgress notifyProgress)
	{
		this.Send(ConnectorBase.ProtocolType.Http, phpname, form, receiver, showLoading, retry, autoStart, checkFlag, notifyProgress);
	}

	// https通信
	public void SendHttps(string phpname, WWWFormWrapper form, bool showLoading, bool retry)
	{
		this.Send(ConnectorBase.ProtocolType.Https, phpname, form, null, showLoading, retry, true, CommonCheckFlag.JUMP, null);
	}
	// https通信
	public void SendHttps(string phpname, WWWFormWrapper form, ConnectInformation.OnReceiveReturnType receiver, bool showLoading)
	{
		this.Send(ConnectorBase.ProtocolType.Https, phpname, form, receiver, showLoading, GetDefaultRetry(), true, CommonCheckFlag.JUMP, null);
	}
	public void SendHttps(string phpname, WWWFormWrapper form, ConnectInformation.OnReceiveReturnType receiver,
		bool showLoading, bool retry, bool autoStart, CommonCheckFlag checkFlag)
	{
		this.Send(ConnectorBase.ProtocolType.Https, phpname, form, receiver, showLoading, retry, autoStart, checkFlag, null);
	}
	/// <summary>
	/// HTTPでのリクエスト送信
	/// </summary>
	/// <param name="phpname">URL</param>
	/// <param name="form">送信用クエリ</param>
	/// <param name="receiver">結果受取用デリゲート</param>
	/// <param name="retry">失敗した際の自動リトライモード</param>
	public void Send(ProtocolType protocolType, string phpname, WWWFormWrapper form, ConnectInformation.OnReceiveReturnType receiver, bool showLoading, bool retry, bool autoStart, CommonCheckFlag checkFlag, ConnectInformation.NotifyProgress notifyProgress)
	{
		// The flag is overwritten by each call, so the latest request decides whether the
		// connecting screen is shown and closed.
		this.isShowLoading = showLoading;

		// コネクト用パラメータをつくる
		if (!IsAlreadySetBaseURL())
		{
			// 接続URL、サーバーステータスを取得
			this.AddGetServerStatus(retry, checkFlag);
		}

		// Replies are marked BYTE and are read with the MessagePack deserializer.
		ConnectInformation param = new ConnectInformation(ConnectInformation.ResultDataType.BYTE, form, checkFlag);
		if (notifyProgress != null)
		{
			param.ProgressEvent += notifyProgress;
		}
		// Because the server status was queued first, it is sent and handled before this request.
		this.AddSendQueue(protocolType, phpname, param, receiver, retry);
		// With autoStart false the request only waits in the queue until a later StartQueue call.
		if (autoStart)
		{
			// 転送開始
			this.StartQueue(isShowLoading);
		}
	}

	/// <summary>
	/// リトライ用
	/// </summary>
	/// <param name="retryInformation">Retry information.</param>
	public void SendRetry(ConnectInformation retryInformation)
	{
		// The retried request goes straight to WWWObject and bypasses the queue; the remaining
		// queue was kept because the failure returned WAIT.
		WWWObject wwwObject = CommonObject.Instance.WWWObject;
		wwwObject.InsertConnect(retryInformation);
	}

	/// <summary>
	/// アセットバンドル用
	/// </summary>
	/// <param name="suffixUrl"></param>
	/// <param name="filename"></param>
	/// <param name="version"></param>
	/// <param name="receiver"></param>
	/// <param name="showLoading"></param>
	/// <param name="retry"></param>
	public void SendAssetBundle(ProtocolType protocolType, string suffixUrl, string filename, int version,
		ConnectInformation.OnReceiveReturnType receiver, bool showLoading, bool retry, ConnectInformation.NotifyProgress notifyProgress, CommonCheckFlag checkFlag)
	{
		// Works like Send, but with a file name and version instead of a form.
		this.isShowLoading = showLoading;

		// コネクト用パラメータをつくる
		if (!IsAlreadySetBaseURL())
		{
			// 接続URL、サーバーステータスを取得
			this.AddGetServerStatus(retry, checkFlag);
		}

		// The ".unity3d" extension is removed from the file name before it is stored, so
		// "map.unity3d" becomes "map".
		ConnectInformation param = new ConnectInformation(null, filename.Replace(".unity3d", string.Empty), version, checkFlag);
		if (notifyProgress != null)
		{
			param.ProgressEvent += notifyProgress;
		}
		// The request is only queued, not started; a later Send with autoStart or a StartQueue
		// call sends it.
		this.AddSendQueue(protocolType, suffixUrl, param, receiver, retry);
	}
	//------------------------------------------------------------------------------

	// キューにサーバーステータスの取得をつめる
	protected void AddGetServerStatus(ConnectInformation.OnReceiveReturnType receiver, bool retry
												, CommonCheckFlag checkFlag) {
		// Always uses the fixed host, because the base URLs are not known yet.
		this.AddSendQueue(ProtocolType.Fixed, "GetServerStatus2.php", GetConnectInformationForGetServerStatus(checkFlag), receiver, retry);
	}
	protected void AddGetServerStatus(bool retry, CommonCheckFlag checkFlag)
	{
		// ReceiveGetServerStatus is the receiver that stores the base URLs from the reply.
		this.AddGetServerStatus(this.ReceiveGetServerStatus, retry, checkFlag);
	}

	protected void AddSendQueue(ProtocolType protocolType, string url, ConnectInformation connectInformation,
															ConnectInformation.OnReceiveReturnType receiver, bool retry)
	{
		ConnectParameter param = new ConnectParameter(this, protocolType, url, connectInformation, receiver, retry);
		this.connectQueue.Enqueue(param);
	}

	protected bool StartQueue(bool isShowLoading)
	{
		// The connecting screen opens only if an item was started and showing it was asked for.
		bool ret = this.StartQueue();
		if (ret && isShowLoading)
		{
			CommonObject.OpenConnectingScreen();
		}
		return ret;
	}

	protected bool StartQueue()
	{
		if (this.connectQueue.Count > 0)
		{
			// Only one item is started here; the rest follow one by one from OnReceive.
			ConnectParameter param = this.connectQueue.Dequeue();
			return param.StartConnect();
		}
		return false;
	}
	//------------------------------------------------------------------------------

	//------------------------------------------------

	public void SetOnCloseErrorDialog(CommonDialogController.NotifyClose method)
	{
		// Stores the callback in OnNotifyClose.
		OnNotifyClose = method;
	}

	//------------------------------------------------

	public CommonDialogController.NotifyClose OnNotifyClose
	{
		get;
		protected set;
	}

	//------------------------------------------------------------------------------

	protected DataAccesser MakeAccesserByte(ConnectResult result)
	{
		return MakeAccesser(result, ConnectInformation.ResultDataType.BYTE);
	}

	protected DataAccesser MakeAccesserText(ConnectResult result)
	{
		return MakeAccesser(result, ConnectInformation.ResultDataType.TEXT);
	}

	/// <summary>
	/// Returns null when there is no result, no data or a deserializing error, so callers must
	/// handle null; CommonResultCheck treats null as having nothing to check.
	/// </summary>
	protected DataAccesser MakeAccesser(ConnectResult result, ConnectInformation.ResultDataType dataType)
	{
		if (result == null)
		{
			Debug.LogError("result is null");
			return null;
		}

		if (result.ResultData == null)
		{
			Debug.LogError("result.ResultData is null");
			return null;
		}

		try
		{
			Deserializer des = null;
			// Any other data type leaves des null, and the call below then throws; the catch turns
			// this into an assertion and a null return.
			switch (dataType)
			{
				case ConnectInformation.ResultDataType.BYTE:
					des = new MsgPackDeserializer();
					break;
				case ConnectInformation.ResultDataType.TEXT:
					des = new JsonDeserializer();
					break;
			}

			DataAccesser accesser = new DictionaryAccesser(des.Deserialize(result.ResultData));

			return accesser;
		}
		catch (System.Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
		return null;
	}
	//-----------------------------------------------------------------------
	//-----------------------------------------------------------------------
	//-----------------------------------------------------------------------
	/// <summary>
	///URLを設定したか
	/// </summary>
	/// <returns><c>true</c> 設定した<c>false</c> していない</returns>
	public static bool IsAlreadySetBaseURL()
	{
		// Shared by all connectors, because the flag is static.
		return isSetBaseURL;
	}

	public static void ResetBaseURL()
	{
		// Clearing these makes the next Send queue a new server-status request before its own
		// request.
		httpBaseURL = string.Empty;
		httpsBaseURL = string.Empty;
		isSetBaseURL = false;
	}
	//------------------------------------------------------------------------------

	public string GetFirstFixedURL()
	{
		// The environment variable GAME_SERVER_URL, if set, replaces the built-in fixed host.
		return System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? firstFixedSchemeAndHost;
	}


	//------------------------------------------------------------------------------

	public string GetHTTPBaseURL()
	{
		// Empty until a server-status reply has been handled.
		return httpBaseURL;
	}

	public string GetHTTPSBaseURL()
	{
		return httpsBaseURL;
	}

	//-----------------------------------------------------------------------
	//-----------------------------------------------------------------------
	//-----------------------------------------------------------------------

	// 接続終了
	protected ConnectInformation.ConnectResultType OnReceive(ConnectInformation param, ConnectResult result, ConnectInformation.OnReceiveReturnType receiver, bool existRetry)
	{
		// END is kept on success with no receiver, so the queue still moves on.
		ConnectInformation.ConnectResultType resultType = ConnectInformation.ConnectResultType.END;
		
		switch (result.ResultType)
		{
			case ConnectResult.Type.OK:
				if (receiver != null)
				{
					resultType = receiver(result);
				}
				break;
			default:
				// Without JUMP, failures go to the receiver like successes, and its result type
				// drives the queue handling below.
				if (param.checkFlag != CommonCheckFlag.JUMP)
				{
					resultType = (receiver != null) ? receiver(result) : ConnectInformation.ConnectResultType.END;
				}else
				{
					// With JUMP the method returns early: a retry dialog gives WAIT and keeps the
					// queue, an error dialog gives CLEAR, and that CLEAR does not run
					// EndAllConnect here.
					if (existRetry)
					{
						ShowRetryDialog(result);
						resultType = ConnectInformation.ConnectResultType.WAIT;
					} else
					{
						ShowErrorDialog(result, receiver);
						resultType = ConnectInformation.ConnectResultType.CLEAR;
					}
					return resultType;
				}
				break;
		}

		switch (resultType)
		{
			case ConnectInformation.ConnectResultType.NOTHING:
			case ConnectInformation.ConnectResultType.END:
				// After NOTHING or END the next queued item starts; when none is left, the loading
				// screen closes through EndAllConnect.
				if (this.connectQueue.Count > 0)
				{
					// When StartQueue does not report a started item, only the loading screen is
					// closed and the queue stays as it is.
					if (!this.StartQueue())
					{
						if (isShowLoading)
						{
							CommonObject.CloseConnectingScreen();
						}
						return resultType;
					}
				}
				else
				{
					// 接続を終えました
					this.EndAllConnect();
				}
				break;
			// WAIT leaves the queue as it is, so a retry sent with SendRetry can finish and move
			// it on.
			case ConnectInformation.ConnectResultType.WAIT:
				// 何もしない
				break;
			// CLEAR drops every queued request, for example after a maintenance or ban dialog.
			case ConnectInformation.ConnectResultType.CLEAR:
				this.EndAllConnect();
				break;
		};

		return resultType;
	}

	private void EndAllConnect()
	{
		// Pending requests are dropped, not sent.
		this.connectQueue.Clear();
		if (isShowLoading)
		{
			CommonObject.CloseConnectingScreen();
		}
	}

	// 共通情報のチェック
	protected bool CommonResultCheck(DataAccesser accesser, out ConnectInformation.ConnectResultType resultType)
	{
		// Uses JUMP, so hits show dialogs and stop the queue.
		return CommonResultCheck(accesser, out resultType, CommonCheckFlag.JUMP );
	}
	protected bool CommonResultCheck(DataAccesser accesser, out ConnectInformation.ConnectResultType resultType, CommonCheckFlag flag)
	{
		// result means a dialog was shown and the data must be saved; resultFalse means the reply
		// had a blocking state, whether or not a dialog was shown.
		bool result = false;
		bool resultFalse = false;
		bool checkJump = (flag == CommonCheckFlag.JUMP);
		resultType = ConnectInformation.ConnectResultType.END;
		if (accesser != null)
		{
			// メンテナンス
			string mainteText = accesser.GetString(COMMON_KEY_MAINTE, string.Empty);
			// The checks run in order (maintenance, ban, version, asset date), and only the first
			// hit counts. For maintenance text, "" and "0" mean none, "1" means the default
			// message, and any other text, such as "00", is shown as it is.
			if (!string.IsNullOrEmpty(mainteText) && (mainteText.Length != 1 || !mainteText.Equals("0")))
			{
				if (checkJump)
				{
					// jumpしてメンテ文言ろ表示
					if ((mainteText.Length == 1 && mainteText.Equals("1")))
					{
						// Clearing the "1" makes ShowMaintenanceDialog use its default text.
						mainteText = string.Empty;
					}
					ShowMaintenanceDialog(mainteText);
					resultType = ConnectInformation.ConnectResultType.CLEAR;
					result = true;
				}
				resultFalse=true;
			}
			else
			{

				// ban
				int banFlag = accesser.GetInt(COMMON_KEY_BAN, BAN_UNKNOWN);
				// A missing ban key gives BAN_UNKNOWN, so only an explicit 1 counts as banned.
				if (banFlag == BAN_VALID)
				{
					if (checkJump)
					{
						ShowBanDialog();
						resultType = ConnectInformation.ConnectResultType.CLEAR;
						result = true;
					}
					resultFalse=true;
				} else
				{
					// バージョン
					int serverVersion = accesser.GetInt(COMMON_KEY_VERSION, -1);
					// A missing version key passes -1 to ApplicationSettings before
					// IsNeedVersionUp is checked.
					ApplicationSettings.SetVersion(serverVersion);

					if (ApplicationSettings.IsNeedVersionUp())
					{
						if (checkJump)
						{
							ShowVersionUpDialog();
							resultType = ConnectInformation.ConnectResultType.CLEAR;
							result = true;
						}
						resultFalse=true;
					}
					else
					{
						// アセット版確認
						bool isAssetTableDateDebugXml = false;
						// The asset table date is a 14-digit string in yyyyMMddHHmmss form; a
						// missing or unparseable value skips this check.
						string assetTableDateString = accesser.GetString(COMMON_KEY_ASSETTABLEDATE, string.Empty);

						Debug.Log("assetTableDateString:" + assetTableDateString + " localDate:" + CommonObject.Instance.TargetUserInfo.LastAssetVersionCheckTime.ToString());

						System.DateTime assetTableDate = System.DateTime.Now;
						if(isAssetTableDateDebugXml || (!string.IsNullOrEmpty(assetTableDateString) &&
							System.DateTime.TryParseExact(assetTableDateString, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out assetTableDate)))
						{
							// The parsed server date is always kept in memory, even when no update
							// is needed.
							CommonObject.Instance.TargetUserInfo.LastAssetVersionCheckTimeOnMemory = assetTableDate;
							// An update is needed only if the saved last check time is older than
							// the server's asset table date.
							if(isAssetTableDateDebugXml || CommonObject.Instance.TargetUserInfo.LastAssetVersionCheckTime < assetTableDate)
							{
								// The Title scene is left out, so the user gets no dialog there to
								// go back to the title.
								if (!UnityEngine.Application.loadedLevelName.Equals("Title"))
								{
									if (checkJump)
									{
										ShowDataUpdateDialog();
										resultType = ConnectInformation.ConnectResultType.CLEAR;
										result = true;
									}
									resultFalse=true;
								}
							}
						}
					}
				}
			}
		}

		// Save runs only when a dialog was shown.
		if (result)
		{
			CommonObject.Save();
		}
		// After a blocking state under JUMP the base URLs are cleared, so the next request first
		// asks for the server status again.
		if (checkJump && resultFalse)
		{
			ResetBaseURL();
		}

		// NOJUMP_IGNORE always reports false, so callers go on as if nothing blocked them; NOJUMP
		// reports the hit without showing a dialog.
		return (flag == CommonCheckFlag.NOJUMP_IGNORE ? false : resultFalse);
	}

	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------

	protected virtual bool GetDefaultRetry()
	{
		// Subclasses can override this to change the retry used by overloads that take no retry
		// argument.
		return true;
	}

	//================
	// リトライダイアログ。
	//================
	protected void ShowRetryDialog(ConnectResult result)
	{
		// Each dialog here uses zPosition -100.
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.zPosition = -100;

		CommonDialogController.DialogButtonOption optionRetry = new CommonDialogController.DialogButtonOption();
		optionRetry.Text = "リトライ";
		optionRetry.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				// Sends the same ConnectInformation again at the front of WWWObject.
				SendRetry(result.TargetConnectInformation);
				return true;
			};
		option.ButtonOptionList.Add(optionRetry);

		// The last URL part is cut before its first dot, so ".../Login.php" gives "Login"; this
		// name is shown in the dialog.
		string retryPhpName = result.TargetConnectInformation.url;
		string retryPhpNameWithoutSlash = retryPhpName.Substring(retryPhpName.LastIndexOf("/") + 1);
		if(!string.IsNullOrEmpty(retryPhpNameWithoutSlash))
		{
			retryPhpNameWithoutSlash = retryPhpNameWithoutSlash.Substring(0, retryPhpNameWithoutSlash.IndexOf("."));
		}

		string retryPsyNameFormat = result.ResultText;
		if(string.IsNullOrEmpty(retryPsyNameFormat))
		{
			ShowDialogWithRetryMessage(option, retryPhpNameWithoutSlash);
		}else
		{
			// At most 30 characters of the result text are added, as "Login(text)".
			retryPsyNameFormat = retryPsyNameFormat.Substring(0, Mathf.Min(30, retryPsyNameFormat.Length));
			ShowDialogWithRetryMessage(option, retryPhpNameWithoutSlash+"("+retryPsyNameFormat+")");
		}
	}

	protected void ShowRetryDialog(ConnectResult result, string message)
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.zPosition = -100;

		CommonDialogController.DialogButtonOption optionRetry = new CommonDialogController.DialogButtonOption();
		optionRetry.Text = "リトライ";
		optionRetry.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				SendRetry(result.TargetConnectInformation);
				return true;
			};
		option.ButtonOptionList.Add(optionRetry);

		ShowDialogWithRetryMessage(option, message);
	}

	protected void ShowDialogWithRetryMessage(CommonDialogController.DialogOption option, string message)
	{
		// The given message is appended in brackets on a new line; an empty message leaves only
		// the standard text.
		string dialogText = "通信に失敗しました。\n通信環境の良い場所で\n再度お試し下さい。";
		if(!string.IsNullOrEmpty(message))
		{
			dialogText = string.Format("{0}\n[{1}]", dialogText, message);
		}

		CommonObject.OpenCommonDialog(dialogText, option);
	}

	//================
	// エラー表示
	//================
	protected void ShowErrorDialog(ConnectResult result, ConnectInformation.OnReceiveReturnType receiver = null)
	{
		// Uses the result's own text as the error text.
		ShowErrorDialog(result, receiver, result.ResultText);
	}

	protected void ShowErrorDialog(ConnectResult result, ConnectInformation.OnReceiveReturnType receiver, string errorText)
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.zPosition = -100;

		CommonDialogController.DialogButtonOption optionError = new CommonDialogController.DialogButtonOption();
		optionError.Text = "閉じる";
		optionError.OnPushButton += 
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				// The receiver gets the failed result only after the user closes the dialog, and
				// its return value is ignored.
				target.Close();
				if (receiver != null)
				{
					receiver(result);
				}
				return true;
			};
		option.ButtonOptionList.Add(optionError);

		CommonObject.OpenCommonDialog(null, "通信に失敗しました\n[Error:" + errorText + "]", option);
	}

	//================
	// メンテナンス情報表示
	//================
	protected void ShowMaintenanceDialog(string message)
	{
		// Used when message is null or empty.
		string dialogText = "サーバメンテナンス中です";
		if(!string.IsNullOrEmpty(message))
		{
			dialogText = message;
		}
		ShowBackToTitleDialog(dialogText);
	}

	//================
	// アプリバージョン確認ダイアログ
	//================
	protected void ShowVersionUpDialog()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.zPosition = -100;

		CommonDialogController.DialogButtonOption optionError = new CommonDialogController.DialogButtonOption();
		optionError.Text = "閉じる";
		optionError.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				// Closing goes back to the title scene, clears the base URLs and opens the store
				// page.
				target.Close();
				CommonObject.CloseAllScreen();
				ResetBaseURL();
				SceneChanger.ChangeScene("title");
				// マーケットにアクセス
				UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");
				return true;
			};
		option.ButtonOptionList.Add(optionError);

		string message = "最新バージョンがあります。\nアプリを更新してください。";
		CommonObject.OpenCommonDialog(null, message, option);
	}

	//================
	// データ更新
	//================
	protected void ShowDataUpdateDialog()
	{
		// Same title-return flow as the ban and maintenance dialogs.
		this.ShowBackToTitleDialog("データの更新があるので\nタイトルに戻ります");
	}

	protected void ShowBanDialog()
	{
		this.ShowBackToTitleDialog("このアカウントは\n利用規約違反により、\n利用停止措置を\n行っています。");
	}

	// タイトルへ戻る用ダイアログ表示
	protected void ShowBackToTitleDialog(string message)
	{
		// Every title-return dialog has one close button, which closes all screens, clears the
		// base URLs so the status is fetched again, and loads the "title" scene.
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.zPosition = -100;

		CommonDialogController.DialogButtonOption optionError = new CommonDialogController.DialogButtonOption();
		optionError.Text = "閉じる";
		optionError.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				CommonObject.CloseAllScreen();
				ResetBaseURL();
				SceneChanger.ChangeScene("title");
				return true;
			};
		option.ButtonOptionList.Add(optionError);

		CommonObject.OpenCommonDialog(null, message, option);
	}

	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	// ServerStatus取得

	public ConnectInformation GetConnectInformationForGetServerStatus(CommonCheckFlag checkFlag)
	{
		WWWFormWrapper wwwForm = new WWWFormWrapper();

		// The status request sends only this one form field.
		wwwForm.Add("e", "m");

		// Uses the caller's checkFlag, which ReceiveGetServerStatus later reads from
		// TargetConnectInformation.
		ConnectInformation param = new ConnectInformation(ConnectInformation.ResultDataType.BYTE, wwwForm, checkFlag);
		return param;
	}
	//============================================================

	//============================================================
	/// <summary>
	/// Reciver (directで使う用
	/// </summary>
	/// <param name="result">Result.</param>
	protected ConnectInformation.ConnectResultType ReceiveGetServerStatus(ConnectResult result)
	{
		// Stays -1 when the request failed, which leads to the retry dialog under JUMP.
		int serverLive = -1;
		if (result.ResultType == ConnectResult.Type.OK)
		{
			// サーバーリストの取得
			DataAccesser accesser = MakeAccesserByte(result);
			ConnectInformation.ConnectResultType resultType;
			// A maintenance, ban, version or data hit ends here with CLEAR (JUMP) or END (NOJUMP),
			// before any URL is stored; with NOJUMP_IGNORE the check is false and the URLs are
			// still stored.
			if (CommonResultCheck(accesser, out resultType, result.TargetConnectInformation.checkFlag))
			{
				return resultType;
			}

			// サーバー情報の読み込み
			// svtime                   : サーバー時刻（yyyymmddhhmmss）

			// sv2http                  : 基準URL HTTP
			// sv2https                 : 基準URL HTTPS
			// sv2dir                   : ディレクトリパス
			// sv2live                  : サーバーの状態
			//                             -1: メンテ日程のみ、0:アクセス可, or メンテナンス中メッセージ 
			// ・sv2liveの値 -> v2liveがセットされていない場合は-1をデフォルト値としてセットする

			string svtime = accesser.GetString("svtime", string.Empty);
			string http = accesser.GetString(KeyServerHTTP, string.Empty);
			string https = accesser.GetString(KeyServerHTTPS, string.Empty);
			string dir = accesser.GetString(KeyServerDIR, string.Empty);
			// A missing sv2live key gives -1, the same value as a failed request.
			serverLive = accesser.GetInt(KeyServerLIVE, -1);

			// 今後はhttp httpsで分ける
			httpBaseURL = string.Format("{0}{1}", http, dir);
			httpsBaseURL = string.Format("{0}{1}", https, dir);

			// フラグON
			isSetBaseURL = true;

			// The server time string is passed on to GameUtility.
			GameUtility.SetBaseTime(svtime);
			Debug.Log("httpurl:" + httpBaseURL + "\nhttpsurl:" + httpsBaseURL);
		}
		Debug.Log("live:" + serverLive);

		// チェックのタイプによる
		if (result.TargetConnectInformation.checkFlag != CommonCheckFlag.JUMP)
		{
			// Without JUMP the live status is not acted on, and the queue moves on.
			return ConnectInformation.ConnectResultType.END;
		}
		// 0 lets the queue go on, -1 offers a retry, and any other value shows the default
		// maintenance message and clears the queue.
		switch (serverLive)
		{
			case 0:	// 稼働中
				return ConnectInformation.ConnectResultType.END;
			case -1:
				// 接続エラー
				this.ShowRetryDialog(result);
				return ConnectInformation.ConnectResultType.WAIT;
			default:
				this.ShowMaintenanceDialog(string.Empty);
				return ConnectInformation.ConnectResultType.CLEAR;
		}
	}
	//------------------------------------------------------------------------------
}
