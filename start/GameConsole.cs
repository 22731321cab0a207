/*
 * Drives the game from text commands. The constructor hooks the log and scene loads, Boot starts
 * the game, Run executes one line at a time, and End and Dispose finish. Log lines pass through
 * _last and _count so that repeats collapse, and every direct print first flushes the held line to
 * keep the output in order. The call and print commands find their targets by reflection through
 * Resolve, FindType and Live, and convert words through TryArgs and Parse. Dispose must run to
 * unhook the handlers and write the last held line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's hands and eyes: boots the game as the splash would, then runs one command a line
/// (frames, keys, one finger, calls as a button's OnClick would make them, prints and the screen's texts).
/// Debug.Log lines are written as they come, repeats collapsed into one line with a count.
/// </summary>
public sealed class GameConsole : IDisposable
{
    /// <summary>
    /// _last is the log line held back until a different one arrives; _count is how many times it
    /// has come in a row.
    /// </summary>
    readonly TextWriter _out;
    string _last;
    int _count;
    /// <summary>Every error line: Debug.LogError (exceptions in the game too) and failed commands.</summary>
    public readonly List<string> Errors = new List<string>();

    public GameConsole(TextWriter output)
    {
        _out = output;
        Debug.OnLog += Log;
        SceneManager.sceneLoaded += Loaded;
    }

    public void Dispose()
    {
        Flush();
        Debug.OnLog -= Log;
        SceneManager.sceneLoaded -= Loaded;
    }

    /// <summary>
    /// Registers the scenes, takes the version from the start's settings, loads the Loader, then goes to
    /// the Menu as the splash would and runs frames until the Menu is up.
    /// </summary>
    public void Boot()
    {
        GameScenes.Register();
        Application.version = Setting("version") ?? Application.version;
        SceneManager.LoadScene("Laoder");
        Engine.Frame();
        SceneLoader.Instance.Load(Scenes.Menu);
        // Runs at most 600 frames, stopping early once Menu is the active scene and the black page
        // is hidden; if that never happens, Boot returns after the 600th frame.
        for (int i = 0; i < 600 && !(SceneManager.GetActiveScene().name == "Menu" && !SceneLoader.Instance.BlackPageGameobject.activeSelf); i++)
            Engine.Frame();
        Flush();
    }

    /// <summary>The program's end: its window loses the focus, as a closing window does.</summary>
    public void End()
    {
        // Calls every MonoBehaviour's OnApplicationFocus, public or private, with false; the null
        // check skips types without one.
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            b.GetType().GetMethod("OnApplicationFocus", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, new object[] { false });
        Flush();
    }

    static string Setting(string key)
    {
        // Reads settings.txt beside the program as key = value lines, and the first line with a
        // matching trimmed key wins: "name = x" gives "x". Lines starting with = are skipped. No
        // file or no key gives null, so Boot keeps the current version.
        string file = Path.Combine(AppContext.BaseDirectory, "settings.txt");
        if (!File.Exists(file))
            return null;
        foreach (string l in File.ReadAllLines(file))
        {
            int i = l.IndexOf('=');
            if (i > 0 && l.Substring(0, i).Trim() == key)
                return l.Substring(i + 1).Trim();
        }
        return null;
    }

    void Log(string s)
    {
        // Error lines are recorded before the repeat check, so every repeat also lands in Errors.
        if (s.StartsWith("Error"))
            Errors.Add(s);
        // A repeat only raises the count, and a different line first writes the held one, so
        // output runs one line behind until Flush. Three identical lines in a row print once as
        // "line (x3)".
        if (s == _last)
        {
            _count++;
            return;
        }
        Flush();
        _last = s;
        _count = 1;
    }

    void Loaded(Scene s, LoadSceneMode m)
    {
        Print("Scene loaded: " + s.name);
    }

    public void Flush()
    {
        if (_last != null)
            _out.WriteLine(_count > 1 ? _last + " (x" + _count + ")" : _last);
        _last = null;
    }

    void Print(string s)
    {
        Flush();
        _out.WriteLine(s);
    }

    void Error(string s)
    {
        Errors.Add("Error: " + s);
        Print("Error: " + s);
    }

    /// <summary>
    /// Runs one command; false after quit (or when the game asked to quit).
    /// </summary>
    public bool Run(string line)
    {
        string[] p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0)
            return true;
        try
        {
            switch (p[0])
            {
                case "frames": Engine.Frames(int.Parse(p[1])); break;
                // key presses on one frame and releases on the next, two frames in all. hold and
                // release take one frame each, so a key can stay down across other commands.
                case "key": Key(p[1], true); Engine.Frame(); Key(p[1], false); Engine.Frame(); break;
                case "hold": Key(p[1], true); Engine.Frame(); break;
                case "release": Key(p[1], false); Engine.Frame(); break;
                case "touch":
                // touch and drag do the same thing. Invariant culture makes the dot the decimal
                // mark whatever the machine's locale.
                case "drag": Input.SetTouch(new Vector2(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture))); Engine.Frame(); break;
                case "lift": Input.ReleaseTouch(); Engine.Frame(); break;
                case "call": Call(p[1], p.Skip(2).ToArray()); break;
                case "print": PrintMember(p[1]); break;
                case "show": Show(); break;
                case "quit": Flush(); return false;
                default: Error("unknown command '" + p[0] + "'"); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is OverflowException)
        {
            Error("bad command '" + line.Trim() + "': " + e.Message);
        }
        Flush();
        // Checked after every command, so a quit the game asks for while frames run also ends the
        // session.
        if (Application.QuitRequested)
        {
            Print("The game quit.");
            return false;
        }
        return true;
    }

    static void Key(string k, bool down)
    {
        Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), k, true), down);
    }

    void Show()
    {
        foreach (GameObject g in Engine.Objects)
        {
            Text t = g.activeInHierarchy ? g.GetComponent<Text>() : null;
            if (t != null && t.enabled && !string.IsNullOrEmpty(t.text))
                Print(g.name + ": " + t.text.Replace("\n", " | "));
        }
    }

    // "[Name/]Type.Member": the type (by Name or FullName, in any loaded assembly), the member, and the
    // live component of that type (on the object of that name), else the type's static Instance.
    bool Resolve(string spec, out Type type, out object target, out string member)
    {
        // For "Menu/SelectCarPanel.Next" the name is Menu, the type part SelectCarPanel and the
        // member Next; LastIndexOf lets the type part keep its own dots, as a nested type's does.
        string name = null;
        int slash = spec.IndexOf('/');
        if (slash >= 0)
        {
            name = spec.Substring(0, slash);
            spec = spec.Substring(slash + 1);
        }
        int dot = spec.LastIndexOf('.');
        target = null;
        member = spec.Substring(dot + 1);
        type = dot > 0 ? FindType(spec.Substring(0, dot)) : null;
        if (type == null)
        {
            Error("no type '" + (dot > 0 ? spec.Substring(0, dot) : spec) + "'");
            return false;
        }
        // Components come from the live scene. Other types use a public static Instance property,
        // and target stays null when there is none, so only static members can be used.
        if (typeof(Component).IsAssignableFrom(type))
            target = Live(type, name);
        else
            target = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
        return true;
    }

    static Type FindType(string n)
    {
        // The assembly named Game is searched first, then one named Stubs, then all others, so a
        // game type wins a name clash.
        IEnumerable<Assembly> all = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Game" ? 0 : a.GetName().Name == "Stubs" ? 1 : 2);
        foreach (Assembly a in all)
        {
            // The first pass tries the exact full name, also with dots read as + for nested types;
            // the second pass matches the simple name alone.
            Type t = a.GetType(n) ?? a.GetType(n.Replace('.', '+'));
            if (t != null)
                return t;
        }
        foreach (Assembly a in all)
        {
            Type[] ts;
            try { ts = a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
            Type t = ts.FirstOrDefault(x => x.Name == n);
            if (t != null)
                return t;
        }
        return null;
    }

    // Only what is on screen answers, as only a shown button can be pressed.
    static Component Live(Type t, string name)
    {
        foreach (GameObject g in Engine.Objects)
        {
            // Returns the first match in Engine.Objects order; with a name given, only an object
            // of exactly that name counts.
            Component c = g.activeInHierarchy && (name == null || g.name == name) ? g.GetComponent(t) : null;
            if (c != null)
                return c;
        }
        return null;
    }

    void Call(string spec, string[] args)
    {
        if (!Resolve(spec, out Type type, out object target, out string member))
            return;
        // Overloads with this name are tried fewest parameters first. The first one whose words
        // all parse is invoked, and no other is tried after it, even if it throws.
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(x => x.Name == member).OrderBy(x => x.GetParameters().Length))
        {
            if (!m.IsStatic && target == null || !TryArgs(m.GetParameters(), args, out object[] values))
                continue;
            try
            {
                object r = m.Invoke(m.IsStatic ? null : target, values);
                if (m.ReturnType != typeof(void))
                    Print(Format(r));
            }
            catch (TargetInvocationException e)
            {
                // An exception inside the called method is reported from its inner exception
                // rather than thrown on.
                Error(e.InnerException.ToString());
            }
            return;
        }
        Error(target == null && typeof(Component).IsAssignableFrom(type) ? "no live " + type.Name : "no method " + type.Name + "." + member + " taking (" + string.Join(" ", args) + ")");
    }

    static bool TryArgs(ParameterInfo[] ps, string[] a, out object[] v)
    {
        v = new object[ps.Length];
        // When the last parameter is a string it takes all the remaining words: for (int n, string
        // s) and the words 3 hello world, n is 3 and s is "hello world".
        bool restIsText = ps.Length > 0 && ps[ps.Length - 1].ParameterType == typeof(string);
        if (a.Length < ps.Count(x => !x.IsOptional) || a.Length > ps.Length && !restIsText)
            return false;
        for (int i = 0; i < ps.Length; i++)
        {
            if (i >= a.Length)
                v[i] = ps[i].DefaultValue;
            else if (!Parse(i == ps.Length - 1 && restIsText ? string.Join(" ", a.Skip(i)) : a[i], ps[i].ParameterType, out v[i]))
                return false;
        }
        return true;
    }

    static bool Parse(string s, Type t, out object v)
    {
        v = null;
        try
        {
            // Strings pass through, enums parse by name ignoring case, and other convertible types
            // use invariant culture. Any other type, such as a vector, leaves v null, so the parse
            // fails.
            if (t == typeof(string))
                v = s;
            else if (t.IsEnum)
                v = Enum.Parse(t, s, true);
            else if (typeof(IConvertible).IsAssignableFrom(t))
                v = Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            return v != null;
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
        {
            return false;
        }
    }

    void PrintMember(string spec)
    {
        if (!Resolve(spec, out Type type, out object target, out string member))
            return;
        const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        // A field wins over a property of the same name, and static members need no live target.
        FieldInfo f = type.GetField(member, all);
        PropertyInfo p = f == null ? type.GetProperty(member, all) : null;
        bool isStatic = f != null ? f.IsStatic : p != null && p.GetMethod.IsStatic;
        if (f == null && p == null)
            Error("no field or property " + type.Name + "." + member);
        else if (!isStatic && target == null)
            Error("no live " + type.Name);
        else
        {
            object o = isStatic ? null : target;
            Print(spec + " = " + Format(f != null ? f.GetValue(o) : p.GetValue(o)));
        }
    }

    static string Format(object v)
    {
        if (v == null)
            return "null";
        // Strings must be handled before the IEnumerable case or they would print as lists of
        // characters, just as Transform comes before the general Unity object case.
        if (v is string s)
            return s;
        if (v is Transform t)
            return t.name + " at " + t.position;
        if (v is UnityEngine.Object)
            return v.ToString();
        // Lists and arrays print each element through Format, so nested lists print nested, e.g.
        // [[1, 2], [3]].
        if (v is IEnumerable e)
            return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        // The game's own data classes (an offer, a quest) show their fields.
        if (v.GetType().IsClass && !(v is Delegate) && v.GetType().Assembly == typeof(MainManager).Assembly)
            return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + " = " + Format(f.GetValue(v)))) + "}";
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
