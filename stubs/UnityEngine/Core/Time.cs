// Stand-in for the engine: frame time. Engine.Frame advances it by Engine.frameStep.
namespace UnityEngine
{
    public static class Time
    {
        /// Seconds of game time in this frame: Engine.frameStep * timeScale.
        public static float deltaTime { get; internal set; }

        /// Game time since start; follows timeScale.
        public static float time { get; internal set; }

        /// Advances by Engine.frameStep each frame whatever timeScale is.
        public static float realtimeSinceStartup { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
