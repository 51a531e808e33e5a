/*
 * Tests whole runs of the program. One test boots twice to check that the metrics manager persists
 * as a single instance, then clears the static state and the engine to start a fresh run whose
 * in-memory data is merged with the save file written earlier. The other plays the example input
 * file from the start and reads back the saved score.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgramTests : GameTest
{
    [Fact]
    public void BootKeepsOneMetricsManagerAndMergesTheSaveFile()
    {
        Load("Boot");
        Assert.Equal("Logo", Scene);
        Assert.True(File.Exists(SaveFolder + "/gameInfo.dat"));
        MetricsManager first = Metrics;
        first.SetLevelTime("World3-1", 2, 5f);
        EngineHost.Step(40);
        first.RecordDeath("World3-1");

        Load("Boot");
        // A second boot keeps the first manager instead of adding another.
        Assert.Same(first, Metrics);
        Assert.Single(Object.FindObjectsOfType<MetricsManager>());
        Assert.Equal("Logo", Scene);

        // A new run of the game: a slower time and fewer deaths in memory lose to the file.
        MetricsManager.control = null;
        MetricsManager.saveData = new MetricsManager.GameData();
        EngineHost.Reset();
        GameScenes.Install();
        MetricsManager.saveData.scores.Add(new MetricsManager.Score { sSceneName = "world3-1", iStarRating = 2, fTime = 9f });
        Load("Boot");
        Assert.Equal(5f, Metrics.GetLevelTime("world3-1", 2));
        Assert.Equal(1, Metrics.iTotalDeaths);
        Assert.Contains("Time world3-1 2: 5", Log.ToString());
        Assert.Contains("Total Stars: 2", Log.ToString());
    }

    [Fact]
    public void ReadmeInputReachesTheVictoryScreenAndSavesTheRun()
    {
        Load("Boot", 1);
        // The path climbs four directories from the test's working directory to the example
        // folder.
        Program.Play(new StreamReader("../../../../example/input.txt"));

        Assert.True(Object.FindObjectOfType<VictoryScreen>().gameObject.activeSelf);
        MetricsManager.GameData saved = (MetricsManager.GameData)EasySerializer.DeserializeObjectFromFile(SaveFolder + "/gameInfo.dat");
        Assert.Equal("world1-1", saved.scores[0].sSceneName);
        Assert.Equal(3, saved.scores[0].iStarRating);
        // The run's time is only checked to fall within a range.
        Assert.InRange(saved.scores[0].fTime, 8f, 10f);
    }
}
