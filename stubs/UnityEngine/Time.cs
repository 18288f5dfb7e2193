// Part of a plain stand-in for the Unity engine (UnityEngine.Time), so the game's scripts run under .NET.
namespace UnityEngine
{
    /// <summary>
    /// Frame time. Every frame lasts EngineHost.FrameTime unscaled seconds; timeScale scales it
    /// (0 pauses scaled time).
    /// </summary>
    public static class Time
    {
        internal static float _time;
        internal static float _unscaledTime;
        internal static bool inFixedStep;

        /// <summary>Scaled seconds since the start.</summary>
        public static float time
        {
            get { return _time; }
        }

        /// <summary>Scaled length of this frame (of the fixed step, inside FixedUpdate).</summary>
        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : EngineHost.FrameTime * timeScale; }
        }

        public static float unscaledTime
        {
            get { return _unscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return EngineHost.FrameTime; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static float realtimeSinceStartup
        {
            get { return _unscaledTime; }
        }
    }
}
