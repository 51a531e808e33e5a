// The part that Unity's editor plays for this game, built in code on the engine stand-in: the build
// list, the prefabs that the scripts load or instantiate, and each scene's objects, with blank
// placeholder art. The screen is 1920 x 1080 pixels and the camera shows 19.2 x 10.8 world units,
// so world (x, y) is screen pixel (960 + 100 x, 540 + 100 y).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds every scene by name when SceneManager.sceneLoaded fires. The victory screen and the pause
/// menu are made once, in RegisterPrefabs, and kept in static fields. Every level built afterwards
/// is handed those same two objects.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Layer 5 is Unity's built-in UI layer, and 8 to 11 are user layers. Make copies a parent's
    /// layer to its children only when they are created, so set a parent's layer before adding its
    /// children.
    /// </summary>
    public const int UiLayer = 5;
    public const int StartLayer = 8;
    public const int FinishLayer = 9;
    public const int WallLayer = 10;
    public const int HazardLayer = 11;

    /// <summary>
    /// These are null until RegisterPrefabs runs, so Install has to come before any level scene
    /// loads, or iggy.victoryScreen and iggy.pauseMenu end up null.
    /// </summary>
    static VictoryScreen s_VictoryScreen;
    static PauseMenu s_PauseMenu;

    /// <summary>
    /// The list holds 3 fixed scenes plus 7 worlds of 10 levels each (nine numbered levels and a
    /// bonus), 73 names in all. World w level l sits at index 3 + 10(w - 1) + (l - 1), so World1-1
    /// is 3, World1-bonus is 12, World2-1 is 13 and World7-bonus is 72.
    /// </summary>
    public static string[] BuildList()
    {
        List<string> scenes = new List<string> { "Boot", "Logo", "LevelSelector" };
        for (int iWorld = 1; iWorld <= 7; iWorld++)
        {
            for (int iLevel = 1; iLevel <= 9; iLevel++)
                scenes.Add("World" + iWorld + "-" + iLevel);
            scenes.Add("World" + iWorld + "-bonus");
        }
        return scenes.ToArray();
    }

    /// <summary>Sets the build list, registers the prefabs and builds each scene as it loads.</summary>
    public static void Install()
    {
        // The order matters. The build list must be set before any scene loads by index, and the
        // prefabs must exist before the handler builds a level. Each call adds one more
        // sceneLoaded handler, so a second call would build every scene's objects twice.
        EngineHost.SetBuildList(BuildList());
        RegisterPrefabs();
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    static void Build(string sScene)
    {
        // Any name other than these three, including every World scene and every bonus scene, gets
        // the same plain level. Boot gets only a MetricsManager and no camera.
        if (sScene == "Boot")
            MakeMetricsManager();
        else if (sScene == "Logo")
            Make("Logo", 0f, 0f).AddComponent<LogoScreenTimer>();
        else if (sScene == "LevelSelector")
            BuildLevelSelector();
        else
            BuildLevel();
    }

    // ---- helpers ----

    public static GameObject Make(string sName, float x, float y, GameObject oParent = null)
    {
        // x and y are set as the world position before parenting. A child takes its parent's layer
        // here once; later layer changes on the parent don't reach it.
        GameObject go = new GameObject(sName);
        go.transform.position = new Vector3(x, y, 0f);
        if (oParent != null)
        {
            go.transform.parent = oParent.transform;
            go.layer = oParent.layer;
        }
        return go;
    }

    public static BoxCollider2D Box(GameObject go, float fWidth, float fHeight, bool bIsTrigger)
    {
        // Sizes are in world units, so a 1 x 1 box covers 100 x 100 screen pixels.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(fWidth, fHeight);
        box.isTrigger = bIsTrigger;
        return box;
    }

    public static SpriteRenderer Sprite(GameObject go)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        // The sprite takes the object's name, so every object named "Survivor" shows art named
        // "Survivor". Rename an object before calling this, not after.
        renderer.sprite = Art<Sprite>(go.name);
        return renderer;
    }

    /// <summary>Blank placeholder art: a sprite, texture or sound with a name and nothing in it.</summary>
    public static T Art<T>(string sName) where T : Object, new()
    {
        // Each call makes a fresh, empty asset, so two calls with the same name give two distinct
        // objects. The new() constraint limits T to types with a public parameterless constructor.
        T asset = new T();
        asset.name = sName;
        return asset;
    }

    public static T[] Arts<T>(string sName, int iCount) where T : Object, new()
    {
        // Names run from sName + 0 upward; Arts("yelp", 2) gives yelp0 and yelp1. A count of 0
        // gives an empty array, and a negative count throws.
        T[] assets = new T[iCount];
        for (int i = 0; i < iCount; i++)
            assets[i] = Art<T>(sName + i);
        return assets;
    }

    public static Camera MakeCamera()
    {
        GameObject go = Make("Main Camera", 0f, 0f);
        go.tag = "MainCamera";
        // The camera goes back to z -10, so objects at z 0 lie in front of it. The "MainCamera"
        // tag is what lets Camera.main find it.
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera oCamera = go.AddComponent<Camera>();
        // An orthographic size is half the visible height: 5.4 units up and 5.4 down from the
        // centre.
        oCamera.orthographicSize = 5.4f;
        return oCamera;
    }

    static GameObject UiButton(string sName, float x, float y, GameObject oParent)
    {
        GameObject go = Make(sName, x, y, oParent);
        // The layer is set again after Make because a parent may sit on another layer. The result
        // is a trigger box 2 units wide and 1 tall.
        go.layer = UiLayer;
        Sprite(go);
        Box(go, 2f, 1f, true);
        return go;
    }

    // ---- prefabs ----

    static void RegisterPrefabs()
    {
        // Each prefab is registered under the name the scripts pass to Resources.Load. A power-up
        // prefab carries both its button and its PowerUp subtype.
        PowerUpPrefab<PowerUpChilli>("powerUpChilli");
        PowerUpPrefab<PowerUpFreeze>("powerUpFreeze");
        PowerUpPrefab<PowerUpShield>("powerUpShield");
        PowerUpPrefab<PowerUpBoots>("powerUpBoots");
        PowerUpPrefab<PowerUpMask>("powerUpMask");

        GameObject oBoost = new GameObject("buttonBoost");
        // The AudioSource's clip ("overload") is a separate sound from powerUpActivationSound
        // ("boostSound").
        oBoost.AddComponent<AudioSource>().clip = Art<AudioClip>("overload");
        ButtonBoost boost = oBoost.AddComponent<ButtonBoost>();
        boost.buttonTexture = Art<Texture2D>("boost");
        boost.powerUpActivationSound = Art<AudioClip>("boostSound");
        EngineHost.RegisterResource("buttonBoost", oBoost);

        GameObject oPlay = new GameObject("buttonPlay");
        oPlay.AddComponent<ButtonPlay>().bIsActive = true;
        EngineHost.RegisterResource("buttonPlay", oPlay);
        EngineHost.RegisterResource("buttonPause", new GameObject("buttonPause").AddComponent<ButtonPause>().gameObject);
        EngineHost.RegisterResource("CameraController", new GameObject("CameraController").AddComponent<CameraController>().gameObject);
        // This uses the same builder as the Boot scene. Here, though, RegisterResource turns the
        // object into a prefab instead of leaving it in the scene.
        EngineHost.RegisterResource("MetricsManager", MakeMetricsManager());

        GameObject oGhost = new GameObject("IggyGhost");
        Sprite(oGhost);
        oGhost.AddComponent<IggyGhostMove>();
        EngineHost.RegisterResource("IggyGhost", oGhost);

        // These two are prefabs kept only in the static fields, not as resources, so nothing can
        // reach them through Resources.Load.
        s_VictoryScreen = MakeVictoryScreen();
        s_PauseMenu = MakePauseMenu();
    }

    /// <summary>
    /// The button textures are sName and sName + "Active", e.g. powerUpChilli and
    /// powerUpChilliActive.
    /// </summary>
    static void PowerUpPrefab<T>(string sName) where T : PowerUp
    {
        GameObject go = new GameObject(sName);
        PowerUpButton button = go.AddComponent<PowerUpButton>();
        button.buttonTexture = Art<Texture2D>(sName);
        button.buttonActiveTexture = Art<Texture2D>(sName + "Active");
        go.AddComponent<T>();
        EngineHost.RegisterResource(sName, go);
    }

    static GameObject MakeMetricsManager()
    {
        GameObject go = new GameObject("MetricsManager");
        go.AddComponent<MetricsManager>();
        go.AddComponent<UnityAdsButton>();
        return go;
    }

    // Buttons at world (-3, -2), (0, -2) and (3, -2): Next, Replay, Menu; with no stars Replay and
    // Menu at (-1.5, -2) and (1.5, -2).
    static VictoryScreen MakeVictoryScreen()
    {
        GameObject go = Make("VictoryScreen", 0f, 0f);
        // The layer is set before any child is made, so the face and the stars inherit UiLayer
        // through Make.
        go.layer = UiLayer;
        VictoryScreen screen = go.AddComponent<VictoryScreen>();
        go.AddComponent<VictoryScreenButton>();
        screen.iggyFace = Sprite(Make("IggyFace", 0f, 2f, go));
        // Four face sprites, IggyFace0 to IggyFace3, are kept alongside the face renderer, which
        // carries the plain IggyFace art.
        screen.iggyRections = Arts<Sprite>("IggyFace", 4);
        screen.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            screen.stars[i] = Make("Star" + (i + 1), i - 1f, 0.5f, go);
        screen.nextButton = UiButton("nextLevelButton", -3f, -2f, go);
        // nextButton is also the first entry of buttons.
        screen.buttons = new[] { screen.nextButton, UiButton("replayLevelButton", 0f, -2f, go), UiButton("menuButton", 3f, -2f, go) };
        // These are separate objects from the replay and menu buttons above, so the screen holds
        // two of each. This pair starts inactive.
        screen.buttonMinusNext = new[] { UiButton("replayLevelButton", -1.5f, -2f, go), UiButton("menuButton", 1.5f, -2f, go) };
        foreach (GameObject oButton in screen.buttonMinusNext)
            oButton.SetActive(false);
        screen.finishButtonSprite = Art<Sprite>("finish");
        // Takes the whole tree out of the scene, children included.
        EngineHost.MakePrefab(go);
        return screen;
    }

    // Buttons at world (0, 1.5) Play, (0, 0) Reset, (0, -1.5) Menu and (4, -3) Audio.
    static PauseMenu MakePauseMenu()
    {
        GameObject go = Make("PauseMenu", 0f, 0f);
        go.layer = UiLayer;
        PauseMenu menu = go.AddComponent<PauseMenu>();
        go.AddComponent<PauseMenuButton>();
        // Play, Reset and Menu are stored in no field of the menu; they exist only as its children
        // under these names.
        UiButton("PlayButton", 0f, 1.5f, go);
        UiButton("ResetButton", 0f, 0f, go);
        UiButton("MenuButton", 0f, -1.5f, go);
        menu.audioToggleButton = UiButton("AudioToggleButton", 4f, -3f, go);
        menu.audioToggleIcons = Arts<Sprite>("audio", 2);
        EngineHost.MakePrefab(go);
        return menu;
    }

    // ---- scenes ----

    // The start menu: Play at world (0, -1), Audio at (7, -4). The level selector, inactive until
    // Play: Back at (-8, 4), and the carousels of 7 worlds and 10 levels, the centred cover at (0, 0)
    // and the next ones 1.7 to the right and left.
    static void BuildLevelSelector()
    {
        // Without a camera tagged MainCamera no mouse messages are sent, so every scene with
        // clickable objects makes one first.
        MakeCamera();
        GameObject oStart = Make("StartMenu", 0f, 0f);
        StartMenu startMenu = oStart.AddComponent<StartMenu>();
        // buttonName is the object's name, so the three buttons here are told apart as "Play",
        // "Audio" and "Back". Play is 3 units wide, the others 1.
        MenuButton("Play", 0f, -1f, 3f, oStart);
        startMenu.audioButton = MenuButton("Audio", 7f, -4f, 1f, oStart);
        startMenu.audioToggleIcons = Arts<Sprite>("audio", 2);
        startMenu.loadingScreen = Art<Texture2D>("loading");

        GameObject oSelector = Make("LevelSelector", 0f, 0f);
        LevelSelectMenu menu = oSelector.AddComponent<LevelSelectMenu>();
        // The start menu and the selector point at each other and share one loading texture.
        startMenu.levelSelector = oSelector;
        menu.startMenu = oStart;
        menu.loadingScreen = startMenu.loadingScreen;
        menu.totalStars = Make("TotalStars", 7f, 4f, oSelector).AddComponent<TextMesh>();
        menu.backButton = MenuButton("Back", -8f, 4f, 1f, oSelector);

        menu.worldCoverFlow = Carousel("Worlds", 7, oSelector);
        for (int i = 0; i < 7; i++)
        {
            // Carousel named the covers Worlds1 to Worlds7; cover i is world i + 1.
            GameObject oCover = menu.worldCoverFlow.covers[i].gameObject;
            CoverFlowItem item = oCover.AddComponent<CoverFlowItem>();
            item.world = i + 1;
            // The lock, view and text children are all made at world (0, 0), not offset from the
            // cover.
            item.lockIcon = Sprite(Make("Lock", 0f, 0f, oCover));
            item.totalStarsRemainigText = Make("StarsNeeded", 0f, 0f, item.lockIcon.gameObject).AddComponent<TextMesh>();
            item.spriteView = Make("View", 0f, 0f, oCover);
            item.starsCollectedText = Make("StarsCollected", 0f, 0f, item.spriteView).AddComponent<TextMesh>();
        }

        menu.levelCoverFlow = Carousel("Levels", 10, oSelector);
        for (int i = 0; i < 10; i++)
        {
            GameObject oCover = menu.levelCoverFlow.covers[i].gameObject;
            LevelButton button = oCover.AddComponent<LevelButton>();
            // Covers 1 to 9 get levels 1 to 9, and the tenth cover (i = 9) gets (9 + 1) % 10 = 0.
            button.level = (i + 1) % 10;
            button.levelSelectMenu = menu;
            button.stars = new SpriteRenderer[3];
            for (int iStar = 0; iStar < 3; iStar++)
                button.stars[iStar] = Sprite(Make("Star" + (iStar + 1), 0f, 0f, oCover));
            button.lockSprite = Make("Lock", 0f, 0f, oCover);
            button.lockView = Make("LockView", 0f, 0f, oCover);
            button.StarsNeededText = Make("StarsNeeded", 0f, 0f, button.lockView).AddComponent<TextMesh>();
        }
        // The selector is switched off only after it is fully wired, so its scripts and every
        // child stay inactive until something activates it.
        oSelector.SetActive(false);
    }

    static GameObject MenuButton(string sName, float x, float y, float fWidth, GameObject oParent)
    {
        GameObject go = Make(sName, x, y, oParent);
        Sprite(go);
        // Unlike UiButton's trigger box, this box is solid, 1 unit tall and fWidth wide.
        Box(go, fWidth, 1f, false);
        go.AddComponent<StartMenuButton>().buttonName = sName;
        return go;
    }

    static CoverFlow Carousel(string sName, int iCovers, GameObject oParent)
    {
        GameObject go = Make(sName, 0f, 0f, oParent);
        CoverFlow flow = go.AddComponent<CoverFlow>();
        // Every cover is created at the origin and named sName plus 1 to iCovers. They share one 1
        // x 1 box size and these carousel settings.
        flow.center = new Vector3(0f, 0.6f, 0f);
        flow.originalRadius = 6f;
        flow.imageScale = 6f;
        flow.dxPerCover = 2f;
        flow.covers = new Transform[iCovers];
        for (int i = 0; i < iCovers; i++)
        {
            GameObject oCover = Make(sName + (i + 1), 0f, 0f, go);
            Sprite(oCover);
            Box(oCover, 1f, 1f, false);
            flow.covers[i] = oCover.transform;
        }
        return flow;
    }

    // One plain level: the start square at world (-6, 0), the exit at (6, 0), a wall from (0, -2)
    // to (0, 2) between them, survivors at (-6, 1.5), (0, 3) and (6, 1.5), and a zombie walking
    // between (-3, -3.5) and (3, -3.5).
    static void BuildLevel()
    {
        MakeCamera();

        GameObject oIggy = Make("IterateLine", -6f, 0f);
        // Iggy's sprite starts hidden. The object has its own Rigidbody2D and a 0.6 box, which is
        // what lets its collider report contacts with the triggers below.
        Sprite(oIggy).enabled = false;
        oIggy.AddComponent<Animator>();
        oIggy.AddComponent<Rigidbody2D>();
        Box(oIggy, 0.6f, 0.6f, false);
        iterateLine iggy = oIggy.AddComponent<iterateLine>();
        iggy.audioSource = oIggy.AddComponent<AudioSource>();
        iggy.yelpSounds = Arts<AudioClip>("yelp", 2);
        // Four victory clips, victory0 to victory3, and two yelp clips.
        iggy.VictorySound = Arts<AudioClip>("victory", 4);
        iggy.UnfreezeSound = Art<AudioClip>("unfreeze");
        // Every level gets the same two prefabs made in RegisterPrefabs.
        iggy.victoryScreen = s_VictoryScreen;
        iggy.pauseMenu = s_PauseMenu;

        GameObject oPen = Make("DrawLine", -6f, 0f);
        // The pen starts on the start square, shares its StartLayer and has its own Rigidbody2D
        // with a 0.2 box.
        oPen.layer = StartLayer;
        oPen.AddComponent<Rigidbody2D>();
        Box(oPen, 0.2f, 0.2f, false);
        DrawLine drawLine = oPen.AddComponent<DrawLine>();
        drawLine.line = oPen.AddComponent<LineRenderer>();
        // A finished line is green at both ends.
        drawLine.finishedLineStart = Color.green;
        drawLine.finishedLineEnd = Color.green;

        GameObject oStart = Make("StartSquare", -6f, 0f);
        oStart.layer = StartLayer;
        Sprite(oStart);
        // The start square's box is solid, unlike the exit, wall, survivors and hazards, which are
        // all triggers.
        Box(oStart, 1f, 1f, false);

        GameObject oEnd = Make("EndSquare", 6f, 0f);
        oEnd.tag = "Finish";
        oEnd.layer = FinishLayer;
        Sprite(oEnd);
        Box(oEnd, 1f, 1f, true);

        GameObject oWall = Make("Wall", 0f, 0f);
        oWall.tag = "Wall";
        oWall.layer = WallLayer;
        Sprite(oWall);
        // A trigger tagged "Wall" on WallLayer, 0.5 wide and 4 tall.
        Box(oWall, 0.5f, 4f, true);

        MakeSurvivor(-6f, 1.5f);
        MakeSurvivor(0f, 3f);
        MakeSurvivor(6f, 1.5f);

        ZombieMove zombie = MakeHazard("Zombie", -3f, -3.5f, 0.8f).AddComponent<ZombieMove>();
        // The zombie starts at the first of its two points, so it walks the 6 units between them.
        zombie.pointsList = new List<Vector3> { new Vector3(-3f, -3.5f, 0f), new Vector3(3f, -3.5f, 0f) };
    }

    static void MakeSurvivor(float x, float y)
    {
        GameObject go = Make("Survivor", x, y);
        go.tag = "Survivor";
        // Survivors share HazardLayer with enemies but carry the "Survivor" tag instead of
        // "Enemy". The particle child sits at the same spot.
        go.layer = HazardLayer;
        Sprite(go);
        Box(go, 0.6f, 0.6f, true);
        go.AddComponent<AudioSource>();
        go.AddComponent<Survivor>();
        Make("Particles", x, y, go).AddComponent<ParticleSystem>();
    }

    /// <summary>A hazard that kills Iggy on touch: tagged Enemy, a trigger on the hazard layer.</summary>
    public static GameObject MakeHazard(string sName, float x, float y, float fSize)
    {
        // fSize sets both sides of the square trigger box; the zombie's 0.8 gives a box 0.8 x 0.8.
        GameObject go = Make(sName, x, y);
        go.tag = "Enemy";
        go.layer = HazardLayer;
        Sprite(go);
        Box(go, fSize, fSize, true);
        return go;
    }
}
