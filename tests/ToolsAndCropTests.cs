/*
 * Checks vehicle tools and crop jobs. Each test lays tagged spots in the level, steps the vehicle
 * so the tool passes over them one at a time, and reads the progress text, the spot state and the
 * unlock. Tool hangs a collider-carrying job off vehicles[0], Spots places the targets away from
 * the level's own content, Drive moves the tool onto each spot, and Complete checks the finish
 * screen and LevelUnlock together. The arm and plough tests call SwitchControl buttons instead and
 * compare local angles over time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsAndCropTests
{
    /// <summary>
    /// The GameManager is found afresh on each use, so a later scene load leaves no stale
    /// reference.
    /// </summary>
    static GameManager Gm => UnityEngine.Object.FindObjectOfType<GameManager>();

    // n tagged spots (box colliders) in a row inside the level root, apart from everything else.
    static GameObject[] Spots(SwitchVehicle level, string tag, int n, bool furrow = false)
    {
        GameObject[] spots = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            spots[i] = World.Make("Spot " + i, level.transform, typeof(BoxCollider), typeof(MeshRenderer));
            // Spot i sits at local (100 + 3i, 0, 100), so spot 2 is at x 106. Neighbours are 3
            // units apart, so only the spot under the tool is touched.
            spots[i].transform.localPosition = new Vector3(100f + 3f * i, 0f, 100f);
            spots[i].tag = tag;
            if (furrow)
            {
                // The furrow starts at zero scale so that a job which rescales it shows in the
                // assertions.
                World.Make("Furrow", spots[i].transform).transform.localScale = Vector3.zero;
            }
        }
        return spots;
    }

    // Drives the level's vehicle so that the tool lies over spots from..to-1, one fixed step each.
    static void Drive(SwitchVehicle level, Transform tool, GameObject[] spots, int from, int to)
    {
        for (int i = from; i < to; i++)
        {
            // Shifting the vehicle by the spot-minus-tool offset puts the tool exactly on the
            // spot, whatever its mounting offset. One step per spot lets each contact register
            // before the next move.
            level.vehicles[0].transform.position += spots[i].transform.position - tool.position;
            Host.Step();
        }
    }

    static GameObject Tool(SwitchVehicle level, params Type[] types)
    {
        GameObject tool = World.Make("Tool", level.vehicles[0].transform, types);
        tool.transform.localPosition = new Vector3(0f, 0f, -4f);
        return tool;
    }

    static void Angles(GameObject go, float x, float y, float z)
    {
        Vector3 e = go.transform.localEulerAngles;
        // C# % keeps the sign, so adding 540 before the second % makes the value non-negative, and
        // subtracting 180 centres the difference on 0. For example, 345 against -15 gives 360,
        // then 0, 540, 180 and 0, which is a match. Comparing 0 with 10 gives -10, then 530, 170
        // and -10, which is a miss.
        Func<float, float, bool> near = (a, b) => Math.Abs(((a - b) % 360f + 540f) % 360f - 180f) < 0.05f;
        Assert.True(near(e.x, x) && near(e.y, y) && near(e.z, z), go.name + ": " + e.x + ", " + e.y + ", " + e.z);
    }

    static void Complete(bool done, int level)
    {
        Assert.Equal(done, Gm.levelCompleteScreen.activeSelf);
        // An unfinished level leaves LevelUnlock at 1, and a finished one unlocks the next level.
        Assert.Equal(done ? level + 1 : 1, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void TractorArmLowersTo25WithParticlesAndRaisesToMinus15()
    {
        LevelManager lm = World.StartLevel(5);
        SwitchControl sc = lm.sc;
        SwitchVehicle sv = lm.sv[4];
        sc.tructorArmDown();
        Host.Run(0.3f);
        Assert.Same(sc.down, sc.arm.sprite);
        Assert.False(sc.arm.GetComponent<Animator>().enabled);
        // On level 5, lowering the arm pitches it to 25 degrees, shows the particles and disables
        // the collider on the arm's first child.
        Angles(sv.arm, 25f, 0f, 0f);
        Assert.True(sv.particle.activeSelf);
        Assert.False(sv.arm.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
        // After this up-then-down pair the expected state is raised: up sprite, animator on, pitch
        // -15 and particles hidden.
        sc.tructorArmUp();
        sc.tructorArmDown();
        Host.Run(0.3f);
        Assert.Same(sc.up, sc.arm.sprite);
        Assert.True(sc.arm.GetComponent<Animator>().enabled);
        Angles(sv.arm, -15f, 0f, 0f);
        Assert.False(sv.particle.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void PloughFoldsOutThenOpensItsBladesAndFoldsBack()
    {
        LevelManager lm = World.StartLevel(9);
        GameObject[] p = lm.sv[8].VehiclesParts;
        // Parts 7 and 8 are hidden first so that their activation during the fold-out can be seen.
        p[7].SetActive(false);
        p[8].SetActive(false);
        lm.sc.plowingarmrotate();
        // At 0.5 s only the button has changed. By 1.1 s parts 0 and 1 have turned to 272 and -272
        // degrees of yaw and parts 7 and 8 show. By 2.2 s parts 3 and 6 are at 53 and 40 degrees.
        Host.Run(0.5f);
        Assert.False(p[9].GetComponent<Animator>().enabled);
        Assert.Same(lm.sc.down, p[9].GetComponent<Image>().sprite);
        Assert.False(p[7].activeSelf);
        Host.Run(0.6f);
        Angles(p[0], 0f, 272f, 0f);
        Angles(p[1], 0f, -272f, 0f);
        Assert.True(p[7].activeSelf && p[8].activeSelf);
        Host.Run(1.1f);
        Angles(p[3], 0f, 53f, 0f);
        Angles(p[6], 0f, 40f, 0f);
        lm.sc.plowingarmrotate();
        // Folding back returns parts 0 and 1 to 180 degrees and hides parts 7 and 8. After a
        // further 1.1 s, parts 4 and 5 are back at zero.
        Host.Run(1.1f);
        Assert.True(p[9].GetComponent<Animator>().enabled);
        Assert.Same(lm.sc.up, p[9].GetComponent<Image>().sprite);
        Angles(p[0], 0f, 180f, 0f);
        Angles(p[1], 0f, 180f, 0f);
        Assert.False(p[7].activeSelf || p[8].activeSelf);
        Host.Run(1.1f);
        Angles(p[4], 0f, 0f, 0f);
        Angles(p[5], 0f, 0f, 0f);
        World.NoErrors();
    }

    [Fact]
    public void RollResetsZeroTheRollOfTheirPartsOnLevelsSevenAndEight()
    {
        LevelManager lm = World.StartLevel(7);
        GameObject part = lm.sv[6].VehiclesParts[0];
        part.transform.localEulerAngles = new Vector3(10f, 30f, 20f);
        lm.sc.level7cameraControll();
        Angles(part, 10f, 30f, 0f);
        World.NoErrors();

        lm = World.StartLevel(8);
        SwitchVehicle sv = lm.sv[7];
        Enterance gate = World.Make("Enterance", sv.transform, typeof(Enterance)).GetComponent<Enterance>();
        Host.Run(1.1f);
        sv.VehiclesParts[5].transform.localEulerAngles = new Vector3(10f, 30f, 20f);
        sv.level8Camera();
        Angles(sv.VehiclesParts[5], 0f, 30f, 0f);
        sv.VehiclesParts[3].transform.localEulerAngles = new Vector3(10f, 30f, 20f);
        gate.cameraHandler();
        Angles(sv.VehiclesParts[3], 10f, 30f, 0f);
        World.NoErrors();
    }

    [Fact]
    public void GrassMowingSpinsTheBladeAndCompletesOnThe180thSpot()
    {
        LevelManager lm = World.StartLevel(11);
        SwitchVehicle sv = lm.sv[10];
        GameObject mower = Tool(sv, typeof(BoxCollider), typeof(grassHandler));
        GameObject blade = World.Make("Blade", mower.transform);
        mower.GetComponent<grassHandler>().obj = blade;
        GameObject[] spots = Spots(sv, "grass", 180);
        Host.Run(0.1f);
        Assert.NotEqual(0f, blade.transform.localEulerAngles.x);
        Drive(sv, mower.transform, spots, 0, 179);
        // A mowed spot is retagged "Un" and deactivated, and the 180th spot is the one that
        // completes the level.
        Assert.Equal("Un", spots[0].tag);
        Assert.False(spots[0].activeSelf);
        Complete(false, 11);
        Drive(sv, mower.transform, spots, 179, 180);
        Complete(true, 11);
        World.NoErrors();
    }

    [Fact]
    public void GrassCuttingCountsToTheTotalThenStartsLevelEightPhaseTwo()
    {
        LevelManager lm = World.StartLevel(8);
        SwitchVehicle sv = lm.sv[7];
        GameManager gm = Gm;
        // Part 4 is hidden first so the phase-two switch that shows it can be seen.
        sv.VehiclesParts[4].SetActive(false);
        GameObject cutter = Tool(sv, typeof(BoxCollider), typeof(GrasscutHandler), typeof(ParticleSystem));
        GrasscutHandler cut = cutter.GetComponent<GrasscutHandler>();
        cut.harvest = cutter.GetComponent<ParticleSystem>();
        GameObject[] spots = Spots(sv, "GrassCut", cut.total);
        Host.Step();
        Drive(sv, cutter.transform, spots, 0, 337);
        // The hard-coded 337 and 338 take the total to be 338. 337 of 338 is 99.7 per cent and
        // shows as "99%", so the percentage is truncated, not rounded.
        Assert.Equal("99%", gm.ProgressText.text);
        Assert.False(gm.pleaseWaitScreen.activeSelf);
        Assert.True(spots[0] == null);
        Drive(sv, cutter.transform, spots, 337, 338);
        Assert.Equal("100%", gm.ProgressText.text);
        // Each cut spot emits twenty particles: 338 × 20.
        Assert.Equal(338 * 20, cut.harvest.particleCount);
        Assert.True(gm.pleaseWaitScreen.activeSelf);
        // The first 0.6 s after 100% brings in phase two: the RCC camera follows vehicles[1] at
        // distance 12 with its controller enabled. The next 0.6 s clears the please-wait screen
        // and shows the field 7 briefing, with the level still unfinished.
        Host.Run(0.6f);
        RCC_Camera rcc = gm.RCCcamera.GetComponent<RCC_Camera>();
        Assert.True(gm.RCCcamera.activeSelf && !gm.freeLookCamera.activeSelf);
        Assert.Same(sv.vehicles[1], rcc.playerCar);
        Assert.True(sv.vehicles[1].activeSelf);
        Assert.Equal(12f, rcc.TPSDistance);
        Assert.True(sv.vehicles[1].GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(gm.RCCbtn[0].GetComponent<Image>().enabled);
        Assert.False(sv.VehiclesParts[1].activeSelf || sv.VehiclesParts[13].activeSelf);
        Assert.True(sv.VehiclesParts[4].activeSelf && sv.VehiclesParts[14].activeSelf);
        Host.Run(0.6f);
        Assert.False(gm.pleaseWaitScreen.activeSelf);
        Assert.Equal("Field 7, page 1", UnityEngine.Object.FindObjectOfType<MissionUI>().briefingText.text);
        Assert.Equal(5500f, sv.vehicles[1].GetComponent<Rigidbody>().mass);
        Complete(false, 8);
        World.NoErrors();
    }

    [Fact]
    public void PloughingShowsProgressCountsASpotOnceAndCompletesAtTheTotal()
    {
        LevelManager lm = World.StartLevel(6);
        SwitchVehicle sv = lm.sv[5];
        GameObject plough = Tool(sv, typeof(BoxCollider), typeof(plowingoOrseeding));
        plowingoOrseeding job = plough.GetComponent<plowingoOrseeding>();
        job.v = new Vector3(1f, 2f, 1f);
        GameObject[] spots = Spots(sv, "Plowing", job.total, true);
        Host.Step();
        Drive(sv, plough.transform, spots, 0, 317);
        // Driving back over spot 0 must not count it again, so 317 of 318 still reads "99%".
        Drive(sv, plough.transform, spots, 0, 1);
        Assert.Equal("99%", Gm.ProgressText.text);
        Assert.False(spots[0].GetComponent<MeshRenderer>().enabled);
        // A ploughed spot hides its renderer, and its furrow child takes the job's v as its scale.
        Assert.Equal(job.v, spots[0].transform.GetChild(0).localScale);
        Complete(false, 6);
        Drive(sv, plough.transform, spots, 317, 318);
        Assert.Equal("100%", Gm.ProgressText.text);
        Complete(true, 6);
        World.NoErrors();
    }

    [Fact]
    public void SeedingArmSwitchesItsColliderAndCompletesOnTheTotalthSeed()
    {
        LevelManager lm = World.StartLevel(3);
        SwitchVehicle sv = lm.sv[2];
        sv.arm.name = "seeding";
        GameObject tool = sv.arm.transform.GetChild(0).gameObject;
        seeding job = tool.AddComponent<seeding>();
        job.v = new Vector3(1f, 2f, 1f);
        // The hard-coded 298 and 299 take the cast total to be 299.
        GameObject[] spots = Spots(sv, "Seeding", (int)job.total);
        lm.sc.tructorArmDown();
        Host.Run(0.3f);
        // On level 3, lowering the arm pitches it to 5 degrees and enables the tool's collider.
        Angles(sv.arm, 5f, 0f, 0f);
        Assert.True(tool.GetComponent<BoxCollider>().enabled);
        Drive(sv, tool.transform, spots, 0, 298);
        Assert.Equal("99%", Gm.ProgressText.text);
        Assert.Equal("Un", spots[0].tag);
        // A second press disables the collider, so passing spot 298 leaves its tag unchanged and
        // the level unfinished. A third press re-enables the collider, and the same spot then
        // completes the job.
        lm.sc.tructorArmDown();
        Host.Step();
        Assert.False(tool.GetComponent<BoxCollider>().enabled);
        Drive(sv, tool.transform, spots, 298, 299);
        Assert.Equal("Seeding", spots[298].tag);
        Complete(false, 3);
        lm.sc.tructorArmDown();
        Host.Run(0.3f);
        Drive(sv, tool.transform, spots, 298, 299);
        Assert.Equal("100%", Gm.ProgressText.text);
        Complete(true, 3);
        World.NoErrors();
    }
}
