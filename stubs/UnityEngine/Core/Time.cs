// Stand-in for UnityEngine.Time: game time advances a fixed 1/60 s per frame, so runs are repeatable.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static double realtimeSinceStartupAsDouble { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            // Advances by the given frame step, unlike Unity, where this follows the wall clock.
            realtimeSinceStartupAsDouble += dt;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            realtimeSinceStartupAsDouble = 0d;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
