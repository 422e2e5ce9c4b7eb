// Stand-in for Unity's engine (not Unity's code): Resources reads Engine.ResourcesRoot. A TextAsset
// comes from "<path>.bytes" or "<path>.txt"; a GameObject (prefab) from Engine.PrefabLoader.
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
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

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
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject prefab = LoadPrefab(path);
                if (prefab == null || systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return prefab;
                return prefab.GetComponent(systemTypeInstance);
            }
            return null;
        }

        static TextAsset LoadText(string path)
        {
            string root = Engine.ResourcesRoot;
            if (root == null) return null;
            foreach (string ext in new[] { ".bytes", ".txt" })
            {
                string file = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar) + ext);
                if (File.Exists(file)) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
            }
            return null;
        }

        // One prefab object per path, kept until Engine.Reset, as an asset is.
        static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject cached) && cached != null) return cached;
            if (Engine.PrefabLoader == null) return null;
            GameObject go;
            Engine.loadingAsset++;
            try { go = Engine.PrefabLoader(path); }
            finally { Engine.loadingAsset--; }
            if (go != null) prefabs[path] = go;
            return go;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void ResetState() { prefabs.Clear(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }
}
