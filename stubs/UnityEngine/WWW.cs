// Stand-in for Unity's engine (not Unity's code): WWW does real HTTP with HttpClient in the
// background (POST when a body is given); isDone turns true when the answer is in, no sooner than the
// frame after the one that sent it (as on the player, where no request is answered within its own frame).
// A download by LoadFromCacheOrDownload is read only through its assetBundle (its bytes and text are empty).
// WWWForm builds a url-encoded body. AssetBundle is a zip archive
// of named assets, each loaded as a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });  // the game sends its own Cookie header

        readonly object gate = new object();
        volatile bool done;
        byte[] body;
        string errorText;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        AssetBundle bundle;
        readonly int cacheVersion = -1;
        readonly int sentFrame = Time.frameCount;
        bool disposed;

        public string url { get; private set; }

        public WWW(string url) : this(url, null, null, -1) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, -1) { }

        WWW(string url, byte[] postData, Dictionary<string, string> requestHeaders, int version)
        {
            this.url = url;
            cacheVersion = version;
            byte[] cachedBytes = version >= 0 ? Caching.GetCached(url, version) : null;
            if (cachedBytes != null) { Complete(cachedBytes, null, new Dictionary<string, string>()); return; }
            Task.Run(() => Fetch(postData, requestHeaders));
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, null, version); }

        async Task Fetch(byte[] postData, Dictionary<string, string> requestHeaders)
        {
            try
            {
                using (var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url))
                {
                    string contentType = null;
                    if (requestHeaders != null)
                        foreach (var h in requestHeaders)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                            else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        var h = new Dictionary<string, string>();
                        h["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (var kv in response.Headers.Concat(response.Content.Headers))
                            h[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
                        string err = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                        if (err == null && cacheVersion >= 0) Caching.MarkCached(url, cacheVersion, data);
                        Complete(data, err, h);
                    }
                }
            }
            catch (Exception e)
            {
                Complete(new byte[0], (e.InnerException ?? e).Message, new Dictionary<string, string>());
            }
        }

        void Complete(byte[] data, string err, Dictionary<string, string> h)
        {
            lock (gate)
            {
                body = data;
                errorText = err;
                headers = h;
            }
            done = true;
        }

        public bool isDone { get { return done && Time.frameCount > sentFrame; } }
        /// <summary>
        /// Progress here is only 0 or 1, unlike Unity, where it rises through the download.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { lock (gate) return errorText; } }
        public Dictionary<string, string> responseHeaders { get { lock (gate) return new Dictionary<string, string>(headers); } }

        public byte[] bytes
        {
            get { lock (gate) return body == null || cacheVersion >= 0 ? new byte[0] : (byte[])body.Clone(); }
        }

        public AssetBundle assetBundle
        {
            get { lock (gate) return bundle ?? (bundle = AssetBundle.FromBytes(body ?? new byte[0], url)); }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>
        /// Dispose only sets fields here; the background request keeps running and on success still
        /// fills the cache, unlike Unity, where disposing aborts a pending request.
        /// </summary>
        public void Dispose()
        {
            disposed = true;
            bundle = null;
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? ""))); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" }; }
        }

        public byte[] data
        {
            get
            {
                string s = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + UrlEncode(f.Value)));
                return Encoding.ASCII.GetBytes(s);
            }
        }

        static string UrlEncode(byte[] value)
        {
            var b = new StringBuilder();
            foreach (byte c in value)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~') b.Append((char)c);
                else b.Append('%').Append(c.ToString("X2"));
            }
            return b.ToString();
        }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        bool unloaded;

        AssetBundle() { }

        internal static AssetBundle FromBytes(byte[] data, string origin)
        {
            try
            {
                var bundle = new AssetBundle { name = origin ?? "" };
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        using (Stream s = e.Open())
                        using (var ms = new MemoryStream())
                        {
                            s.CopyTo(ms);
                            bundle.entries[e.FullName] = ms.ToArray();
                        }
                    }
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The asset bundle '" + origin + "' can't be loaded (not a zip archive).");
                return null;
            }
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(FromBytes(binary ?? new byte[0], "memory"));
        }

        // An entry by its path, its path without extension, or its file name (with or without extension).
        string Resolve(string assetName)
        {
            if (unloaded || assetName == null) return null;
            if (entries.ContainsKey(assetName)) return assetName;
            string want = assetName.Replace('\\', '/');
            return entries.Keys.FirstOrDefault(k => Strip(k).Equals(want, StringComparison.OrdinalIgnoreCase))
                ?? entries.Keys.FirstOrDefault(k => Path.GetFileName(k).Equals(want, StringComparison.OrdinalIgnoreCase))
                ?? entries.Keys.FirstOrDefault(k => Path.GetFileNameWithoutExtension(k).Equals(want, StringComparison.OrdinalIgnoreCase));
        }

        static string Strip(string path)
        {
            string ext = Path.GetExtension(path);
            return ext.Length == 0 ? path : path.Substring(0, path.Length - ext.Length);
        }

        public bool Contains(string name) { return Resolve(name) != null; }

        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type)
        {
            string key = Resolve(name);
            if (key == null || !type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset(Path.GetFileNameWithoutExtension(key), entries[key]);
        }

        /// <summary>
        /// The argument is ignored here and objects already loaded stay usable, unlike Unity, where
        /// true also destroys them.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            entries.Clear();
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; }
        public AssetBundle assetBundle { get; private set; }
    }
}
