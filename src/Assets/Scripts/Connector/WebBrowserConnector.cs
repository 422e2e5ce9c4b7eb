/*
 * Opens fixed server pages in the device browser by appending a script name to the HTTP base URL.
 * When the base URL is not known yet, OpenWeb first queues a server status request. The page is
 * opened from that request's callback only if the base URL was set by it; otherwise nothing opens.
 */
using UnityEngine;

/// <summary>
/// サーバーのページ（お知らせ、規約、プライバシーポリシー、遊び方）をブラウザで開く
/// </summary>
public class WebBrowserConnector : ConnectorBase
{
	public void OpenNoticeWeb()
	{
		OpenWeb("notice.php");
	}

	public void OpenAosctWeb()
	{
		OpenWeb("aosct.php");
	}

	public void OpenPrivacyWeb()
	{
		OpenWeb("privacy.php");
	}

	public void OpenGameGuideWeb()
	{
		OpenWeb("guide.php");
	}

	/// <summary>
	/// ページを開く（サーバーのURLが未取得なら先に取る）
	/// </summary>
	protected void OpenWeb(string phpname)
	{
		if (IsAlreadySetBaseURL())
		{
			Application.OpenURL(GetHTTPBaseURL() + phpname);
			return;
		}
		this.AddGetServerStatus(
			(ConnectResult result) =>
			{
				ConnectInformation.ConnectResultType resultType = this.ReceiveGetServerStatus(result);
				if (IsAlreadySetBaseURL())
				{
					Application.OpenURL(GetHTTPBaseURL() + phpname);
				}
				return resultType;
			}, true, CommonCheckFlag.JUMP);
		this.StartQueue(false);
	}
}
