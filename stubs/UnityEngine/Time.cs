// Stand-in for UnityEngine.Time: the frame clock that EngineLoop advances by a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        internal static double s_unscaledTime;
        private static float s_timeScale = 1f;

        public static float time
        {
            get { return (float)s_time; }
        }

        public static double timeAsDouble
        {
            get { return s_time; }
        }

        public static float deltaTime { get; internal set; }

        public static float unscaledTime
        {
            get { return (float)s_unscaledTime; }
        }

        public static float unscaledDeltaTime { get; internal set; }

        /// <summary>
        /// Same value as unscaledTime, so it moves only when Advance steps the clock, whereas Unity
        /// reads the real elapsed time, even within a frame.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_unscaledTime; }
        }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float step)
        {
            s_unscaledTime += step;
            unscaledDeltaTime = step;
            deltaTime = step * s_timeScale;
            s_time += deltaTime;
            frameCount++;
        }
    }
}
