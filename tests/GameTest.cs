using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine with the example's build list, prefabs and scene
/// builders, an empty save folder and the game's statics cleared, and reads what the game logs.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter m_StandardOut = Console.Out;
    protected readonly StringWriter Log = new StringWriter();
    protected readonly string SaveFolder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        EngineHost.Reset();
        Application.persistentDataPath = SaveFolder;
        MetricsManager.control = null;
        MetricsManager.saveData = new MetricsManager.GameData();
        Console.SetOut(Log);
        GameScenes.Install();
    }

    public void Dispose()
    {
        Console.SetOut(m_StandardOut);
        Directory.Delete(SaveFolder, true);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static void Load(string sScene, int iFrames = 3)
    {
        SceneManager.LoadScene(sScene);
        EngineHost.Step(iFrames);
    }

    /// <summary>The player's input, as the example reads it.</summary>
    protected static void Play(params string[] commands) { Program.Play(new StringReader(string.Join("\n", commands))); }

    protected static void Tap(float x, float y) { Play("down " + x + " " + y, "up " + x + " " + y); }

    protected static T Find<T>(string sName) { return GameObject.Find(sName).GetComponent<T>(); }

    protected static MetricsManager Metrics { get { return MetricsManager.control; } }

    protected static iterateLine Iggy { get { return Find<iterateLine>("IterateLine"); } }
    protected static bool Running { get { return Iggy.GetComponent<SpriteRenderer>().enabled; } }
    protected static Vector3 IggyAt { get { return Iggy.transform.position; } }

    /// <summary>The level, with what a test adds to it as it loads.</summary>
    protected static void LoadLevel(string sScene = "World1-1", System.Action add = null)
    {
        System.Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => add?.Invoke();
        SceneManager.sceneLoaded += onLoaded;
        Load(sScene);
        SceneManager.sceneLoaded -= onLoaded;
    }

    /// <summary>Around the wall, over the survivors, to the exit.</summary>
    protected static void DrawPath() { Play("down 360 540", "move 360 840", "move 1560 840", "move 1560 540", "up 1560 540", "wait 2"); }

    protected static void PressPlay() { Tap(87, 993); }

    /// <summary>Draws the path and starts the run.</summary>
    protected static void Run()
    {
        DrawPath();
        PressPlay();
    }
}
