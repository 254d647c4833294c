// Stand-in of Unity's engine: Time, advanced by FrameLoop.Step (deltaTime and time are scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
            frameCount++;
        }
    }
}
