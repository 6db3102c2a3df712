// Stand-in for UnityEngine's Time (the Unity engine is not here). The host's frame loop advances
// it by the real time elapsed between frames; scaled time steps are capped at 1/3 s like Unity's
// maximumDeltaTime.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static double s_LastFrameRealtime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float realtimeSinceStartup
        {
            get { return (float)s_Clock.Elapsed.TotalSeconds; }
        }

        // Called by the host at the start of each frame.
        internal static void BeginFrame()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            float real = (float)(now - s_LastFrameRealtime);
            s_LastFrameRealtime = now;
            frameCount++;
            unscaledDeltaTime = real;
            unscaledTime += real;
            deltaTime = System.Math.Min(real, maximumDeltaTime) * timeScale;
            time += deltaTime;
        }
    }
}
