// Stand-in for the engine: log lines go to Engine.Output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.WriteLine("LOG: " + Engine.Describe(message));
        }

        public static void LogError(object message)
        {
            Engine.WriteLine("ERROR: " + Engine.Describe(message));
        }

        /// <summary>
        /// Draws nothing here, unlike the engine's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
