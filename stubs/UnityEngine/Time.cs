// Stand-in for the Unity engine: Time, the game clock the frame loop advances.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_FixedTime;
        internal static double s_Realtime;
        internal static int s_FrameCount;
        internal static float s_DeltaTime;
        internal static float s_TimeScale = 1f;
        internal static float s_FixedDeltaTime = 0.02f;
        internal static bool s_InFixedStep;

        internal static void Reset()
        {
            s_Time = 0;
            s_FixedTime = 0;
            s_Realtime = 0;
            s_FrameCount = 0;
            s_DeltaTime = 0f;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_InFixedStep = false;
        }

        /// <summary>Scaled seconds since the start (the fixed clock inside FixedUpdate).</summary>
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }

        /// <summary>The frame's scaled duration (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }

        public static float smoothDeltaTime { get { return deltaTime; } }

        /// <summary>Unscaled seconds since the start; advances by the host's frame time each frame.</summary>
        public static float realtimeSinceStartup { get { return (float)s_Realtime; } }

        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        /// <summary>The fixed step length (at least 0.0001 s, as the engine keeps it).</summary>
        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value < 0.0001f ? 0.0001f : value; }
        }
    }
}
