// Stand-in for UnityEngine.Time: simulated time, advanced by the engine loop one fixed step a frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedDeltaTime { get; private set; } = EngineLoop.FrameStep;
        public static float fixedTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float inStep)
        {
            deltaTime = inStep;
            time += inStep;
            fixedTime += inStep;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = time = fixedTime = 0.0f;
            frameCount = 0;
        }
    }
}
