/*
 * Builds each hazard into the example level through LoadLevel's callback, then steps frames with
 * EngineHost.Step and the player's scripted input to check how the hazard moves, spots Iggy, kills
 * him and resets. Helpers create a hazard's object and components with fixed tuning values. Pooled
 * projectiles come from resources parked at (-999, -999), so a test can tell an unused copy, still
 * at x -999, from one that has been launched. Frame counts in the asserts depend on those tuning
 * values and on DrawPath's route, so changing a speed or delay shifts every later step count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each hazard in the example's level, Iggy walking the drawn path up from the start
/// square at x -6: he crosses y 1.5 about 45 frames after Play.</summary>
public class HazardTests : GameTest
{
    /// <summary>
    /// Fetches a clip from the test art by name, so a test can later check playedClips by that
    /// name.
    /// </summary>
    static AudioClip Clip(string sName) { return GameScenes.Art<AudioClip>(sName); }

    /// <summary>
    /// The tests index this result by position ([0], [1]), so which element is first follows the
    /// order this lookup returns.
    /// </summary>
    static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

    /// <summary>
    /// Parks the template at (-999, -999) before registering it. The tests then expect a pooled
    /// copy that was never used to still have x -999.
    /// </summary>
    static void Register(string sName, GameObject go)
    {
        go.transform.position = new Vector3(-999f, -999f, 0f);
        EngineHost.RegisterResource(sName, go);
    }

    /// <summary>
    /// With one point the zombie stays exactly where it was made, as the first test checks; with
    /// two points it walks back and forth between them.
    /// </summary>
    static ZombieMove Walker(GameObject go, float fSpeed, params Vector3[] points)
    {
        ZombieMove move = go.AddComponent<ZombieMove>();
        move.speed = fSpeed;
        move.pointsList = new List<Vector3>(points);
        return move;
    }

    /// <summary>Walks left along y from x to -9 and back, looking ahead.</summary>
    static ChargerTargeting Charger(float x, float y)
    {
        // The box is 1 unit; the charge test expects it to grow to 2 units tall while charging and
        // shrink back afterwards.
        GameObject go = GameScenes.MakeHazard("Charger", x, y, 1f);
        go.AddComponent<Animator>();
        Walker(go, 0.5f, new Vector3(x, y, 0f), new Vector3(-9f, y, 0f));
        ChargerTargeting charger = go.AddComponent<ChargerTargeting>();
        charger.LazerOffsets = new[] { 0f };
        charger.audioSource = go.AddComponent<AudioSource>();
        charger.chargingSound = Clip("charge");
        return charger;
    }

    /// <summary>
    /// The first point (-3, y) is home and the second (-5.5, y) is where it charges. Removing the
    /// second point, as the thwomp test does for its still copy, leaves a thwomp that never moves.
    /// </summary>
    static ThwompMovement Thwomp(float y)
    {
        GameObject go = GameScenes.MakeHazard("Thwomp", -3f, y, 0.8f);
        go.AddComponent<Animator>();
        ThwompMovement thwomp = go.AddComponent<ThwompMovement>();
        thwomp.pointsList = new List<Vector3> { new Vector3(-3f, y, 0f), new Vector3(-5.5f, y, 0f) };
        thwomp.LazerOffsets = new[] { 0f };
        thwomp.audioSource = go.AddComponent<AudioSource>();
        return thwomp;
    }

    /// <summary>Looks left; 2 pooled spits, 2 s apart, 0.1 a frame.</summary>
    static void Spitter(float y)
    {
        GameObject oSpit = GameScenes.Make("Spit", 0f, 0f);
        SpitMove spit = oSpit.AddComponent<SpitMove>();
        spit.audioSource = oSpit.AddComponent<AudioSource>();
        spit.splatSound = Clip("splat");
        Register("Spit", oSpit);
        GameObject go = GameScenes.MakeHazard("Spitter", -3f, y, 0.8f);
        // A 90 degree turn about z points its up axis toward -x, so it faces left toward Iggy's
        // leg at x -6.
        go.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        ZombieLazer lazer = go.AddComponent<ZombieLazer>();
        lazer.LazerOffsets = new[] { 0f };
        lazer.spitsToSpawn = 2;
        lazer.secondsBetweenSpits = 2f;
        lazer.spitSpeed = 0.1f;
    }

    /// <summary>A light on Iggy's path at y; its cop at (-3, 2) throws 2 pooled grenades, 10 s
    /// apart, 0.1 a frame, whose gas lasts 2 s from the throw.</summary>
    static void SearchLight(float y)
    {
        GameObject oGrenade = GameScenes.Make("Grenade", 0f, 0f);
        // A 3x3 trigger on the hazard layer. The grenade test expects this collider to be on while
        // the gas plays and off once the gas stops.
        oGrenade.layer = GameScenes.HazardLayer;
        GameScenes.Box(oGrenade, 3f, 3f, true);
        SmokeGrenade grenade = oGrenade.AddComponent<SmokeGrenade>();
        grenade.audioSource = oGrenade.AddComponent<AudioSource>();
        // The gas is a child of the grenade, so it moves with it.
        grenade.gas = GameScenes.Make("Gas", 0f, 0f, oGrenade).AddComponent<ParticleSystem>();
        Register("Grenade", oGrenade);
        ZombieGrenade cop = GameScenes.MakeHazard("Cop", -3f, 2f, 0.8f).AddComponent<ZombieGrenade>();
        cop.spitsToSpawn = 2;
        cop.spitSpeed = 0.1f;
        cop.grenadeDuration = 2f;
        // A 1x1 trigger at x -6, on Iggy's first leg. The cop only throws after Iggy enters it;
        // the masked test checks that no "grenade away" line is logged.
        GameObject oLight = GameScenes.Make("SearchLight", -6f, y);
        oLight.layer = GameScenes.HazardLayer;
        GameScenes.Box(oLight, 1f, 1f, true);
        oLight.AddComponent<SearchLight>().CopZombie = cop;
    }

    /// <summary>
    /// The level's own Zombie is expected to move 0.5 units in 60 frames facing +x. After 720 more
    /// frames it has turned, faces -x and is between x 2 and 3 on the way back. The single-point
    /// walker never leaves its spawn.
    /// </summary>
    [Fact]
    public void WalkerWalksItsPointsAsALoopFacingItsWay()
    {
        Transform still = null;
        LoadLevel(add: () => still = Walker(GameScenes.MakeHazard("Still", 8.5f, -2f, 0.8f), 0.5f, new Vector3(8.5f, -2f, 0f)).transform);
        Transform zombie = GameObject.Find("Zombie").transform;
        float x = zombie.position.x;
        EngineHost.Step(60);
        Assert.Equal(0.5f, zombie.position.x - x, 3);
        Assert.Equal(1f, zombie.up.x, 3);
        EngineHost.Step(720);
        Assert.Equal(-1f, zombie.up.x, 3);
        Assert.InRange(zombie.position.x, 2f, 3f);
        Assert.Equal(new Vector3(8.5f, -2f, 0f), still.position);
    }

    /// <summary>
    /// Iggy crosses y 1.5 about 45 frames after Play. At frame 40 the charger at (-2, 1.5) still
    /// walks at 0.5. By frame 50 it has seen him and charges: speed 5, state 2, a box 2 tall and
    /// exactly one charge sound. 200 frames later the cooldown is over, and it walks at 0.5 with
    /// state 1 and a box 1 tall.
    /// </summary>
    [Fact]
    public void ChargerChargesOnSightAndWalksAgainAfterItsCooldown()
    {
        ChargerTargeting charger = null;
        LoadLevel(add: () => charger = Charger(-2f, 1.5f));
        ZombieMove move = charger.GetComponent<ZombieMove>();
        BoxCollider2D box = charger.GetComponent<BoxCollider2D>();
        Run();
        EngineHost.Step(40);
        Assert.Equal(0.5f, move.speed);
        EngineHost.Step(10);
        Assert.Equal(5f, move.speed);
        Assert.Equal(2, charger.GetComponent<Animator>().GetInteger("chargerState"));
        Assert.Equal(2f, box.size.y);
        Assert.Equal("charge", charger.audioSource.playedClips.Single().name);
        EngineHost.Step(200);
        Assert.Equal(0.5f, move.speed);
        Assert.Equal(1, charger.GetComponent<Animator>().GetInteger("chargerState"));
        Assert.Equal(1f, box.size.y);
    }

    /// <summary>
    /// Until Iggy crosses its row the thwomp sits exactly at home. By frame 50 it charges left in
    /// state 2. 100 frames later it is in state 1. After 600 more it is back home in state 0,
    /// within 0.02 units. The still thwomp below the path stays at (-3, -2).
    /// </summary>
    [Fact]
    public void ThwompWaitsChargesBackAndForthThenWalksHomeAndWaits()
    {
        ThwompMovement thwomp = null, still = null;
        LoadLevel(add: () => { thwomp = Thwomp(1.5f); still = Thwomp(-2f); still.pointsList.RemoveAt(1); });
        Animator state = thwomp.GetComponent<Animator>();
        Run();
        EngineHost.Step(40);
        Assert.Equal(new Vector3(-3f, 1.5f, 0f), thwomp.transform.position);
        EngineHost.Step(10);
        Assert.Equal(2, state.GetInteger("chargerState"));
        Assert.True(thwomp.transform.position.x < -3f);
        EngineHost.Step(100);
        Assert.Equal(1, state.GetInteger("chargerState"));
        EngineHost.Step(600);
        Assert.Equal(0, state.GetInteger("chargerState"));
        Assert.Equal(new Vector3(-3f, 1.5f, 0f), thwomp.transform.position, new VectorEquality(0.02f));
        Assert.Equal(new Vector3(-3f, -2f, 0f), still.transform.position);
    }

    /// <summary>
    /// At frame 50 the first spit is in flight between the spitter at x -3 and the path at x -6,
    /// and the second is still at -999. By frame 90 the first spit has hit Iggy: the run ends with
    /// one death, and the spit sits at (999, 999) after playing its splat. After 120 more frames,
    /// the 2 s cooldown, Play starts a new run on the path still drawn. This time the second spit
    /// is launched, and the first stays at 999.
    /// </summary>
    [Fact]
    public void SpitterLaunchesOnePooledSpitPerCooldownThatSplatsIggy()
    {
        LoadLevel(add: () => Spitter(1.5f));
        SpitMove[] spits = All<SpitMove>();
        Run();
        EngineHost.Step(50);
        Assert.InRange(spits[0].transform.position.x, -6f, -3f);
        Assert.Equal(-999f, spits[1].transform.position.x);
        EngineHost.Step(40);
        Assert.False(Running);
        Assert.Equal(1, Metrics.iTotalDeaths);
        Assert.Equal(new Vector3(999f, 999f, 0f), spits[0].transform.position);
        Assert.Equal("splat", spits[0].audioSource.playedClips.Single().name);

        EngineHost.Step(120);
        PressPlay();
        EngineHost.Step(50);
        Assert.InRange(spits[1].transform.position.x, -6f, -3f);
        Assert.Equal(999f, spits[0].transform.position.x);
    }

    /// <summary>
    /// At frame 50 Iggy is in the light at y 2 and the cop has logged "grenade away". The first
    /// grenade is between x -6 and -3, and the second is still pooled. At frame 85 the grenade's
    /// trigger and gas are on, and the turbo bar has over 3 s of progress left. Over the next 30
    /// frames Iggy covers only 0.25 units. 60 frames later the gas and trigger are off, and both
    /// grenades sit at x 999.
    /// </summary>
    [Fact]
    public void SearchLightMakesItsCopThrowAGrenadeWhoseGasOverloadsIggy()
    {
        LoadLevel(add: () => SearchLight(2f));
        SmokeGrenade[] grenades = All<SmokeGrenade>();
        Run();
        EngineHost.Step(50);
        Assert.Contains("grenade away", Log.ToString());
        Assert.InRange(grenades[0].transform.position.x, -6f, -3f);
        Assert.Equal(999f, grenades[1].transform.position.x);
        EngineHost.Step(35);
        Assert.True(grenades[0].GetComponent<Collider2D>().enabled);
        Assert.True(grenades[0].gas.isPlaying);
        Assert.True(Object.FindObjectOfType<ButtonBoost>().fProgressTimeRemain > 3f);
        Vector3 vAt = IggyAt;
        EngineHost.Step(30);
        Assert.Equal(0.25f, Vector3.Distance(vAt, IggyAt), 2);
        EngineHost.Step(60);
        Assert.False(grenades[0].GetComponent<Collider2D>().enabled);
        Assert.False(grenades[0].gas.isPlaying);
        Assert.Equal(999f, grenades[0].transform.position.x);
        Assert.Equal(999f, grenades[1].transform.position.x);
    }

    /// <summary>
    /// The first two panels share group 1 and the third is group 2; panels[1] and panels[2] are
    /// taken to be the second and third made. The zombie standing on the first panel at (5, -3)
    /// lights group 1 at load. So the panel at (-6, 2), on Iggy's path, is live, picks iRandom 1 or
    /// 2 and plays its zap, while the group-2 panel stays off, and the run dies there. Once the
    /// zombie moves to (8, -3), the group stays live 15 frames but is dark by 25, with iRandom 0
    /// and the zap muted.
    /// </summary>
    [Fact]
    public void ZombieOnAPanelLightsItsGroupWhichStaysLiveBriefly()
    {
        GameObject oZombie = null;
        LoadLevel(add: () =>
        {
            foreach ((float x, float y, int iGroup) in new[] { (5f, -3f, 1), (-6f, 2f, 1), (8f, 4f, 2) })
            {
                GameObject go = GameScenes.MakeHazard("ElectricPanel", x, y, 0.8f);
                go.AddComponent<Animator>();
                ElectricPanel panel = go.AddComponent<ElectricPanel>();
                panel.iPanelGrouping = iGroup;
                panel.audioSource = go.AddComponent<AudioSource>();
                panel.zapSound = Clip("zap");
            }
            oZombie = GameScenes.MakeHazard("Sparky", 5f, -3f, 0.8f);
            oZombie.AddComponent<ZombieElectricity>();
        });
        ElectricPanel[] panels = All<ElectricPanel>();
        Assert.True(panels[1].hitBox.enabled);
        Assert.Contains(panels[1].GetComponent<Animator>().GetInteger("iRandom"), new[] { 1, 2 });
        Assert.Equal("zap", panels[1].audioSource.playedClips.Single().name);
        Assert.False(panels[2].hitBox.enabled);
        Run();
        EngineHost.Step(60);
        Assert.False(Running);

        oZombie.transform.position = new Vector3(8f, -3f, 0f);
        EngineHost.Step(15);
        Assert.True(panels[1].hitBox.enabled);
        EngineHost.Step(10);
        Assert.False(panels[1].hitBox.enabled);
        Assert.Equal(0, panels[1].GetComponent<Animator>().GetInteger("iRandom"));
        Assert.True(panels[1].audioSource.mute);
    }

    /// <summary>
    /// Both spikes stay on for 2 s, and the second starts half a second later. After waiting for
    /// the second to switch off, the test expects the first to switch off within 31 frames. While
    /// off, its collider is disabled and spikeState steps through 0, 1 and 2 at 60-frame intervals,
    /// then returns to 3 (on) with the collider back; state is also 3 at load. The first spike sits
    /// at x -6 on Iggy's path. A run that meets it while on dies within 90 frames. Pressing Play
    /// only once it is off gets him past alive.
    /// </summary>
    [Fact]
    public void SpikesCycleWithTwoWarningsAndKillOnlyWhileOn()
    {
        LoadLevel(add: () =>
        {
            foreach ((float x, float fStart) in new[] { (-6f, 0f), (9f, 0.5f) })
            {
                GameObject go = GameScenes.MakeHazard("Spike", x, 2.8f, 0.6f);
                go.AddComponent<Animator>();
                SpikeTimer spike = go.AddComponent<SpikeTimer>();
                spike.onPeriod = 2f;
                spike.startTime = fStart;
            }
        });
        SpikeTimer[] spikes = All<SpikeTimer>();
        Animator state = spikes[0].GetComponent<Animator>();
        Assert.Equal(3, state.GetInteger("spikeState"));
        while (spikes[1].isOn)
            EngineHost.Step();
        Assert.True(spikes[0].isOn);
        EngineHost.Step(31);
        Assert.False(spikes[0].isOn);
        Assert.False(spikes[0].GetComponent<Collider2D>().enabled);
        foreach (int iState in new[] { 0, 1, 2 })
        {
            Assert.Equal(iState, state.GetInteger("spikeState"));
            EngineHost.Step(60);
        }
        Assert.Equal(3, state.GetInteger("spikeState"));
        Assert.True(spikes[0].GetComponent<Collider2D>().enabled);

        Run();
        EngineHost.Step(90);
        Assert.False(Running);
        while (spikes[0].isOn)
            EngineHost.Step();
        PressPlay();
        EngineHost.Step(150);
        Assert.True(Running);
    }

    /// <summary>
    /// On a plain run the grabber at (-6, 2.5) stays off, so Iggy passes it alive beyond x -5. The
    /// two Play presses stop and restart the run. Tap (97, 97) is the first power-up button, the
    /// speed one (powerUpChilli in the power-up test). While it runs, the grabber is on and kills
    /// Iggy within 30 frames, then turns off again.
    /// </summary>
    [Fact]
    public void GrabberIsOffOnAPlainRunAndOnWhileASpeedPowerUpRuns()
    {
        GameObject oGrabber = null;
        LoadLevel(add: () =>
        {
            oGrabber = GameScenes.MakeHazard("Grabber", -6f, 2.5f, 0.6f);
            GrabberTimer grabber = oGrabber.AddComponent<GrabberTimer>();
            grabber.onSprite = GameScenes.Art<Sprite>("on");
            grabber.offSprite = GameScenes.Art<Sprite>("off");
            oGrabber.GetComponent<SpriteRenderer>().sprite = grabber.onSprite;
        });
        Collider2D box = oGrabber.GetComponent<Collider2D>();
        SpriteRenderer sprite = oGrabber.GetComponent<SpriteRenderer>();
        Run();
        EngineHost.Step(150);
        Assert.True(Running);
        Assert.True(IggyAt.x > -5f);
        Assert.False(box.enabled);
        Assert.Equal("off", sprite.sprite.name);

        PressPlay();
        PressPlay();
        Tap(97, 97);
        Assert.True(box.enabled);
        Assert.Equal("on", sprite.sprite.name);
        EngineHost.Step(30);
        Assert.False(Running);
        Assert.Equal(1, Metrics.iTotalDeaths);
        Assert.False(box.enabled);
        Assert.Equal("off", sprite.sprite.name);
    }

    /// <summary>
    /// The ember template is registered before the load, outside the callback. The trail walks from
    /// x -8 at 1 unit a second and drops an ember every 2 s, that is every 2 units. At frame 125
    /// the first ember is at x -6 and the second is still at -999. Later drops at x -4 (frame 245)
    /// and -2 (frame 365) alternate between the two pooled embers. The run in between dies on the
    /// ember at (-6, 2).
    /// </summary>
    [Fact]
    public void FlameTrailDropsItsPooledEmbersInTurn()
    {
        GameObject oEmber = GameScenes.MakeHazard("Ember", 0f, 0f, 0.6f);
        oEmber.AddComponent<Animator>();
        Register("Ember", oEmber);
        LoadLevel(add: () =>
        {
            GameObject go = GameScenes.Make("Trail", -8f, 2f);
            Walker(go, 1f, new Vector3(-8f, 2f, 0f), new Vector3(0f, 2f, 0f));
            go.AddComponent<FlameTrail>();
        });
        Transform[] embers = All<Transform>().Where(t => t.name == "Ember(Clone)").ToArray();
        EngineHost.Step(125);
        Assert.Equal(new Vector3(-6f, 2f, 0f), embers[0].position, new VectorEquality(0.05f));
        Assert.Equal(-999f, embers[1].position.x);
        Run();
        EngineHost.Step(60);
        Assert.False(Running);
        EngineHost.Step(60);
        Assert.Equal(new Vector3(-4f, 2f, 0f), embers[1].position, new VectorEquality(0.05f));
        EngineHost.Step(120);
        Assert.Equal(new Vector3(-2f, 2f, 0f), embers[0].position, new VectorEquality(0.05f));
    }

    /// <summary>
    /// Records each frame, over 600 frames, in which a new clip started, seeded with frame 0. With
    /// at most 2 s between noises the test expects 5 to 11 entries. It checks every gap after the
    /// first to be between 59 and 121 frames; the first gap, from frame 0, is not checked. Each
    /// played clip must be one of the three given.
    /// </summary>
    [Fact]
    public void NoisesPlayRandomClipsAtGapsWithinTheirBounds()
    {
        AudioClip[] noises = GameScenes.Arts<AudioClip>("noise", 3);
        LoadLevel(add: () =>
        {
            GameObject go = GameScenes.Make("Noise", 0f, 0f);
            go.AddComponent<AudioSource>();
            RandomNoiseGenerator generator = go.AddComponent<RandomNoiseGenerator>();
            generator.noises = noises;
            generator.fMaxTimeBetweenNoises = 2f;
        });
        List<AudioClip> played = Find<AudioSource>("Noise").playedClips;
        List<int> frames = new List<int> { 0 };
        for (int iFrame = 1; iFrame <= 600; iFrame++)
        {
            int iBefore = played.Count;
            EngineHost.Step();
            if (played.Count > iBefore)
                frames.Add(iFrame);
        }
        Assert.InRange(frames.Count, 5, 11);
        for (int i = 2; i < frames.Count; i++)
            Assert.InRange(frames[i] - frames[i - 1], 59, 121);
        Assert.All(played, clip => Assert.Contains(clip, noises));
    }

    /// <summary>
    /// The echo is a trigger on Iggy's first leg. The crate is a solid box that the pusher walks
    /// into at 2 units a second. Each of the six log lines must appear exactly once, so only the
    /// first stay of a contact is logged.
    /// </summary>
    [Fact]
    public void EchoLogsEnterExitAndTheFirstStay()
    {
        LoadLevel(add: () =>
        {
            GameObject oEcho = GameScenes.Make("Echo", -6f, 2f);
            oEcho.layer = GameScenes.HazardLayer;
            GameScenes.Box(oEcho, 0.6f, 0.6f, true).gameObject.AddComponent<EchoTrigger>();
            GameObject oCrate = GameScenes.Make("Crate", 8f, -4f, oEcho);
            GameScenes.Box(oCrate, 1f, 1f, false).gameObject.AddComponent<EchoTrigger>();
            GameObject oPusher = GameScenes.Make("Pusher", 6f, -4f, oEcho);
            GameScenes.Box(oPusher, 1f, 1f, false);
            oPusher.AddComponent<Rigidbody2D>();
            Walker(oPusher, 2f, new Vector3(6f, -4f, 0f), new Vector3(11f, -4f, 0f));
        });
        Run();
        EngineHost.Step(150);
        string[] lines = Log.ToString().Split('\n').Select(s => s.Trim()).ToArray();
        foreach (string sLine in new[] { "Echo.TriggerEnter:IterateLine", "Echo.TriggerStay:IterateLine", "Echo.TriggerExit:IterateLine",
            "Crate.CollisionEnter:Pusher", "Crate.CollisionStay:Pusher", "Crate.CollisionExit:Pusher" })
            Assert.Single(lines, sLine);
    }

    /// <summary>
    /// The mask (NegateChargers) is raised right after Play. For 120 frames no hazard reacts: the
    /// charger keeps walking, the thwomp stays in state 0, every spit stays at -999, no grenade is
    /// thrown, and Iggy lives. After a restart without the mask, the charger at (-2, 1) charges.
    /// The one at (3, 1.5) keeps walking, because the wall lies between it and Iggy.
    /// </summary>
    [Fact]
    public void MaskedIggyIsUnseenAndAWallHidesHim()
    {
        ChargerTargeting charger = null, walled = null;
        ThwompMovement thwomp = null;
        LoadLevel(add: () =>
        {
            charger = Charger(-2f, 1f);
            walled = Charger(3f, 1.5f);
            thwomp = Thwomp(1.5f);
            Spitter(2f);
            SearchLight(2.5f);
        });
        Run();
        Iggy.ActivateShield(3f, (int)powerupType.NegateChargers, 5);
        EngineHost.Step(120);
        Assert.Equal(0.5f, charger.GetComponent<ZombieMove>().speed);
        Assert.Equal(0, thwomp.GetComponent<Animator>().GetInteger("chargerState"));
        Assert.All(All<SpitMove>(), spit => Assert.Equal(-999f, spit.transform.position.x));
        Assert.DoesNotContain("grenade away", Log.ToString());
        Assert.True(Running);

        PressPlay();
        PressPlay();
        EngineHost.Step(60);
        Assert.Equal(5f, charger.GetComponent<ZombieMove>().speed);
        Assert.Equal(0.5f, walled.GetComponent<ZombieMove>().speed);
    }
}
