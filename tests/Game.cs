using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Every test drives the one engine (static state): no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game for one test: its own saved-data folder, a reset engine, a seeded Random, and the
/// start's own boot to the Menu. Commands go through the start's console.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string DataDir;
    public readonly StringWriter Output = new StringWriter();
    public readonly GameConsole Console;

    public Game(int seed = 1)
    {
        DataDir = Directory.CreateTempSubdirectory("taxi-test").FullName;
        Environment.SetEnvironmentVariable("TAXI_DATA_DIR", DataDir);
        GameServer.Server.Reset();
        Console = new GameConsole(Output);
        Restart(seed);
    }

    /// <summary>The program run again on the same saved data (the server keeps its players).</summary>
    public void Restart(int seed = 0)
    {
        Engine.Reset();
        // A new process: the league and gift clients' static events hold no handlers.
        foreach (Type t in new[] { typeof(SoldatroGames.FetchGifts), typeof(SoldatroGames.LeagueSystem) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(null, null);
        UnityEngine.Random.InitState(seed);
        Console.Boot();
    }

    /// <summary>A fresh game on the Map (the no-brake minigame started from the map page), its road cleared.</summary>
    public static Game Map(bool noBrake = false)
    {
        Game g = new Game();
        g.Run("call MenuScene.ChangePanel SelectMap", noBrake ? "call MapSelectPage.OnMiniGameNoneBrakeClick" : "call SceneLoader.Load Map");
        g.OnMap();
        return g;
    }

    /// <summary>Runs frames until the Map's match is up, then clears its road of random traffic and obstacles.</summary>
    public void OnMap()
    {
        Until(() => CoreManager.Instance && SceneLoader.Instance.AvailbeScene == Scenes.Map && !SceneLoader.Instance.BlackPageGameobject.activeSelf, 600);
        CoreManager.Instance.MyEOMaker.enabled = false;
        foreach (EnvironmentObject o in CoreManager.Instance.MyEOMaker.EnvironmentObjects)
            o.Deactive();
    }

    /// <summary>Runs console commands; returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        int from = Output.GetStringBuilder().Length;
        foreach (string l in lines)
            Console.Run(l);
        return Output.ToString().Substring(from);
    }

    /// <summary>Runs frames until done, at most the given number.</summary>
    public void Until(Func<bool> done, int frames = 1200)
    {
        for (int i = 0; i < frames && !done(); i++)
            Frames(1);
    }

    public void Frames(int n)
    {
        Engine.Frames(n);
        Console.Flush();
    }

    /// <summary>Error lines logged so far (exceptions in the game included).</summary>
    public List<string> Errors => Console.Errors;

    public void Dispose()
    {
        Console.Dispose();
        Engine.Reset();
        Directory.Delete(DataDir, true);
    }
}
