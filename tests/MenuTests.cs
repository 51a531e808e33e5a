/*
 * Exercises the menu scenes and the metrics manager through the GameTest harness. Each test loads
 * scenes, advances frames with EngineHost.Step, feeds input through Tap and Play, and asserts on
 * the current scene, on found objects and on the shared Metrics state. Star records are seeded
 * with Stars before the selector loads, so its labels and locks are built from them.
 * AddToNextScene hooks the scene load event ahead of a Load call to add objects to that scene, and
 * Record spaces metric records far enough apart that none is dropped.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Writes one record per positive entry under the name sWorld-(index+1), so Stars("world1", 3,
    /// 0, 1) sets world1-1 to 3 and world1-3 to 1 and leaves world1-2 untouched; every record gets
    /// the same 5 second time.
    /// </summary>
    static void Stars(string sWorld, params int[] levelStars)
    {
        for (int i = 0; i < levelStars.Length; i++)
            if (levelStars[i] > 0)
                Metrics.SetLevelTime(sWorld + "-" + (i + 1), levelStars[i], 5f);
    }

    /// <summary>
    /// Must be called before the Load it targets, since the callback runs when a scene finishes
    /// loading.
    /// </summary>
    static void AddToNextScene(System.Action build)
    {
        SceneManager.sceneLoaded += (scene, mode) => build();
    }

    [Fact]
    public void LogoMovesOnAfterItsDelayOrAtOnceOnAClick()
    {
        Load("Boot", 2);
        // The logo must still show after 178 steps and be gone 5 steps later, which pins the end
        // of its delay between the two.
        EngineHost.Step(178);
        Assert.Equal("Logo", Scene);
        EngineHost.Step(5);
        Assert.Equal("LevelSelector", Scene);

        Load("Logo", 1);
        // A press on the logo scene skips the rest of the delay.
        Play("down 5 5");
        Assert.Equal("LevelSelector", Scene);
    }

    [Fact]
    public void StartMenuTogglesAudioOpensTheSelectorAndNeedsTheMetricsManager()
    {
        // Loading the selector before any metrics manager exists lands on Boot instead.
        Load("LevelSelector", 2);
        Assert.Equal("Boot", Scene);
        EngineHost.Step();

        Load("LevelSelector");
        SpriteRenderer icon = Find<SpriteRenderer>("Audio");
        Assert.Equal("audio1", icon.sprite.name);
        Tap(1660, 140);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("audio0", icon.sprite.name);
        // The mute flag is read back from the save file, so the toggle must be written to disk
        // straight away.
        Assert.True(((MetricsManager.GameData)EasySerializer.DeserializeObjectFromFile(SaveFolder + "/gameInfo.dat")).bIsAudioMuted);
        Tap(1660, 140);
        Assert.Equal(1f, AudioListener.volume);

        // A tap at the centre replaces the start menu with the level selector.
        Tap(960, 440);
        Assert.NotNull(GameObject.Find("LevelSelector"));
        Assert.Null(GameObject.Find("StartMenu"));

        // With a last played level recorded, the selector opens without the start menu.
        Metrics.lastLevelPlayed = "World1-1";
        Load("LevelSelector");
        Assert.NotNull(GameObject.Find("LevelSelector"));
    }

    [Fact]
    public void WorldsShowStarsAndLocksScrollAndOpenTheCentredWorld()
    {
        Load("Boot", 2);
        Stars("world1", 3, 3, 3, 3, 3, 3, 3, 3, 3);
        Load("LevelSelector");
        Tap(960, 440);
        EngineHost.Step();
        LevelSelectMenu menu = Find<LevelSelectMenu>("LevelSelector");
        CoverFlow worlds = menu.worldCoverFlow;
        // Nine levels at three stars give 27 for world 1 and for the overall count.
        Assert.Equal("27/210", menu.totalStars.text);
        Assert.Equal("27/30", worlds.covers[0].GetComponent<CoverFlowItem>().starsCollectedText.text);
        CoverFlowItem world3 = worlds.covers[2].GetComponent<CoverFlowItem>();
        Assert.True(world3.lockIcon.gameObject.activeSelf);
        Assert.False(world3.spriteView.activeSelf);
        Assert.Equal(0.3f, world3.GetComponent<SpriteRenderer>().color.r);
        // Locked world 3 shows 40, the same total that TotalStarsToUnlockWorld(3) returns in the
        // unlock test.
        Assert.Equal("40", world3.totalStarsRemainigText.text);

        // Each drag is followed by 60 steps so the flow has settled before currentX is read.
        Play("down 960 540", "move 660 540", "up 660 540", "wait 60");
        Assert.Equal(12f, worlds.currentX);
        Play("down 500 540", "move 1500 540", "up 1500 540", "wait 60");
        Assert.Equal(0f, worlds.currentX);

        Tap(1130, 540);
        EngineHost.Step(35);
        // A tap beside the centre starts the flow moving toward that cover, and after 35 steps
        // currentX is within 0.001 of 2.
        Assert.Equal(2f, worlds.currentX, 3);
        worlds.updatePosition(1);
        EngineHost.Step();
        Tap(960, 540);
        EngineHost.Step(70);
        // Opening a world collapses the world flow to radius 0 and opens the level flow to its
        // original radius.
        Assert.Equal(0f, worlds.radius);
        Assert.Equal(menu.levelCoverFlow.originalRadius, menu.levelCoverFlow.radius);
        Assert.Equal(1, menu.world);

        // The same corner tap backs out one step at a time: first to the worlds, then to the start
        // menu.
        Tap(160, 940);
        EngineHost.Step(70);
        Assert.Equal(worlds.originalRadius, worlds.radius);
        Tap(160, 940);
        Assert.NotNull(GameObject.Find("StartMenu"));
        Assert.Null(GameObject.Find("LevelSelector"));
    }

    [Fact]
    public void LevelsShowTheirStarsAndLocksAndLoadTheCentredLevel()
    {
        Load("Boot", 2);
        // Levels 1 to 6 get three stars and level 7 one star, 19 in all.
        Stars("world1", 3, 3, 3, 3, 3, 3, 1);
        Metrics.lastLevelPlayed = "World1-7";
        Load("LevelSelector");
        LevelSelectMenu menu = Find<LevelSelectMenu>("LevelSelector");
        Assert.Equal(1, menu.world);
        // The level flow starts positioned from lastLevelPlayed.
        Assert.Equal(12f, menu.levelCoverFlow.currentX);
        LevelButton[] levels = menu.levelCoverFlow.covers.Select(c => c.GetComponent<LevelButton>()).ToArray();
        // Level 7's single star shows as a lit first star and two dark ones.
        Assert.Equal(new[] { 1f, 0f, 0f }, levels[6].stars.Select(s => s.color.r));
        Assert.All(levels[7].stars, s => Assert.Equal(0f, s.color.r));
        // Level 8 follows a level with stars, so it is open, while level 9 is not.
        Assert.False(levels[7].lockSprite.activeSelf);
        Assert.True(levels[8].lockSprite.activeSelf);
        Assert.False(levels[8].stars[0].gameObject.activeSelf);
        Assert.True(levels[9].lockView.activeSelf);
        // The tenth cover is a different lock view, showing 27 stars needed.
        Assert.Equal("27", levels[9].StarsNeededText.text);

        Tap(960, 540);
        Assert.Equal("World1-7", Scene);

        Load("LevelSelector");
        // Index 0 selects the bonus level of the current world.
        GameObject.Find("LevelSelector").SendMessage("LoadLevel", 0);
        EngineHost.Step();
        Assert.Equal("World1-bonus", Scene);
    }

    [Fact]
    public void OldSelectScreenTakesOneTapAfterItsOverlay()
    {
        Load("Boot", 2);
        // The extra SelectLevel object sits in the loaded scene alongside its overlay.
        AddToNextScene(() => GameScenes.Make("SelectLevel", 0f, 0f).AddComponent<SelectLevel>());
        Load("LevelSelector", 1);
        Tap(1660, 140);
        EngineHost.Step(10);
        Tap(1660, 140);
        Tap(1660, 140);
        // Of three taps on the same spot only one may log Audio.
        Assert.Single(Log.ToString().Split('\n'), sLine => sLine.Trim() == "Audio");
    }

    [Fact]
    public void VersionLabelShowsTheVersion()
    {
        // The label is handed a separate TextMesh, which the assertion then reads.
        AddToNextScene(() => GameScenes.Make("Version", 0f, 0f).AddComponent<VersionLabel>().text = GameScenes.Make("Text", 0f, 0f).AddComponent<TextMesh>());
        Load("Logo", 2);
        Assert.Equal("Version 1.015", Find<TextMesh>("Text").text);
    }

    [Fact]
    public void MenuButtonLoadsSceneZero()
    {
        AddToNextScene(() => GameScenes.Make("Menu", 0f, 0f).AddComponent<ButtonMenu>());
        Load("World1-1");
        Play("down 1823 993");
        Assert.Equal("Boot", Scene);
    }

    [Fact]
    public void EveryThirdVictoryOrTenthDeathOutsideWorldsOneAndTwoArmsAnAd()
    {
        Load("Boot", 2);
        Load("Boot", 2);
        // The ad button lives on the metrics manager object.
        UnityAdsButton ads = Metrics.GetComponent<UnityAdsButton>();
        for (int i = 0; i < 3; i++)
            Record(() => Metrics.RecordVictory("World2-1"));
        Assert.False(ads.bAdTrapSet);
        // The loop stops as soon as the trap is armed, so the check holds whatever count the
        // World2 victories left behind.
        for (int i = 0; i < 3 && !ads.bAdTrapSet; i++)
            Record(() => Metrics.RecordVictory("World3-1"));
        Assert.True(ads.bAdTrapSet);
        // Any tap while the trap is armed shows the ad and disarms it.
        Tap(100, 100);
        Assert.Contains("Advertisement: an ad was shown", Log.ToString());
        Assert.False(ads.bAdTrapSet);

        for (int i = 0; i < 2; i++)
            Record(() => Metrics.RecordVictory("World3-1"));
        Assert.False(ads.bAdTrapSet);
        Record(() => Metrics.RecordVictory("World3-1"));
        Assert.True(ads.bAdTrapSet);

        Tap(100, 100);
        // Deaths are recorded until the trap arms, then the tap clears it, so the count of ten
        // below starts from a fresh trap.
        for (int i = 0; i < 10 && !ads.bAdTrapSet; i++)
            Record(() => Metrics.RecordDeath("World4-2"));
        Tap(100, 100);
        for (int i = 0; i < 9; i++)
            Record(() => Metrics.RecordDeath("World4-2"));
        Assert.False(ads.bAdTrapSet);
        Record(() => Metrics.RecordDeath("World4-2"));
        Assert.True(ads.bAdTrapSet);
    }

    /// <summary>
    /// Steps 31 frames before recording; the last test shows a record made 20 steps after another
    /// is ignored, while 31 is enough.
    /// </summary>
    static void Record(System.Action record)
    {
        EngineHost.Step(31);
        record();
    }

    [Fact]
    public void LevelsUnlockInTurnAndWorldsAndBonusesByStars()
    {
        Load("Boot", 2);
        MetricsManager m = Metrics;
        // Lower and mixed case scene names are accepted, and levels can also be given as world and
        // level numbers.
        Assert.True(m.IsLevelUnlocked("world1-1"));
        Assert.False(m.IsLevelUnlocked("world1-2"));
        Stars("world1", 1);
        Assert.True(m.IsLevelUnlocked(1, 2));
        Assert.True(m.IsNextLevelUnlocked("World1-1"));
        Assert.False(m.IsNextLevelUnlocked("World1-2"));
        // A bonus level and a non-level scene both report no next level.
        Assert.False(m.IsNextLevelUnlocked("World1-bonus"));
        Assert.False(m.IsNextLevelUnlocked("LevelSelector"));
        Assert.False(m.IsBonusUnlocked(1));

        Stars("world1", 3, 3, 3, 3, 3, 3, 3, 3);
        Assert.False(m.IsWorldUnlocked(2));
        Assert.False(m.IsNextLevelUnlocked("World1-9"));
        // Only level 9 is written here, lifting world 1 from 24 to 27 stars, which is enough to
        // open world 2.
        Stars("world1", 0, 0, 0, 0, 0, 0, 0, 0, 3);
        Assert.True(m.IsWorldUnlocked(2));
        Assert.True(m.IsLevelUnlocked("World2-1"));
        Assert.True(m.IsNextLevelUnlocked("World1-9"));
        Assert.False(m.IsWorldUnlocked(3));
        Assert.Equal(new[] { 0, 20, 40, 65, 90, 120, 150 }, Enumerable.Range(1, 7).Select(m.TotalStarsToUnlockWorld));
        // With 27 stars and 40 needed for world 3, 13 remain.
        Assert.Equal(13, m.RemainingStarsToUnlockWorld(3));
        Assert.Equal(54, m.TotalStarsToUnlockBonus(2));
    }

    [Fact]
    public void StarsCountTheBestRatingOfEachLevel()
    {
        Load("Boot", 2);
        MetricsManager m = Metrics;
        m.SetLevelTime("world2-3", 3, 12f);
        // A later lower rating does not replace the best one, so world2-3 still counts 3.
        m.SetLevelTime("world2-3", 1, 9f);
        m.SetLevelTime("world2-bonus", 2, 8f);
        // A score added straight to saveData counts toward the total: 3 + 2 from world 2 plus 1
        // here gives 6.
        MetricsManager.saveData.scores.Add(new MetricsManager.Score { sSceneName = "world4-1", iStarRating = 1, fTime = 4f });
        Assert.Equal(3, m.GetLevelStars(2, 3));
        Assert.Equal(5, m.GetWorldStars(2));
        Assert.Equal(6, m.GetTotalStars());
    }

    [Fact]
    public void SceneNamesGiveWorldAndLevel()
    {
        Load("Boot", 2);
        MetricsManager m = Metrics;
        Assert.Equal(3, m.getWorldFromSceneName("World3-7"));
        Assert.Equal(7, m.getLevelFromSceneName("World3-7"));
        Assert.Equal(0, m.getLevelFromSceneName("World3-bonus"));
        Assert.Equal(-1, m.getLevelFromSceneName("LevelSelector"));
        Assert.Equal(-1, m.getWorldFromSceneName("LevelSelector"));
        Assert.Equal("world3-7", m.ExpectedSceneName(3, 7));
        Assert.Equal("world3-bonus", m.ExpectedSceneName(3, 0));
    }

    [Fact]
    public void LevelTimeKeepsTheBestAndRecordsWaitHalfASecond()
    {
        Load("Boot", 2);
        MetricsManager m = Metrics;
        m.SetLevelTime("world4-1", 2, 10f);
        // A slower time for the same rating does not replace the faster one.
        m.SetLevelTime("world4-1", 2, 12f);
        Assert.Equal(10f, m.GetLevelTime("world4-1", 2));
        m.SetLevelTime("world4-1", 2, 8f);
        // A time as small as 0.005 is not stored, so 8 stays the best.
        m.SetLevelTime("world4-1", 2, 0.005f);
        Assert.Equal(8f, m.GetLevelTime("world4-1", 2));

        Record(() => m.RecordVictory("World1-1"));
        EngineHost.Step(20);
        // Each record comes only 20 steps after the one before, so both are ignored.
        m.RecordVictory("World1-1");
        EngineHost.Step(20);
        m.RecordDeath("World1-1");
        Assert.Equal(1, m.iTotalVictories);
        Assert.Equal(0, m.iTotalDeaths);
        Record(() => m.RecordDeath("World1-1"));
        Assert.Equal(1, m.iTotalDeaths);
    }
}
