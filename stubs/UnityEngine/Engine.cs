// Stand-in for Unity's player loop (no rendering): frames, messages, builds/prefabs, Instantiate, Invoke, coroutines, triggers, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> objs = new();
    internal static readonly List<Component> comps = new();
    internal static readonly List<Timer> timers = new();
    internal static readonly List<Coroutine> routines = new();
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
    static Dictionary<(int, int), (Collider a, Collider b)> touching = new();
    internal static int building;
    internal static bool busy;
    public static List<GameObject> Objects => objs.Where(g => g.InScene).ToList();

    public static void Frame(float dt = 1 / 60f)
    {
        busy = true;
        try
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt; Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale; Time.time += Time.deltaTime;
            objs.RemoveAll(o => o.destroyed); comps.RemoveAll(c => c.destroyed);
            timers.RemoveAll(t => t.dead); routines.RemoveAll(c => c.done);
            var all = comps.ToArray();
            // As in Unity, a new script's Start comes before the physics step (triggers), then Update.
            foreach (var c in all) if (c is MonoBehaviour b && b.onEnabled && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
            Triggers();
            foreach (var c in all) if (c is MonoBehaviour b && b.onEnabled && b.started && !b.destroyed) Send(b, "Update");
            RunTimers(false);
            RunRoutines();
            RunTimers(true);
            foreach (var c in all) if (c is MonoBehaviour b && b.onEnabled && b.started && !b.destroyed) Send(b, "LateUpdate");
            // Rigidbodies move once per frame by Time.deltaTime, with gravity fixed at 9.81
            // downward and no collisions, and FixedUpdate is never sent, unlike Unity, which steps
            // physics on a fixed timestep.
            foreach (var c in all)
                if (c is Rigidbody r && !r.destroyed && !r.isKinematic && r.go.Live)
                {
                    if (r.useGravity) r.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                    r.transform.position += r.velocity * Time.deltaTime;
                }
            Input.EndFrame();
            SceneManager.Flush();
        }
        finally { busy = false; }
    }

    public static void Frames(int n, float dt = 1 / 60f) { for (int i = 0; i < n; i++) Frame(dt); }

    public static void Reset()
    {
        busy = true;
        foreach (var g in objs.ToArray()) if (g.transform.parentT == null) Kill(g);
        objs.Clear(); comps.Clear(); timers.Clear(); routines.Clear(); touching.Clear();
        SceneManager.pending = null; SceneManager.active = default;
        building = 0; busy = false;
        Time.Reset(); Input.Clear(); PlayerPrefs.Load(); Random.InitState(0); Application.QuitRequested = false;
    }

    // Inside a build no messages are sent; at its end every active component gets Awake/OnEnable in creation order.
    public static void Build(Action a)
    {
        building++;
        try { a(); }
        finally { if (--building == 0) foreach (var c in comps.ToArray()) if (c is MonoBehaviour b) Sync(b); }
    }

    public static void Prefab(GameObject go) => go.asset = true;

    public static void Later(Action a, float seconds = 0) => AddTimer(null, null, seconds, a, unscaled: true);

    internal static IEnumerable<Object> Found(Type t) => typeof(GameObject).IsAssignableFrom(t)
        ? objs.Where(g => g.Live) : comps.Where(c => !c.destroyed && t.IsInstanceOfType(c) && c.go.Live);

    // Messages
    internal static void Send(MonoBehaviour b, string name, params object[] args)
    {
        var key = (b.GetType(), name, args.Length);
        if (!methods.TryGetValue(key, out var m))
        {
            for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            methods[key] = m;
        }
        if (m == null) return;
        try { if (m.Invoke(b, args) is IEnumerator e) b.StartCoroutine(e); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
    }

    internal static void Sync(MonoBehaviour b)
    {
        if (building > 0 || b.destroyed || !b.go.InScene) return;
        bool act = b.go.activeInHierarchy;
        if (act && !b.awoken) { b.awoken = true; Send(b, "Awake"); act = !b.destroyed && b.go.activeInHierarchy; }
        bool on = act && b._enabled && b.awoken;
        if (on && !b.onEnabled) { b.onEnabled = true; Send(b, "OnEnable"); }
        else if (!on && b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
        if (!act && b.awoken) foreach (var c in routines) if (ReferenceEquals(c.owner, b)) c.done = true;
    }

    internal static void SyncTree(GameObject g)
    {
        if (building > 0) return;
        // As in Unity, a deactivated object's Animator loses its parameters.
        foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) Sync(b); else if (c is Animator a && !g.activeInHierarchy) a.values.Clear();
        foreach (var t in g.transform.children.ToArray()) SyncTree(t.go);
    }

    // Destroy takes effect at once.
    internal static void Destroy(Object o)
    {
        if ((object)o == null || o.destroyed) return;
        // A Transform component is left alone without any message, unlike Unity, which logs an
        // error when a Transform is destroyed.
        if (o is GameObject g) Kill(g);
        else if (o is Component c) { if (c is Transform) return; Kill(c); c.go.comps.Remove(c); }
        else o.destroyed = true;
    }

    static void Kill(GameObject g)
    {
        if (g.dying) return;
        g.dying = true;
        foreach (var c in g.comps.ToArray()) Kill(c);
        foreach (var t in g.transform.children.ToArray()) Kill(t.go);
        g.destroyed = true;
        g.transform.parentT?.children.Remove(g.transform);
    }

    static void Kill(Component c)
    {
        if (c.dying) return;
        c.dying = true;
        if (c is MonoBehaviour b)
        {
            // Only OnDisable is sent and OnDestroy never is, unlike Unity, which calls OnDestroy
            // on a destroyed script that has been awoken.
            if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
        }
        c.destroyed = true;
    }

    // Instantiate: deep copy of the hierarchy; serialized references inside it point at the copies.
    internal static Object Instantiate(Object o, Transform parent)
    {
        var src = o as GameObject ?? (o as Component)?.go;
        if (src == null) return o.CloneRaw();
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var pairs = new List<(Component, Component)>();
        var copy = CloneGo(src, map, pairs);
        copy.name = src.name + "(Clone)";
        if (parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
        else if (src.transform.parentT != null) { copy.transform.lp = src.transform.position; copy.transform.lr = src.transform.rotation; }
        foreach (var (a, b) in pairs) { Copy(a, b, map, 0); b.CopyFrom(a, map); }
        SyncTree(copy);
        return o is GameObject ? copy : map[o];
    }

    static GameObject CloneGo(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
    {
        var g = new GameObject(s.name, s.transform.GetType()) { active = s.active, tag = s.tag, layer = s.layer };
        map[s] = g; map[s.transform] = g.transform;
        g.transform.lp = s.transform.lp; g.transform.lr = s.transform.lr; g.transform.ls = s.transform.ls;
        pairs.Add((s.transform, g.transform));
        foreach (var c in s.comps)
            if (!(c is Transform)) { var n = g.Attach((Component)Activator.CreateInstance(c.GetType(), true)); map[c] = n; pairs.Add((c, n)); }
        foreach (var ch in s.transform.children)
        {
            var k = CloneGo(ch.go, map, pairs);
            k.transform.parentT = g.transform; g.transform.children.Add(k.transform);
        }
        return g;
    }

    // Serialized fields: public (or [SerializeField]) non-static, non-readonly, not [NonSerialized], of a type Unity serializes.
    static readonly Dictionary<Type, FieldInfo[]> serFields = new();
    static FieldInfo[] SerFields(Type t)
    {
        if (serFields.TryGetValue(t, out var f)) return f;
        var l = new List<FieldInfo>();
        for (var b = t; b != null && b != typeof(object) && b != typeof(Object); b = b.BaseType)
            foreach (var fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!fi.IsInitOnly && !fi.IsDefined(typeof(NonSerializedAttribute)) && (fi.IsPublic || fi.IsDefined(typeof(SerializeField))) && Serializable(fi.FieldType)) l.Add(fi);
        return serFields[t] = l.ToArray();
    }
    static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
    static bool IsPlain(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
        && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
        && !(t.Namespace ?? "").StartsWith("System");
    static bool Serializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray || IsList(t) || IsPlain(t);

    internal static void Fill(object o, int depth)
    {
        foreach (var fi in SerFields(o.GetType()))
        {
            var t = fi.FieldType;
            if (t.IsValueType || fi.GetValue(o) != null) continue;
            // Nested plain serializable classes are created only down to depth 7, below Unity's
            // serialization depth limit of 10.
            object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                : IsList(t) || IsPlain(t) && depth < 7 ? Activator.CreateInstance(t, true) : null;
            if (v == null) continue;
            if (IsPlain(t)) Fill(v, depth + 1);
            fi.SetValue(o, v);
        }
    }

    static void Copy(object src, object dst, Dictionary<Object, Object> map, int depth)
    {
        foreach (var fi in SerFields(src.GetType())) fi.SetValue(dst, CopyVal(fi.GetValue(src), map, depth));
    }

    static object CopyVal(object v, Dictionary<Object, Object> map, int depth)
    {
        switch (v)
        {
            case null: return null;
            case Object o: return map.TryGetValue(o, out var r) ? r : o;
            case Array a:
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyVal(a.GetValue(i), map, depth), i);
                return na;
        }
        var t = v.GetType();
        if (IsList(t))
        {
            var nl = (IList)Activator.CreateInstance(t);
            foreach (var e in (IList)v) nl.Add(CopyVal(e, map, depth));
            return nl;
        }
        if (!IsPlain(t)) return v;
        if (depth >= 7) return null;
        var n = Activator.CreateInstance(t, true);
        Copy(v, n, map, depth + 1);
        return n;
    }

    // Timers: Invoke, Later, animator events.
    internal static Timer AddTimer(MonoBehaviour owner, string name, float t, Action a, bool unscaled = false, bool anim = false)
    {
        var x = new Timer { owner = owner, name = name, act = a, unscaled = unscaled, anim = anim, frame = Time.frameCount };
        x.due = (unscaled ? Time.unscaledTime : Time.time) + t;
        timers.Add(x);
        return x;
    }

    static void RunTimers(bool anim)
    {
        foreach (var x in timers.Where(x => x.anim == anim).OrderBy(x => x.due).ToArray())
        {
            if (x.dead || (object)x.owner != null && x.owner.destroyed) { x.dead = true; continue; }
            if ((x.unscaled ? Time.unscaledTime : Time.time) < x.due || !anim && Time.frameCount <= x.frame) continue;
            x.dead = true;
            try { x.act(); } catch (Exception e) { Debug.LogError(e.ToString()); }
        }
    }

    // Coroutines
    internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e)
    {
        if (!b.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!"); return null; }
        var c = new Coroutine { owner = b, routine = e };
        routines.Add(c);
        Step(c);
        return c;
    }

    static void Step(Coroutine c)
    {
        try { if (!c.routine.MoveNext()) { c.done = true; return; } }
        catch (Exception ex) { Debug.LogError(ex.ToString()); c.done = true; return; }
        c.frame = Time.frameCount; c.ready = null;
        // Any yielded value other than WaitForSeconds, including another Coroutine, waits exactly
        // one frame, unlike Unity, which waits for a yielded coroutine to finish.
        if (c.routine.Current is WaitForSeconds w) { float end = Time.time + w.seconds; c.ready = () => Time.time >= end; }
    }

    static void RunRoutines()
    {
        foreach (var c in routines.ToArray())
        {
            if (c.done) continue;
            if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
            if (Time.frameCount > c.frame && (c.ready == null || c.ready())) Step(c);
        }
    }

    // Triggers: enter when two enabled colliders' boxes start to overlap.
    static bool Alive(Collider c) => !c.destroyed && c._enabled && c.go.Live;
    static bool Related(GameObject a, GameObject b)
    {
        for (var t = a.transform; t != null; t = t.parentT) if (t == b.transform) return true;
        for (var t = b.transform; t != null; t = t.parentT) if (t == a.transform) return true;
        return false;
    }

    /// <summary>
    /// Only OnTriggerEnter is sent here, never OnTriggerStay or OnTriggerExit, and neither a
    /// Rigidbody nor an isTrigger flag is required, unlike Unity, which needs both for trigger
    /// messages.
    /// </summary>
    static void Triggers()
    {
        var cs = comps.OfType<Collider>().Where(Alive).ToArray();
        var bs = cs.Select(c => c.bounds).ToArray();
        var now = new Dictionary<(int, int), (Collider a, Collider b)>();
        for (int i = 0; i < cs.Length; i++)
            for (int j = i + 1; j < cs.Length; j++)
                if (bs[i].Intersects(bs[j]) && !Related(cs[i].go, cs[j].go)) now[(cs[i].id, cs[j].id)] = (cs[i], cs[j]);
        var old = touching;
        touching = now;
        foreach (var p in now) if (!old.ContainsKey(p.Key)) TriggerEnter(p.Value.a, p.Value.b);
    }

    static void TriggerEnter(Collider a, Collider b)
    {
        if (!Alive(a) || !Alive(b)) return;
        foreach (var c in a.go.comps.ToArray()) if (c is MonoBehaviour m && m.awoken && !m.destroyed) Send(m, "OnTriggerEnter", b);
        if (!Alive(a) || !Alive(b)) return;
        foreach (var c in b.go.comps.ToArray()) if (c is MonoBehaviour m && m.awoken && !m.destroyed) Send(m, "OnTriggerEnter", a);
    }
}

internal class Timer { public MonoBehaviour owner; public string name; public float due; public bool unscaled, anim, dead; public int frame; public Action act; }

public class YieldInstruction { }
public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal int frame;
    internal Func<bool> ready; // null: the next frame
}
public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
