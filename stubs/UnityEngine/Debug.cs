// Stand-in for Unity's engine (not Unity's code): Debug writes to Engine.Log; warnings and errors
// carry a prefix. isDebugBuild is Engine.DebugBuild: the player's build, release unless the environment
// variable UNITY_DEBUG_BUILD is 1 or true.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return Engine.DebugBuild; } }

        static void Write(string prefix, object message)
        {
            var w = Engine.Log;
            lock (w) w.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        // Pauses the editor in Unity; here it only leaves a line in the log.
        public static void Break() { Write("", "Debug.Break"); }
    }
}
