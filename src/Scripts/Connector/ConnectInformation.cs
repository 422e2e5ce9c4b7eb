/*
 * Holds the settings for one network request: the url, the form data, the check flags and how to
 * read the result (text, bytes, or an asset bundle with its name and version). Both constructors
 * leave form non-null. A receive handler returns a ConnectResultType through CallReceiveEvent, and
 * progress values go to every listener on ProgressEvent through CallProgress.
 */
using UnityEngine;

/// <summary>
/// 通信情報.
/// </summary>
public class ConnectInformation
{
	#region Enum
	public enum ResultDataType
	{
		TEXT,
		BYTE,
		ASSETBUNDLE
	}

	public enum ConnectResultType
	{
		NOTHING,// 通信結果を受け取らない
		END,// 次はない
		CLEAR,// 次つまむ（念の為、用意）
		WAIT,// 次を受け取り、処理待つ
		SUCCEEDED,// 通信結果: 成功
		/// <summary>
		/// HTTP_SUCCESS shares the value of SUCCEEDED, so the two compare equal, and a switch
		/// cannot list both as separate cases.
		/// </summary>
		HTTP_SUCCESS = SUCCEEDED,
		FAILED// 通信結果: 失敗
	}
	#endregion
	#region Delegate
	public delegate ConnectResultType OnReceiveReturnType (ConnectResult result);

	public delegate void NotifyProgress (float progress);
	#endregion

	#region Property
	public string url { get; set; }

	//データ
	public WWWFormWrapper form { get; protected set; }

	//アセットバンドル用
	public string bundleName { get; protected set; }

	public int version { get; protected set; }

	public ConnectorBase.CommonCheckFlag checkFlag { get; protected set; }

	public ResultDataType resultDataType { get; protected set; }
	#endregion

	#region Calllback
	/// <summary>
	/// Until SetReceiveEvent replaces it, this default handler returns END for any result.
	/// </summary>
	protected OnReceiveReturnType receiveEvent = delegate(ConnectResult result) {
		return ConnectResultType.END;
	};

	/// <summary>
	/// Starting with an empty delegate lets CallProgress invoke the event even when nobody has
	/// subscribed.
	/// </summary>
	public event NotifyProgress ProgressEvent = delegate(float progress) {
	};

	/// <summary>
	/// This replaces any earlier handler rather than adding to it; passing null makes the next
	/// CallReceiveEvent throw a NullReferenceException.
	/// </summary>
	public void SetReceiveEvent (OnReceiveReturnType method)
	{
		receiveEvent = method;
	}

	public virtual ConnectResultType CallReceiveEvent (ConnectResult result)
	{
		return receiveEvent (result);
	}

	public virtual void CallProgress (float progress)
	{
		ProgressEvent (progress);
	}
	#endregion

	//TEXT & BYTE
	public ConnectInformation (ResultDataType dataTypeArg, WWWFormWrapper formArg,
		ConnectorBase.CommonCheckFlag checkFlagArg)
	{
		resultDataType = dataTypeArg;
		form = formArg;
		// A null form is replaced with an empty WWWFormWrapper, so later code can read form
		// without a null check.
		if (form == null) {
			//初期化しておく
			form = new WWWFormWrapper ();
		}
		checkFlag = checkFlagArg;
	}

	//BUNLDE
	public ConnectInformation (WWWFormWrapper formArg,
		string bundleNameArg, int versionArg, ConnectorBase.CommonCheckFlag checkFlagArg)
	{
		resultDataType = ResultDataType.ASSETBUNDLE;
		form = formArg;
		if (form == null) {
			form = new WWWFormWrapper ();
		}
		// Only this constructor sets bundleName and version; for TEXT and BYTE requests they stay
		// null and 0.
		bundleName = bundleNameArg;
		version = versionArg;
		checkFlag = checkFlagArg;
	}
}
