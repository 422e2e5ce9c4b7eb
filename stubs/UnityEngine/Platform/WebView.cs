// Stand-in for the native in-app web view plugin, not its code: it records the page it shows
// and whether it is visible.
namespace Platform
{
    public sealed class WebView
    {
        public string Url { get; private set; }
        public bool Visible { get; private set; }

        public void Load(string url) { Url = url; UnityEngine.Debug.Log("WebView: " + url); }
        public void SetVisible(bool visible) { Visible = visible; }
    }
}
