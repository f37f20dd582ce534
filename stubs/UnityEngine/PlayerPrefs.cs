// Stand-in for the Unity engine's PlayerPrefs and Debug (UnityEngine): saved keys kept in PlayerPrefs.txt beside the
// program; log calls printed as console lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // One key a line: its kind (i, f), the key, the value.
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string l in File.ReadAllLines(FilePath))
                    {
                        string[] p = l.Split('\t', 3);
                        if (p.Length == 3) s_values[p[1]] = p[0] == "i" ? (object)int.Parse(p[2]) : float.Parse(p[2], Inv);
                    }
                return s_values;
            }
        }
        static string Fmt(object v) => v is float f ? f.ToString("R", Inv) : v.ToString();
        /// <summary>
        /// Every SetInt, SetFloat and DeleteAll rewrites the whole file at once here, while Unity
        /// keeps changes in memory and writes them to disk on Save or when the application quits.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(k => (k.Value is int ? "i" : "f") + "\t" + k.Key + "\t" + Fmt(k.Value)));
        // The saved keys as sorted "key = value" lines (for the host's save/prefs).
        public static string[] Dump() => Values.OrderBy(k => k.Key, StringComparer.Ordinal).Select(k => k.Key + " = " + Fmt(k.Value)).ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
        public static void LogException(Exception exception) => Console.WriteLine("[Error] " + exception);
    }
}
