// Stand-in engine (not Unity): Time, Input, Screen, Debug, Application, the coroutine types
// (Coroutine, WaitForSeconds, AsyncOperation) and ScreenCapture. The host (UnityEngine.Host) drives the time and the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Fixed: every frame is 1/60 s of game time.</summary>
        public static float deltaTime => Engine.DeltaTime;
    }

    public static class Input
    {
        internal static bool pressed;
        internal static bool downNextFrame;
        internal static bool downThisFrame;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>True during the frame after the host pressed (button 0 only).</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && downThisFrame;

        internal static void Reset()
        {
            pressed = downNextFrame = downThisFrame = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        /// <summary>
        /// Takes effect at once and ignores fullscreen, unlike Unity, where the switch happens when
        /// the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian,
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZooGame");

        /// <summary>Set by the host; the folder is created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            internal set => dataPath = value;
        }

        /// <summary>The path without creating the folder.</summary>
        internal static string RawDataPath => dataPath;

        public static bool isEditor { get; internal set; }

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

        /// <summary>From the LANG environment variable.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
                if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
                if (lang.StartsWith("en")) return SystemLanguage.English;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("fr")) return SystemLanguage.French;
                if (lang.StartsWith("de")) return SystemLanguage.German;
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// A fixed string here; Unity gives the application identifier from the player settings.
        /// </summary>
        public static string identifier => "com.example.zoo";

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    /// <summary>A running routine started by MonoBehaviour.StartCoroutine.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly List<System.Collections.IEnumerator> stack = new List<System.Collections.IEnumerator>(2);
        internal object waitFor;
        internal double waitUntil;
        internal bool done;
        internal int lastFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class ScreenCapture
    {
        /// <summary>A frame later, a blank PNG of that name is written in persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Engine.Screenshots.Add((filename, Engine.FrameCount));
        }
    }
}
