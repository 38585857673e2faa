// Stand-in for the engine: the running player, its page and its scenes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
    }

    public static class Application
    {
        internal static string DefaultDataPath() { return Directory.GetCurrentDirectory() + "/Data"; }

        /// Host-settable; the web player by default.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsWebPlayer;

        /// <summary>
        /// Always false in this stub, while Unity gives true when the game runs inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Always true in this stub, while Unity gives false outside play mode, such as for editor
        /// scripts.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        /// Host-settable folder of the player's data.
        public static string dataPath { get; set; } = DefaultDataPath();

        /// Host-settable: the embed URL of the page, with its query (the page's start parameters).
        public static string srcValue { get; set; } = "";

        public static string loadedLevelName { get; internal set; } = "";

        /// Loads the scene at the end of the current frame (see Engine.SceneLoader).
        public static void LoadLevel(string name)
        {
            Engine.s_pendingLevel = name;
        }

        /// Web-player streaming: everything is loadable once the host has a scene loader.
        public static float GetStreamProgressForLevel(string levelName)
        {
            return Engine.SceneLoader != null ? 1f : 0f;
        }

        /// <summary>
        /// Nothing is opened here: the stub records the URL and writes a line, where Unity opens
        /// the URL in a browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Engine.WriteLine("OPENURL: " + url);
        }

        /// Calls a function of the page; written to Engine.Output as fn(args).
        public static void ExternalCall(string functionName, params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("EXTERNALCALL: ").Append(functionName).Append('(');
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (i > 0) sb.Append(", ");
                    object a = args[i];
                    if (a == null) sb.Append("null");
                    else if (a is string) sb.Append('"').Append(((string)a).Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
                    else if (a is bool) sb.Append((bool)a ? "true" : "false");
                    else sb.Append(System.Convert.ToString(a, CultureInfo.InvariantCulture));
                }
            }
            sb.Append(')');
            Engine.WriteLine(sb.ToString());
        }

        internal static void ResetState()
        {
            platform = RuntimePlatform.WindowsWebPlayer;
            dataPath = DefaultDataPath();
            srcValue = "";
            loadedLevelName = "";
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        internal const int DefaultWidth = 750, DefaultHeight = 500;

        public static int width { get; private set; } = DefaultWidth;

        public static int height { get; private set; } = DefaultHeight;

        public static bool fullScreen { get; set; }

        public static Resolution currentResolution
        {
            get { Resolution r = new Resolution(); r.width = width; r.height = height; return r; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void ResetState()
        {
            width = DefaultWidth;
            height = DefaultHeight;
            fullScreen = false;
        }
    }

    /// Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> s_strings = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return s_strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_strings[key] = value;
        }

        internal static void Clear() { s_strings.Clear(); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed false in this stub, while Unity reports whether the graphics hardware can run
        /// image effects.
        /// </summary>
        public static bool supportsImageEffects { get { return false; } }
    }

    /// The player has no Resources folder: nothing is found.
    public static class Resources
    {
        public static Object Load(string path) { return null; }

        public static Object Load(string path, System.Type systemTypeInstance) { return null; }

        public static Object[] LoadAll(string path, System.Type systemTypeInstance) { return new Object[0]; }
    }
}
