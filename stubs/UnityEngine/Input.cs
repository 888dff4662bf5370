// Stand-in for the Unity engine, which cannot be had here: input that the host presses and holds, the
// cursor, the console log, and PlayerPrefs kept in a plain text file whose path is a setting.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Alpha0,
        Alpha1,
        Alpha2,
        Alpha3,
        A,
        B,
        D,
        Space,
        LeftShift,
        Escape,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static bool clicked;

        /// <summary>True in the frame that a key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

        /// <summary>Horizontal: -1, 0 or 1 from the held A/D or arrow keys.</summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName != "Horizontal")
                return 0f;
            float right = held.Contains(KeyCode.D) || held.Contains(KeyCode.RightArrow) ? 1f : 0f;
            float left = held.Contains(KeyCode.A) || held.Contains(KeyCode.LeftArrow) ? 1f : 0f;
            return right - left;
        }

        /// <summary>Down in the next frame only.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Down in the next frame, then held until released.</summary>
        public static void HoldKey(KeyCode key)
        {
            if (held.Add(key))
                pressed.Add(key);
        }

        public static void ReleaseKey(KeyCode key) => held.Remove(key);

        /// <summary>The left button goes down in the next frame.</summary>
        public static void ClickMouse() => clicked = true;

        internal static void EndFrame()
        {
            pressed.Clear();
            clicked = false;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => Console.WriteLine("Warning: " + message);
    }

    /// <summary>Kept as key=value lines in the file at FilePath, read again on each start of the world.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        public static string FilePath { get; set; } = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        public static int GetInt(string key, int defaultValue = 0) =>
            Values().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Values()[key] = value;

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values())
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reload() => values = null;

        private static Dictionary<string, int> Values()
        {
            if (values != null)
                return values;
            values = new Dictionary<string, int>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int split = line.LastIndexOf('=');
                    if (split > 0 && int.TryParse(line.Substring(split + 1), out int value))
                        values[line.Substring(0, split)] = value;
                }
            }
            return values;
        }
    }
}
