// Stand-in for Unity's engine (not Unity's code). Engine is the stand-in's own frame driver for the
// host program and the tests (it is not a Unity API); Scene holds the live objects and runs the
// MonoBehaviour life cycle: Awake/OnEnable when active, Start before the first Update, Update,
// coroutines, Invoke timers, LateUpdate, OnGUI, end-of-frame destroys and level loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Time.deltaTime of each frame is StepSeconds * Time.timeScale.
        public static float StepSeconds { get; set; } = 1f / 30f;

        // Application.LoadLevel(Additive) calls it to build the named scene; false = unknown scene.
        public static Func<string, bool> SceneLoader { get; set; }

        // Resources.Load asks it for an asset that no file holds (a prefab, an image, a sound) at a path,
        // with the type asked for; GameObjects it creates are prefab assets: outside the scene, without
        // life cycle, until instantiated.
        public static Func<string, Type, Object> AssetLoader { get; set; }

        // Without an AssetLoader, Resources.Load asks this one for prefabs only.
        public static Func<string, GameObject> PrefabLoader { get; set; }

        // Debug.isDebugBuild: release (false) unless UNITY_DEBUG_BUILD is 1 or true; Reset reads it again.
        public static bool DebugBuild { get; set; } = DebugBuildSetting();

        static bool DebugBuildSetting()
        {
            string v = Environment.GetEnvironmentVariable("UNITY_DEBUG_BUILD");
            return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
        }

        static string resourcesRoot;

        // Folder that Resources.Load reads. Default: a "Resources" folder found walking up from the
        // current directory.
        public static string ResourcesRoot
        {
            get
            {
                if (resourcesRoot != null) return resourcesRoot;
                for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "Resources");
                    if (Directory.Exists(candidate)) return resourcesRoot = candidate;
                }
                return null;
            }
            set { resourcesRoot = value; }
        }

        static TextWriter log;

        // Where Debug.Log writes (default Console.Out).
        public static TextWriter Log
        {
            get { return log ?? Console.Out; }
            set { log = value; }
        }

        public static IEnumerable<GameObject> AllObjects { get { return Scene.SceneObjects(); } }

        // The next frame, the n-th GUI.Button (or Toggle/SelectionGrid entry) with this text (from 1, in the
        // order drawn) reports a press once.
        public static void PressButton(string text, int n = 1) { GUI.pendingPresses.Add(new KeyValuePair<string, int>(text, n)); }

        // What OnGUI showed in the last frame.
        public static IReadOnlyList<string> GuiLabels { get { return GUI.lastLabels; } }
        public static IReadOnlyList<string> GuiButtons { get { return GUI.lastButtons; } }

        // The next frame, the OnGUI text field at this index (from 0, in the order drawn) returns the text.
        public static void TypeText(int field, string text) { GUI.pendingTexts[field] = text; }
        public static IReadOnlyList<string> GuiFields { get { return GUI.lastFields; } }

        // The next frame, the OnGUI slider at this index (from 0, in the order drawn) returns the value (within its range).
        public static void SetSlider(int slider, float value) { GUI.pendingSliders[slider] = value; }
        public static IReadOnlyList<float> GuiSliders { get { return GUI.lastSliders; } }

        // Mouse state that Input reports: GetMouseButtonDown is true in the first frame after a press,
        // GetMouseButtonUp in the first frame after a release.
        public static void SetMouseButton(int button, bool pressed) { Input.Set(button, pressed); }
        public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }

        internal static int loadingAsset;
        internal static bool inFrame;

        public static void Frame() { Scene.RunFrame(); }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        // Destroys every object, drops the loaders, reads the debug-build setting again, and clears time, GUI, input, loaded prefabs and the scene name.
        public static void Reset()
        {
            Scene.Clear();
            SceneLoader = null;
            AssetLoader = null;
            PrefabLoader = null;
            DebugBuild = DebugBuildSetting();
            Time.ResetClock();
            GUI.ResetState();
            Input.ResetState();
            Application.ResetState();
            Resources.ResetState();
            PlayerPrefs.ResetState();
            Caching.ResetState();
            Screen.ResetState();
        }
    }

    internal static class Scene
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> lifeCycleCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> messageCache = new Dictionary<(Type, string, Type), MethodInfo>();
        internal static string pendingLevel;
        internal static bool pendingAdditive;

        internal static void Register(GameObject go)
        {
            if (go.isAsset || go.inScene) return;
            go.inScene = true;
            objects.Add(go);
        }

        internal static List<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.ChildList())
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        // ---- reflection ----

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A parameterless method of the concrete type or a base class (any access level).
        internal static MethodInfo FindLifeCycle(Type type, string name)
        {
            var key = (type, name);
            if (lifeCycleCache.TryGetValue(key, out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethod(name, Any, null, Type.EmptyTypes, null);
            return lifeCycleCache[key] = m;
        }

        // A method for SendMessage/StartCoroutine: one taking an argument when a value is given,
        // else a parameterless one, else one with a single parameter.
        internal static MethodInfo FindMessageMethod(Type type, string name, object value)
        {
            var key = (type, name, value?.GetType());
            if (messageCache.TryGetValue(key, out MethodInfo found)) return found;
            var candidates = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                candidates.AddRange(t.GetMethods(Any).Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition));
            MethodInfo pick = null;
            if (value != null)
                pick = candidates.FirstOrDefault(mi => mi.GetParameters().Length == 1 && mi.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (pick == null) pick = candidates.FirstOrDefault(mi => mi.GetParameters().Length == 0);
            if (pick == null) pick = candidates.FirstOrDefault(mi => mi.GetParameters().Length == 1 && (value == null || mi.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            return messageCache[key] = pick;
        }

        // Calls a script method; an exception is logged (as the engine does) and does not stop the frame.
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindLifeCycle(mb.GetType(), name);
            return m == null ? null : Invoke(mb, m, null);
        }

        // ---- life cycle ----

        static bool IsLiveObject(GameObject go)
        {
            return go != null && go.inScene && !go.destroyed && go.activeInHierarchy;
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            bool live = IsLiveObject(mb.gameObject);
            if (live && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed) return;
                live = IsLiveObject(mb.gameObject);
            }
            bool on = live && mb.enabled;
            if (on && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!on && mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
            if (!IsLiveObject(mb.gameObject) && mb.coroutines.Count > 0) mb.StopAllCoroutines();
        }

        internal static void SyncTree(GameObject root)
        {
            if (!root.inScene) return;
            foreach (GameObject g in Subtree(root).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    Sync(mb);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToList())
                if (IsLiveObject(g))
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
            return list;
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && IsLiveObject(mb.gameObject); }

        internal static void RunFrame()
        {
            Engine.inFrame = true;
            try
            {
                List<MonoBehaviour> all = LiveBehaviours();
                foreach (MonoBehaviour mb in all)
                {
                    if (mb.started || !Runs(mb)) continue;
                    mb.started = true;
                    MethodInfo start = FindLifeCycle(mb.GetType(), "Start");
                    if (start == null) continue;
                    object r = Invoke(mb, start, null);
                    if (r is System.Collections.IEnumerator e) mb.StartCoroutineCore(e, "Start");
                }
                foreach (MonoBehaviour mb in all)
                    if (mb.started && Runs(mb)) Call(mb, "Update");

                all = LiveBehaviours();
                foreach (MonoBehaviour mb in all)
                    foreach (Coroutine c in mb.coroutines.ToList())
                        if (c.Ready()) c.Step();

                foreach (MonoBehaviour mb in all)
                    RunInvokes(mb);

                foreach (MonoBehaviour mb in all)
                    if (mb.started && Runs(mb)) Call(mb, "LateUpdate");

                // OnGUI runs once a frame here. Unity calls it several times a frame, once for
                // each GUI event (layout, repaint, input).
                GUI.BeginFrame();
                foreach (MonoBehaviour mb in LiveBehaviours())
                    if (mb.started && Runs(mb)) Call(mb, "OnGUI");
                GUI.EndFrame();

                ProcessDestroys();

                if (pendingLevel != null)
                {
                    string level = pendingLevel;
                    pendingLevel = null;
                    LoadLevelNow(level, pendingAdditive);
                }
            }
            finally { Engine.inFrame = false; }
            Time.Advance();
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            if (mb.invokes.Count == 0 || mb.destroyed) return;
            foreach (InvokeTimer timer in mb.invokes.ToList())
            {
                if (Time.time < timer.due || !mb.invokes.Contains(timer)) continue;
                if (timer.rate > 0f) timer.due += timer.rate; else mb.invokes.Remove(timer);
                MethodInfo m = FindMessageMethod(mb.GetType(), timer.methodName, null);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + timer.methodName + " couldn't be called.");
                    mb.invokes.Remove(timer);
                    continue;
                }
                Invoke(mb, m, null);
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void ProcessDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time + 1e-6f).ToList();
            pendingDestroys.RemoveAll(p => p.Value <= Time.time + 1e-6f);
            foreach (var p in due)
                if (!p.Key.destroyed) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    List<GameObject> tree = Subtree(go).ToList();
                    var scripts = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                    foreach (MonoBehaviour mb in scripts)
                        if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
                    foreach (MonoBehaviour mb in scripts)
                    {
                        if (mb.destroyed) continue;
                        if (mb.awoken) Call(mb, "OnDestroy");
                        mb.StopAllCoroutines();
                        mb.CancelInvoke();
                    }
                    go.transform.parent?.ChildListRemove(go.transform);
                    foreach (GameObject g in tree)
                    {
                        foreach (Component c in g.components) c.destroyed = true;
                        g.destroyed = true;
                        objects.Remove(g);
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour m)
                    {
                        if (m.enableCalled) { m.enableCalled = false; Call(m, "OnDisable"); }
                        if (m.awoken) Call(m, "OnDestroy");
                        m.StopAllCoroutines();
                        m.CancelInvoke();
                    }
                    c.destroyed = true;
                    c.gameObject?.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        // ---- levels ----

        internal static void LoadLevel(string name, bool additive)
        {
            if (Engine.inFrame) { pendingLevel = name; pendingAdditive = additive; }
            else LoadLevelNow(name, additive);
        }

        static void LoadLevelNow(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in SceneObjects())
                    if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
                Application.loadedLevelName = name;
            }
            bool ok = Engine.SceneLoader != null && Engine.SceneLoader(name);
            if (!ok) Debug.LogError("Level '" + name + "' couldn't be loaded (no scene of that name).");
        }

        internal static void Clear()
        {
            pendingDestroys.Clear();
            pendingLevel = null;
            // an OnDestroy may make a new object (a singleton asked for again): it goes too
            for (int pass = 0; pass < 3 && SceneObjects().Count > 0; pass++)
                foreach (GameObject go in SceneObjects())
                    if (!go.destroyed && go.transform.parent == null)
                    {
                        try { DestroyNow(go); } catch (Exception e) { Debug.LogException(e); }
                    }
            objects.Clear();
            pendingDestroys.Clear();
        }
    }
}
