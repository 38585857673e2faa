// Stand-in for the engine: input read by scripts and set by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return = 13,
        Space = 32,
        F = 102,
        S = 115,
    }

    /// The event being handled by OnGUI. Only the mouse position is used.
    public class Event
    {
        public static Event current { get; internal set; }

        /// GUI space: y points down from the top of the screen.
        public Vector2 mousePosition { get; set; }
    }

    /// Scripts read input here. The host sets it with the Set* methods between frames; a change
    /// shows in GetKeyDown/GetKeyUp/GetButtonDown/GetMouseButtonDown/Up on exactly the next frame.
    public static class Input
    {
        private static Vector3 s_mouse = new Vector3(0f, 0f, 0f);

        private static readonly HashSet<int> s_mouseHeld = new HashSet<int>();
        private static readonly HashSet<int> s_mousePendingDown = new HashSet<int>(), s_mousePendingUp = new HashSet<int>();
        private static readonly HashSet<int> s_mouseDown = new HashSet<int>(), s_mouseUp = new HashSet<int>();

        private static readonly HashSet<string> s_keysHeld = new HashSet<string>();
        private static readonly HashSet<string> s_keysPendingDown = new HashSet<string>(), s_keysPendingUp = new HashSet<string>();
        private static readonly HashSet<string> s_keysDown = new HashSet<string>(), s_keysUp = new HashSet<string>();

        // Axes and buttons are one set of named virtual inputs; a button is held while its value is not 0.
        private static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        private static readonly HashSet<string> s_buttonsPendingDown = new HashSet<string>(), s_buttonsDown = new HashSet<string>();

        private static string s_pendingText = "";

        // ---- Read by scripts ----

        /// Screen space, y up.
        public static Vector3 mousePosition { get { return s_mouse; } }

        /// Characters typed since the last frame (this frame only).
        public static string inputString { get; private set; } = "";

        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        public static float GetAxisRaw(string axisName)
        {
            float v;
            return axisName != null && s_axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetButtonDown(string buttonName) { return buttonName != null && s_buttonsDown.Contains(buttonName); }

        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(KeyName(key)); }

        public static bool GetKeyDown(string name) { return name != null && s_keysDown.Contains(name.ToLowerInvariant()); }

        public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(KeyName(key)); }

        public static bool GetKeyUp(string name) { return name != null && s_keysUp.Contains(name.ToLowerInvariant()); }

        public static bool GetMouseButton(int button) { return s_mouseHeld.Contains(button); }

        public static bool GetMouseButtonDown(int button) { return s_mouseDown.Contains(button); }

        public static bool GetMouseButtonUp(int button) { return s_mouseUp.Contains(button); }

        // ---- Set by the host ----

        /// Screen space, y up (0,0 is the bottom left corner).
        public static void SetMousePosition(Vector3 screenPosYUp) { s_mouse = screenPosYUp; }

        public static void SetMouseButton(int button, bool down)
        {
            if (down && s_mouseHeld.Add(button)) s_mousePendingDown.Add(button);
            else if (!down && s_mouseHeld.Remove(button)) s_mousePendingUp.Add(button);
        }

        public static void SetKey(KeyCode key, bool down) { SetKey(KeyName(key), down); }

        /// Key names as the engine spells them: "a", "left", "space", "return", ...
        public static void SetKey(string name, bool down)
        {
            if (name == null) return;
            name = name.ToLowerInvariant();
            if (down && s_keysHeld.Add(name)) s_keysPendingDown.Add(name);
            else if (!down && s_keysHeld.Remove(name)) s_keysPendingUp.Add(name);
        }

        public static void SetAxis(string name, float value)
        {
            if (name == null) return;
            bool wasHeld = GetAxisRaw(name) != 0f;
            s_axes[name] = value;
            if (!wasHeld && value != 0f) s_buttonsPendingDown.Add(name);
        }

        /// A button held through its axis keeps the axis value.
        public static void SetButton(string name, bool down) { if (!down || GetAxisRaw(name) == 0f) SetAxis(name, down ? 1f : 0f); }

        /// The text becomes Input.inputString on the next frame.
        public static void TypeText(string text) { s_pendingText += text ?? ""; }

        // ---- Frame hooks ----

        internal static string KeyName(KeyCode key) { return key.ToString().ToLowerInvariant(); }

        internal static void BeginFrame()
        {
            Move(s_mousePendingDown, s_mouseDown);
            Move(s_mousePendingUp, s_mouseUp);
            Move(s_keysPendingDown, s_keysDown);
            Move(s_keysPendingUp, s_keysUp);
            Move(s_buttonsPendingDown, s_buttonsDown);
            inputString = s_pendingText;
            s_pendingText = "";
        }

        internal static void EndFrame()
        {
            s_mouseDown.Clear(); s_mouseUp.Clear();
            s_keysDown.Clear(); s_keysUp.Clear();
            s_buttonsDown.Clear();
            inputString = "";
        }

        internal static void ResetState()
        {
            s_mouse = new Vector3(0f, 0f, 0f);
            s_mouseHeld.Clear(); s_mousePendingDown.Clear(); s_mousePendingUp.Clear();
            s_keysHeld.Clear(); s_keysPendingDown.Clear(); s_keysPendingUp.Clear();
            s_axes.Clear(); s_buttonsPendingDown.Clear();
            s_pendingText = "";
            EndFrame();
        }

        private static void Move<T>(HashSet<T> from, HashSet<T> to)
        {
            to.Clear();
            to.UnionWith(from);
            from.Clear();
        }
    }
}
