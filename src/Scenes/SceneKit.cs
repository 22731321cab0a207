/*
 * Gives every scene builder the same small tools: Go and Add make named objects under a parent,
 * optionally inactive, and Txt, Page, Box, Source and the At extensions each add one common part
 * and return it so calls can be chained. Fill is each build's last step; it walks every script
 * under a root through FillFields, and Blank decides per field what object, if any, to make.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene builders share: making objects, blank art and sound, and Fill, which gives every
/// unlinked reference a blank object of its type, as an empty prefab would.
/// </summary>
public static class SceneKit
{
    public const int TrafficLayer = 8, PlayerLayer = 9;

    public static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // Passing false keeps the new object's local position at zero under the parent rather than
        // keeping its world position.
        if (parent != null)
            g.transform.SetParent(parent, false);
        if (!active)
            g.SetActive(false);
        return g;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Both At overloads set the local position and return their argument, so a part can be made
    /// and placed in one expression, as in Go(...).At(0, 2, -8).
    /// </summary>
    public static T At<T>(this T c, float x, float y, float z) where T : Component
    {
        c.transform.localPosition = new Vector3(x, y, z);
        return c;
    }

    public static GameObject At(this GameObject g, float x, float y, float z)
    {
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    public static Text Txt(Transform parent, string name, string text = "", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    /// <summary>
    /// A page starts inactive and carries one title Text named after it, e.g. LoginPageTitle.
    /// </summary>
    public static GameObject Page(Transform parent, string name, string title)
    {
        GameObject g = Go(name, parent, false);
        Txt(g.transform, name + "Title", title);
        return g;
    }

    public static BoxCollider Box(this GameObject g, float x, float y, float z, int layer = 0)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = new Vector3(x, y, z);
        // Every Box is a trigger and gets the given layer, 0 unless the caller passes TrafficLayer
        // or PlayerLayer.
        b.isTrigger = true;
        g.layer = layer;
        return b;
    }

    // A clip that shows g while the animator's bool is true and hides it when it turns false.
    public static Animator Shows(this Animator a, string param, GameObject g)
    {
        a.AddEvent(param, true, 0, () => g.SetActive(true));
        a.AddEvent(param, false, 0.3f, () => g.SetActive(false));
        return a;
    }

    public static AudioClip Clip(string name, float seconds = 1)
    {
        // Makes a silent mono clip at 44100 samples a second: 1 second gives 44100 samples, 0.2
        // gives 8820.
        return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
    }

    public static AudioSource Source(GameObject g, string clip, float seconds = 1, bool loop = false)
    {
        AudioSource s = g.AddComponent<AudioSource>();
        s.clip = Clip(clip, seconds);
        s.loop = loop;
        return s;
    }

    // Text the game turns for right-to-left display (RTL.GetText) is kept turned here, so that the
    // English placeholders read right on screen.
    public static string Rtl(string s)
    {
        // Reversing twice gives the text back: "abc" becomes "cba", and "cba" becomes "abc" again.
        char[] c = s.ToCharArray();
        Array.Reverse(c);
        return new string(c);
    }

    public static Sprite[] Sprites(int n)
    {
        Sprite[] s = new Sprite[n];
        for (int i = 0; i < n; i++)
            s[i] = new Sprite();
        return s;
    }

    public static T Prefab<T>(T c) where T : Component
    {
        // Fill runs first because a parentless template lies outside any scene root a later Fill
        // would walk.
        Fill(c.gameObject);
        Engine.Prefab(c.gameObject);
        return c;
    }

    // Pages, panels, dialogs and the like start hidden; "My…GameObject" / "My…Transform" name the owner's own object.
    static readonly Regex Hidden = new Regex("Panel|Page|Dialog|Popup|Wait|Camera|Visual|Effect|Lock");
    /// <summary>
    /// Matches names such as MyGameObject, my_game_object, MyTransform, MyTransfrom or MyRect,
    /// ignoring case; only the start of the name must match.
    /// </summary>
    static readonly Regex Own = new Regex("^my_?(game_?ob|.*trans|rect)", RegexOptions.IgnoreCase);

    public static void Fill(GameObject root)
    {
        // The component list is taken before any blanks are made, so children created during the
        // walk are not filled themselves; the true argument includes inactive objects.
        foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true))
            FillFields(b, b.gameObject, 0);
    }

    static void FillFields(object o, GameObject host, int depth)
    {
        // Walks from the script's own type up to MonoBehaviour, reading each level's declared
        // fields, so private fields of base classes are reached too.
        for (Type t = o.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize are touched: public or marked SerializeField,
                // and neither readonly nor NonSerialized.
                if (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(NonSerializedAttribute)))
                    continue;
                object v = f.GetValue(o);
                // Only null fields are set, which is why references the builders assigned survive;
                // a null string or array stays null because Blank returns nothing for those types.
                if (v == null)
                {
                    v = Blank(f.FieldType, f.Name, host);
                    if (v != null)
                        f.SetValue(o, v);
                }
                else if (depth < 3 && !(v is UnityEngine.Object) && !(v is string) && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !f.FieldType.IsEnum && v is not IList)
                    FillFields(v, null, depth + 1);
                else if (depth < 3 && v is IList l)
                    foreach (object e in l)
                        if (e != null && !(e is UnityEngine.Object) && e.GetType().IsClass && e.GetType().IsDefined(typeof(SerializableAttribute), false))
                            FillFields(e, null, depth + 1);
            }
        }
    }

    static object Blank(Type ft, string name, GameObject host)
    {
        if (ft == typeof(Sprite))
            return new Sprite();
        if (ft == typeof(AudioClip))
            return Clip(name);
        if (ft == typeof(Material))
            return new Material();
        if (ft == typeof(Texture) || ft == typeof(Texture2D))
            return new Texture2D(1, 1);
        // Nested data gets art only; colliders and game scripts are always placed by the builders.
        if (host == null || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && (ft.Namespace ?? "").StartsWith("UnityEngine")
            && ft != typeof(Component) && ft != typeof(Behaviour) && !typeof(Collider).IsAssignableFrom(ft) && ft != typeof(Rigidbody)))
            return null;
        bool own = Own.IsMatch(name);
        if (ft == typeof(GameObject))
            return own ? host : Go(name, host.transform, !Hidden.IsMatch(name));
        if (own && typeof(Transform).IsAssignableFrom(ft))
            return host.AddComponent(ft);
        GameObject g = Go(name, host.transform, !Hidden.IsMatch(name));
        return g.AddComponent(ft);
    }
}
