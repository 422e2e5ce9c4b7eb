/*
 * Runs queued ConnectInformation requests one at a time on a Unity component. StartConnect appends
 * and InsertConnect prepends. Update starts the next request when idle and reports progress while
 * it loads. Once the request finishes or 30 seconds pass, Update turns it into a ConnectResult and
 * calls the request's receive callback. The callback's return decides what follows: WAIT pauses
 * the queue until the next request arrives, CLEAR empties it, anything else moves on, and a
 * request made from inside the callback cancels that WAIT or CLEAR.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通信の実行役（プレハブ Prefab/WWWObject に付く）.
/// 通信情報を順に一件ずつ送り、進行度と結果を通信情報へ返す.
/// 受け取り側の戻り値で次を決める: NOTHING/END 次へ、WAIT 次の依頼まで止める、CLEAR 待ちを捨てる.
/// </summary>
public class WWWObject : MonoBehaviour
{
	// 応答が無いときに失敗とする秒数
	protected const float TIMEOUT_SECONDS = 30.0f;

	// 送信待ち
	protected LinkedList<ConnectInformation> connectQueue = new LinkedList<ConnectInformation>();

	// 毎回付けるヘッダー（Cookie など）
	protected Dictionary<string, string> headers = new Dictionary<string, string>();

	// 送信中
	protected ConnectInformation currentInformation;
	/// <summary>
	/// Set together with currentInformation when a request starts and cleared together with it;
	/// Update dereferences it whenever currentInformation is set.
	/// </summary>
	protected WWW currentWWW;
	/// <summary>
	/// Taken when the request is dequeued, so time spent waiting in the queue does not count toward
	/// the timeout.
	/// </summary>
	protected System.DateTime startTime;

	// 受け取り処理中か、その間に依頼があったか
	protected bool isReceiving = false;
	/// <summary>
	/// Set when StartConnect or InsertConnect runs inside the receive callback; then WAIT does not
	/// pause and CLEAR does not empty the queue, so a retry inserted by the callback still runs.
	/// </summary>
	protected bool isRequestedInReceiving = false;

	// WAIT で止まっているか
	protected bool isWaiting = false;

	/// <summary>
	/// 通信を末尾に積んで開始する
	/// </summary>
	public bool StartConnect(ConnectInformation information)
	{
		if (information == null)
		{
			return false;
		}
		connectQueue.AddLast(information);
		OnRequested();
		return true;
	}

	/// <summary>
	/// 通信を先頭に差し込む（リトライ用）
	/// </summary>
	public void InsertConnect(ConnectInformation information)
	{
		if (information == null)
		{
			return;
		}
		connectQueue.AddFirst(information);
		OnRequested();
	}

	public void SetHeader(string key, string value)
	{
		// Copied into each request as it starts, so a change affects later requests only; asset
		// bundle requests do not get these headers.
		headers[key] = value;
	}

	/// <summary>
	/// 送信中と送信待ちをすべて止める
	/// </summary>
	public void AbortConnect()
	{
		// The receive callback of the aborted request is never called.
		if (currentWWW != null)
		{
			currentWWW.Dispose();
		}
		currentWWW = null;
		currentInformation = null;
		connectQueue.Clear();
		isWaiting = false;
	}

	protected void OnRequested()
	{
		// Starting is deferred here; the StartNext at the end of Update runs after the callback
		// returns and after WAIT or CLEAR is applied.
		if (isReceiving)
		{
			isRequestedInReceiving = true;
			return;
		}
		isWaiting = false;
		StartNext();
	}

	protected void StartNext()
	{
		if (currentInformation != null || isWaiting || connectQueue.Count == 0)
		{
			return;
		}
		currentInformation = connectQueue.First.Value;
		connectQueue.RemoveFirst();
		startTime = System.DateTime.UtcNow;

		Dictionary<string, string> requestHeaders = new Dictionary<string, string>(headers);
		// Asset bundles are fetched without form or headers: a version above 0 goes through the
		// cache loader, 0 or less is a plain download.
		if (currentInformation.resultDataType == ConnectInformation.ResultDataType.ASSETBUNDLE)
		{
			if (currentInformation.version > 0)
			{
				currentWWW = WWW.LoadFromCacheOrDownload(currentInformation.url, currentInformation.version);
			}
			else
			{
				currentWWW = new WWW(currentInformation.url);
			}
			return;
		}

		// Form headers are laid over the shared ones, so the form wins on a duplicate key.
		WWWForm form = currentInformation.form.CreateForm();
		foreach (KeyValuePair<string, string> header in form.headers)
		{
			requestHeaders[header.Key] = header.Value;
		}
		Debug.Log("connect:" + currentInformation.url);
		currentWWW = new WWW(currentInformation.url, form.data, requestHeaders);
	}

	void Update()
	{
		if (currentInformation == null)
		{
			StartNext();
			return;
		}

		ConnectInformation information = currentInformation;
		// Example: a request dequeued at 0 s and still loading at 30.1 s falls through with isDone
		// false, and MakeResult reports it as a FAILED "timeout".
		if (!currentWWW.isDone)
		{
			information.CallProgress(currentWWW.progress);
			if ((System.DateTime.UtcNow - startTime).TotalSeconds < TIMEOUT_SECONDS)
			{
				return;
			}
		}

		// The result is built before Dispose because MakeResult reads the WWW's bytes, text and
		// bundle; currentInformation is cleared before the callback so that a request queued from
		// it can start.
		ConnectResult result = MakeResult(information, currentWWW);
		currentWWW.Dispose();
		currentWWW = null;
		currentInformation = null;
		information.CallProgress(1.0f);

		isReceiving = true;
		isRequestedInReceiving = false;
		ConnectInformation.ConnectResultType resultType;
		// finally clears isReceiving even if the callback throws; the exception then skips this
		// frame's StartNext, and the idle branch of a later Update starts the next request.
		try
		{
			resultType = information.CallReceiveEvent(result);
		}
		finally
		{
			isReceiving = false;
		}

		switch (resultType)
		{
			case ConnectInformation.ConnectResultType.WAIT:
				isWaiting = !isRequestedInReceiving;
				break;
			case ConnectInformation.ConnectResultType.CLEAR:
				if (!isRequestedInReceiving)
				{
					connectQueue.Clear();
				}
				break;
		}
		StartNext();
	}

	protected ConnectResult MakeResult(ConnectInformation information, WWW www)
	{
		if (!www.isDone)
		{
			return new ConnectResult(ConnectInformation.ConnectResultType.FAILED, information, null, "timeout", null);
		}
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("connect error:" + information.url + " " + www.error);
			return new ConnectResult(ConnectInformation.ConnectResultType.FAILED, information, null, www.error, null);
		}
		string cookie = null;
		www.responseHeaders.TryGetValue("SET-COOKIE", out cookie);
		if (information.resultDataType == ConnectInformation.ResultDataType.ASSETBUNDLE && information.version > 0)
		{
			// キャッシュ付きの読み込みはアセットバンドルでだけ受け取れる
			ConnectResult cached = new ConnectResult(ConnectInformation.ConnectResultType.SUCCEEDED, information, null, null, cookie);
			cached.ResultAssetBundle = www.assetBundle;
			return cached;
		}
		return new ConnectResult(ConnectInformation.ConnectResultType.SUCCEEDED, information, www.bytes, www.text, cookie);
	}
}
