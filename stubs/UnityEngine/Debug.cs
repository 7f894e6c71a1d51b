// Stand-in for Unity's Debug, Application and PlayerPrefs: log lines on standard output, prefs in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// Fixed at false here; Unity gives true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null", "");
        public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null", "");
        public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null", "");
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view for the given duration.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        // One line each ("[Log] ...", "[Warning] ...", an exception with its first stack frame).
        static void Write(LogType type, string condition, string stackTrace)
        {
            string at = type == LogType.Exception ? " " + stackTrace.Split('\n')[0].Trim() : "";
            Console.Out.WriteLine("[" + type + "] " + condition + at);
            Application.Raise(condition, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        // A handler of a destroyed object is skipped (in Unity it fails on its destroyed parts).
        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            foreach (LogCallback d in logMessageReceived?.GetInvocationList() ?? new Delegate[0])
                if (!(d.Target is Object o) || o) d(condition, stackTrace, type);
        }

        /// <summary>
        /// Only stored here: frames always advance by Engine.FrameTime, while Unity paces its
        /// frames by this value.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        // The GAME_DATA_PATH environment variable, else ./gamedata; made if missing.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "gamedata");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Logs the URL instead of opening it; Unity hands it to the platform's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    // Kept in persistentDataPath/playerprefs.txt, one "type<TAB>key<TAB>value" line each, rewritten on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, object> P
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                    {
                        string v = Regex.Unescape(f[2]);
                        prefs[Regex.Unescape(f[1])] = f[0] == "i" ? int.Parse(v) : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return prefs;
            }
        }

        internal static void Reload() => prefs = null;

        static string Esc(object o) => Convert.ToString(o, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static void Write() => File.WriteAllLines(FilePath, P.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Esc(kv.Key) + "\t" + Esc(kv.Value)));
        static void Set(string key, object value) { P[key] = value; Write(); }

        public static int GetInt(string key, int defaultValue = 0) => P.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => P.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => P.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => P.ContainsKey(key);
        public static void DeleteKey(string key) { if (P.Remove(key)) Write(); }
        public static void DeleteAll() { P.Clear(); Write(); }
    }
}
