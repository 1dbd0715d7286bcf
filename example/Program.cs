// The start: it does the host's part. Its one argument is the saved progress, the level unlocked (default 1).
// It loads "Splash", runs frames until "MainMenu" is loaded, loads "LoadingScene" as the menu's Play button
// would, runs until "GamePlay" is active with the level's briefing open, and prints the level's state.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;

public static class Program
{
    public static int Main(string[] args)
    {
        int unlocked = 1;
        // NumberStyles.Integer with InvariantCulture accepts a leading sign and surrounding
        // spaces, so " 3" reads as 3. Any other text prints the usage and exits with code 2 before
        // any scene is loaded.
        if (args.Length > 0 && !int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out unlocked))
        {
            System.Console.Error.WriteLine("usage: dotnet run --project example -- [level unlocked, 1 to " + Scenes.LevelCount + "]");
            return 2;
        }
        // This is set before any scene is built, and Preferences keeps it in PlayerPrefs, so every
        // LevelUnlock read during the loads sees this value.
        Preferences.Instance.LevelUnlock = unlocked;
        // The scene names must be registered before the first LoadScene call can find them.
        Scenes.Register();
        Host.LoadScene("Splash");
        bool ready = Host.RunUntil(() => Host.ActiveScene == "MainMenu", 10f);
        if (ready)
        {
            // The menu's Play button.
            SceneManager.LoadScene("LoadingScene");
            Host.Step();
            ready = Host.RunUntil(BriefingOpen, 60f);
        }
        if (!ready)
        {
            System.Console.Error.WriteLine("Timed out in scene " + Host.ActiveScene + " before the level's briefing opened.");
        }
        else
        {
            System.Console.WriteLine(State());
        }
        if (Host.Errors.Count > 0)
        {
            System.Console.Error.WriteLine(Host.Errors.Count + " error(s) logged:");
            foreach (string error in Host.Errors)
            {
                System.Console.Error.WriteLine(error);
            }
        }
        // Exit code 0 needs both the open briefing and an empty error list. A timeout or any
        // logged error gives 1.
        return ready && Host.Errors.Count == 0 ? 0 : 1;
    }

    /// <summary>
    /// FindObjectOfType runs on every check. The null test stops the panel read while no MissionUI
    /// exists, as happens in Splash, MainMenu and LoadingScene.
    /// </summary>
    static bool BriefingOpen()
    {
        MissionUI mui = Object.FindObjectOfType<MissionUI>();
        return Host.ActiveScene == "GamePlay" && mui != null && mui.briefingPanel.activeSelf;
    }

    /// <summary>
    /// This is called only after BriefingOpen holds, so the GamePlay objects it looks up are
    /// expected to exist.
    /// </summary>
    static string State()
    {
        int level = Preferences.Instance.Level;
        GameManager gm = Object.FindObjectOfType<GameManager>();
        LevelManager lm = Object.FindObjectOfType<LevelManager>();
        MissionUI mui = Object.FindObjectOfType<MissionUI>();
        SwitchControl sc = Object.FindObjectOfType<SwitchControl>();
        List<string> cameras = new List<string>();
        if (gm.freeLookCamera.activeSelf)
        {
            FreeLookCam free = gm.freeLookCamera.GetComponent<FreeLookCam>();
            cameras.Add("free-look, target " + Name(free.Target) + ", closest distance "
                + Number(gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance)
                + ", tilt max " + Number(free.m_TiltMax) + ", look angle " + Number(free.m_LookAngle));
        }
        if (gm.RCCcamera.activeSelf)
        {
            RCC_Camera rcc = gm.RCCcamera.GetComponent<RCC_Camera>();
            cameras.Add("RCC, target " + Name(rcc.playerCar) + ", distance " + Number(rcc.TPSDistance)
                + ", height " + Number(rcc.TPSHeight));
        }
        // Both cameras can be active at once, giving "free-look, ... and RCC, ...". With neither
        // active, the text reads "camera none".
        string state = "Level " + level + ": camera " + (cameras.Count == 0 ? "none" : string.Join(" and ", cameras));
        // Level n reads set n - 1, so level 3 describes the first vehicle of sv[2]. A level
        // outside 1 to sv.Length leaves the vehicle part out.
        if (level >= 1 && level <= lm.sv.Length)
        {
            Rigidbody body = lm.sv[level - 1].vehicles[0].GetComponent<Rigidbody>();
            state += "; vehicle " + body.name + " mass " + Number(body.mass) + ", drag " + Number(body.drag);
        }
        return state + "; field " + mui.field + ", page " + mui.currentPage + "; coins " + sc.coinText.text
            + "; briefing \"" + mui.briefingText.text + "\"";
    }

    static string Name(Object o)
    {
        return o == null ? "none" : o.name;
    }

    static string Number(float value)
    {
        // The invariant culture keeps a dot as the decimal mark, so 0.5 prints "0.5" whatever the
        // machine's locale.
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
