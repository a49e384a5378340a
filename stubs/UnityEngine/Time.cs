// Stand-in for Unity's Time: advanced at the start of each Host.Step.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            // Unlike Unity, which caps deltaTime at Time.maximumDeltaTime, this stub applies no
            // cap.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset() => (time, deltaTime, frameCount, timeScale) = (0f, 0f, 0, 1f);
    }
}
