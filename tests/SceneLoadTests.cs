/*
 * Checks start-up behaviour: from the boot into Menu, SceneLoader.Load reaches every scene, and
 * each run of Program.Main reseeds Random.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoadTests
{
    // From the start's boot, SceneLoader.Load reaches each scene through its builder.
    [Fact]
    public void EverySceneLoadsThroughSceneLoader()
    {
        using Game g = new Game();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Each row pairs the name given to Load with the scene name Unity reports. The
        // AvailbeScene enum name matches the first of the pair.
        string[,] scenes = { { "Store", "Store" }, { "Map", "Map" }, { "Minigame_Park", "MiniGamePark" }, { "Minigame_LayiBazi", "TopDown" }, { "Menu", "Menu" } };
        for (int i = 0; i < scenes.GetLength(0); i++)
        {
            // 240 frames cover the fade and any tip wait.
            g.Run("call SceneLoader.Load " + scenes[i, 0], "frames 240");
            Assert.Equal(scenes[i, 1], SceneManager.GetActiveScene().name);
            Assert.Equal(scenes[i, 0], SceneLoader.Instance.AvailbeScene.ToString());
            Assert.False(SceneLoader.Instance.BlackPageGameobject.activeSelf);
        }
        Assert.Empty(g.Errors);
    }

    // The start seeds Random from the clock, so two runs draw apart.
    [Fact]
    public void EachStartDrawsAnew()
    {
        using Game g = new Game();
        (TextReader input, TextWriter output) = (Console.In, Console.Out);
        // Reruns the whole program with a scripted console. Engine.Reset clears state so Main
        // boots from nothing, the input asks for Random.value, and the output is captured.
        string Draw()
        {
            StringWriter w = new StringWriter();
            Console.SetOut(w);
            Console.SetIn(new StringReader("print UnityEngine.Random.value"));
            Engine.Reset();
            Program.Main();
            // Single throws unless exactly one printed line carries the value.
            return w.ToString().Split('\n').Single(l => l.Contains("Random.value ="));
        }
        // The console streams are restored in finally, so later tests write to the real ones.
        try { Assert.NotEqual(Draw(), Draw()); }
        finally { Console.SetIn(input); Console.SetOut(output); }
    }
}
