/*
 * Tests parking zones, level completion and the level 1 and level 9 story sequences, checking
 * coins, unlocks, cameras, UI text and which parts are shown. Begin fills the static lm, sv, gm
 * and mui that every helper reads, so Begin or Lot must run before those helpers. Each test, and
 * each pass of the parking loop, calls it again for its own level. Zone builds a ParkingManager
 * with its two ParkingTrigger children, Drive teleports an object onto a target, and Press checks
 * when a button completes its level.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

public class ParkingAndStoryTests
{
    /// <summary>
    /// These hold whatever level Begin started last.
    /// </summary>
    static LevelManager lm;
    static SwitchVehicle sv;
    static GameManager gm;
    static MissionUI mui;

    static GameObject P(int i) { return sv.VehiclesParts[i]; }
    static bool Done { get { return gm.levelCompleteScreen.activeSelf; } }
    static string Coins { get { return lm.sc.coinText.text; } }
    static bool Frozen(GameObject car) { return car.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll; }
    static Transform FreeTarget { get { return gm.freeLookCamera.GetComponent<FreeLookCam>().Target; } }
    static RCC_Camera Rcc { get { return gm.RCCcamera.GetComponent<RCC_Camera>(); } }
    /// <summary>
    /// True while the first RCC button's image is shown.
    /// </summary>
    static bool Buttons { get { return gm.RCCbtn[0].GetComponent<UnityEngine.UI.Image>().enabled; } }

    static void Begin(int level)
    {
        lm = World.StartLevel(level);
        sv = lm.sv[level - 1];
        gm = Object.FindObjectOfType<GameManager>();
        mui = Object.FindObjectOfType<MissionUI>();
    }

    // A parking zone as a level holds it: the ParkingManager on the zone's mesh with its three dust particles,
    // and trigger 1 (front) and trigger 2 (back) inside it.
    static ParkingManager Zone(Transform parent, int number)
    {
        ParkingManager pm = World.Make("Parking", parent, typeof(MeshRenderer), typeof(ParkingManager)).GetComponent<ParkingManager>();
        pm.transform.localPosition = new Vector3(0f, 0f, 60f);
        pm.number = number;
        pm.particles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            pm.particles[i] = World.Make("Dust " + i, pm.transform);
            pm.particles[i].SetActive(false);
        }
        for (int t = 1; t <= 2; t++)
        {
            GameObject trigger = World.Make("Trigger " + t, pm.transform, typeof(BoxCollider), typeof(ParkingTrigger));
            // Each trigger is 1 deep, so trigger 1 spans z 0.1 to 1.1 and trigger 2 spans -1.1 to
            // -0.1, with a gap between them.
            trigger.transform.localPosition = new Vector3(0f, 0f, t == 1 ? 0.6f : -0.6f);
            trigger.GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 1f);
            trigger.GetComponent<ParkingTrigger>().tNum = t;
        }
        return pm;
    }

    // The level with a zone, run past the zone's 2 s lookup of the level's vehicles.
    static ParkingManager Lot(int level)
    {
        Begin(level);
        ParkingManager pm = Zone(sv.transform, 1);
        Host.Run(2.1f);
        return pm;
    }

    static void Drive(GameObject car, Component to, float dz = 0f)
    {
        // dz shifts the object along z, so it can sit inside one trigger only.
        car.transform.position = to.transform.position + new Vector3(0f, 0f, dz);
        Host.Run(0.06f);
    }

    static void Green(ParkingManager pm, bool green)
    {
        // Compares the exact material colour, so any other colour counts as not green.
        Assert.Equal(green, pm.GetComponent<MeshRenderer>().material.color == Color.green);
    }

    // Level 1's two ways (number 1 and 2) run in the story test, level 18's in the trigger rules test.
    [Fact]
    public void ParkingRunsEachLevelsWayAndTurnsTheZoneGreen()
    {
        foreach (int level in new[] { 2, 4, 7, 8, 13, 22, 3 })
        {
            ParkingManager pm = Lot(level);
            // On level 8, parts 7 to 11 are hidden first so that case 8 can show parts 7 and 11
            // coming back.
            for (int p = 7; p <= 11 && level == 8; p++)
            {
                P(p).SetActive(false);
            }
            Drive(sv.vehicles[0], pm);
            Green(pm, true);
            switch (level)
            {
                case 2: // the coin reward way of levels 2, 12, 15, 20, 23 and 29, counted once
                    Assert.True(Frozen(sv.vehicles[1]));
                    Host.Run(1f);
                    // The coins count up: 14000 to 16000 after 1 s, and exactly 20000 by 2.1 s.
                    Assert.InRange(int.Parse(Coins), 14000, 16000);
                    Assert.False(Done);
                    Host.Run(1.1f);
                    Assert.Equal("20000", Coins);
                    break;
                case 4:
                    Assert.True(Frozen(sv.vehicles[0]));
                    Host.Run(0.9f);
                    Assert.True(Buttons);
                    Host.Run(1.1f);
                    Assert.False(Buttons);
                    // Level 4 counts down instead: about 19500 at 2 s, then 19000. Its buttons are
                    // shown at 0.9 s and hidden by 2 s.
                    Assert.InRange(int.Parse(Coins), 19400, 19600);
                    Host.Run(1.1f);
                    Assert.Equal("19000", Coins);
                    break;
                case 7:
                    Assert.True(gm.pleaseWaitScreen.activeSelf);
                    Assert.False(P(2).GetComponent<MeshRenderer>().enabled || sv.vehicles[0].activeSelf || P(3).activeSelf || Buttons);
                    // Level 7 completes between 21.7 and 22.1 s after parking.
                    Host.Run(21.7f);
                    Assert.False(Done);
                    Host.Run(0.4f);
                    break;
                case 8:
                    Assert.True(Frozen(sv.vehicles[1]) && P(7).activeSelf && P(11).activeSelf);
                    break;
                case 13: // fuel(), 0.7 s on
                    Host.Run(0.75f);
                    Assert.Equal("Field 12, page 1", mui.briefingText.text);
                    Assert.False(P(4).activeSelf || P(5).activeSelf || sv.vehicles[0].activeSelf || gm.RCCcamera.activeSelf || Buttons);
                    Assert.Same(sv.vehicles[1].transform, FreeTarget);
                    Assert.Equal(150.036f, gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle);
                    break;
                case 22: // buyhandler(), 1 s on
                    Host.Run(1.05f);
                    Assert.False(P(3).activeSelf || P(8).GetComponent<UnityEngine.UI.Image>().enabled || Buttons);
                    Assert.Equal(21, mui.field);
                    Assert.Equal("Dialog 1, line 0", mui.dialogText.text);
                    P(1).SetActive(false);
                    Host.Run(24.1f);
                    Assert.True(P(1).activeSelf);
                    Assert.False(P(7).activeSelf);
                    Assert.Equal(-22.45f, P(6).transform.localPosition.x, 3);
                    Assert.Equal("talking idle talking idle talking idle", string.Join(" ", P(4).GetComponent<Animation>().played));
                    Assert.Equal("talking_1 idle talking_1 idle", string.Join(" ", P(5).GetComponent<Animation>().played));
                    break;
                case 3: // no way of its own: green only
                    Host.Run(5f);
                    break;
            }
            // Levels 13, 22 and 3 leave the level open with LevelUnlock at 1, and every other
            // level unlocks the next one: level 2 sets 3.
            bool done = Array.IndexOf(new[] { 13, 22, 3 }, level) < 0;
            Assert.Equal(done, Done);
            Assert.Equal(done ? level + 1 : 1, Preferences.Instance.LevelUnlock);
            World.NoErrors();
        }
    }

    [Fact]
    public void ParkingNeedsFrontAndBackHeldByATaggedOrNamedCollider()
    {
        // A crate sets neither flag. Trigger-Front at dz 0.9 lies only in trigger 1's span, so t0
        // is set, t1 is not, and the zone stays uncoloured. Moving it 5 away clears t0. The
        // vehicle at the centre then completes the level.
        ParkingManager pm = Lot(18);
        GameObject crate = World.Make("Crate", sv.transform, typeof(BoxCollider));
        Drive(crate, pm);
        Assert.False(pm.t0 || pm.t1);
        GameObject front = World.Make("Trigger-Front", sv.transform, typeof(BoxCollider));
        Drive(front, pm, 0.9f);
        Assert.True(pm.t0);
        Assert.False(pm.t1 || Done);
        Green(pm, false);
        Drive(front, pm, 5f);
        Assert.False(pm.t0);
        Drive(sv.vehicles[0], pm);
        Assert.True(Done && Frozen(sv.vehicles[0]));
        Green(pm, true);
        World.NoErrors();
    }

    [Fact]
    public void ParkingButtonsRunTheirTweensAndCompleteTheLevel()
    {
        // Level 22's buy completes at 2 s, hides part 1 and leaves 7000 coins. Each level 9 button
        // below has its own completion time.
        Press(22, p => p.buy(), 2f);
        Assert.False(P(1).activeSelf);
        Assert.Equal("7000", Coins);
        Press(9, p => { p.animationStart(); Assert.True(p.particles[2].activeSelf); Assert.False(P(5).activeSelf); }, 7.5f);
        Assert.Equal(0.62f, P(4).transform.localPosition.y, 3);
        Assert.False(Object.FindObjectOfType<ParkingManager>().particles[0].activeSelf);
        Press(9, p => p.playAnimation(), 10f);
        Assert.Equal(0.62f, P(4).transform.localPosition.y, 3);
        Press(9, p => { p.btnforwater(); Assert.False(P(5).activeSelf); }, 15f);
        Assert.Equal(3.6f, P(6).transform.localPosition.y, 3);
        Assert.False(P(3).activeSelf || P(4).activeSelf);
        Press(9, p => p.fillWholeConcrete(), 14f);
        Assert.Equal(-0.6f, P(8).transform.localPosition.y, 3);
        Assert.Equal(0.56f, P(19).transform.localPosition.y, 3);
        Assert.Equal(115f, P(15).transform.localEulerAngles.z, 2);
        Assert.Equal(323f, P(17).transform.localEulerAngles.z, 2);
        Assert.False(P(10).activeSelf || P(11).activeSelf || P(12).activeSelf);
    }

    /// <summary>
    /// Completion must land within 0.15 s of done: with done 2, the level is still open at 1.85 s
    /// and complete at 2.15 s.
    /// </summary>
    static void Press(int level, Action<ParkingManager> press, float done)
    {
        press(Lot(level));
        Host.Run(done - 0.15f);
        Assert.False(Done);
        Host.Run(0.3f);
        Assert.True(Done);
        World.NoErrors();
    }

    [Fact]
    public void LevelOneStoryRunsFromUnloadingToTheLastParking()
    {
        Begin(1);
        animationScript unload = World.Make("Unloading", sv.transform, typeof(animationScript)).GetComponent<animationScript>();
        unload.obj = new GameObject[13];
        for (int i = 0; i < 13; i++)
        {
            unload.obj[i] = World.Make("Piece " + i, unload.transform);
        }
        ParkingManager first = Zone(P(2).transform, 1);
        // Unloading starts 1.1 s in. Piece 11 is destroyed between 8.8 and 9.1 s later, when piece
        // 12 appears and vehicle 0 is back at the first spawn.
        Host.Run(1.1f);
        unload.animation();
        Host.Run(8.8f);
        Assert.True(unload.obj[11] != null);
        Host.Run(0.3f);
        Assert.True(unload.obj[11] == null && unload.obj[12].activeSelf);
        Assert.Equal(321.245f, unload.obj[7].transform.localEulerAngles.y, 2);
        Assert.False(unload.obj[8].activeSelf || P(4).activeSelf);
        Assert.Equal(lm.playerSpawns[0].VehiclesSpawns[0].transform.position, sv.vehicles[0].transform.position);
        Assert.Equal("Field 0, page 1", mui.briefingText.text);

        // distructionScene mutes part 4, and 1.1 s later part 3 has a Rigidbody. The black screen
        // shows 18.3 s in and clears 2 s after that.
        lm.distructionScene();
        Assert.False(P(4).GetComponent<AudioSource>().enabled);
        Assert.True(P(16).activeSelf);
        Assert.Equal(0.1f, P(1).GetComponent<Rigidbody>().mass);
        Host.Run(1.1f);
        Assert.Equal(350.1f, P(5).transform.localEulerAngles.z, 2);
        Assert.True(P(3).GetComponent<Rigidbody>() != null && P(7).activeSelf);
        Assert.Equal("Dialog 0, line 0", mui.dialogText.text);
        Host.Run(17.2f);
        Assert.True(gm.BlackScreen.gameObject.activeSelf && P(8).activeSelf && sv.vehicles[1].activeSelf);
        Assert.False(P(7).activeSelf);
        Host.Run(2f);
        Assert.False(gm.BlackScreen.gameObject.activeSelf);
        Assert.Equal("Field 0, page 3", mui.briefingText.text);

        // With a 0.5 s delay, level1phase2 gives control to vehicle 1 with the RCC camera at
        // distance 12.
        lm.StartCoroutine(lm.level1phase2(0.5f));
        Host.Run(1.1f);
        Assert.True(P(2).activeSelf && sv.vehicles[1].GetComponent<RCC_CarControllerV3>().enabled && gm.RCCcamera.activeSelf);
        Assert.Equal(12f, Rcc.TPSDistance);
        Host.Run(2.1f);
        Assert.Equal(2, mui.currentPage);

        // The first zone lies under part 2. Parking there freezes vehicle 1, and within 0.6 s part
        // 2 is hidden and the free-look camera follows part 4.
        Drive(sv.vehicles[1], first);
        Assert.True(Frozen(sv.vehicles[1]) && gm.pleaseWaitScreen.activeSelf);
        Host.Run(0.6f);
        Assert.False(P(2).activeSelf || gm.RCCcamera.activeSelf);
        Assert.True(P(3).activeSelf);
        Assert.Same(P(4).transform, FreeTarget);
        Host.Run(7f);
        Assert.Equal(343.77f, P(4).transform.localEulerAngles.x, 1);
        Assert.Equal(86.13f, P(4).transform.localEulerAngles.y, 1);
        Assert.True(P(7).activeSelf);
        Assert.Equal(4, mui.currentPage);

        // Part 5 rises to 2.15 within 5.7 s, and 1.1 s later vehicle 2 is the RCC player car with
        // drag 0.8.
        lm.level1phase3fill();
        Assert.True(P(6).activeSelf);
        Host.Run(5.7f);
        Assert.Equal(2.15f, P(5).transform.localPosition.y, 3);
        Assert.True(gm.pleaseWaitScreen.activeSelf);
        Assert.False(P(6).activeSelf || P(7).activeSelf);
        Host.Run(1.1f);
        Assert.False(P(3).activeSelf);
        Assert.Same(sv.vehicles[2], Rcc.playerCar);
        Assert.True(sv.vehicles[2].activeSelf);
        Assert.Equal(0.8f, sv.vehicles[2].GetComponent<Rigidbody>().drag);
        Assert.Equal(3, mui.currentPage);

        // The player switches to the last vehicle; its zone (number 2) comes with it.
        lm.sc.SwitchVehicle();
        ParkingManager last = Zone(sv.transform, 2);
        Host.Run(2.1f);
        // After allowtrain, parking in the last zone completes the level, and blocker 1 is turned
        // to 90 degrees 0.5 s later.
        lm.allowtrain();
        Drive(sv.vehicles[2], last);
        Assert.True(Done);
        Green(last, true);
        Host.Run(0.5f);
        Assert.Equal(90f, lm.blocker[1].transform.localEulerAngles.z, 2);
        World.NoErrors();
    }

    [Fact]
    public void EntrancesSwitchToTheirFarmStageOnceAndTheFuelNeedleCompletesTheLevel()
    {
        Begin(9);
        foreach (int p in new[] { 2, 3, 5 })
        {
            P(p).SetActive(false);
        }
        Enterance[] gates = new Enterance[3];
        // Gates stand 100 apart along z, and petrolMan at 500, so the car touches one target at a
        // time. The fuel cap rides on the car.
        for (int lv = 1; lv <= 3; lv++)
        {
            gates[lv - 1] = World.Make("Gate " + lv, sv.transform, typeof(BoxCollider), typeof(Enterance)).GetComponent<Enterance>();
            gates[lv - 1].lv = lv;
            gates[lv - 1].transform.localPosition = new Vector3(0f, 0f, 100f * lv);
        }
        GameObject car = sv.vehicles[0];
        World.Make("Fuel Cap", car.transform, typeof(BoxCollider), typeof(enterance1));
        GameObject petrolMan = World.Make("petrolMan", sv.transform, typeof(BoxCollider));
        petrolMan.transform.localPosition = new Vector3(0f, 0f, 500f);
        Host.Run(1.1f);

        SwitchVehicle stage = lm.farmLevelsSV[5].Levels[1];
        // Gate 1 leads to stage 1 of farm set 5. The black screen and part 1 show at 2.9 s, the
        // stage's hidden items are set by 3.1 s, and the screen clears 2 s later. changevechicle
        // then hands control to the stage vehicle.
        Drive(car, gates[0]);
        Host.Run(2.9f);
        Assert.True(gm.BlackScreen.gameObject.activeSelf && P(1).activeSelf);
        Host.Run(0.2f);
        Assert.False(P(1).activeSelf || stage.vehicles[1].activeSelf || stage.VehiclesParts[7].activeSelf || Buttons);
        Assert.False(stage.VehiclesParts[6].GetComponent<MeshRenderer>().enabled);
        Assert.True(P(2).activeSelf && P(3).activeSelf);
        Host.Run(2f);
        Assert.False(gm.BlackScreen.gameObject.activeSelf);
        gates[0].changevechicle();
        Host.Run(1.1f);
        Assert.True(stage.gameObject.activeSelf && stage.arrow.activeSelf && Buttons && gm.RCCcamera.activeSelf);
        Assert.True(stage.vehicles[0].GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Equal(0.2f, stage.vehicles[0].GetComponent<Rigidbody>().drag);
        Assert.Same(stage.vehicles[0], Rcc.playerCar);
        Assert.Equal(10f, Rcc.TPSDistance);
        Assert.False(P(3).activeSelf);
        Host.Run(2f);
        Assert.Equal("Field 5, page 1", mui.briefingText.text);
        Assert.False(gm.BlackScreen.gameObject.activeSelf);

        for (int lv = 2; lv <= 3; lv++)
        {
            // Gate 2 opens farm set 3 and gate 3 opens farm set 2, both at stage 2 with camera
            // distance 16. Part 5 returns 3 s later only after gate 3.
            stage = lm.farmLevelsSV[lv == 2 ? 3 : 2].Levels[2];
            Drive(car, gates[lv - 1]);
            Host.Run(3.1f);
            Assert.True(stage.gameObject.activeSelf && stage.arrow.activeSelf);
            Assert.Same(stage.vehicles[0], Rcc.playerCar);
            Assert.Equal(16f, Rcc.TPSDistance);
            Assert.False(stage.VehiclesParts[lv == 2 ? 4 : 3].activeSelf || stage.VehiclesParts[lv == 2 ? 5 : 4].GetComponent<MeshRenderer>().enabled);
            Assert.False(P(5).activeSelf);
            Host.Run(3f);
            Assert.Equal(lv == 3, P(5).activeSelf);
            Assert.Equal("Field " + (lv == 2 ? 3 : 2) + ", page 2", mui.briefingText.text);
        }
        // Gate 1 a second time brings no black screen, because each gate switches only once.
        Drive(car, gates[0]);
        Host.Run(3.1f);
        Assert.False(gm.BlackScreen.gameObject.activeSelf);

        // The fuel needle sits between 0.1 and 7 degrees at 0.9 s, and the level completes by 1.3
        // s, unlocking level 10.
        Drive(car, petrolMan.transform);
        Assert.True(gm.pleaseWaitScreen.activeSelf);
        Host.Run(0.9f);
        Assert.Equal(105.942f, gm.freeLookCamera.GetComponent<FreeLookCam>().m_LookAngle);
        Assert.False(P(2).activeSelf || P(6).activeSelf);
        Assert.True(P(3).activeSelf);
        Assert.InRange(gm.FuelStick.transform.localEulerAngles.z, 0.1f, 7f);
        Assert.False(Done);
        Host.Run(0.4f);
        Assert.True(Done);
        Assert.Equal(10, Preferences.Instance.LevelUnlock);
        // Completed once: the closed screen stays closed.
        gm.levelCompleteScreen.SetActive(false);
        Host.Step();
        Assert.False(Done);
        World.NoErrors();
    }
}
