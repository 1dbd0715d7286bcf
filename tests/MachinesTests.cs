/*
 * Tests the game's machines inside a started level: the excavator, the mixer hole, smart parking,
 * the mobile cranes, the rope winch and the fork lift. Each test builds the objects it needs with
 * World.Make, drives them through CF2Input axes, trigger contacts or direct button calls, and
 * advances time with Host.Run. It then checks transforms, states and UI, and ends with
 * World.NoErrors. Axes and Near pair a names or wanted-values array with a params list by index,
 * and A turns Euler angles into signed degrees so they can be compared with negative limits.
 */
using System;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

public class MachinesTests
{
    /// <summary>
    /// Same as World.Make but also sets the local position, so piles, holes and seats start apart
    /// and only touch when a test moves one onto another.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z, params Type[] types)
    {
        GameObject go = World.Make(name, parent, types);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Transform Child(string name, Transform parent)
    {
        return World.Make(name, parent).transform;
    }

    /// <summary>
    /// Maps a 0–360 Euler angle to a signed one: 350 becomes -10, 10 stays 10, and 180 stays 180.
    /// </summary>
    static float A(float a)
    {
        return a > 180f ? a - 360f : a;
    }

    /// <summary>
    /// Puts go on spot's world position, then runs 0.06 s so the caller's next checks see the
    /// result of the contact.
    /// </summary>
    static void MoveTo(GameObject go, GameObject spot)
    {
        go.transform.position = spot.transform.position;
        Host.Run(0.06f);
    }

    /// <summary>
    /// Nests Body, LBow, Arm and Hand in that order, so each part turns with the parts above it,
    /// and limits every joint to ±30 degrees. The excavator is also linked to its ExControlls. The
    /// sand mesh, gravel mesh and sand effect hang under Hand and start hidden, so a test can see
    /// when a contact turns them on.
    /// </summary>
    static ExcavatorControl Excavator(Transform root)
    {
        GameObject go = Make("Excavator", root, 0f, 0f, 60f, typeof(ExcavatorControl), typeof(ExControlls));
        ExcavatorControl ex = go.GetComponent<ExcavatorControl>();
        go.GetComponent<ExControlls>().ex = ex;
        ex.body = Child("Body", go.transform);
        ex.LBow = Child("LBow", ex.body);
        ex.Arm = Child("Arm", ex.LBow);
        ex.Hand = Child("Hand", ex.Arm);
        ex.minBody = ex.minLBow = ex.minArm = ex.minHand = -30f;
        ex.maxBody = ex.maxLBow = ex.maxArm = ex.maxHand = 30f;
        ex.SandMesh = Child("Sand Mesh", ex.Hand).gameObject;
        ex.gravelMesh = Child("Gravel Mesh", ex.Hand).gameObject;
        ex.sandEffect = Child("Sand Effect", ex.Hand).gameObject;
        ex.SandMesh.SetActive(false);
        ex.gravelMesh.SetActive(false);
        ex.sandEffect.SetActive(false);
        return ex;
    }

    /// <summary>
    /// The values list needs at least as many entries as names.
    /// </summary>
    static void Axes(string[] names, params float[] values)
    {
        for (int i = 0; i < names.Length; i++)
        {
            CF2Input.SetAxis(names[i], values[i]);
        }
    }

    /// <summary>
    /// Only the first want.Length entries of now are checked.
    /// </summary>
    static void Near(float[] want, float tolerance, params float[] now)
    {
        for (int i = 0; i < want.Length; i++)
        {
            Assert.InRange(now[i], want[i] - tolerance, want[i] + tolerance);
        }
    }

    /// <summary>
    /// Body and Arm maxima are lowered to 10 so one second of travel reaches them. Axis values
    /// beyond 0.9 (0.95 counts) give a state of ±1, and 0.9 gives 0. Every axis except ExBodyLR
    /// gives the opposite sign. The expected angles imply about 20 degrees a second: LBow reaches
    /// -19.8 after 1 s, and in the next 0.5 s the body goes from 10.2 back to 0.6 while the arm,
    /// now on axis 0.5, holds.
    /// </summary>
    [Fact]
    public void ExcavatorAxesPastNinetyPercentTurnItsPartsWithinTheirLimits()
    {
        LevelManager lm = World.StartLevel(2);
        ExcavatorControl ex = Excavator(lm.Levels[1].transform);
        ex.maxBody = ex.maxArm = 10f;
        string[] axes = { "ExBodyLR", "EXBodyU&D", "EXinnerBodyU&D", "ExInnerBodyLR" };
        Axes(axes, 1f, 0.95f, -1f, 0.9f);
        Host.Run(1f);
        Assert.Equal(new[] { 1, -1, 1, 0 }, new[] { ex.StateBody, ex.StateLBow, ex.StateArm, ex.StateHand });
        Near(new[] { 10.2f, -19.8f, 10.2f, 0f }, 0.3f, A(ex.body.localEulerAngles.y), A(ex.LBow.localEulerAngles.x),
            A(ex.Arm.localEulerAngles.x), A(ex.Hand.localEulerAngles.x));
        Axes(axes, -0.95f, -1f, 0.5f, -1f);
        Host.Run(0.5f);
        Assert.Equal(new[] { -1, 1, 0, 1 }, new[] { ex.StateBody, ex.StateLBow, ex.StateArm, ex.StateHand });
        Near(new[] { 0.6f, -10.6f, 10.2f, 9.6f }, 0.3f, A(ex.body.localEulerAngles.y), A(ex.LBow.localEulerAngles.x),
            A(ex.Arm.localEulerAngles.x), A(ex.Hand.localEulerAngles.x));
        World.NoErrors();
    }

    /// <summary>
    /// Sand goes in first. Part 3 is hidden beforehand so its return shows the sand step. A stone
    /// carried into the hole and back out leaves getArea true. Once sand is in, the sand pile no
    /// longer loads the hand. Gravel then sets conC and SpeacialCheck, shows the first mixer button
    /// and hides the excavator and RCC buttons.
    /// </summary>
    [Fact]
    public void MixerTakesSandThenGravelFromTheHandAndStartsTheMixerStage()
    {
        LevelManager lm = World.StartLevel(6);
        Transform root = lm.Levels[5].transform;
        SwitchVehicle sv = lm.sv[5];
        ExcavatorControl ex = Excavator(root);
        GameObject hand = ex.Hand.gameObject;
        hand.AddComponent<BoxCollider>();
        hand.AddComponent<SandGravelHandler>();
        GameObject sand = Make("Sand Pile", root, 100f, 0f, 0f, typeof(BoxCollider));
        sand.tag = "Sand";
        GameObject gravel = Make("Gravel Pile", root, 100f, 0f, 20f, typeof(BoxCollider));
        gravel.tag = "Gravel";
        GameObject hole = Make("Mixer Hole", root, 100f, 0f, 40f, typeof(BoxCollider), typeof(MixerHoleFillerClass));
        MixerHoleFillerClass mixer = hole.GetComponent<MixerHoleFillerClass>();
        mixer.sandAnimation = Child("Sand Arrow", root).gameObject;
        mixer.gravelAnimation = Child("Gravel Arrow", root).gameObject;
        GameManager gm = Object.FindObjectOfType<GameManager>();
        MissionUI mui = Object.FindObjectOfType<MissionUI>();
        sv.VehiclesParts[3].SetActive(false);
        Host.Run(2.1f);
        MoveTo(hand, sand);
        Assert.True(ex.SandMesh.activeSelf && ex.sandEffect.activeSelf);
        MoveTo(hand, hole);
        Assert.True(mixer.sandC);
        GameObject stone = Make("Stone", root, 100f, 0f, 60f, typeof(BoxCollider));
        MoveTo(stone, hole);
        MoveTo(stone, sand);
        Assert.True(mixer.getArea());
        Assert.False(ex.SandMesh.activeSelf || ex.sandEffect.activeSelf || mixer.sandAnimation.activeSelf);
        Assert.True(sv.VehiclesParts[3].activeSelf);
        MoveTo(hand, sand);
        Assert.False(ex.SandMesh.activeSelf || mixer.getArea());
        MoveTo(hand, gravel);
        Assert.True(ex.gravelMesh.activeSelf);
        MoveTo(hand, hole);
        Assert.True(mixer.conC && mixer.SpeacialCheck);
        Assert.False(ex.gravelMesh.activeSelf || mixer.gravelAnimation.activeSelf);
        Assert.True(gm.mixerBtns[0].activeSelf);
        Assert.All(gm.EXBtnControlls, b => Assert.False(b.activeSelf));
        Assert.All(gm.RCCbtn, b => Assert.False(b.GetComponent<Image>().enabled));
        // Of parts 6 to 13, only 6, 7, 8 and 13 are expected active.
        for (int p = 6; p < 14; p++)
        {
            Assert.Equal(p < 9 || p == 13, sv.VehiclesParts[p].activeSelf);
        }
        Assert.Equal("Field 5, page 2", mui.briefingText.text);
        MoveTo(hand, gravel);
        Assert.False(ex.gravelMesh.activeSelf);
        // About 2 s after the gravel step vehicle 0 is hidden, and part 3 goes one second later.
        Host.Run(2f);
        Assert.False(sv.vehicles[0].activeSelf);
        Host.Run(1f);
        Assert.False(sv.VehiclesParts[3].activeSelf);
        World.NoErrors();
    }

    /// <summary>
    /// Places count handlers 10 apart along z at x 60, each with a Platform child and upHeight 2.
    /// The trigger is added last, and one step runs before the caller presses anything.
    /// </summary>
    static smartTrriger Smart(int level, int count, out SmartParkingHandler[] s)
    {
        Transform root = World.StartLevel(level).Levels[level - 1].transform;
        s = new SmartParkingHandler[count];
        for (int i = 0; i < count; i++)
        {
            s[i] = Make("Smart Parking " + i, root, 60f, 0f, 10f * i, typeof(SmartParkingHandler)).GetComponent<SmartParkingHandler>();
            s[i].platform = Child("Platform", s[i].transform);
            s[i].upHeight = 2f;
        }
        smartTrriger trigger = World.Make("Smart Button", root, typeof(smartTrriger)).GetComponent<smartTrriger>();
        Host.Step();
        return trigger;
    }

    /// <summary>
    /// The platforms rise about 1 per second: near 1 after a 1 s hold and near 1.5 after 0.5 s of
    /// rehold. After 0.6 s more each one sits exactly at upHeight 2 with animationBool cleared, so
    /// the rise is clamped at the top.
    /// </summary>
    [Fact]
    public void SmartParkingHoldStopAndReholdDriveEveryHandler()
    {
        SmartParkingHandler[] s;
        smartTrriger trigger = Smart(7, 9, out s);
        trigger.hold();
        Assert.True(trigger.allow);
        Host.Run(1f);
        trigger.stop();
        Host.Run(0.5f);
        Assert.All(s, h => Assert.InRange(h.platform.localPosition.y, 0.9f, 1.1f));
        Assert.All(s, h => Assert.True(h.stop && h.animationBool));
        trigger.rehold();
        Host.Run(0.5f);
        Assert.All(s, h => Assert.InRange(h.platform.localPosition.y, 1.4f, 1.6f));
        Host.Run(0.6f);
        Assert.All(s, h => Assert.True(h.platform.localPosition.y == 2f && !h.animationBool));
        World.NoErrors();
    }

    /// <summary>
    /// With handler 7 already running, hold is refused, and it is still refused 2.1 s later. Only
    /// after stop does hold set allow and start handler 0. Level 9 throws NullReferenceException,
    /// and level 8 with seven handlers throws IndexOutOfRangeException.
    /// </summary>
    [Fact]
    public void SmartParkingHoldWaitsWhileOneRunsNeedsEightAndOnlyLevels7_8_10FindTheHandlers()
    {
        SmartParkingHandler[] s;
        smartTrriger trigger = Smart(10, 8, out s);
        s[7].startMachine();
        trigger.hold();
        Assert.False(trigger.allow || s[0].animationBool);
        Host.Run(2.1f);
        trigger.hold();
        Assert.False(trigger.allow);
        trigger.stop();
        trigger.hold();
        Assert.True(trigger.allow && s[0].animationBool);
        World.NoErrors();
        trigger = Smart(9, 8, out s);
        Assert.Throws<NullReferenceException>(() => trigger.hold());
        trigger = Smart(8, 7, out s);
        Assert.Throws<IndexOutOfRangeException>(() => trigger.hold());
    }

    /// <summary>
    /// Two controllers on one object read separate axes. After 0.6 s at full axis the body turns
    /// about 12 degrees and the bow stops at its maximum of 10. arm2 stops at maxArmEx -1 with arm3
    /// at half that, and the rope grows to 1.2 at speed 2. Then at 0.99 every part holds, while the
    /// rope axis, now fully the other way, shortens the rope from 1.2 to 0.4.
    /// </summary>
    [Fact]
    public void MobileCranesMoveBodyBowArmsAndRopeOnlyAtFullAxis()
    {
        LevelManager lm = World.StartLevel(10);
        GameObject go = Make("Crane", lm.Levels[9].transform, 0f, 0f, 60f, typeof(MobileCrane), typeof(UltimateRope),
            typeof(normalMobileCraneControlls), typeof(MobileCraneControlls));
        MobileCrane mc = go.GetComponent<MobileCrane>();
        normalMobileCraneControlls nc = go.GetComponent<normalMobileCraneControlls>();
        go.GetComponent<MobileCraneControlls>().mc = mc;
        mc.body = Child("Body", go.transform);
        mc.lBow = Child("Bow", mc.body);
        mc.arm2 = Child("Arm 2", mc.lBow);
        mc.arm3 = Child("Arm 3", mc.arm2);
        mc.minBody = mc.minLBow = nc.minBody = -30f;
        mc.maxBody = nc.maxBody = 30f;
        mc.maxLBow = 10f;
        mc.maxArmEx = -1f;
        mc.Rope = go.GetComponent<UltimateRope>();
        mc.RopeExtensionSpeed = 2f;
        mc.bodycontroll = "CraneL&R";
        mc.LBowRotation = "CraneU&D";
        mc.ArmEx = "CraneArm";
        mc.ropecontroll = "CraneRope";
        nc.body = Child("Normal Body", go.transform);
        nc.arm2 = Child("Normal Arm 2", nc.body);
        nc.arm3 = Child("Normal Arm 3", nc.arm2);
        nc.minArmEx = 0.2f;
        nc.bodycontroll = "NormalL&R";
        nc.ArmEx = "NormalArm";
        string[] axes = { "CraneL&R", "CraneU&D", "CraneArm", "CraneRope", "NormalL&R", "NormalArm" };
        Axes(axes, 1f, 1f, 1f, -1f, -1f, 1f);
        Host.Run(0.6f);
        float[] now = { A(mc.body.localEulerAngles.y), A(mc.lBow.localEulerAngles.x), mc.arm2.localPosition.z, mc.arm3.localPosition.z,
            mc.Rope.m_fCurrentExtension, A(nc.body.localEulerAngles.y), nc.arm3.localPosition.y, nc.arm2.localPosition.y };
        float[] want = { 12f, 10f, -1f, -0.5f, 1.2f, -12f, 0.2f, 0.1f };
        for (int i = 0; i < want.Length; i++)
        {
            // Any value may fall up to 0.06 short, but above the target the first six allow 0.42
            // and the two normal-arm positions only 0.02.
            Assert.InRange(now[i], want[i] - 0.06f, want[i] + (i > 5 ? 0.02f : 0.42f));
        }
        Axes(axes, 0.99f, 0.99f, 0.99f, 1f, -0.99f, 0.99f);
        Host.Run(0.4f);
        Near(new[] { now[0], now[3], now[5], now[7], 0.4f }, 0.005f, A(mc.body.localEulerAngles.y), mc.arm3.localPosition.z,
            A(nc.body.localEulerAngles.y), nc.arm2.localPosition.y, mc.Rope.m_fCurrentExtension);
        World.NoErrors();
    }

    /// <summary>
    /// At speed 2 the rope reaches 2 after 1 s of down and keeps that length while nothing is held.
    /// The up button shortens it to 1 in 0.5 s and leaves it exactly 0 after 1.5 s. The link under
    /// the game manager's rope keeps layer 0 while the button is held and gets layer 9 on release.
    /// </summary>
    [Fact]
    public void RopeWinchButtonsExtendAndShortenTheRopeWithItsSoundAndSetTheRopeLayer()
    {
        LevelManager lm = World.StartLevel(10);
        GameObject go = Make("Winch", lm.Levels[9].transform, 0f, 0f, 60f, typeof(UltimateRope), typeof(LogicRopeWithCoil));
        LogicRopeWithCoil winch = go.GetComponent<LogicRopeWithCoil>();
        UltimateRope rope = winch.Rope = go.GetComponent<UltimateRope>();
        winch.RopeExtensionSpeed = 2f;
        winch.clipRope = AudioClip.Create("Rope", 44100, 1, 44100, false);
        GameObject link = World.Make("New Link", Object.FindObjectOfType<GameManager>().rope.transform);
        Host.Step();
        // The AudioSource is read after a step, since the test never adds one itself.
        AudioSource sound = go.GetComponent<AudioSource>();
        winch.OnDown_Down();
        Assert.True(sound.isPlaying);
        Host.Run(0.06f);
        Assert.Equal(0, link.layer);
        Host.Run(0.94f);
        winch.OnDown_Up();
        Assert.Equal(9, link.layer);
        Assert.InRange(rope.m_fCurrentExtension, 1.95f, 2.05f);
        Host.Run(0.5f);
        Assert.InRange(rope.m_fCurrentExtension, 1.95f, 2.05f);
        winch.OnUP_Down();
        Host.Run(0.5f);
        Assert.InRange(rope.m_fCurrentExtension, 0.95f, 1.05f);
        Host.Run(1f);
        winch.OnUp_Up();
        Assert.Equal(0f, rope.m_fCurrentExtension);
        World.NoErrors();
    }

    /// <summary>
    /// Driving vehicle 0 onto the lift hides parts 4 and 5, sets camera closest distance 20 and
    /// drag 1, and shows the lift controls. Each body dropped on its seat is parented to it,
    /// lowered to -0.26 for the first seat or -0.32 for the second, and turned to 90 degrees. The
    /// briefing moves on only after the second body.
    /// </summary>
    [Fact]
    public void LiftTakesTheVehicleMovesWithItsButtonsAndSeatsTheBodies()
    {
        LevelManager lm = World.StartLevel(8);
        Transform root = lm.Levels[7].transform;
        SwitchVehicle sv = lm.sv[7];
        GameManager gm = Object.FindObjectOfType<GameManager>();
        MissionUI mui = Object.FindObjectOfType<MissionUI>();
        GameObject lift = Make("Fork Lift", root, 50f, 0.5f, 0f, typeof(BoxCollider), typeof(LiftScript));
        LiftScript ls = lift.GetComponent<LiftScript>();
        ls.FortLiftPart = Make("Fork", lift.transform, 0f, 0.2244507f, 0f);
        GameObject[] bodies = new GameObject[2];
        LiftChild[] seats = new LiftChild[2];
        for (int i = 0; i < 2; i++)
        {
            seats[i] = Make("Seat " + i, root, 80f, 0f, 20f * i, typeof(BoxCollider), typeof(LiftChild)).GetComponent<LiftChild>();
            seats[i].id = i + 1;
            bodies[i] = Make("Body " + i, root, 80f, 0f, 20f * i + 10f, typeof(BoxCollider));
            bodies[i].tag = "PlacingBody";
        }
        Host.Run(2.1f);
        MoveTo(sv.vehicles[0], lift);
        Assert.False(sv.VehiclesParts[4].activeSelf || sv.VehiclesParts[5].activeSelf);
        Assert.Equal(20f, gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance);
        Assert.Equal(1f, sv.vehicles[0].GetComponent<Rigidbody>().drag);
        Assert.True(gm.lift.activeSelf);
        Assert.Equal("Field 7, page 1", mui.briefingText.text);
        for (int i = 0; i < 2; i++)
        {
            MoveTo(bodies[i], seats[i].gameObject);
            Host.Run(1f);
            Assert.Same(seats[i].transform, bodies[i].transform.parent);
            Assert.Equal(i == 0 ? -0.26f : -0.32f, bodies[i].transform.localPosition.y, 3);
            Assert.Equal(90f, bodies[i].transform.localEulerAngles.y, 2);
            Assert.Equal(i == 0 ? "Field 7, page 1" : "Field 2, page 5", mui.briefingText.text);
        }
        Assert.False(sv.placingAnimation[0].activeSelf || sv.placingAnimation[1].activeSelf);
        Assert.True(sv.PickAnimation[0].activeSelf && sv.PickAnimation[1].activeSelf);
        // The toggle buttons are each pressed twice, moving up then back down, before the explicit
        // up and down buttons. Only the explicit ones (indices 2, 3, 6 and 7) start liftAudio. The
        // lift gets 5.1 s per move and the fork 2.1 s.
        Action[] buttons = { ls.LiftUPDown, ls.LiftUPDown, ls.LiftUp, ls.LiftDown, ls.LifpartUPDOWN, ls.LifpartUPDOWN, ls.liftPartUp, ls.liftPartDown };
        float[] heights = { 7.75f, 0.5f, 7.75f, 0.5f, 2.6f, 0.2244507f, 2.6f, 0.2244507f };
        for (int i = 0; i < buttons.Length; i++)
        {
            gm.liftAudio.Stop();
            buttons[i]();
            Assert.Equal(i == 2 || i == 3 || i > 5, gm.liftAudio.isPlaying);
            Host.Run(i < 4 ? 5.1f : 2.1f);
            Assert.Equal(heights[i], (i < 4 ? lift : ls.FortLiftPart).transform.localPosition.y, 3);
        }
        World.NoErrors();
    }
}
