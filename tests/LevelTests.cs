/*
 * Drives whole levels through scripted pointer input and checks path drawing, the run, survivors,
 * victory and death, shields, power-ups, turbo, pause, screen size, the tutorial and a blob
 * spawner. At the default size, screen (960, 540) maps to world (0, 0) and 100 pixels make one
 * unit. So (360, 540) is the start square at (-6, 0), and DrawPath goes up to y 3, across to x 6
 * and down to the exit at (6, 0). Taps at fixed pixel spots press Play, the power-up row, turbo
 * and the pause menu, so moving a button breaks these coordinates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// The first stroke runs along y 0 and is cut at x -2.6, at the wall, leaving two points; Play
    /// then does nothing. A stroke straight through to x 6 keeps only the start point. A press
    /// alone gives one point. Going round the wall ends with five points at the exit (6, 0) and a
    /// green line, and only then does Play start a run.
    /// </summary>
    [Fact]
    public void DrawingFollowsThePointerStopsAtWallsAndFinishesAtTheExit()
    {
        LoadLevel();
        DrawLine pen = Find<DrawLine>("DrawLine");
        Play("down 360 540", "move 700 540", "move 1100 540", "move 1200 540", "up 1200 540");
        Assert.Equal(new[] { new Vector3(-6f, 0f, 0f), new Vector3(-2.6f, 0f, 0f) }, pen.pointsList);
        Assert.Equal(2, pen.line.positionCount);
        PressPlay();
        Assert.False(Running);

        Play("down 360 540", "move 1560 540", "up 1560 540", "wait 2");
        Assert.Equal(new[] { new Vector3(-6f, 0f, 0f) }, pen.pointsList);
        PressPlay();
        Assert.False(Running);

        Play("down 360 540");
        Assert.Single(pen.pointsList);
        Play("move 360 840", "move 1560 840", "move 1560 540", "up 1560 540", "wait 2");
        Assert.Equal(5, pen.pointsList.Count);
        Assert.Equal(new Vector3(6f, 0f, 0f), pen.pointsList[4]);
        Assert.Equal(Color.green, pen.line.endColor);
        PressPlay();
        Assert.True(Running);
    }

    /// <summary>
    /// While running, the start square is hidden, the drawing object is moved to x 1000 and the
    /// power-up buttons are enabled. At frame 60 Iggy is near (-6, 1.75) facing up. At frame 105 he
    /// is past the corner near (-5.75, 3), facing right. Pressing Play again stops the run, returns
    /// him exactly to the start and disables the buttons.
    /// </summary>
    [Fact]
    public void PlayRunsIggyAlongThePathAndTheNextPressStopsIt()
    {
        LoadLevel();
        Run();
        Assert.True(Running);
        Assert.False(Find<SpriteRenderer>("StartSquare").enabled);
        Assert.Equal(1000f, Find<DrawLine>("DrawLine").transform.position.x);
        Assert.All(Object.FindObjectsOfType<PowerUpButton>(), b => Assert.True(b.bIsEnabled));
        Assert.True(Object.FindObjectOfType<ButtonBoost>().bIsEnabled);

        EngineHost.Step(60);
        Assert.Equal(new Vector3(-6f, 1.75f, 0f), IggyAt, new VectorEquality(0.01f));
        Assert.Equal(1f, Iggy.transform.up.y, 2);
        EngineHost.Step(45);
        Assert.Equal(new Vector3(-5.75f, 3f, 0f), IggyAt, new VectorEquality(0.05f));
        Assert.Equal(1f, Iggy.transform.up.x, 2);

        PressPlay();
        Assert.False(Running);
        Assert.Equal(new Vector3(-6f, 0f, 0f), IggyAt);
        Assert.True(Find<SpriteRenderer>("StartSquare").enabled);
        Assert.All(Object.FindObjectsOfType<PowerUpButton>(), b => Assert.False(b.bIsEnabled));
    }

    /// <summary>
    /// By frame 75 Iggy has touched the first survivor. It reports grabbed, its collider is off,
    /// and its particles and sound play; the second is not yet grabbed. Stopping the run releases
    /// it and turns its collider back on.
    /// </summary>
    [Fact]
    public void SurvivorsAreCollectedOnTouchAndComeBackOnStop()
    {
        LoadLevel();
        Run();
        EngineHost.Step(75);
        Survivor first = Object.FindObjectsOfType<Survivor>()[0];
        Assert.True(first.Grabbed());
        Assert.False(first.GetComponent<Collider2D>().enabled);
        Assert.True(first.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
        Assert.False(Object.FindObjectsOfType<Survivor>()[1].Grabbed());

        PressPlay();
        Assert.False(first.Grabbed());
        Assert.True(first.GetComponent<Collider2D>().enabled);
    }

    /// <summary>
    /// A 600-frame run reaches the exit with every survivor. The screen shows three stars, face 3
    /// and the next button. Metrics record one victory, three stars and 8 to 10 s for "world1-1",
    /// keyed in lower case. Survivors are muted while Iggy plays victory3, and Play is hidden. The
    /// tap at (660, 340) is the next button.
    /// </summary>
    [Fact]
    public void VictoryRecordsTheRunShowsItsStarsAndNextLoadsTheNextLevel()
    {
        LoadLevel();
        Run();
        EngineHost.Step(600);
        VictoryScreen screen = Object.FindObjectOfType<VictoryScreen>();
        Assert.True(screen.gameObject.activeSelf);
        Assert.All(screen.stars, s => Assert.True(s.activeSelf));
        Assert.Equal("IggyFace3", screen.iggyFace.sprite.name);
        Assert.Equal("nextLevelButton", screen.nextButton.GetComponent<SpriteRenderer>().sprite.name);
        Assert.InRange(Metrics.GetLevelTime("world1-1", 3), 8f, 10f);
        Assert.Equal(1, Metrics.iTotalVictories);
        Assert.Equal(3, Metrics.GetTotalStars());
        Assert.True(Object.FindObjectOfType<Survivor>().GetComponent<AudioSource>().mute);
        Assert.False(Iggy.audioSource.mute);
        Assert.Equal("victory3", Iggy.audioSource.playedClips.Last().name);
        Assert.False(Iggy.oButtonPlay.bIsVisible);

        Tap(660, 340);
        Assert.Equal("World1-2", Scene);
    }

    /// <summary>
    /// World1-9's next level is locked, so the next button shows "finish" and leads to the level
    /// selector, and World1-9 is stored as last played.
    /// </summary>
    [Fact]
    public void VictoryBeforeALockedLevelShowsFinishAndNextGoesToTheMenu()
    {
        LoadLevel("World1-9");
        Run();
        EngineHost.Step(600);
        Assert.Equal("finish", Object.FindObjectOfType<VictoryScreen>().nextButton.GetComponent<SpriteRenderer>().sprite.name);
        Tap(660, 340);
        Assert.Equal("LevelSelector", Scene);
        Assert.Equal("World1-9", Metrics.lastLevelPlayed);
    }

    /// <summary>
    /// This path dips to y -2.5 under the wall and reaches the exit without touching a survivor. So
    /// the screen shows buttonMinusNext instead of buttons, with face 0 and zero stars recorded.
    /// The tap at (810, 340) replays: it reloads World1-1 with a new victory screen.
    /// </summary>
    [Fact]
    public void VictoryWithoutStarsShowsTheButtonsWithoutNextAndReplayReloads()
    {
        LoadLevel();
        Play("down 360 540", "move 560 290", "move 1360 290", "move 1560 540", "up 1560 540", "wait 2");
        PressPlay();
        EngineHost.Step(600);
        VictoryScreen screen = Object.FindObjectOfType<VictoryScreen>();
        Assert.True(screen.gameObject.activeSelf);
        Assert.All(screen.buttons, b => Assert.False(b.activeSelf));
        Assert.All(screen.buttonMinusNext, b => Assert.True(b.activeSelf));
        Assert.Equal("IggyFace0", screen.iggyFace.sprite.name);
        Assert.Equal(0, Metrics.GetLevelStars("world1-1"));

        Tap(810, 340);
        Assert.Equal("World1-1", Scene);
        Assert.NotSame(screen, Object.FindObjectOfType<VictoryScreen>());
    }

    /// <summary>
    /// The blocker at (-6, 2) kills Iggy on the first leg. One death is counted in metrics and in
    /// the first deaths entry of the save file, a yelp plays, survivors are released, and a ghost
    /// is left between y 1.5 and 2. On the next run, SpatAt just after Play leaves him running. The
    /// ghost rises and is gone within 600 frames, by which time deaths have reached 2.
    /// </summary>
    [Fact]
    public void TouchingAnEnemyKillsIggyOnceLeavingAGhost()
    {
        LoadLevel(add: () => GameScenes.MakeHazard("Blocker", -6f, 2f, 0.8f));
        Run();
        EngineHost.Step(60);
        Assert.False(Running);
        Assert.Equal(1, Metrics.iTotalDeaths);
        Assert.Equal(1, ((MetricsManager.GameData)EasySerializer.DeserializeObjectFromFile(SaveFolder + "/gameInfo.dat")).deaths[0].iDeaths);
        Assert.StartsWith("yelp", Iggy.audioSource.playedClips.Last().name);
        Assert.False(Object.FindObjectsOfType<Survivor>()[0].Grabbed());
        IggyGhostMove ghost = Object.FindObjectOfType<IggyGhostMove>();
        float fGhostY = ghost.transform.position.y;
        Assert.InRange(fGhostY, 1.5f, 2f);

        PressPlay();
        Iggy.SpatAt();
        Assert.True(Running);
        EngineHost.Step(10);
        Assert.True(ghost.transform.position.y > fGhostY);
        EngineHost.Step(600);
        Assert.DoesNotContain(ghost, Object.FindObjectsOfType<IggyGhostMove>());
        Assert.Equal(2, Metrics.iTotalDeaths);
    }

    /// <summary>
    /// Each case raises a shield with a mask, then hands Iggy a trigger or collision contact with a
    /// hazard parked at (9, 5). Masks 1, 2, 4 and 8 each let their own hazard through: spit, ember,
    /// panel and spike. Mask 3 does not cover the spike, so he dies, in both contact paths. The
    /// 31-frame step and the Play press restart the run after a death. Mask 16 shields him from
    /// SpatAt, but 200 frames later it has run out and SpatAt ends the run.
    /// </summary>
    [Fact]
    public void ShieldsLetTheirOwnHazardsThroughInBothContactPaths()
    {
        LoadLevel(add: () =>
        {
            foreach (string sName in new[] { "Spit", "Ember", "ElectricPanel", "Spike" })
                GameScenes.MakeHazard(sName, 9f, 5f, 0.1f);
        });
        DrawPath();
        foreach (bool bTrigger in new[] { true, false })
            foreach ((int iMask, string sHazard, bool bDies) in new[] { (1, "Spit", false), (2, "Ember", false), (4, "ElectricPanel", false), (8, "Spike", false), (3, "Spike", true) })
            {
                EngineHost.Step(31);
                if (!Running)
                    PressPlay();
                Iggy.ActivateShield(3f, iMask, 2);
                Collider2D hazard = Find<Collider2D>(sHazard);
                Iggy.SendMessage(bTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", bTrigger ? hazard : new Collision2D(hazard));
                Assert.Equal(bDies, !Running);
            }

        EngineHost.Step(31);
        PressPlay();
        Iggy.ActivateShield(3f, 16, 5);
        Iggy.SpatAt();
        Assert.True(Running);
        EngineHost.Step(200);
        Iggy.SpatAt();
        Assert.False(Running);
    }

    /// <summary>
    /// On a fresh level SetAnimState(0) returns false. A shield plus a speed boost gives iggyState
    /// 2, keeps mask 3 and arms the grabber, and state 0 clears both. ActivateSpeedChange with 0f
    /// clears the shield but arms the grabber, and leaving that state plays "unfreeze". resetLevel
    /// leaves Iggy not running.
    /// </summary>
    [Fact]
    public void AnimationStatesClearTimersAndShieldsAndABoostKeepsTheShield()
    {
        LoadLevel();
        Assert.False(Iggy.SetAnimState(0));
        Iggy.ActivateShield(3f, 3, 2);
        Iggy.ActivateSpeedBoost(0.2f, 3f, 0);
        Assert.Equal(2, Iggy.GetComponent<Animator>().GetInteger("iggyState"));
        Assert.Equal(3, Iggy.iShieldActiveMask);
        Assert.True(Iggy.triggerGrabber());

        Iggy.SetAnimState(0);
        Assert.Equal(0, Iggy.iShieldActiveMask);
        Assert.False(Iggy.triggerGrabber());

        Iggy.ActivateShield(3f, 12, 3);
        Iggy.ActivateSpeedChange(3f, 0f, 1);
        Assert.Equal(0, Iggy.iShieldActiveMask);
        Assert.True(Iggy.triggerGrabber());
        Iggy.SetAnimState(0);
        Assert.Equal("unfreeze", Iggy.audioSource.playedClips.Last().name);

        Iggy.resetLevel();
        Assert.False(Running);
    }

    /// <summary>
    /// Boot and mask uses are set to 1 during the load, so all five buttons exist; ordered by
    /// PowerUpNumber, they sit 174 pixels apart from x 97. Chilli moves Iggy 0.8 units in 6 frames,
    /// then ends; afterwards he moves 0.2 per 6 frames. A second chilli tap has no effect, and
    /// freeze holds him still for 170 frames but not 185. Shield, boots and mask set masks 3, 12
    /// and 16, and each ends any other power-up in progress. Mask 16 is still set at frame 178 and
    /// cleared by 182, leaving every button used.
    /// </summary>
    [Fact]
    public void PowerUpsWorkOnceARunForTheirDurationAndANewOneEndsTheOthers()
    {
        LoadLevel(add: () => Iggy.powerUpBootUses = Iggy.powerUpMaskUses = 1);
        Run();
        PowerUpButton[] buttons = Object.FindObjectsOfType<PowerUpButton>().OrderBy(b => b.PowerUpNumber).ToArray();
        Assert.Equal(new[] { "powerUpChilli", "powerUpFreeze", "powerUpShield", "powerUpBoots", "powerUpMask" }, buttons.Select(b => b.name.Replace("(Clone)", "")));
        EngineHost.Step(30);

        Tap(97, 97);
        float fY = IggyAt.y;
        EngineHost.Step(6);
        Assert.Equal(0.8f, IggyAt.y - fY, 2);
        Assert.True(buttons[0].bInProgress);
        EngineHost.Step(50);
        Assert.False(buttons[0].bInProgress);
        Vector3 vAt = IggyAt;
        EngineHost.Step(6);
        Assert.Equal(0.2f, Vector3.Distance(vAt, IggyAt), 2);

        Tap(97, 97);
        Tap(271, 97);
        vAt = IggyAt;
        EngineHost.Step(170);
        Assert.Equal(vAt, IggyAt);
        EngineHost.Step(15);
        Assert.NotEqual(vAt, IggyAt);

        foreach ((int iButton, int iMask) in new[] { (2, 3), (3, 12), (4, 16) })
        {
            Tap(97 + 174 * iButton, 97);
            Assert.Equal(iMask, Iggy.iShieldActiveMask);
            Assert.All(buttons.Where(b => b != buttons[iButton]), b => Assert.False(b.bInProgress));
        }
        EngineHost.Step(178);
        Assert.Equal(16, Iggy.iShieldActiveMask);
        EngineHost.Step(4);
        Assert.Equal(0, Iggy.iShieldActiveMask);
        Assert.All(buttons, b => Assert.True(b.bIsUsed));
    }

    /// <summary>
    /// Tap (1789, 131) is turbo. One tap gives about 0.4 s of progress and arms the grabber. Ten
    /// more push progress past turbo bar fill time, so the bar overloads with its sound playing,
    /// and Iggy covers only 0.5 units in 60 frames. After 300 frames it has drained and the sound
    /// stops, and he moves 0.5 units in 15 frames.
    /// </summary>
    [Fact]
    public void TurboBoostSpeedsUpAndOverloadsPastAFullBarUntilItDrains()
    {
        LoadLevel();
        Run();
        EngineHost.Step(30);
        ButtonBoost boost = Object.FindObjectOfType<ButtonBoost>();
        Tap(1789, 131);
        Assert.Equal(0.4f, boost.fProgressTimeRemain, 1);
        Assert.True(Iggy.triggerGrabber());
        for (int i = 0; i < 10; i++)
            Tap(1789, 131);
        Assert.True(boost.fProgressTimeRemain > boost.turboBarFillTime);
        Assert.True(boost.GetComponent<AudioSource>().isPlaying);
        Vector3 vAt = IggyAt;
        EngineHost.Step(60);
        Assert.Equal(0.5f, Vector3.Distance(vAt, IggyAt), 2);

        EngineHost.Step(300);
        Assert.False(boost.bInProgress);
        Assert.False(boost.GetComponent<AudioSource>().isPlaying);
        vAt = IggyAt;
        EngineHost.Step(15);
        Assert.Equal(0.5f, Vector3.Distance(vAt, IggyAt), 2);
    }

    /// <summary>
    /// (1823, 993) opens pause: timeScale is 0 and Play is hidden. In the menu, (1360, 240) turns
    /// audio off and (960, 690) resumes. (960, 540) resets the level with a new Iggy and timeScale
    /// 1. (960, 390) leaves for the level selector, storing World1-1 as last played.
    /// </summary>
    [Fact]
    public void PauseStopsTimeAndItsMenuResumesResetsLeavesAndTogglesAudio()
    {
        LoadLevel();
        Tap(1823, 993);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Iggy.oButtonPlay.bIsVisible);
        PauseMenu menu = Object.FindObjectOfType<PauseMenu>();
        Tap(1360, 240);
        Assert.False(Metrics.GetIsAudioEnabled());
        Assert.Equal("audio0", menu.audioToggleButton.GetComponent<SpriteRenderer>().sprite.name);
        Tap(960, 690);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Iggy.oButtonPlay.bIsVisible);
        Assert.False(menu.gameObject.activeSelf);

        iterateLine oldIggy = Iggy;
        Tap(1823, 993);
        Tap(960, 540);
        Assert.NotSame(oldIggy, Iggy);
        Assert.Equal(1f, Time.timeScale);
        Tap(1823, 993);
        Tap(960, 390);
        Assert.Equal("LevelSelector", Scene);
        Assert.Equal("World1-1", Metrics.lastLevelPlayed);
    }

    /// <summary>
    /// The camera's size follows screen height at 100 pixels a unit, halved: 1440 gives 7.2 and
    /// 1080 gives 5.4, whatever the width. At 1920x1440 the pause button sits at (1797, 1328).
    /// </summary>
    [Fact]
    public void ScreenSizeFitsTheCameraAndLaysTheButtonsOutAgain()
    {
        LoadLevel();
        Play("size 1920 1440");
        Assert.Equal(7.2f, Camera.main.orthographicSize, 3);
        Tap(1797, 1328);
        Assert.Equal(0f, Time.timeScale);
        Play("size 2560 1080");
        Assert.Equal(5.4f, Camera.main.orthographicSize);
    }

    /// <summary>
    /// The tutorial prefab is built before the load. The LevelManager added during the load hands
    /// the tutorial the controller and Iggy as oBoss, and keeps Play hidden. One frame later the
    /// intro video has played. Tapping the centre closes the tutorial and shows Play. Loading
    /// World1-2 with a bare LevelManager must log no movie start.
    /// </summary>
    [Fact]
    public void TutorialKeepsTheUiHiddenUntilTappedAndAVideoPlays()
    {
        RuntimeAnimatorController controller = GameScenes.Art<RuntimeAnimatorController>("tutorial");
        GameObject oTutorial = GameScenes.Make("Tutorial", 0f, 0f);
        oTutorial.layer = GameScenes.UiLayer;
        GameScenes.Box(oTutorial, 4f, 4f, true);
        oTutorial.AddComponent<TutFinishButton>().tutorial = oTutorial;
        GameScenes.Make("Hand", 0f, 0f, oTutorial).AddComponent<Animator>();
        EngineHost.MakePrefab(oTutorial);
        LoadLevel(add: () =>
        {
            LevelManager manager = GameScenes.Make("LevelManager", 0f, 0f).AddComponent<LevelManager>();
            manager.tutorial = oTutorial;
            manager.tutorialAnimation = controller;
            manager.oBoss = GameObject.Find("IterateLine");
            manager.video = "intro.mp4";
        });
        TutFinishButton tutorial = Object.FindObjectOfType<TutFinishButton>();
        Assert.Same(controller, tutorial.GetComponentInChildren<Animator>().runtimeAnimatorController);
        Assert.Same(Iggy.gameObject, tutorial.oBoss);
        Assert.False(Iggy.oButtonPlay.bIsVisible);
        EngineHost.Step();
        Assert.Contains("Handheld: full-screen movie intro.mp4", Log.ToString());
        Assert.Contains("Video playback completed.", Log.ToString());

        Tap(960, 540);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.True(Iggy.oButtonPlay.bIsVisible);

        int iLogged = Log.ToString().Length;
        LoadLevel("World1-2", () => GameScenes.Make("LevelManager", 0f, 0f).AddComponent<LevelManager>());
        Assert.DoesNotContain("Starting Movie", Log.ToString().Substring(iLogged));
    }

    /// <summary>
    /// Tap (1905, 1000) works the spawner. The first tap plays SpawnStart. After the second tap and
    /// 60 frames, SpawnEnd plays with no blob yet. By 30 frames later one blob is at 0.1 above the
    /// spawner and the smoke holds one particle. A third tap makes a second blob within 100 frames.
    /// </summary>
    [Fact]
    public void BlobSpawnerHidesItsButtonPlaysItsAnimationsAndSpawnsABlob()
    {
        GameObject oBlob = EngineHost.MakePrefab(new GameObject("Blob"));
        LoadLevel(add: () =>
        {
            GameObject go = GameScenes.Make("Spawner", 2f, -1f);
            Animation animation = go.AddComponent<Animation>();
            animation["SpawnStart"].length = 1f;
            animation["SpawnEnd"].length = 1f;
            PowerUpSpeed spawner = go.AddComponent<PowerUpSpeed>();
            spawner.blob = oBlob;
            spawner.spawnSmoke = GameScenes.Make("Smoke", 2f, -1f);
            spawner.spawnSmoke.AddComponent<ParticleEmitter>();
        });
        Animation anim = Find<Animation>("Spawner");
        Tap(1905, 1000);
        Assert.True(anim.IsPlaying("SpawnStart"));
        Tap(1905, 1000);
        EngineHost.Step(60);
        Assert.True(anim.IsPlaying("SpawnEnd"));
        Assert.Null(GameObject.Find("Blob(Clone)"));
        EngineHost.Step(30);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Blob(Clone)");
        Assert.Equal(new Vector3(2f, -0.9f, 0f), GameObject.Find("Blob(Clone)").transform.position);
        Assert.Equal(1, Find<ParticleEmitter>("Smoke").particleCount);

        Tap(1905, 1000);
        EngineHost.Step(100);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Blob(Clone)"));
    }
}

/// <summary>
/// Counts vectors as equal when they lie within the given distance, for position asserts with a
/// tolerance.
/// </summary>
public class VectorEquality : System.Collections.Generic.IEqualityComparer<Vector3>
{
    readonly float m_fTolerance;

    public VectorEquality(float fTolerance) { m_fTolerance = fTolerance; }

    /// <summary>
    /// Inclusive: a distance exactly equal to the tolerance counts as equal.
    /// </summary>
    public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) <= m_fTolerance; }
    /// <summary>
    /// Every vector gets the same hash, so vectors that are equal within the tolerance never fall
    /// into different hash buckets.
    /// </summary>
    public int GetHashCode(Vector3 v) { return 0; }
}
