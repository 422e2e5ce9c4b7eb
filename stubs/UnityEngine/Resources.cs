// Stand-in for Unity's engine (not Unity's code): Resources reads Engine.ResourcesRoot. A TextAsset
// comes from "<path>.bytes" or "<path>.txt"; any other asset (a prefab, an image, a sound) from
// Engine.AssetLoader, once per path and type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data ?? new byte[0];
        }

        public byte[] bytes { get { return (byte[])data.Clone(); } }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || systemTypeInstance == typeof(TextAsset))
            {
                TextAsset t = LoadText(path);
                if (t != null || systemTypeInstance == typeof(TextAsset)) return t;
            }
            bool component = typeof(Component).IsAssignableFrom(systemTypeInstance);
            Object asset = LoadAsset(path, component ? typeof(GameObject) : systemTypeInstance);
            if (component) return (asset as GameObject)?.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static TextAsset LoadText(string path)
        {
            string root = Engine.ResourcesRoot;
            if (root == null) return null;
            // Only .bytes and .txt are tried, while Unity also loads other text files, such as
            // .json, .xml and .csv, as TextAssets.
            foreach (string ext in new[] { ".bytes", ".txt" })
            {
                string file = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar) + ext);
                if (File.Exists(file)) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
            }
            return null;
        }

        // One asset per path and type asked, kept until Engine.Reset, as an asset is.
        static Object LoadAsset(string path, Type type)
        {
            if (assets.TryGetValue((path, type), out Object cached) && cached != null) return cached;
            Object asset;
            Engine.loadingAsset++;
            try
            {
                if (Engine.AssetLoader != null) asset = Engine.AssetLoader(path, type);
                else if (Engine.PrefabLoader != null && type.IsAssignableFrom(typeof(GameObject))) asset = Engine.PrefabLoader(path);
                else asset = null;
            }
            finally { Engine.loadingAsset--; }
            if (asset != null) assets[(path, type)] = asset;
            return asset;
        }

        /// <summary>
        /// Frees nothing and keeps the asset cache, and the operation it returns is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void ResetState() { assets.Clear(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Starts done, so a coroutine yielding it goes on at once, while Unity marks an operation
        /// done only when its work ends.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
