// Stand-in for UnityEngine.Time: simulated time advanced only by Engine.Step (engine stand-in; not Unity's code).
namespace UnityEngine
{
    /// <summary>
    /// Advance adds Engine.DeltaTime scaled by timeScale to time. Unlike Unity, fixedDeltaTime is
    /// the scaled frame delta and can't be set, and realtimeSinceStartup is simulated time.
    /// </summary>
    public static class Time
    {
        internal static double s_Time;
        internal static double s_Unscaled;
        static float s_TimeScale = 1f;

        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_Unscaled;
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static float deltaTime => Engine.DeltaTime * s_TimeScale;
        public static float unscaledDeltaTime => Engine.DeltaTime;
        public static float fixedDeltaTime => deltaTime;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance()
        {
            s_Time += Engine.DeltaTime * s_TimeScale;
            s_Unscaled += Engine.DeltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_Unscaled = 0;
            s_TimeScale = 1f;
            frameCount = 0;
        }
    }
}
