// Stand-in for Unity's engine (not Unity's code): Time, advanced only by Engine.Frame, by
// Engine.StepSeconds per frame, so runs are repeatable.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return Engine.StepSeconds * timeScale; } }

        internal static void Advance()
        {
            time += deltaTime;
            realtimeSinceStartup += Engine.StepSeconds;
            frameCount++;
        }

        internal static void ResetClock()
        {
            time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
