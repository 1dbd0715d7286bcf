/*
 * For each of the 30 levels these tests start the GamePlay scene and check what the level sets up:
 * the active level object and vehicle set, the camera rig and its settings, the vehicle's
 * rigidbody, which vehicle parts are shown or hidden, the briefing, and SwitchControl's vehicles
 * and coin label. Expected values come from parallel tables read at index level - 1. Two further
 * tests call SwitchControl.SwitchVehicle a given number of times on chosen levels. They check the
 * current vehicle index, spawn placement, camera targets and weight, including the cases on levels
 * 2, 9 and 10.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

public class LevelStartTests
{
    // Per level 1..30, as LevelManager.SwitchLevel sets it: 'F' free-look (closest distance, look angle) or 'R' the
    // RCC camera at distance 12 and height 10; the vehicle's mass and drag; SwitchControl's coin label.
    const string cameras = "FFFRFFRFFFFRRFRFFRFRFRRFFFFFRF";
    /// <summary>
    /// Only the free-look branch reads this table, so its 0 entries at 'R' positions are never
    /// checked. Level 4 is one example.
    /// </summary>
    static readonly float[] closest = { 20, 6, 20, 0, 15, 15, 0, 6, 20, 18, 15, 0, 0, 20, 0, 20, 20, 0, 20, 0, 20, 0, 0, 20, 20, 20, 20, 20, 0, 20 };
    static readonly float[] look = { -77.39301f, -163.898f, -77.39301f, 0, 0, 0, 0, 167.481f, 0, -111.853f, -111.853f, 0, 0, -77.39301f, 0, -111.853f, -111.853f, 0, -111.853f, 0, -111.853f, 0, 0, -111.853f, -111.853f, -111.853f, -111.853f, -111.853f, 0, -111.853f };
    static readonly float[] mass = { 5500, 7500, 5500, 5500, 5500, 5500, 5500, 5500, 5500, 5500, 5500, 7500, 3500, 5500, 4500, 5500, 5500, 5500, 5500, 5500, 5500, 3500, 5500, 5500, 5500, 5500, 5500, 5500, 5500, 5500 };
    static readonly float[] drag = { 0.5f, 1, 0.5f, 0.5f, 0.4f, 0.5f, 0.5f, 0.5f, 0.5f, 0.4f, 0.4f, 0.8f, 0.1f, 0.5f, 0.4f, 0.5f, 0.5f, 0.5f, 0.4f, 0.5f, 0.5f, 0.2f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
    static readonly string[] coins = { "10,000", "10,000", "20,000", "20,000", "19,000", "19,000", "19,000", "19,000", "19,000", "19,000", "19,000", "19,000", "25,000", "25,000", "25,000", "27,000", "27,000", "27,000", "27,000", "27,000", "29,000", "29,000", "7,000", "17,000", "17,000", "17,000", "17,000", "17,000", "17,000", "20,000" };
    /// <summary>
    /// Maps a level to the VehiclesParts indices that must be active after the start. For example,
    /// level 8 requires parts 1 and 13 to be active. A level that is missing from the map checks
    /// nothing.
    /// </summary>
    static readonly Dictionary<int, int[]> shown = new Dictionary<int, int[]> { { 3, new[] { 2 } }, { 5, new[] { 0 } }, { 6, new[] { 0 } }, { 8, new[] { 1, 13 } }, { 10, new[] { 0 } }, { 11, new[] { 0 } }, { 14, new[] { 2 } } };
    /// <summary>
    /// Maps a level to the VehiclesParts indices that must be inactive. For example, level 8
    /// requires parts 2 and 14 to be inactive.
    /// </summary>
    static readonly Dictionary<int, int[]> hidden = new Dictionary<int, int[]> { { 2, new[] { 3 } }, { 4, new[] { 0 } }, { 7, new[] { 4 } }, { 8, new[] { 2, 14 } }, { 12, new[] { 0 } }, { 13, new[] { 0 } }, { 15, new[] { 0 } }, { 18, new[] { 0 } }, { 20, new[] { 0 } }, { 22, new[] { 0 } }, { 23, new[] { 0 } }, { 29, new[] { 0 } } };

    [Fact]
    public void EachLevelSetsItsCameraWeightPartsFieldCoinsAndBriefing()
    {
        for (int level = 1; level <= 30; level++)
        {
            // The world is rebuilt on every pass, so objects and preferences left by the previous
            // level cannot satisfy this level's asserts.
            World.Fresh();
            // The level number is stored before the scene loads, and the assertions below expect
            // the scene to pick it up.
            Preferences.Instance.Level = level;
            Host.LoadScene("GamePlay");
            Host.Run(1.5f);
            LevelManager lm = Object.FindObjectOfType<LevelManager>();
            GameManager gm = Object.FindObjectOfType<GameManager>();
            MissionUI mui = Object.FindObjectOfType<MissionUI>();
            SwitchControl sc = Object.FindObjectOfType<SwitchControl>();
            SwitchVehicle sv = lm.sv[level - 1];
            Assert.False(mui.briefingPanel.activeSelf);
            Host.Run(0.2f);
            Assert.True(lm.Levels[level - 1].activeSelf);
            // FindObjectOfType must return this level's set. Any other SwitchVehicle that it could
            // find would fail this check.
            Assert.Same(sv, Object.FindObjectOfType<SwitchVehicle>());
            // The level's character picks the branch. For example, level 4 reads cameras[3] ==
            // 'R', so the RCC rig must be on and the free-look rig off.
            bool rcc = cameras[level - 1] == 'R';
            Assert.Equal(rcc, gm.RCCcamera.activeSelf);
            Assert.Equal(!rcc, gm.freeLookCamera.activeSelf);
            if (rcc)
            {
                RCC_Camera camera = gm.RCCcamera.GetComponent<RCC_Camera>();
                Assert.Same(sv.vehicles[0], camera.playerCar);
                Assert.Equal(12f, camera.TPSDistance);
                Assert.Equal(10f, camera.TPSHeight);
            }
            else
            {
                FreeLookCam camera = gm.freeLookCamera.GetComponent<FreeLookCam>();
                Assert.Same(sv.vehicles[0].transform, camera.Target);
                Assert.Equal(closest[level - 1], gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance);
                // The rig's own default is 75, so a value of 90 shows the game set it on every
                // free-look level.
                Assert.Equal(90f, camera.m_TiltMax);
                Assert.Equal(look[level - 1], camera.m_LookAngle);
            }
            Rigidbody body = sv.vehicles[0].GetComponent<Rigidbody>();
            Assert.Equal(mass[level - 1], body.mass);
            Assert.Equal(drag[level - 1], body.drag);
            // TryGetValue falls back to an empty array, so levels that are missing from the map
            // run no part checks.
            foreach (int part in shown.TryGetValue(level, out int[] s) ? s : new int[0])
            {
                Assert.True(sv.VehiclesParts[part].activeSelf);
            }
            foreach (int part in hidden.TryGetValue(level, out int[] h) ? h : new int[0])
            {
                Assert.False(sv.VehiclesParts[part].activeSelf);
            }
            // Only on level 8 is the Image of the first RCC button disabled. On every other level
            // it must stay enabled.
            Assert.Equal(level == 8, !gm.RCCbtn[0].GetComponent<UnityEngine.UI.Image>().enabled);
            // The field and the briefing text both use level - 1. For example, level 1 gives field
            // 0 and the text "Field 0, page 0".
            Assert.Equal(level - 1, mui.field);
            Assert.Equal(0, mui.currentPage);
            Assert.True(mui.briefingPanel.activeSelf);
            Assert.Equal("Field " + (level - 1) + ", page 0", mui.briefingText.text);
            // Assert.Equal compares the arrays element by element, so SwitchControl must hold the
            // same vehicles in the same order.
            Assert.Equal(sv.vehicles, sc.vehicles);
            Assert.Equal(coins[level - 1], sc.coinText.text);
            World.NoErrors();
        }
    }

    [Fact]
    public void SwitchingCyclesTheVehiclesOntoTheirSpawnsWithTheLevelsCameraAndWeight()
    {
        LevelManager lm = World.StartLevel(4);
        GameManager gm = Object.FindObjectOfType<GameManager>();
        SwitchControl sc = Object.FindObjectOfType<SwitchControl>();
        // Index 3 is level 4, matching the level - 1 indexing of the other lists.
        GameObject[] vehicles = lm.playervehicles[3].Vehicles;
        sc.SwitchVehicle();
        sc.SwitchVehicle();
        Host.Step();
        Assert.Equal(1, sc.currentVehicle);
        Assert.True(vehicles[1].activeSelf);
        Transform spawn = lm.playerSpawns[3].VehiclesSpawns[1].transform;
        Assert.Equal(spawn.position, vehicles[1].transform.position);
        // The rotation is compared by angle with a 0.01 degree tolerance, because float quaternion
        // maths need not reproduce the spawn's rotation exactly.
        Assert.True(Quaternion.Angle(spawn.rotation, vehicles[1].transform.rotation) < 0.01f);
        Assert.Same(vehicles[1], gm.RCCcamera.GetComponent<RCC_Camera>().playerCar);
        Assert.True(gm.freeLookCamera.activeSelf);
        Assert.False(gm.RCCcamera.activeSelf);
        Assert.Same(vehicles[0].transform, gm.freeLookCamera.GetComponent<FreeLookCam>().Target);
        // Level 4's table entry is 0 on the RCC side, so a distance of 20 shows the switch sets
        // the free-look rig itself. The mass of 5500 matches mass[3].
        Assert.Equal(20f, gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance);
        Assert.Equal(5500f, vehicles[1].GetComponent<Rigidbody>().mass);
        sc.SwitchVehicle();
        sc.SwitchVehicle();
        Assert.Equal(0, sc.currentVehicle);
        World.NoErrors();
    }

    [Fact]
    public void SwitchingDrivesOnLevelTwoParksOnLevelNineAndWeighsOnlyTheCraneOnLevelTen()
    {
        LevelManager lm = World.StartLevel(2);
        GameManager gm = Object.FindObjectOfType<GameManager>();
        SwitchControl sc = Object.FindObjectOfType<SwitchControl>();
        sc.SwitchVehicle();
        sc.SwitchVehicle();
        Host.Step();
        GameObject car = lm.playervehicles[1].Vehicles[1];
        Assert.True(car.GetComponent<RCC_CarControllerV3>().enabled);
        // On level 2 the switched-to car keeps 2500, not the level's 7500, and drives with its
        // controller enabled.
        Assert.Equal(2500f, car.GetComponent<Rigidbody>().mass);
        Assert.True(gm.freeLookCamera.activeSelf);
        Assert.Same(car.transform, gm.freeLookCamera.GetComponent<FreeLookCam>().Target);

        lm = World.StartLevel(9);
        gm = Object.FindObjectOfType<GameManager>();
        Object.FindObjectOfType<SwitchControl>().SwitchVehicle();
        // On level 9 a single switch disables vehicle 0's controller and points the free-look
        // camera at part 0 of that level's set.
        Assert.False(lm.playervehicles[8].Vehicles[0].GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Same(lm.sv[8].VehiclesParts[0].transform, gm.freeLookCamera.GetComponent<FreeLookCam>().Target);

        lm = World.StartLevel(10);
        sc = Object.FindObjectOfType<SwitchControl>();
        sc.SwitchVehicle();
        sc.SwitchVehicle();
        sc.SwitchVehicle();
        Host.Step();
        // The name check pins index 1 as the crane. Only that vehicle gets the level's 5500, while
        // vehicle 2 keeps 1.
        Assert.Equal("Moblie Crane New", lm.playervehicles[9].Vehicles[1].name);
        Assert.Equal(5500f, lm.playervehicles[9].Vehicles[1].GetComponent<Rigidbody>().mass);
        Assert.Equal(1f, lm.playervehicles[9].Vehicles[2].GetComponent<Rigidbody>().mass);
        World.NoErrors();
    }
}
