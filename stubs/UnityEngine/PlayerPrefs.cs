// Stand-in for Unity's engine (not Unity's code): PlayerPrefs kept in "PlayerPrefs.txt" under
// Application.persistentDataPath (one "key<TAB>type<TAB>value" line each, escaped), loaded lazily
// and written on every set and on Save. Caching: an in-memory record (with the bytes) of what
// WWW.LoadFromCacheOrDownload downloaded, by url+version.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static readonly object gate = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[0]), v = Unescape(p[2]);
                    switch (p[1])
                    {
                        case "i": values[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
                        case "f": values[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
                        default: values[key] = v; break;
                    }
                }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory and writes
        /// them only on Save or when the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            lock (gate) { Values[key] = value; Write(); }
        }

        static void Write()
        {
            var lines = Values.Select(kv =>
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                return Escape(kv.Key) + "\t" + type + "\t" + Escape(v);
            });
            File.WriteAllLines(FilePath, lines, new UTF8Encoding(false));
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (gate) return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
        public static void Save() { lock (gate) Write(); }
        public static void DeleteAll() { lock (gate) { Values.Clear(); Write(); } }

        // Forget the loaded values (the file stays); the next call reads the file again.
        internal static void ResetState() { lock (gate) values = null; }
    }

    /// <summary>
    /// Cached data lives only in memory and is lost on ResetState or when the process ends, unlike
    /// Unity's cache on disk. spaceOccupied counts those in-memory bytes, and nothing in this class
    /// applies expirationDelay or maximumAvailableDiskSpace.
    /// </summary>
    public static class Caching
    {
        static readonly Dictionary<string, byte[]> cached = new Dictionary<string, byte[]>();
        static readonly object gate = new object();

        public static int expirationDelay = 150 * 24 * 3600;
        public static long maximumAvailableDiskSpace = 4L * 1024 * 1024 * 1024;

        public static long spaceOccupied { get { lock (gate) return cached.Values.Sum(b => (long)b.Length); } }

        public static bool IsVersionCached(string url, int version)
        {
            lock (gate) return cached.ContainsKey(url + "#" + version);
        }

        internal static void MarkCached(string url, int version, byte[] data)
        {
            lock (gate) cached[url + "#" + version] = (byte[])data.Clone();
        }

        internal static byte[] GetCached(string url, int version)
        {
            lock (gate) return cached.TryGetValue(url + "#" + version, out byte[] b) ? (byte[])b.Clone() : null;
        }

        internal static void ResetState()
        {
            lock (gate) cached.Clear();
        }
    }
}
