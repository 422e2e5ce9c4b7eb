/*
 * Loads a URL into the platform web view that each component holds, then makes that view visible.
 */
using UnityEngine;

/// <summary>
/// アプリ内ウェブビュー.
/// </summary>
public class WebViewController : MonoBehaviour
{
	protected Platform.WebView webView = new Platform.WebView();

	public void OpenURL(string url)
	{
		webView.Load(url);
		webView.SetVisible(true);
	}
}
