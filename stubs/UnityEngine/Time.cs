// Part of the plain stand-in for the Unity engine: the frame clock (fixed 1/30 s frames times timeScale).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;
        static float scale = 1f;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float unscaledTime => (float)unscaledNow;
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Follows the simulated unscaled frame clock, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            now = unscaledNow = 0;
            deltaTime = unscaledDeltaTime = 0;
            fixedDeltaTime = 0.02f;
            scale = 1f;
            frameCount = 0;
        }
    }
}
