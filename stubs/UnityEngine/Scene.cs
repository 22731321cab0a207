// Stand-in for Unity's scene manager (no scene files): scenes are registered builders; a load destroys what is not kept.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public enum LoadSceneMode { Single, Additive }

public static class SceneManager
{
    static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
    internal static string pending;
    internal static Scene active;
    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
    public static void Register(string name, Action build)
    {
        int i = scenes.FindIndex(s => s.name == name);
        if (i < 0) scenes.Add((name, build)); else scenes[i] = (name, build);
    }
    public static Scene GetActiveScene() => active;
    // During a frame (or another load) the load waits for the frame's end.
    public static void LoadScene(string sceneName) { pending = sceneName; if (!Engine.busy) Flush(); }
    internal static void Flush()
    {
        bool was = Engine.busy;
        Engine.busy = true;
        try
        {
            while (pending != null)
            {
                var n = pending;
                pending = null;
                int i = scenes.FindIndex(s => s.name == n);
                if (i < 0) { Debug.LogError("Scene '" + n + "' couldn't be loaded because it has not been added to the build settings"); continue; }
                foreach (var g in Engine.objs.ToArray()) if (g.transform.parentT == null && !g.kept && !g.asset) Engine.Destroy(g);
                active = new Scene { name = n };
                Engine.Build(scenes[i].build);
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            }
        }
        finally { Engine.busy = was; }
    }
}
