/*
 * Sets up each level when the scene starts. Start reads the level number from Preferences, or a
 * test number, turns on that level's root and defers SwitchLevel. SwitchLevel points either the
 * RCC follow camera or the free-look camera at the level's vehicle, sets the vehicle's Rigidbody
 * mass and drag through the VehicleWeight coroutine, and schedules the first mission briefing.
 * Farm levels go through farmlevelplay, which picks a group by number and a level by the last
 * character of a string. Level 1 also has a scripted sequence of phases, driven by DOTween
 * callbacks and coroutines, that swaps objects in sv[0].VehiclesParts, moves control between the
 * cameras and opens numbered briefing pages on MissionUI. All methods use gm, MUI and sc, which
 * Start fills in, so they depend on Start having run first.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Holds Inspector-filled tables of per-level objects, mostly indexed by level number minus one,
/// and the setup code that reads them when a level starts or changes phase.
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Root objects of the numbered levels. Start activates Levels[curLevel - 1], so level 1 is
    /// index 0. The stored level must lie between 1 and Levels.Length, or the index throws.
    /// </summary>
    public GameObject[] Levels;

    /// <summary>
    /// Per-level vehicle sets indexed by curLevel - 1. SetVehicleSpawn reads
    /// Vehicles[currentVehicle] from the same entry it reads in playerSpawns, so the two arrays
    /// must line up entry by entry and vehicle by vehicle.
    /// </summary>
    public playerVehicles[] playervehicles;
    /// <summary>
    /// Spawn markers laid out like playervehicles. VehiclesSpawns[k] supplies the position and
    /// rotation used for Vehicles[k] of the same level.
    /// </summary>
    public Spawns[] playerSpawns;
    /// <summary>
    /// Farm level roots, grouped. farmlevelplay activates farmLevels[value - 1].Levels[n - 1],
    /// where n is the last digit of the level string it receives.
    /// </summary>
    public FarmLevels[] farmLevels;
    /// <summary>
    /// SwitchVehicle entries parallel to farmLevels. Each one supplies the vehicles, parts and
    /// arrow for the farm level at the same group and level index.
    /// </summary>
    public FarmLevelsSwitchC[] farmLevelsSV;
    public arrowSpawn[] arrowLocationSpawn;
    public arrowMaterial[] arrowM;
    [Header("Only for Testing Levels")]
    public bool testLevel;
    /// <summary>
    /// When testLevel is ticked, Start writes this number into Preferences.Instance.Level, so every
    /// other reader of the stored level sees the test level as well.
    /// </summary>
    public int testLevelNum = 1;
    public int field = 1;

    /// <summary>
    /// 1-based level number set in Start. After Start it equals Preferences.Instance.Level, and it
    /// indexes Levels, playervehicles and playerSpawns as curLevel - 1.
    /// </summary>
    private int curLevel;
    /// <summary>
    /// Public, but Start replaces it with the first SwitchControl found in the scene, so a value
    /// assigned in the Inspector is overwritten. Late and distructionScene call SwitchVehicle on it
    /// at the end of their black-screen transitions.
    /// </summary>
    public SwitchControl sc;

    /// <summary>
    /// Per-level SwitchVehicle data for the main levels. SwitchLevel uses sv[level - 1]. The level
    /// 1 sequence drives sv[0].VehiclesParts by fixed indices up to 16, so reordering those parts
    /// changes what each phase shows and hides.
    /// </summary>
    public SwitchVehicle[] sv;

    /// <summary>
    /// Found in Start. Every camera, button and black-screen step goes through gm, so a method
    /// called before Start throws NullReferenceException.
    /// </summary>
    private GameManager gm;
    /// <summary>
    /// Found in Start. SwitchLevel gives it a field number, and the coroutines below set its
    /// currentPage before opening the briefing.
    /// </summary>
    private MissionUI MUI;

    /// <summary>
    /// The two objects turned by allowtrain. It reads indices 0 and 1, so the array needs at least
    /// two entries.
    /// </summary>
    public GameObject[] blocker;
    public GameObject[] tructors;

    /// <summary>
    /// Tweens both blockers to local rotation (0, 0, 90) over half a second. The tweens run at the
    /// same time rather than one after the other.
    /// </summary>
    public void allowtrain()
    {
        // Local rotation, so the target angle is relative to each blocker's parent.
        // RotateMode.Fast takes the shortest way round to the target.
        blocker[0].transform.DOLocalRotate(new Vector3(0, 0.0f, 90), 0.5f, RotateMode.Fast);
        blocker[1].transform.DOLocalRotate(new Vector3(0, 0.0f,90), 0.5f, RotateMode.Fast);

    }
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Level:" + Preferences.Instance.Level);
        // Scene lookups come before anything reads sc or MUI. FindObjectOfType returns an active
        // instance, or null when none exists.
        sc = FindObjectOfType<SwitchControl>();
        MUI = FindObjectOfType<MissionUI>();
        // In test mode the test number is also written back to Preferences, so both branches leave
        // Preferences.Instance.Level and curLevel with the same value.
        if (testLevel)
        {
            curLevel = testLevelNum;
            Preferences.Instance.Level = testLevelNum;
        }
        else
        {
            curLevel = Preferences.Instance.Level;
        }
        // Reads the stored level again. After the branch above this gives the same number either
        // way: with testLevel on and testLevelNum 3, both Preferences and curLevel end up as 3.
        curLevel = Preferences.Instance.Level;
        // Turns on only the current level's root. A stored level of 0 would index -1 and throw
        // before gm is found.
        Levels[curLevel - 1].SetActive(true);
        // gm is assigned before SwitchLevel runs. SwitchLevel needs this because it reads gm on
        // its first line.
        gm = FindObjectOfType<GameManager>();
        // Invoke with a zero delay defers SwitchLevel until after Start has returned, instead of
        // calling it inline.
        Invoke("SwitchLevel", 0);
    }

    /// <summary>
    /// Camera and vehicle setup keyed by Preferences.Instance.Level. Level N uses sv[N -
    /// 1].vehicles[0], and from level 2 on it sets MUI.field to N - 1. For example, level 12 drives
    /// sv[11], sets field 11 and weights the vehicle at mass 7500, drag 0.8. A level with no case,
    /// such as 0 or anything above 30, changes nothing.
    /// </summary>
    void SwitchLevel()
    {
        // The RCC levels (4, 7, 12, 13, 15, 18, 20, 22, 23 and 29) turn the RCC camera on and the
        // free-look camera off. All other cases do the reverse. Every case schedules briefing page
        // 0 for 1.6 seconds later.
        switch (Preferences.Instance.Level)
        {
           
                // Level 1 sets no MUI.field. It starts on the free-look camera at
                // sv[0].vehicles[0], and its later steps are run by level1phase2 through
                // level1phase4, distructionScene and Late.
                case 1:
                // Turns off the RCC rig before turning on the free-look rig, so only one camera
                // rig is live.
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                // SetTarget gives the free-look rig its pivot, and the next lines tune it.
                // closestDistance is the nearest the wall-clip guard lets the camera come,
                // m_TiltMax caps the vertical angle at 90 degrees and m_LookAngle sets the
                // starting yaw.
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[0].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -77.39301f;
                // Weight goes through the coroutine with no delay, so it is written when the
                // coroutine resumes, not within this statement. Here it is mass 5500 and drag 0.5.
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[0].vehicles[0], 0f));
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 2:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[1].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 6f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -163.898f;
                // Level 2 hides VehiclesParts[3] of its entry, while level 3 shows part 2. The
                // same part index refers to a different object in each sv entry.
                sv[1].VehiclesParts[3].SetActive(false);
                StartCoroutine(VehicleWeight(7500, 1f, sv[1].vehicles[0], 0f));

                // field is the level number minus one, here 1 for level 2.
                MUI.field = 1;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 3:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[2].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -77.39301f;
                sv[2].VehiclesParts[2].SetActive(true);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[2].vehicles[0], 0f));
                MUI.field = 2;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            // First RCC level. SetPlayerCar hands the RCC camera its target. TPSDistance 12 and
            // TPSHeight 10 are used by every RCC case in this switch.
            case 4:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[3].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                // Every RCC case in this switch hides one part of its entry. Levels 4, 12, 13, 15,
                // 18, 20, 22, 23 and 29 hide part 0, and level 7 hides part 4.
                sv[3].VehiclesParts[0].SetActive(false);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[3].vehicles[0], 0f));
                MUI.field = 3;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            // Level 5 shows part 0 of its entry, starts at yaw 0 and uses drag 0.4 instead of 0.5.
            case 5:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[4].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 15f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = 0f;
                sv[4].VehiclesParts[0].SetActive(true);
                StartCoroutine(VehicleWeight(5500, 0.4f, sv[4].vehicles[0], 0f));
                MUI.field = 4;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 6:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[5].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 15f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = 0f;
                sv[5].VehiclesParts[0].SetActive(true);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[5].vehicles[0], 0f));
                MUI.field = 5;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 7:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[6].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[6].VehiclesParts[4].SetActive(false);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[6].vehicles[0], 0f));

                MUI.field = 6;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            // Level 8 uses a short free-look distance of 6. It hides every RCC button image and
            // then toggles four of its own parts: 1 and 13 on, 2 and 14 off.
            case 8:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[7].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 6f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = 167.481f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[7].vehicles[0], 0f));
                MUI.field = 7;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                // Visits every index of gm.RCCbtn, so an empty array simply skips the loop. The
                // button objects stay active and only their Image components are disabled.
                for (int i = 0; i < gm.RCCbtn.Length; i++)
                {
                    gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                }
                sv[7].VehiclesParts[1].SetActive(true);
                sv[7].VehiclesParts[2].SetActive(false);
                sv[7].VehiclesParts[13].SetActive(true);
                sv[7].VehiclesParts[14].SetActive(false);

                break;
            // Level 9 has the free-look distance of 20, yaw 0 and no part toggles.
            case 9:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[8].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = 0f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[8].vehicles[0], 0f));
                MUI.field = 8;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            // Levels 10 and 11 both show part 0 of their entry, start at yaw -111.853 and use drag
            // 0.4. Level 10 keeps the camera slightly closer, at 18 against 15 for level 11.
            case 10:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[9].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 18f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                sv[9].VehiclesParts[0].SetActive(true);
                StartCoroutine(VehicleWeight(5500, 0.4f, sv[9].vehicles[0], 0f));

                MUI.field = 9;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 11:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[10].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 15f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                sv[10].VehiclesParts[0].SetActive(true);
                StartCoroutine(VehicleWeight(5500, 0.4f, sv[10].vehicles[0], 0f));
                MUI.field = 10;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 12:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[11].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[11].VehiclesParts[0].SetActive(false);
                // Heavier than most levels, at mass 7500 and drag 0.8, against the 5500 and 0.5
                // used by most cases.
                StartCoroutine(VehicleWeight(7500, 0.8f, sv[11].vehicles[0], 0f));
                MUI.field = 11;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 13:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[12].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[12].VehiclesParts[0].SetActive(false);
                // The lightest setup in the switch, at mass 3500 and drag 0.1.
                StartCoroutine(VehicleWeight(3500, 0.1f, sv[12].vehicles[0], 0f));

                MUI.field = 12;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 14:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[13].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -77.39301f;
                sv[13].VehiclesParts[2].SetActive(true);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[13].vehicles[0], 0f));

                MUI.field = 13;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 15:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[14].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[14].VehiclesParts[0].SetActive(false);
                // Level 15 sits between the usual values, at mass 4500 and drag 0.4.
                StartCoroutine(VehicleWeight(4500, 0.4f, sv[14].vehicles[0], 0f));

                MUI.field = 14;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            // Levels 16 to 30 that use free-look (16, 17, 19, 21, 24 to 28 and 30) all share
            // distance 20 and yaw -111.853. They differ only in sv index and field, except level
            // 19, which uses drag 0.4.
            case 16:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[15].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[15].vehicles[0], 0f));
                MUI.field = 15;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 17:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[16].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[16].vehicles[0], 0f));

                MUI.field = 16;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 18:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[17].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[17].VehiclesParts[0].SetActive(false);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[17].vehicles[0], 0f));
                MUI.field = 17;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 19:

                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[18].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.4f, sv[18].vehicles[0], 0f));
                MUI.field = 18;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 20:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[19].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[19].VehiclesParts[0].SetActive(false);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[19].vehicles[0], 0f));

                MUI.field = 19;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 21:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[20].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[20].vehicles[0], 0f));
                MUI.field = 20;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 22:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[21].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[21].VehiclesParts[0].SetActive(false);
                // Level 22 is light, at mass 3500 and drag 0.2.
                StartCoroutine(VehicleWeight(3500, 0.2f, sv[21].vehicles[0], 0f));

                MUI.field = 21;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 23:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[22].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[22].VehiclesParts[0].SetActive(false);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[22].vehicles[0], 0f));
                MUI.field = 22;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 24:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[23].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[23].vehicles[0], 0f));

                MUI.field = 23;
                StartCoroutine(lateMissionStatement(0, 1.6f));
               
                break;
            case 25:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[24].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[24].vehicles[0], 0f));
                MUI.field = 24;
                StartCoroutine(lateMissionStatement(0, 1.6f));
                break;
            case 26:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[25].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[25].vehicles[0], 0f));

                MUI.field = 25;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 27:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[26].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[26].vehicles[0], 0f));

                MUI.field = 26;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 28:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[27].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[27].vehicles[0], 0f));
                MUI.field = 27;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 29:
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[28].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
                sv[28].VehiclesParts[0].SetActive(false);
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[28].vehicles[0], 0f));

                MUI.field = 28;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
            case 30:
                gm.RCCcamera.SetActive(false);
                gm.freeLookCamera.SetActive(true);
                gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[29].vehicles[0].transform);
                gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -111.853f;
                StartCoroutine(VehicleWeight(5500, 0.5f, sv[29].vehicles[0], 0f));
                MUI.field = 29;
                StartCoroutine(lateMissionStatement(0, 1.6f));

                break;
        }
    }

    /// <summary>
    /// Camera setup for farm group 1 only. With key 0 and level 0, 1 or 2, it points the RCC camera
    /// at farmLevelsSV[0].Levels[level].vehicles[0], weights that vehicle at 5500 and 0.2, and
    /// shows its arrow. Unlike farmlevelplay, it neither activates the level root nor calls
    /// MUI.delayset. Any other key or level does nothing.
    /// </summary>
    void levelsSetting(int key, int level)
    {
        switch (key)
        {
            case 0:
                
                switch (level)
                {
                    case 0:
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[0].Levels[0].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[0].Levels[0].vehicles[0], 0f));
                        farmLevelsSV[0].Levels[0].arrow.SetActive(true);
                
                        break;
                    case 1:
                  
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[0].Levels[1].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[0].Levels[1].vehicles[0], 0f));
                        farmLevelsSV[0].Levels[1].arrow.SetActive(true);
                  
                        break;

                    case 2:
                    
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[0].Levels[2].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[0].Levels[2].vehicles[0], 0f));
                        farmLevelsSV[0].Levels[2].arrow.SetActive(true);
                      
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Starts a farm level. value, from 1 to 6, selects the group at index value - 1, and only the
    /// last character of le, '1' to '4', selects the level at index digit - 1. For example, value 3
    /// with le "L2" activates farmLevels[2].Levels[1] and drives farmLevelsSV[2].Levels[1]. Other
    /// values or last characters do nothing. An empty le throws IndexOutOfRangeException and a null
    /// le throws NullReferenceException.
    /// </summary>
    void farmlevelplay(int value, string le)
    {
        // Logs the PlayerPrefs string stored under key "6". The value is not used further in this
        // method.
        print(PlayerPrefs.GetString("6"));
        switch (value)
        {
            // Every group 1 level uses the RCC camera at distance 16 and height 8, with weight
            // 5500 and 0.2, and shows its arrow. The levels differ in index and in the first
            // argument passed to MUI.delayset.
            case 1:
                char[] test2 = le.ToCharArray();
                // Only the last character is compared, so "1", "A1" and "11" all select level
                // index 0.
                switch (test2[test2.Length - 1])
                {
                    case '1':
                       
                        farmLevels[0].Levels[0].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[0].Levels[0].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[0].Levels[0].vehicles[0], 0f));
                        farmLevelsSV[0].Levels[0].arrow.SetActive(true);
                      StartCoroutine(MUI.delayset(0,0,1));

                        break;
                    case '2':
                        farmLevels[0].Levels[1].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[0].Levels[1].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[0].Levels[1].vehicles[0], 0f));
                        farmLevelsSV[0].Levels[1].arrow.SetActive(true);
                    StartCoroutine(MUI.delayset(1, 0, 1));

                        break;

                    case '3':
                        print("enter11");
                        farmLevels[0].Levels[2].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[0].Levels[2].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[0].Levels[2].vehicles[0], 0f));
                        farmLevelsSV[0].Levels[2].arrow.SetActive(true);
                     StartCoroutine(MUI.delayset(2, 0, 1));

                        break;
                    case '4':
                        farmLevels[0].Levels[3].gameObject.SetActive(true);
                        // Level 4 of group 1 also hides VehiclesParts[1] of its entry before the
                        // camera is set.
                        farmLevelsSV[0].Levels[3].VehiclesParts[1].SetActive(false);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[0].Levels[3].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[0].Levels[3].vehicles[0], 0f));
                        farmLevelsSV[0].Levels[3].arrow.SetActive(true);
                    StartCoroutine(MUI.delayset(3, 0, 1));

                        break;
                }
                break;
            case 2:
                char[] test22 = le.ToCharArray();
                switch (test22[test22.Length - 1])
                {
                    case '1':
                        farmLevels[1].Levels[0].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[1].Levels[0].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[1].Levels[0].vehicles[0], 0f));
                        farmLevelsSV[1].Levels[0].arrow.SetActive(true);
                     StartCoroutine(MUI.delayset(0,1,1));

                        break;
                    // Free-look level. vehicles[1] is switched on, but the camera pivots on
                    // VehiclesParts[3] rather than on a vehicle. Crane controls are shown, while
                    // RCC button images and tower buttons are hidden. No weight is set in this
                    // case.
                    case '2':
                        farmLevels[1].Levels[1].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        farmLevelsSV[1].Levels[1].vehicles[1].SetActive(true);
                        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(farmLevelsSV[1].Levels[1].VehiclesParts[3].transform);
                        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 25f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = 126.571f;
                        farmLevelsSV[1].Levels[1].VehiclesParts[4].SetActive(false);
                        for (int i = 0; i < gm.CraneControlls.Length; i++)
                        {
                            gm.CraneControlls[i].SetActive(true);
                        }
                        for (int i = 0; i < gm.RCCbtn.Length; i++)
                        {
                            gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                        }
                        for (int i = 0; i < gm.towerbtns.Length; i++)
                        {
                            gm.towerbtns[i].SetActive(false);
                        }
                        farmLevelsSV[1].Levels[1].VehiclesParts[5].SetActive(false);
                    StartCoroutine(MUI.delayset(1,1,1));

                        break;
                    // Sets m_TiltAngle to 25 as well as the yaw, so the starting view is tilted.
                    // RCC button images are hidden after delayset has started. No weight change is
                    // made here.
                    case '3':
                        farmLevels[1].Levels[2].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(farmLevelsSV[1].Levels[2].vehicles[0].transform);
                        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 6f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = -19.054f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltAngle = 25f;

                        farmLevelsSV[1].Levels[2].VehiclesParts[1].SetActive(true);

                        farmLevelsSV[1].Levels[2].VehiclesParts[2].SetActive(false);
                        farmLevelsSV[1].Levels[2].VehiclesParts[3].SetActive(true);
                        StartCoroutine(MUI.delayset(4,1,1));
                        for (int i = 0; i < gm.RCCbtn.Length; i++)
                        {
                            gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                        }

                        break;
                    // Same RCC pattern as the other fourth levels, but it passes (5, 1, 1) to
                    // delayset, where groups 3 to 6 pass 3 as the first argument.
                    case '4':
                        farmLevels[1].Levels[3].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[1].Levels[3].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[1].Levels[3].vehicles[0], 0f));
                        farmLevelsSV[1].Levels[3].arrow.SetActive(true);
                        farmLevelsSV[1].Levels[3].VehiclesParts[1].SetActive(false);
                     StartCoroutine(MUI.delayset(5,1,1));
                        break;
                }
                break;
            case 3:
                char[] test23 = le.ToCharArray();
                switch (test23[test23.Length - 1])
                {
                    // vehicles[1] is activated and then becomes both the free-look target and the
                    // weighted body, at mass 5500 and drag 0.5. Parts 2 and 3 are hidden.
                    case '1':
                        farmLevels[2].Levels[0].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        farmLevelsSV[2].Levels[0].vehicles[1].SetActive(true);
                        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(farmLevelsSV[2].Levels[0].vehicles[1].transform);
                        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 15f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                        StartCoroutine(VehicleWeight(5500, 0.5f, farmLevelsSV[2].Levels[0].vehicles[1], 0f));
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = 102.438f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltAngle = 25f;
                        farmLevelsSV[2].Levels[0].VehiclesParts[2].SetActive(false);
                        farmLevelsSV[2].Levels[0].VehiclesParts[3].SetActive(false);
                        StartCoroutine(MUI.delayset(4, 2, 1));

                        break;
                    case '2':
                        farmLevels[2].Levels[1].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[2].Levels[1].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[2].Levels[1].vehicles[0], 0f));
                        farmLevelsSV[2].Levels[1].arrow.SetActive(true);
                        StartCoroutine(MUI.delayset(1, 2, 1));

                        break;
                    // The RCC camera and the weight go to vehicles[1], with drag 0.8. Parts 1 and
                    // 2 are hidden.
                    case '3':
                        farmLevels[2].Levels[2].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[2].Levels[2].vehicles[1]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.8f, farmLevelsSV[2].Levels[2].vehicles[1], 0f));
                        farmLevelsSV[2].Levels[2].VehiclesParts[1].SetActive(false);
                        farmLevelsSV[2].Levels[2].VehiclesParts[2].SetActive(false);
                        StartCoroutine(MUI.delayset(6, 2, 1));

                        break;
                    // Fourth levels of groups 3 to 6 share one pattern: RCC camera on vehicles[0],
                    // arrow on, VehiclesParts[1] hidden, and 3 as the first delayset argument.
                    case '4':
                        farmLevels[2].Levels[3].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[2].Levels[3].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[2].Levels[3].vehicles[0], 0f));
                        farmLevelsSV[2].Levels[3].arrow.SetActive(true);
                        farmLevelsSV[2].Levels[3].VehiclesParts[1].SetActive(false);
                        StartCoroutine(MUI.delayset(3, 2, 1));
                        break;
                }
                break;
            case 4:
                char[] test24 = le.ToCharArray();
                switch (test24[test24.Length - 1])
                {
                    // Tower setup. The camera sits at distance 35 on VehiclesParts[1], crane
                    // controls and RCC button images are hidden, and tower buttons are shown. It
                    // passes (1, 1, 1) to MUI.delayset.
                    case '1':
                        farmLevels[3].Levels[0].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        farmLevelsSV[3].Levels[0].vehicles[1].SetActive(true);
                        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(farmLevelsSV[3].Levels[0].VehiclesParts[1].transform);
                        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 35f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = 98.29f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltAngle = 25f;
                        farmLevelsSV[3].Levels[0].VehiclesParts[4].SetActive(false);
                        farmLevelsSV[3].Levels[0].VehiclesParts[3].SetActive(false);
                        farmLevelsSV[3].Levels[0].VehiclesParts[10].SetActive(false);
                       
                        for (int i = 0; i < gm.CraneControlls.Length; i++)
                        {
                            gm.CraneControlls[i].SetActive(false);

                        }
                        for (int i = 0; i < gm.RCCbtn.Length; i++)
                        {
                            gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                        }
                        for (int i = 0; i < gm.towerbtns.Length; i++)
                        {
                            gm.towerbtns[i].SetActive(true);
                        }

                        StartCoroutine(MUI.delayset(1, 1, 1));

                        break;
                    case '2':
                        farmLevels[3].Levels[1].gameObject.SetActive(true);
                        farmLevelsSV[3].Levels[1].vehicles[1].SetActive(true);
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(farmLevelsSV[3].Levels[1].VehiclesParts[1].transform);
                        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 15f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                        // Target and distance change now, but the yaw is applied one second later
                        // through latefreelookset.
                        StartCoroutine(latefreelookset(-147.206f, 1f));
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[3].Levels[1].vehicles[1], 0f));
                        farmLevelsSV[3].Levels[1].arrow.SetActive(true);

                        StartCoroutine(MUI.delayset(5, 4, 1));

                        farmLevelsSV[3].Levels[1].VehiclesParts[2].SetActive(false);
                        farmLevelsSV[3].Levels[1].VehiclesParts[3].SetActive(false);
                        farmLevelsSV[3].Levels[1].VehiclesParts[4].SetActive(false);
                        farmLevelsSV[3].Levels[1].VehiclesParts[7].SetActive(false);
                        // Shows the normal crane buttons and hides the RCC button images. Parts 2,
                        // 3, 4 and 7 were hidden just above.
                        for (int i = 0; i < gm.normalCraneBtns.Length; i++)
                        {
                            gm.normalCraneBtns[i].SetActive(true);
                        }
                        for (int i = 0; i < gm.RCCbtn.Length; i++)
                        {
                            gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                        }
                        break;
                    // The RCC camera and the weight go to vehicles[1], with drag 0.8. Parts 7, 2
                    // and 3 are hidden, with the delayset call in between.
                    case '3':
                        farmLevels[3].Levels[2].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[3].Levels[2].vehicles[1]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.8f, farmLevelsSV[3].Levels[2].vehicles[1], 0f));

                        farmLevelsSV[3].Levels[2].VehiclesParts[7].SetActive(false);
                        StartCoroutine(MUI.delayset(4, 3, 1));
                        farmLevelsSV[3].Levels[2].VehiclesParts[2].SetActive(false);
                        farmLevelsSV[3].Levels[2].VehiclesParts[3].SetActive(false);
                        break;
                    // Like the other fourth levels, but it also hides part 2 alongside part 1.
                    case '4':
                        farmLevels[3].Levels[3].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[3].Levels[3].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[3].Levels[3].vehicles[0], 0f));
                        farmLevelsSV[3].Levels[3].arrow.SetActive(true);
                        farmLevelsSV[3].Levels[3].VehiclesParts[1].SetActive(false);
                        farmLevelsSV[3].Levels[3].VehiclesParts[2].SetActive(false);
                        StartCoroutine(MUI.delayset(3, 3, 1));

                        break;
                }
                break;

            case 5:
                char[] test25 = le.ToCharArray();
                switch (test25[test25.Length - 1])
                {
                    // RCC camera on vehicles[1], with parts 5 and 6 hidden.
                    case '1':
                        farmLevels[4].Levels[0].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[4].Levels[0].vehicles[1]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[4].Levels[0].vehicles[1], 0f));

                        farmLevelsSV[4].Levels[0].VehiclesParts[5].SetActive(false);
                        farmLevelsSV[4].Levels[0].VehiclesParts[6].SetActive(false);
                        // The loop starts at 2, so RCC buttons 0 and 1 keep their images and the
                        // rest are hidden. With fewer than three buttons nothing is hidden.
                        for (int i = 2; i < gm.RCCbtn.Length; i++)
                        {
                            gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                        }
                        StartCoroutine(MUI.delayset(4, 4, 1));
                        break;
                    case '2':
                        farmLevels[4].Levels[1].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[4].Levels[1].vehicles[0]);
                        // A closer RCC view, at distance 10 and height 6, than the 16 and 8 used
                        // by most farm levels.
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 10f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 6f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[4].Levels[1].vehicles[0], 0f));
                        farmLevelsSV[4].Levels[1].arrow.SetActive(true);
                        StartCoroutine(MUI.delayset(1, 4, 1));
                        break;
                    case '3':
                        farmLevels[4].Levels[2].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(farmLevelsSV[4].Levels[2].vehicles[1].transform);
                        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                        // As in group 4 level 2, the yaw of 122.878 is applied one second after
                        // the other free-look settings.
                        StartCoroutine(latefreelookset(122.878f, 1f));
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[4].Levels[2].vehicles[1], 0f));

                        farmLevelsSV[4].Levels[2].VehiclesParts[1].SetActive(false);
                        farmLevelsSV[4].Levels[2].VehiclesParts[3].SetActive(false);
                        farmLevelsSV[4].Levels[2].VehiclesParts[4].SetActive(false);
                        StartCoroutine(MUI.delayset(5, 4, 1));

                        break;
                    case '4':
                        farmLevels[4].Levels[3].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[4].Levels[3].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[4].Levels[3].vehicles[0], 0f));
                        farmLevelsSV[4].Levels[3].arrow.SetActive(true);
                        farmLevelsSV[4].Levels[3].VehiclesParts[1].SetActive(false);
                        StartCoroutine(MUI.delayset(3, 4, 1));

                        break;
                }
                break;
            case 6:
                char[] test26 = le.ToCharArray();
                switch (test26[test26.Length - 1])
                {
                    // Group 6 level 1 uses the closer 10 and 6 RCC view and opens delayset with
                    // (0, 5, 1).
                    case '1':
                        farmLevels[5].Levels[0].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[5].Levels[0].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 10f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 6f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[5].Levels[0].vehicles[0], 0f));
                        farmLevelsSV[5].Levels[0].arrow.SetActive(true);
                        StartCoroutine(MUI.delayset(0, 5, 1));

                        break;
                    case '2':
                        farmLevels[5].Levels[1].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        // Drives vehicles[1] at drag 0.3. The arrow is switched off here, where
                        // most RCC farm levels switch it on.
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[5].Levels[1].vehicles[1]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                        StartCoroutine(VehicleWeight(5500, 0.3f, farmLevelsSV[5].Levels[1].vehicles[1], 0f));

                        farmLevelsSV[5].Levels[1].arrow.SetActive(false);
                        farmLevelsSV[5].Levels[1].VehiclesParts[4].SetActive(false);
                        farmLevelsSV[5].Levels[1].VehiclesParts[5].SetActive(false);
                        StartCoroutine(MUI.delayset(4, 5, 1));
                        break;
                    case '3':
                        // Activates the level root and snaps vehicles[1] to the position and
                        // rotation of VehiclesParts[1], so it starts on that marker.
                        farmLevels[5].Levels[2].SetActive(true);
                        farmLevelsSV[5].Levels[2].vehicles[1].SetActive(true);
                        farmLevelsSV[5].Levels[2].vehicles[1].transform.position = farmLevelsSV[5].Levels[2].VehiclesParts[1].transform.position;
                        farmLevelsSV[5].Levels[2].vehicles[1].transform.rotation = farmLevelsSV[5].Levels[2].VehiclesParts[1].transform.rotation;
                        // RCC button images are hidden and tower buttons shown before the
                        // free-look camera takes over on VehiclesParts[5] at distance 25.
                        for (int i = 0; i < gm.RCCbtn.Length; i++)
                        {
                            gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                        }
                        for (int i = 0; i < gm.towerbtns.Length; i++)
                        {
                            gm.towerbtns[i].SetActive(true);
                        }
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(farmLevelsSV[5].Levels[2].VehiclesParts[5].transform);
                        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 25f;
                        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
                        farmLevelsSV[5].Levels[2].VehiclesParts[4].SetActive(false);
                        farmLevelsSV[5].Levels[2].VehiclesParts[3].SetActive(false);
                        StartCoroutine(MUI.delayset(1, 1, 1));

                        break;
                    case '4':
                        farmLevels[5].Levels[3].gameObject.SetActive(true);
                        gm.RCCcamera.SetActive(true);
                        gm.freeLookCamera.SetActive(false);
                        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(farmLevelsSV[5].Levels[3].vehicles[0]);
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 10f;
                        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 6f;
                        StartCoroutine(VehicleWeight(5500, 0.2f, farmLevelsSV[5].Levels[3].vehicles[0], 0f));
                        farmLevelsSV[5].Levels[3].arrow.SetActive(true);
                        farmLevelsSV[5].Levels[3].VehiclesParts[1].SetActive(false);
                        StartCoroutine(MUI.delayset(3, 5, 1));
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Black-screen transition that resets the level 1 setup. The screen is shown at alpha 0 and
    /// faded to black over 1 second. When that completes, the fade back to clear and the swap below
    /// start in the same callback. When the 1-second fade back to clear ends, the briefing is
    /// closed and reopened on page 1, and the black screen is deactivated.
    /// </summary>
    void Late()
    {
        gm.BlackScreen.gameObject.SetActive(true);
        // The zero-length fade resets alpha to 0, so the fade to black always starts from clear,
        // whatever an earlier transition left behind.
        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>

        {

            // The fade back to clear is started before the swap. Both run in this callback, so the
            // swap happens as the screen starts to clear, right after it reaches full black.
            gm.BlackScreen.DOFade(0, 1f).OnComplete(() =>
            {
                // currentPage is set between close and open, the same order lateMissionStatement
                // uses before opening a page.
                MUI.btnCloseBriefing();
                MUI.currentPage = 1;
                MUI.btnOpenBriefing();
                gm.BlackScreen.gameObject.SetActive(false);

            });
            // Shows part 1 of sv[0] and hides part 0.
            sv[0].VehiclesParts[1].SetActive(true);


            sv[0].VehiclesParts[0].SetActive(false);
            // Hides EXBtnControlls, crane controls and tower buttons, and restores every RCC
            // button image, all before sc.SwitchVehicle runs.
            for (int i = 0; i < gm.EXBtnControlls.Length; i++)
            {
                gm.EXBtnControlls[i].SetActive(false);

            }
            for (int i = 0; i < gm.CraneControlls.Length; i++)
            {
                gm.CraneControlls[i].SetActive(false);

            }
            for (int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<Image>().enabled = true;
            }
            for (int i = 0; i < gm.towerbtns.Length; i++)
            {
                gm.towerbtns[i].SetActive(false);
            }
            sc.SwitchVehicle();


        });
    }
    /// <summary>
    /// Waits time seconds, then sets MUI.currentPage and opens the briefing. For example, (0, 1.6f)
    /// from SwitchLevel opens page 0 1.6 seconds after the level is set up.
    /// </summary>
    public IEnumerator lateMissionStatement(int number, float time)
    {
        yield return new WaitForSeconds(time);
        MUI.currentPage = number;
        MUI.btnOpenBriefing();
    }
    /// <summary>
    /// Endless swing. After the first wait, it rotates obj to local Y value1 and then to value2,
    /// taking 0.5 seconds each, and restarts itself with no wait. Each cycle therefore takes 1
    /// second and starts a new coroutine. Nothing here ends the loop. With value1 30 and value2
    /// -30, the object swings between those two yaw angles.
    /// </summary>
    IEnumerator handanimation(GameObject obj, float time, float value1, float value2)
    {
        yield return new WaitForSeconds(time);

        obj.transform.DOLocalRotate(new Vector3(0, value1, 0), 0.5f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
        {
            obj.transform.DOLocalRotate(new Vector3(0, value2, 0), 0.5f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
            {
                StartCoroutine(handanimation(obj, 0, value1, value2));
            });
        });
    }
    /// <summary>
    /// Sets the free-look yaw after time seconds. The farm levels call it with a 1-second delay.
    /// </summary>
    public IEnumerator latefreelookset(float value, float time)
    {
        yield return new WaitForSeconds(time);

        gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle = value;

    }
    /// <summary>
    /// Hides the images of RCC buttons 2 and 3 and moves button 1 to the world position of button
    /// 3. It reads indices 1 to 3, so gm.RCCbtn needs at least four entries.
    /// </summary>
    void lateChange()
    {

        Debug.Log("Enter hain");
        gm.RCCbtn[2].GetComponent<Image>().enabled = false;
        gm.RCCbtn[3].GetComponent<Image>().enabled = false;
        gm.RCCbtn[1].transform.position = gm.RCCbtn[3].transform.position;

    }
    /// <summary>
    /// Activates vehicle currentVehicle for the current level, places it on its spawn marker and
    /// hands it to the RCC camera. Some levels then switch to the free-look camera and set the
    /// vehicle's weight.
    /// </summary>
    public void SetVehicleSpawn(int currentVehicle)
    {
        Debug.Log("currentVehicle" + currentVehicle);
        // Activates first, then places the vehicle. Position and rotation come from the spawn
        // marker with the same indices: level 3 with currentVehicle 1 uses
        // playervehicles[2].Vehicles[1] and playerSpawns[2].VehiclesSpawns[1].
        playervehicles[curLevel - 1].Vehicles[currentVehicle].SetActive(true);
        playervehicles[curLevel - 1].Vehicles[currentVehicle].transform.position = playerSpawns[curLevel - 1].VehiclesSpawns[currentVehicle].transform.position;
        playervehicles[curLevel - 1].Vehicles[currentVehicle].transform.rotation = playerSpawns[curLevel - 1].VehiclesSpawns[currentVehicle].transform.rotation;

        // The RCC camera is handed the spawned vehicle first, and the level checks below may then
        // turn that camera off. Levels 1 and 11 upward match no check and keep the RCC camera with
        // no weight change.
        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(playervehicles[curLevel - 1].Vehicles[currentVehicle]);

        // Only one of these checks can match, since they all test the same value. After Start,
        // curLevel equals Preferences.Instance.Level, so both refer to the same level.
        if (Preferences.Instance.Level == 2)
        {
            // Level 2 turns the car controller on, follows the spawned vehicle itself and uses a
            // lighter mass of 2500.
            playervehicles[curLevel - 1].Vehicles[currentVehicle].GetComponent<RCC_CarControllerV3>().enabled = true;
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(playervehicles[curLevel - 1].Vehicles[currentVehicle].transform);
            StartCoroutine(VehicleWeight(2500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        // Levels 3 to 8 point the free-look camera at Vehicles[0] of their own set, while the
        // weight goes to the spawned vehicle. These are the same object only when currentVehicle
        // is 0.
        if (Preferences.Instance.Level == 4)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(playervehicles[3].Vehicles[0].transform);
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
            StartCoroutine(VehicleWeight(5500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        if (Preferences.Instance.Level == 3)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(playervehicles[2].Vehicles[0].transform);
            // Level 3 keeps the camera a little further away, at 24, than the 20 used by levels 4
            // to 8.
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 24f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;

            StartCoroutine(VehicleWeight(5500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        if (Preferences.Instance.Level == 5)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(playervehicles[4].Vehicles[0].transform);
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;

            StartCoroutine(VehicleWeight(5500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        if (Preferences.Instance.Level == 6)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(playervehicles[5].Vehicles[0].transform);
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;

            StartCoroutine(VehicleWeight(5500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        if (Preferences.Instance.Level == 7)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(playervehicles[6].Vehicles[0].transform);
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;

            StartCoroutine(VehicleWeight(5500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        if (Preferences.Instance.Level == 8)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(playervehicles[7].Vehicles[0].transform);
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;

            // Level 8 uses drag 0.4 instead of 0.5.
            StartCoroutine(VehicleWeight(5500, 0.4f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        // Level 9 follows part 0 of sv[8] and turns off the spawned vehicle's RCC_CarControllerV3,
        // so that script stops running on it.
        if (Preferences.Instance.Level == 9)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[8].VehiclesParts[0].transform);
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 18f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;

            playervehicles[curLevel - 1].Vehicles[currentVehicle].GetComponent<RCC_CarControllerV3>().enabled = false;
            StartCoroutine(VehicleWeight(5500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

        }
        if (Preferences.Instance.Level == 10)
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(true);
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[9].VehiclesParts[0].transform);
            // Level 10 follows part 0 of sv[9] from a long distance of 40.
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 40f;
            gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
           
            // Resets sv[9] part 2 to zero local rotation each time a vehicle spawns on level 10.
            sv[9].VehiclesParts[2].transform.localEulerAngles = new Vector3(0, 0, 0);
            // Weight is applied only when the spawned vehicle's name is exactly "Moblie Crane
            // New". Any other vehicle keeps its current Rigidbody values.
            if (playervehicles[curLevel - 1].Vehicles[currentVehicle].name == "Moblie Crane New")
            {
                StartCoroutine(VehicleWeight(5500, 0.5f, playervehicles[curLevel - 1].Vehicles[currentVehicle], 0f));

            }
        }
    }
    /// <summary>
    /// Delayed RCC framing. After time seconds it sets the follow distance and height: (12, 10,
    /// 0.5f) would apply the SwitchLevel framing half a second later.
    /// </summary>
    public IEnumerator RCCcameraSetting(float distance, float height, float time)
    {
        yield return new WaitForSeconds(time);
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = distance;
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = height;
    }
    /// <summary>
    /// Writes mass and drag on veh's Rigidbody after time seconds. The level setups route their
    /// weight changes through here, mostly with time 0. veh must carry a Rigidbody, or GetComponent
    /// returns null and the write throws.
    /// </summary>
    public IEnumerator VehicleWeight(float mass, float drag, GameObject veh,float time)
    {
        yield return new WaitForSeconds(time);
        veh.GetComponent<Rigidbody>().mass = mass;
        veh.GetComponent<Rigidbody>().drag = drag;

    }
    /// <summary>
    /// After time seconds, sets FreezeAll on playervehicles[3].Vehicles[0], the first vehicle of
    /// level 4, stopping all physics movement and rotation.
    /// </summary>
    IEnumerator lateFreez(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);
        playervehicles[3].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
    /// <summary>
    /// After time seconds, points obj1's LookatTarget at obj2. obj1 must carry that component.
    /// </summary>
    public IEnumerator LateArrowSet(GameObject obj1, GameObject obj2, float time)
    {
        yield return new WaitForSeconds(time);
        obj1.GetComponent<LookatTarget>().SetTarget(obj2.transform);

    }
    /// <summary>
    /// Retargets the free-look camera after time seconds.
    /// </summary>
    public IEnumerator LateFreeCamaraSet(GameObject Target, float time)
    {
        yield return new WaitForSeconds(time);

        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(Target.transform);

    }
    /// <summary>
    /// Sets the free-look wall-clip minimum distance after time seconds.
    /// </summary>
    public IEnumerator LateFreeCamaradistanceset(float value, float time)
    {
        yield return new WaitForSeconds(time);

        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = value;

    }
    /// <summary>
    /// value true sets FreezeAll, which stops all physics movement and rotation. value false sets
    /// None, which clears every constraint, including any set in the Inspector.
    /// </summary>
    public IEnumerator lateFreezVehicle(int level, GameObject obj, float time, bool value)
    {
        yield return new WaitForSeconds(time);
        if (value)
        {
            obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        }
        else
        {
            obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
    }
    /// <summary>
    /// After time seconds, sets obj's active state. On level 1 it also moves the free-look target
    /// to sv[0].VehiclesParts[4], whichever obj was toggled.
    /// </summary>
    public IEnumerator ObjectonOff(GameObject obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(value);
        if (Preferences.Instance.Level == 1)
        {
            gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[0].VehiclesParts[4].transform);

        }

    }
    /// <summary>
    /// Level 1 collapse sequence on sv[0].VehiclesParts. Parts 0 and 1 get light Rigidbodies of
    /// mass 0.1 at once, part 5 tilts to local Z -9.9 over 1 second, and then parts 2 and 3 get
    /// Rigidbodies too. Unity allows only one Rigidbody per object, so these parts must not already
    /// have one. About 20 seconds after the call (1 s tilt, 16 s wait, 1 s fade in, 1 s delay, 1 s
    /// fade out), the vehicle is switched and briefing page 3 opens.
    /// </summary>
    public void distructionScene()
    {
        // Part 4's sound is turned off and part 12's turned on, and parts 13 to 16 are shown,
        // before the tilt starts.
        sv[0].VehiclesParts[4].GetComponent<AudioSource>().enabled = false;
        sv[0].VehiclesParts[0].AddComponent<Rigidbody>().mass = 0.1f;
        sv[0].VehiclesParts[1].AddComponent<Rigidbody>().mass = 0.1f;
        sv[0].VehiclesParts[12].GetComponent<AudioSource>().enabled = true;
        sv[0].VehiclesParts[13].SetActive(true);
        sv[0].VehiclesParts[14].SetActive(true);
        sv[0].VehiclesParts[15].SetActive(true);
        sv[0].VehiclesParts[16].SetActive(true);
        sv[0].VehiclesParts[5].transform.DOLocalRotate(new Vector3(0, 0, -9.9f), 1f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
        {
            sv[0].VehiclesParts[2].AddComponent<Rigidbody>().mass = 0.1f;
            sv[0].VehiclesParts[3].AddComponent<Rigidbody>().mass = 0.1f;
            // Part 7 is shown as the tilt ends, and the MUI dialog coroutine starts with (0f, 0,
            // 3, 3.5f).
            sv[0].VehiclesParts[7].SetActive(true);

            StartCoroutine(MUI.btnOpenDialog(0f,0,3,3.5f)); 
            // A zero-length fade with a 16-second delay works as a timer, and its completion
            // starts the black-screen transition.
            gm.BlackScreen.DOFade(0, 0).SetDelay(16f).OnComplete(() =>
            {
              gm.BlackScreen.gameObject.SetActive(true);
                gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>

                {
                    // While the screen is black, parts 4 and 7 are hidden, part 8 is shown, the
                    // vehicle is switched and the RCC button images are restored.
                    sv[0].VehiclesParts[4].SetActive(false);
                    sv[0].VehiclesParts[7].SetActive(false);
                    sv[0].VehiclesParts[8].SetActive(true);
                    sc.SwitchVehicle();
                    for (int i = 0; i < gm.RCCbtn.Length; i++)
                    {
                        gm.RCCbtn[i].GetComponent<Image>().enabled = true;
                    }
                    // Waits a further second at full black before the 1-second fade back to clear,
                    // then opens page 3.
                    gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
                    {
                        gm.BlackScreen.gameObject.SetActive(false);
                        MUI.currentPage = 3;
                        MUI.btnOpenBriefing();

                    });

                });
            });
            
        });
    }
    /// <summary>
    /// Waits for time twice, so the pause is 2 × time: 3 seconds for 1.5f. It then turns off parts
    /// 9 and 1, turns on part 2, enables the car controller on sv[0].vehicles[1] and hands that
    /// vehicle to the RCC camera with weight 5500 and 0.5. Briefing page 2 opens 2 seconds later.
    /// </summary>
    public IEnumerator level1phase2(float time)
    {
        yield return new WaitForSeconds(time);
            yield return new WaitForSeconds(time);
            sv[0].VehiclesParts[9].SetActive(false);
            sv[0].VehiclesParts[1].SetActive(false);
            sv[0].VehiclesParts[2].SetActive(true);
            // The controller is enabled before the RCC camera receives the car.
            sv[0].vehicles[1].GetComponent<RCC_CarControllerV3>().enabled = true;

            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[0].vehicles[1]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
            StartCoroutine(VehicleWeight(5500, 0.5f, sv[0].vehicles[1], 0));

            StartCoroutine(lateMissionStatement(2, 2f));
    }
    /// <summary>
    /// After time seconds, swaps part 2 for part 3 and puts the free-look camera on part 4 at
    /// distance 25, with page 4 opening 2 seconds later. Part 4 then turns after a 5-second delay:
    /// to Y 86.13 over 1 second, then down to X -16.23 over 1 second. Part 7 is shown after that,
    /// about 7 seconds after the wait.
    /// </summary>
    public IEnumerator level1phase3(float time)
    {
        yield return new WaitForSeconds(time);

        sv[0].VehiclesParts[2].SetActive(false);
        sv[0].VehiclesParts[3].SetActive(true);
        gm.RCCcamera.SetActive(false);
        gm.freeLookCamera.SetActive(true);
        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(sv[0].VehiclesParts[4].transform);
        gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 25f;
        gm.freeLookCamera.GetComponent<FreeLookCam>().m_TiltMax = 90f;
        StartCoroutine(lateMissionStatement(4, 2f));
        sv[0].VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, 86.13f, 0), 1f, RotateMode.Fast).SetDelay(5).SetEase(Ease.Linear).OnComplete(() =>
        {
            sv[0].VehiclesParts[4].transform.DOLocalRotate(new Vector3(-16.23f, 86.13f, 0), 1f, RotateMode.Fast).SetDelay(0).SetEase(Ease.Linear).OnComplete(() =>
            {
                sv[0].VehiclesParts[7].SetActive(true);
            });
        });
    }
    /// <summary>
    /// Shows part 6 and hides part 7, then after 0.5 seconds raises part 5 to local Y 2.15 over 5
    /// seconds. When the move ends, part 6 is hidden, gm.delayPW is set to 1 before gm.pleaseWait()
    /// runs, and level1phase4 starts with a 1-second wait. Phase 4 therefore begins about 6.5
    /// seconds after the call.
    /// </summary>
    public void level1phase3fill()
    {
        sv[0].VehiclesParts[6].SetActive(true);
        sv[0].VehiclesParts[7].SetActive(false);
        sv[0].VehiclesParts[5].transform.DOLocalMoveY(2.15f, 5).SetDelay(0.5f).SetEase(Ease.Linear).OnComplete(() =>
    {
      
        sv[0].VehiclesParts[6].SetActive(false);
        gm.delayPW = 1f;
        gm.pleaseWait();
        StartCoroutine(level1phase4(1f));


     });
    }
    /// <summary>
    /// After time seconds, hides part 3, shows part 8 and hands sv[0].vehicles[2] to the RCC camera
    /// with weight 5500 and 0.8. lateMissionStatement with no delay then opens page 3.
    /// </summary>
    public IEnumerator level1phase4(float time)
    {
        yield return new WaitForSeconds(time);
        sv[0].VehiclesParts[3].SetActive(false);
        sv[0].VehiclesParts[8].SetActive(true);

        gm.RCCcamera.SetActive(true);
        gm.freeLookCamera.SetActive(false);
        // The weight coroutine starts before the camera is handed the car. With no delay, the
        // values land once the coroutine resumes.
        StartCoroutine(VehicleWeight(5500, 0.8f, sv[0].vehicles[2], 0f));

        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv[0].vehicles[2]);
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 12f;
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 10f;
        StartCoroutine(lateMissionStatement(3, 0f));
    }
    /// <summary>
    /// One farm group's level roots, indexed by the level digit minus one in farmlevelplay.
    /// </summary>
    [System.Serializable]
    public struct FarmLevels
    {
        public GameObject[] Levels;
    }
    /// <summary>
    /// One farm group's SwitchVehicle data, in the same order as the level roots of the matching
    /// FarmLevels entry.
    /// </summary>
    [System.Serializable]
    public struct FarmLevelsSwitchC
    {
        public SwitchVehicle[] Levels;
    }
    /// <summary>
    /// One level's spawnable vehicles. The index here is the currentVehicle passed to
    /// SetVehicleSpawn.
    /// </summary>
    [System.Serializable]
    public struct playerVehicles
    {
        public GameObject[] Vehicles;
    }
    /// <summary>
    /// One level's spawn markers, one for each entry in the matching playerVehicles.Vehicles.
    /// </summary>
    [System.Serializable]
    public struct Spawns
    {
        public GameObject[] VehiclesSpawns;
    }
   
    /// <summary>
    /// Serializable, so each entry's array appears in the Inspector inside arrowM.
    /// </summary>
    [System.Serializable]
    public struct arrowMaterial
    {
        public GameObject[] arrows;
    }
    
    /// <summary>
    /// Serializable, so each entry's array appears in the Inspector inside arrowLocationSpawn.
    /// </summary>
    [System.Serializable]
    public struct arrowSpawn
    {
        public GameObject[] arrows;
    }
    
}
