// Stand-in for Unity's engine (not Unity's code): Application (levels through Engine.SceneLoader,
// persistent data folder), Screen (a 960x640 screen) and Input (mouse state set by Engine).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate = -1;

        static string persistentPath;

        // UNITY_PERSISTENT_DATA_PATH if set, else ".persistent" under the current directory; created on first use.
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    persistentPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), ".persistent") : env);
                    Directory.CreateDirectory(persistentPath);
                }
                return persistentPath;
            }
        }

        // Inside a frame the level loads at the end of that frame (as in the engine); outside a frame at once.
        public static void LoadLevel(string name) { Scene.LoadLevel(name, false); }
        public static void LoadLevelAdditive(string name) { Scene.LoadLevel(name, true); }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static void ResetState()
        {
            loadedLevelName = "";
            persistentPath = null;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        internal static void ResetState()
        {
            width = 960;
            height = 640;
            orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly int[] downFrame = { -1, -1, -1 };
        static readonly int[] upFrame = { -1, -1, -1 };

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && held[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && downFrame[button] == Time.frameCount; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && upFrame[button] == Time.frameCount; }

        // Called between frames: the change shows as Down/Up during the next frame.
        internal static void Set(int button, bool pressed)
        {
            if (held[button] == pressed) return;
            held[button] = pressed;
            if (pressed) downFrame[button] = Time.frameCount; else upFrame[button] = Time.frameCount;
        }

        internal static void ResetState()
        {
            for (int i = 0; i < 3; i++) { held[i] = false; downFrame[i] = upFrame[i] = -1; }
            mousePosition = Vector3.zero;
        }
    }
}
