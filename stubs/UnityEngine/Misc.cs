// Stand-in for Unity's small services (no device): Time, Debug, Application, Screen, QualitySettings, PlayerPrefs (a file), Resources, Random, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static float unscaledTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static int frameCount { get; internal set; }
    public static float timeScale { get; set; } = 1;
    internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
}

public static class Debug
{
    // EXTRA: every log line; with no listener lines go to the console.
    public static event Action<string> OnLog;
    public static bool isDebugBuild => false;
    static string Str(object m) => m == null ? "Null" : m.ToString();
    static void Write(string s) { if (OnLog != null) OnLog(s); else Console.WriteLine(s); }
    public static void Log(object message) => Write(Str(message));
    public static void LogWarning(object message) => Write("Warning: " + Str(message));
    public static void LogError(object message) => Write("Error: " + Str(message));
    /// <summary>
    /// The context is dropped here, whereas Unity uses it to point at that object in the editor.
    /// </summary>
    public static void LogError(object message, Object context) => LogError(message);
}

public static class Application
{
    public static string version { get; set; } = "130";
    public static int targetFrameRate { get; set; } = -1;
    public static bool QuitRequested { get; set; }
    public static string persistentDataPath
    {
        get
        {
            // Takes the folder from TAXI_DATA_DIR, or else .taxi-data in the home folder, instead
            // of Unity's per-platform path.
            var d = Environment.GetEnvironmentVariable("TAXI_DATA_DIR");
            return string.IsNullOrEmpty(d) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".taxi-data") : d;
        }
    }
    /// <summary>
    /// This only raises QuitRequested, whereas Unity's Quit ends the player.
    /// </summary>
    public static void Quit() => QuitRequested = true;
}

public sealed class Screen
{
    public static int width { get; set; } = 1280;
    public static int height { get; set; } = 720;
    public static float dpi { get; set; } = 160;
    public static int sleepTimeout { get; set; }
}

public static class QualitySettings
{
    static int level;
    public static void SetQualityLevel(int index) => level = index;
    public static int GetQualityLevel() => level;
}

// Lines "type<TAB>key<TAB>value" (key and value escaped) in persistentDataPath/playerprefs.txt, written on every change.
public static class PlayerPrefs
{
    static Dictionary<string, (string t, string v)> d;
    static string file;
    static Dictionary<string, (string t, string v)> D { get { if (d == null) Load(); return d; } }
    internal static void Load()
    {
        d = new Dictionary<string, (string, string)>();
        file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        if (!File.Exists(file)) return;
        foreach (var l in File.ReadAllLines(file))
        {
            var p = l.Split('\t');
            if (p.Length == 3) d[Uri.UnescapeDataString(p[1])] = (p[0], Uri.UnescapeDataString(p[2]));
        }
    }
    public static void Save()
    {
        var all = D;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllLines(file, all.Select(kv => kv.Value.t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value.v)));
    }
    static string Get(string key, string t) => D.TryGetValue(key, out var e) && e.t == t ? e.v : null;
    static void Set(string key, string t, string v) { D[key] = (t, v); Save(); }
    public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0) => Get(key, "float") is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
    public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
    public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
    public static void SetString(string key, string value) => Set(key, "string", value);
    public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
}

public static class Resources
{
    /// <summary>
    /// Always null here, whereas Unity returns the asset found at that path under a Resources
    /// folder.
    /// </summary>
    public static Object Load(string path) => null;
}

public static class Random
{
    /// <summary>
    /// Seeded with 0, so every run repeats the same sequence, unlike Unity, which seeds differently
    /// at each start.
    /// </summary>
    static System.Random r = new System.Random(0);
    public static void InitState(int seed) => r = new System.Random(seed);
    public static float value => (float)r.NextDouble();
    /// <summary>
    /// NextDouble stays below 1, so maxInclusive is never returned here, though Unity's float Range
    /// can return it.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * (float)r.NextDouble();
    public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : r.Next(minInclusive, maxExclusive);
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public abstract class PropertyAttribute : Attribute { }
public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
public class MultilineAttribute : PropertyAttribute { }
public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
