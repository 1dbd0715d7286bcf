// The scenes the scripts name, registered with the stand-in host and built as the Inspector would set them:
// the project's classes with their fields filled, blank placeholders for art, sounds and materials, and
// placeholder briefing and dialog texts. Used by the start (Program.cs) and by the tests.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Each Build method is handed to Host.RegisterScene under its scene name and creates that scene's
/// objects. Shared helpers below make parented objects, hidden panels, button sets and blank art
/// and sounds.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// LevelCount sizes every per-level array in LevelManager and the briefing list in MissionUI,
    /// so level n always uses index n - 1.
    /// </summary>
    public const int LevelCount = 30;
    /// <summary>
    /// The farm builds FarmGroups × FarmStages sets, which is 6 × 4 = 24, laid out apart from the
    /// 30 levels.
    /// </summary>
    public const int FarmGroups = 6;
    public const int FarmStages = 4;
    /// <summary>
    /// This is both the vehicle count of every set and the spawn count of every level.
    /// </summary>
    public const int VehiclesPerSet = 3;
    /// <summary>
    /// Every index in hiddenParts, textParts and imageParts must stay below this. A larger index
    /// makes VehiclesParts[p] throw while GamePlay is built.
    /// </summary>
    public const int PartsPerSet = 20;
    /// <summary>
    /// These counts size the placeholder texts made by Lines, for example six pages for each field
    /// and six lines for each of three dialogs.
    /// </summary>
    public const int BriefingPages = 6;
    public const int DialogCount = 3;
    public const int DialogLines = 6;

    // Parts that the level itself shows later (LevelManager.SwitchLevel at the start, and level 1's scripted
    // sequence), so the scene holds them hidden. Every other part starts active.
    static readonly Dictionary<int, int[]> hiddenParts = new Dictionary<int, int[]>
    {
        { 1, new[] { 1, 2, 3, 6, 7, 8, 13, 14, 15, 16 } },
        { 3, new[] { 2 } },
        { 5, new[] { 0 } },
        { 6, new[] { 0 } },
        { 8, new[] { 1, 13 } },
        { 10, new[] { 0 } },
        { 11, new[] { 0 } },
        { 14, new[] { 2 } }
    };

    // Parts that scripts read as UI: the progress text and fill of cleanroadscript (2, 3) and GarbageClean
    // (11, 12), the plough button of SwitchControl.plowingarmrotate (9) and the button of
    // ParkingManager.buyhandler (8).
    static readonly int[] textParts = { 2, 11 };
    /// <summary>
    /// BuildPart checks each part's index against both lists. No index appears in both, so no part
    /// gets both a Text and an Image.
    /// </summary>
    static readonly int[] imageParts = { 3, 8, 9, 12 };

    public static void Register()
    {
        // The names must match what Program and the scripts load. LoadingScene's level field names
        // "GamePlay", so that name must stay registered.
        Host.RegisterScene("Splash", 0, BuildSplash);
        Host.RegisterScene("MainMenu", 1, BuildMainMenu);
        Host.RegisterScene("LoadingScene", 2, BuildLoading);
        Host.RegisterScene("GamePlay", 3, BuildGamePlay);
    }

    static void BuildSplash()
    {
        // Splash holds a single object carrying SplashScene and nothing else.
        new GameObject("Splash", typeof(SplashScene));
    }

    // The menu's own code is not in the first commit: the scene holds nothing of the project's.
    static void BuildMainMenu()
    {
        new GameObject("MainMenu");
    }

    static void BuildLoading()
    {
        // Every loading UI element is a child of this canvas, and Ui gives each Image a blank
        // sprite named after it.
        Transform canvas = new GameObject("Canvas").transform;
        LoadingScene loading = new GameObject("LoadingScene").AddComponent<LoadingScene>();
        // The lowercase image field takes the wheel's GameObject, while the capitalised Image
        // field below takes an Image component.
        loading.image = Ui<Image>("Loading Wheel", canvas).gameObject;
        loading.load = Ui<Image>("Load", canvas);
        loading.Image = Ui<Image>("Image", canvas);
        loading.S = Ui<Slider>("Slider", canvas);
        loading.text = Ui<Text>("Text", canvas);
        // The loop makes four tyre images, "Tyre 0" to "Tyre 3".
        loading.tyre = new Image[4];
        for (int i = 0; i < loading.tyre.Length; i++)
        {
            loading.tyre[i] = Ui<Image>("Tyre " + i, canvas);
        }
        // This is the scene LoadingScene opens next. It must be one of the names registered above.
        loading.level = "GamePlay";
    }

    static void BuildGamePlay()
    {
        Transform canvas = new GameObject("Canvas").transform;
        // SwitchControl comes first because LevelManager and every set built below keep a
        // reference to it.
        SwitchControl sc = BuildSwitchControl(canvas);
        BuildMissionUI(canvas);
        BuildGameManager(canvas);

        // The four per-level arrays are filled in step, so index i holds level i + 1's root,
        // SwitchVehicle, vehicles and spawns.
        LevelManager lm = new GameObject("LevelManager").AddComponent<LevelManager>();
        lm.sc = sc;
        lm.Levels = new GameObject[LevelCount];
        lm.sv = new SwitchVehicle[LevelCount];
        lm.playervehicles = new LevelManager.playerVehicles[LevelCount];
        lm.playerSpawns = new LevelManager.Spawns[LevelCount];
        Transform levels = new GameObject("Levels").transform;
        for (int i = 0; i < LevelCount; i++)
        {
            // Levels sit 1000 apart on x, so level 3 is at x 2000. Passing true leaves all three
            // of its vehicles active.
            SwitchVehicle sv = BuildSet("Level " + (i + 1), levels, new Vector3(1000f * i, 0f, 0f), sc, true);
            int[] hidden;
            // A level without an entry keeps all 20 parts active. Level 8, for example, hides
            // parts 1 and 13.
            if (hiddenParts.TryGetValue(i + 1, out hidden))
            {
                foreach (int p in hidden)
                {
                    sv.VehiclesParts[p].SetActive(false);
                }
            }
            GameObject[] spawns = new GameObject[VehiclesPerSet];
            for (int v = 0; v < spawns.Length; v++)
            {
                // Spawn v sits at local (20, 0, 10v) and faces 90 + 45v degrees, so the three
                // spawns face 90, 135 and 180.
                spawns[v] = Make(sv.name + " Spawn " + v, sv.transform, new Vector3(20f, 0f, 10f * v));
                spawns[v].transform.localRotation = Quaternion.Euler(0f, 90f + 45f * v, 0f);
            }
            lm.Levels[i] = sv.gameObject;
            lm.sv[i] = sv;
            // This stores the same array that sv.vehicles holds, so the level's vehicles and its
            // player vehicles are the same objects.
            lm.playervehicles[i].Vehicles = sv.vehicles;
            lm.playerSpawns[i].VehiclesSpawns = spawns;
        }
        // SetVehicleSpawn weighs a level 10 vehicle only under this name.
        lm.sv[9].vehicles[1].name = "Moblie Crane New";

        lm.farmLevels = new LevelManager.FarmLevels[FarmGroups];
        lm.farmLevelsSV = new LevelManager.FarmLevelsSwitchC[FarmGroups];
        Transform farm = new GameObject("FarmLevels").transform;
        for (int g = 0; g < FarmGroups; g++)
        {
            lm.farmLevels[g].Levels = new GameObject[FarmStages];
            lm.farmLevelsSV[g].Levels = new SwitchVehicle[FarmStages];
            for (int s = 0; s < FarmStages; s++)
            {
                string name = "Farm " + (g + 1) + " Stage " + (s + 1);
                // Farm sets go in a row at z 10000. Group 2, stage 3 (g 1, s 2) lands at x 1000 ×
                // (4 + 2) = 6000. Passing false shows only vehicle 0.
                SwitchVehicle sv = BuildSet(name, farm, new Vector3(1000f * (FarmStages * g + s), 0f, 10000f), sc, false);
                lm.farmLevels[g].Levels[s] = sv.gameObject;
                lm.farmLevelsSV[g].Levels[s] = sv;
            }
        }

        lm.blocker = new GameObject[2];
        for (int i = 0; i < lm.blocker.Length; i++)
        {
            // The two blockers hang under LevelManager at local z -100 and -110.
            lm.blocker[i] = Make("Blocker " + i, lm.transform, new Vector3(0f, 0f, -100f - 10f * i));
        }
        // These are empty arrays rather than unset, so the scene holds no tractors, arrow spawns
        // or arrow materials.
        lm.tructors = new GameObject[0];
        lm.arrowLocationSpawn = new LevelManager.arrowSpawn[0];
        lm.arrowM = new LevelManager.arrowMaterial[0];
    }

    static SwitchControl BuildSwitchControl(Transform canvas)
    {
        SwitchControl sc = new GameObject("SwitchControl").AddComponent<SwitchControl>();
        sc.vehicles = new GameObject[0];
        sc.coinText = Ui<Text>("Coins", canvas);
        // The coin label starts at "0". GameManager.coinStart later writes the counted value here,
        // and Program prints it.
        sc.coinText.text = "0";
        sc.arm = Ui<Image>("Arm Button", canvas);
        sc.arm.gameObject.AddComponent<Animator>();
        sc.up = Art("Arm Up");
        sc.down = Art("Arm Down");
        return sc;
    }

    static void BuildMissionUI(Transform canvas)
    {
        MissionUI mui = new GameObject("MissionUI").AddComponent<MissionUI>();
        // Panel leaves the briefing hidden until MissionUI.btnOpenBriefing shows it, and that
        // opening is what Program's BriefingOpen waits for.
        mui.briefingPanel = Panel("Briefing", canvas);
        mui.briefingText = Ui<Text>("Briefing Text", mui.briefingPanel.transform);
        // There is one page list per level index, 0 to 29, because MissionUI indexes briefings by
        // field.
        mui.briefings = new MissionUI.BriefingPages[LevelCount];
        for (int f = 0; f < mui.briefings.Length; f++)
        {
            // Field 4, for example, gets "Field 4, page 0" through "Field 4, page 5".
            mui.briefings[f].pages = Lines("Field " + f + ", page ", BriefingPages);
        }
        mui.dialogPanel = Panel("Dialog", canvas);
        mui.dialogText = Ui<Text>("Dialog Text", mui.dialogPanel.transform);
        mui.dialogs = new MissionUI.DialogLines[DialogCount];
        for (int d = 0; d < mui.dialogs.Length; d++)
        {
            mui.dialogs[d].lines = Lines("Dialog " + d + ", line ", DialogLines);
        }
    }

    static void BuildGameManager(Transform canvas)
    {
        // The root's own AudioSource becomes liftAudio below, which GameManager.LiftPlaySound
        // plays.
        GameObject root = new GameObject("GameManager", typeof(GameManager), typeof(AudioSource));
        GameManager gm = root.GetComponent<GameManager>();
        // A new GameObject starts active, so both cameras are active when the scene is built.
        gm.freeLookCamera = new GameObject("FreeLookCamera", typeof(Camera), typeof(FreeLookCam), typeof(ProtectCameraFromWallClip));
        gm.RCCcamera = new GameObject("RCCCamera", typeof(Camera), typeof(RCC_Camera));
        gm.levelCompleteScreen = Panel("Level Complete", canvas);
        gm.pleaseWaitScreen = Panel("Please Wait", canvas);
        gm.BlackScreen = Panel("Black Screen", canvas).GetComponent<Image>();
        // A clear colour makes the black screen fully transparent at the start.
        gm.BlackScreen.color = Color.clear;
        gm.ProgressText = Ui<Text>("Progress", canvas);
        gm.ProgressText.text = "0%";
        gm.FuelStick = Ui<Image>("Fuel Stick", canvas);
        // The scripts only ever hide the excavator buttons, and show the other sets when their stage starts.
        gm.RCCbtn = Buttons("RCC Button", canvas, 4, true);
        gm.EXBtnControlls = Buttons("Excavator Button", canvas, 4, true);
        gm.CraneControlls = Buttons("Crane Button", canvas, 4, false);
        gm.towerbtns = Buttons("Tower Button", canvas, 2, false);
        gm.normalCraneBtns = Buttons("Normal Crane Button", canvas, 4, false);
        gm.mixerBtns = Buttons("Mixer Button", canvas, 1, false);
        gm.lift = new GameObject("Lift");
        gm.lift.SetActive(false);
        gm.liftAudio = root.GetComponent<AudioSource>();
        gm.liftAudio.clip = Sound("Lift");
        gm.rope = new GameObject("Rope");
        // GameManager.ropeLayerSet copies rope.layer onto every descendant, so the links below end
        // up on layer 9 once it runs.
        gm.rope.layer = 9;
        for (int i = 0; i < 3; i++)
        {
            // The three links hang at local y 0, -1 and -2.
            Make("Rope Link " + i, gm.rope.transform, new Vector3(0f, -i, 0f));
        }
    }

    // A level's (or farm stage's) root, inactive, holding its SwitchVehicle, vehicles, parts and markers.
    // A level's vehicles all stand in it; a farm stage shows only vehicle 0 until LevelManager shows the others.
    static SwitchVehicle BuildSet(string name, Transform parent, Vector3 position, SwitchControl sc, bool allVehicles)
    {
        // The root is switched off only at the end, after everything is placed under it. Each
        // child keeps its own active flag, such as a farm stage's hidden vehicles.
        GameObject root = Make(name, parent, position);
        SwitchVehicle sv = root.AddComponent<SwitchVehicle>();
        sv.switchControlls = sc;
        sv.vehicles = new GameObject[VehiclesPerSet];
        for (int v = 0; v < sv.vehicles.Length; v++)
        {
            GameObject vehicle = Make(name + " Vehicle " + v, root.transform, new Vector3(0f, 0f, 10f * v),
                typeof(Rigidbody), typeof(RCC_CarControllerV3), typeof(BoxCollider));
            vehicle.tag = "Player";
            // The car controller starts disabled on every vehicle, shown or hidden.
            vehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
            // With allVehicles false only vehicle 0 is active, so a farm stage shows a single
            // vehicle.
            vehicle.SetActive(allVehicles || v == 0);
            sv.vehicles[v] = vehicle;
        }
        sv.VehiclesParts = new GameObject[PartsPerSet];
        for (int i = 0; i < sv.VehiclesParts.Length; i++)
        {
            // Part i sits at local x -20, z 5i, so part 3 is at z 15.
            sv.VehiclesParts[i] = BuildPart(name + " Part " + i, root.transform, new Vector3(-20f, 0f, 5f * i), i);
        }
        // The arm is a child of vehicle 0 and moves with it. The arm's tool collider starts
        // disabled.
        sv.arm = Make("Arm", sv.vehicles[0].transform, new Vector3(0f, 1f, -2f));
        Make("Arm Tool", sv.arm.transform, new Vector3(0f, -1f, -1f), typeof(BoxCollider)).GetComponent<BoxCollider>().enabled = false;
        sv.particle = Make("Particle", sv.arm.transform, Vector3.zero, typeof(ParticleSystem));
        sv.particle.SetActive(false);
        sv.direction = Make("Direction", root.transform, new Vector3(0f, 0f, 40f));
        sv.arrow = Make("Arrow", root.transform, new Vector3(0f, 5f, 0f), typeof(LookatTarget));
        sv.arrow.SetActive(false);
        // The placing markers start active at x -40, and the pick markers start hidden at x -50.
        sv.placingAnimation = Markers("Placing", root.transform, -40f, true);
        sv.PickAnimation = Markers("Pick", root.transform, -50f, false);
        sv.placingWalls = new GameObject[0];
        sv.picks = new GameObject[0];
        root.SetActive(false);
        return sv;
    }

    static GameObject BuildPart(string name, Transform parent, Vector3 position, int index)
    {
        // Every part carries all five components, so scripts can fetch any of them from any part.
        GameObject part = Make(name, parent, position,
            typeof(MeshRenderer), typeof(BoxCollider), typeof(AudioSource), typeof(Animation), typeof(Animator));
        part.GetComponent<MeshRenderer>().material = new Material { name = name };
        part.GetComponent<BoxCollider>().enabled = false;
        part.GetComponent<AudioSource>().clip = Sound(name);
        // Only parts 2 and 11 gain a Text, and only parts 3, 8, 9 and 12 gain an Image with a
        // named blank sprite.
        if (Array.IndexOf(textParts, index) >= 0)
        {
            part.AddComponent<Text>();
        }
        if (Array.IndexOf(imageParts, index) >= 0)
        {
            part.AddComponent<Image>().sprite = Art(name);
        }
        return part;
    }

    static GameObject[] Markers(string name, Transform parent, float x, bool active)
    {
        // Each call makes two markers, 5 apart on z.
        GameObject[] markers = new GameObject[2];
        for (int i = 0; i < markers.Length; i++)
        {
            markers[i] = Make(name + " " + i, parent, new Vector3(x, 0f, 5f * i));
            markers[i].SetActive(active);
        }
        return markers;
    }

    static GameObject[] Buttons(string name, Transform parent, int count, bool active)
    {
        GameObject[] buttons = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            buttons[i] = Ui<Image>(name + " " + i, parent).gameObject;
            buttons[i].SetActive(active);
        }
        return buttons;
    }

    static GameObject Panel(string name, Transform parent)
    {
        // A panel is an Image object that starts inactive.
        GameObject panel = Ui<Image>(name, parent).gameObject;
        panel.SetActive(false);
        return panel;
    }

    static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // Passing false to SetParent ties the transform to the parent, and the local position is
        // then set relative to that parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    static T Ui<T>(string name, Transform parent) where T : Component
    {
        T component = Make(name, parent, Vector3.zero, typeof(T)).GetComponent<T>();
        // Only an Image gets a sprite. Text, Slider and other types come back as created.
        Image image = component as Image;
        if (image != null)
        {
            image.sprite = Art(name);
        }
        return component;
    }

    static string[] Lines(string prefix, int count)
    {
        string[] lines = new string[count];
        for (int i = 0; i < count; i++)
        {
            lines[i] = prefix + i;
        }
        return lines;
    }

    static Sprite Art(string name)
    {
        // The sprite is blank and carries only the name.
        return new Sprite { name = name };
    }

    static AudioClip Sound(string name)
    {
        // The clip has 44100 samples at 44100 Hz, which is one second long, with one channel, not
        // streamed, and no sample data written.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }
}
