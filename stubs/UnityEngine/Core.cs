// Stand-in for the Unity engine: Debug, PlayerPrefs, Application, Input and the small types the game
// names, written from the game's callers. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("ERROR: " + message); }
    }

    /// <summary>Kept in memory; Save() writes them to the file at path, read back by Load().</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string path = "playerprefs.txt";

        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path, lines);
        }

        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        /// <summary>
        /// Every value is held as one string, so GetInt parses whatever is stored under the key,
        /// including a SetString value. Unity keeps each type apart and gives the default for a key
        /// of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float v;
            return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WSAPlayerARM }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Always Android here, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingAsync = new AsyncOperation { scene = name };
            return Engine.pendingAsync;
        }

        /// <summary>
        /// Only the flag is raised. There is no OnApplicationQuit and no PlayerPrefs save, both of
        /// which Unity does on quit; Engine.Quit does both.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    /// <summary>Input of the current frame, fed by the host through the setters below.</summary>
    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static bool mouseHeld, mouseWasHeld;
        static float scroll;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition;
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
        /// <summary>
        /// Only the scroll wheel is known; every other axis, including the mouse axes, reads zero.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static void SetTouches(params Touch[] frameTouches) { touches = frameTouches; }
        public static void SetMouse(bool held, Vector3 position) { mouseHeld = held; mousePosition = position; }
        public static void SetScroll(float delta) { scroll = delta; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>
        /// Touches are not cleared here and keep the phase the host gave them until it sets new
        /// ones, where Unity updates them each frame.
        /// </summary>
        internal static void NextFrame()
        {
            mouseWasHeld = mouseHeld;
            scroll = 0;
            keysDown.Clear();
        }

        internal static void Clear()
        {
            NextFrame();
            touches = new Touch[0];
            mouseHeld = mouseWasHeld = false;
        }
    }

    public enum Space { World, Self }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Names the namespace that ControleLoading imports; scenes load through Application.</summary>
    internal static class SceneManagerNamespace { }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class SocialPlatformsNamespace { }
}

namespace UnityEngine.Assertions
{
    internal static class AssertionsNamespace { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
