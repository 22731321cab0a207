// Stand-in for Unity's audio and animation (no sound, no clips): timed AudioSource, Animator parameters with scene-made events, curves.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class AudioClip : Object
{
    public int samples { get; private set; }
    public int frequency { get; private set; } = 44100;
    public int channels { get; private set; } = 1;
    public float length => frequency == 0 ? 0 : (float)samples / frequency;
    public bool GetData(float[] data, int offsetSamples) { Array.Clear(data); return true; }
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
        new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
}

// isPlaying lasts the clip's length of unscaled time after Play (forever with loop).
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float pitch = 1;
    public bool mute, loop;
    float end = -1, shotEnd = -1;
    public bool isPlaying => isActiveAndEnabled && (end >= 0 && (loop || Time.unscaledTime < end) || Time.unscaledTime < shotEnd);
    public void Play() { if (clip == null) return; end = Time.unscaledTime + clip.length; }
    public void Stop() { end = shotEnd = -1; }
    public void PlayOneShot(AudioClip c) { if (c != null) shotEnd = Math.Max(shotEnd, Time.unscaledTime + c.length); }
}

public class Animator : Behaviour
{
    internal readonly Dictionary<string, object> values = new();
    List<(string p, object v, float d, Action a)> events = new List<(string, object, float, Action)>();
    public float speed = 1;
    // EXTRA: an event with parameter "" fires when the animator turns enabled (a clip that plays on start).
    public new bool enabled { get => _enabled; set { bool on = value && !_enabled; _enabled = value; if (on) Set("", true); } }
    public void SetBool(string name, bool value) => Set(name, value);
    public bool GetBool(string name) => values.TryGetValue(name, out var v) && v is bool b && b;
    public void SetInteger(string name, int value) => Set(name, value);
    // A trigger stays set (reads true through GetBool).
    public void SetTrigger(string name) => Set(name, true);
    // EXTRA: stands in for a clip's event: when `parameter` is set to `value`, `callback` runs `delay` seconds of scaled time later,
    // unless the parameter took another value meanwhile (the clip was cut short).
    public void AddEvent(string parameter, object value, float delay, Action callback) => events.Add((parameter, value, delay, callback));
    void Set(string name, object v)
    {
        values[name] = v;
        foreach (var e in events.ToArray())
            if (e.p == name && Same(e.v, v)) Engine.AddTimer(null, null, e.d, () => { if (!destroyed && go.activeInHierarchy && values.TryGetValue(e.p, out var now) && Same(now, e.v)) e.a(); }, anim: true);
    }
    static bool Same(object a, object b) => Equals(a, b) || a is int or float or double && b is int or float or double && Convert.ToDouble(a) == Convert.ToDouble(b);
    internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
    {
        foreach (var e in ((Animator)src).events)
            events.Add((e.p, e.v, e.d, e.a.Target is Object t && map.TryGetValue(t, out var n) ? (Action)Delegate.CreateDelegate(typeof(Action), n, e.a.Method) : e.a));
    }
}

public struct Keyframe
{
    public float time, value;
    public Keyframe(float time, float value) { this.time = time; this.value = value; }
}

[Serializable]
public class AnimationCurve
{
    public Keyframe[] keys;
    public AnimationCurve() { keys = new Keyframe[0]; }
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
    public float Evaluate(float t)
    {
        if (keys.Length == 0) return 0;
        if (t <= keys[0].time) return keys[0].value;
        for (int i = 1; i < keys.Length; i++)
            if (t <= keys[i].time)
            {
                var a = keys[i - 1]; var b = keys[i];
                return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
            }
        return keys[keys.Length - 1].value;
    }
}
