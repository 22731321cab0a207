// Stand-in for Unity's object model (no rendering): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    static int lastId;
    internal int id = ++lastId;
    internal bool destroyed, dying;
    string _name = "";
    public virtual string name { get => _name; set => _name = value; }
    internal Object CloneRaw() { var c = (Object)MemberwiseClone(); c.id = ++lastId; return c; }
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override int GetHashCode() => id;
    public override bool Equals(object o) => o == null ? destroyed : o is Object b && this == b;
    static bool Dead(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);
    public static void Destroy(Object o) => Engine.Destroy(o);
    public static void DontDestroyOnLoad(Object o) { var g = o as GameObject ?? (o as Component)?.go; if (g) g.transform.root.go.kept = true; }
    public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Instantiate(original, parent);
    public static T FindObjectOfType<T>() where T : Object => Engine.Found(typeof(T)).OfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.Found(typeof(T)).OfType<T>().ToArray();
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new();
    internal bool active = true, kept, asset;
    public Transform transform { get; private set; }
    /// <summary>
    /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined in
    /// the project.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        Engine.objs.Add(this);
        transform = Attach(components.Any(t => typeof(RectTransform).IsAssignableFrom(t)) ? new RectTransform() : new Transform());
        foreach (var t in components) AddComponent(t);
    }
    internal T Attach<T>(T c) where T : Component { c.go = this; comps.Add(c); Engine.comps.Add(c); return c; }
    internal bool InScene => !destroyed && !transform.root.go.asset;
    internal bool Live => InScene && activeInHierarchy;
    internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.go.Tree()));
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.go.activeInHierarchy);
    public void SetActive(bool v) { if (active == v) return; active = v; Engine.SyncTree(this); }
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type t)
    {
        if (typeof(Transform).IsAssignableFrom(t)) return t.IsInstanceOfType(transform) ? transform : ReplaceTransform(t);
        var c = Attach((Component)Activator.CreateInstance(t, true));
        Engine.Fill(c, 0);
        if (c is MonoBehaviour b) Engine.Sync(b);
        return c;
    }
    Transform ReplaceTransform(Type t)
    {
        var o = transform;
        var n = (Transform)Activator.CreateInstance(t, true);
        n.lp = o.lp; n.lr = o.lr; n.ls = o.ls; n.parentT = o.parentT; n.children = o.children;
        if (o.parentT != null) o.parentT.children[o.parentT.children.IndexOf(o)] = n;
        foreach (var c in n.children) c.parentT = n;
        o.destroyed = true; comps.Remove(o); n.go = this; comps.Insert(0, n); Engine.comps.Add(n);
        return transform = n;
    }
    public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
    public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();
    public static GameObject Find(string name) => Engine.objs.FirstOrDefault(g => g.Live && g.name == name);
}

public class Component : Object
{
    internal GameObject go;
    [SerializeField] internal bool _enabled = true;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }
    public string tag { get => go.tag; set => go.tag = value; }
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    // Copies stand-in state that is not in serialized fields (Instantiate).
    internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map) { }
}

public class Behaviour : Component
{
    public bool enabled { get => _enabled; set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour b) Engine.Sync(b); } }
    public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, onEnabled, started;
    public void Invoke(string methodName, float time) => Engine.AddTimer(this, methodName, time, () => Engine.Send(this, methodName));
    public void CancelInvoke(string methodName) { foreach (var t in Engine.timers) if (ReferenceEquals(t.owner, this) && t.name == methodName) t.dead = true; }
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
}

public enum Space { World, Self }

public class Transform : Component
{
    internal Vector3 lp, ls = Vector3.one;
    internal Quaternion lr = Quaternion.identity;
    internal Transform parentT;
    internal List<Transform> children = new();
    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 position { get => parentT == null ? lp : parentT.TransformPoint(lp); set => lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
    public Quaternion rotation { get => parentT == null ? lr : parentT.rotation * lr; set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    /// <summary>
    /// Multiplies the scales axis by axis and ignores rotation, whereas Unity derives lossyScale
    /// from the whole world matrix, so the two differ under rotated parents.
    /// </summary>
    public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 TransformPoint(Vector3 p) { var v = lp + lr * Vector3.Scale(ls, p); return parentT == null ? v : parentT.TransformPoint(v); }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if (parentT != null) p = parentT.InverseTransformPoint(p);
        p = Quaternion.Inverse(lr) * (p - lp);
        return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
    }
    static float Div(float a, float b) => b == 0 ? 0 : a / b;
    public Transform parent { get => parentT; set => SetParent(value); }
    public Transform root => parentT == null ? this : parentT.root;
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        parentT?.children.Remove(this);
        parentT = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = wp; rotation = wr;
            var ps = p == null ? Vector3.one : p.lossyScale;
            ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
        }
        Engine.SyncTree(go);
    }
    public void SetSiblingIndex(int i)
    {
        if (parentT == null) return;
        var l = parentT.children;
        l.Remove(this);
        l.Insert(Math.Clamp(i, 0, l.Count), this);
    }
    public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    public void Translate(Vector3 v) => Translate(v, Space.Self);
    public void Translate(Vector3 v, Space relativeTo) => position += relativeTo == Space.World ? v : rotation * v;
    public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 p) { var d = p - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up); }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta = new(100, 100);
    /// <summary>
    /// Here this is simply localPosition's x and y, with no anchors or pivot, whereas Unity
    /// measures it from the anchors, so the two agree only in simple layouts.
    /// </summary>
    public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
}
