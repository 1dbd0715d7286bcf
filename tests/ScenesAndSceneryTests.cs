/*
 * Checks scene flow and scenery behaviours against simulated scenes and time. Each test starts
 * from World.Fresh(), builds objects with World.Make, advances with Host.Run or Host.Step,
 * asserts, and ends with World.NoErrors(). The tests cover the splash timer, traffic spawning,
 * wheels, colour signs and timers, the level-two outline, single-instance persistence across a
 * load, and key-driven sample scenes.
 */
using ControlFreak2;
using UnityEngine;
using Xunit;

public class ScenesAndSceneryTests
{
    [Fact]
    public void SplashStartsTheDialogAndLoadsTheMainMenuAfterThreeSeconds()
    {
        World.Fresh();
        // The flag is cleared first so the later assertion shows that the splash set it.
        LevelSelection.dialogDue = false;
        Host.LoadScene("Splash");
        // The 2.9 s and 3.1 s checkpoints bracket the three-second switch: the scene is still
        // Splash just before it and MainMenu just after.
        Host.Run(2.9f);
        Assert.True(LevelSelection.dialogDue);
        Assert.Equal("Splash", Host.ActiveScene);
        Host.Run(0.2f);
        Assert.Equal("MainMenu", Host.ActiveScene);
        World.NoErrors();
    }

    [Fact]
    public void TrafficSpawnsACarEveryTenSecondsThatDrivesAndIsRemovedAfterItsLife()
    {
        World.Fresh();
        GameObject car = Host.AsPrefab(World.Make("Car", null, typeof(TrafficMover)));
        TrafficCreater creater = World.Make("Traffic", null, typeof(TrafficCreater)).GetComponent<TrafficCreater>();
        creater.transform.position = new Vector3(10f, 0f, 0f);
        creater.cars.Add(car);
        Host.Run(2.9f);
        // Spawned cars are parented to the spawner, so its child count is the number of live cars:
        // none at 2.9 s, one at 3.1 s, two ten seconds later.
        Assert.Equal(0, creater.transform.childCount);
        Host.Run(0.2f);
        Assert.Equal(1, creater.transform.childCount);
        Transform first = creater.transform.GetChild(0);
        float z = first.position.z;
        Host.Run(1f);
        // In one second the car should move 5 units toward negative z and keep the spawner's x of
        // 10.
        Assert.Equal(z - 5f, first.position.z, 2);
        Assert.Equal(10f, first.position.x, 3);
        Host.Run(10f);
        Assert.Equal(2, creater.transform.childCount);
        Host.Run(35f);
        // By 49.1 s the first car, spawned near 3 s, has been destroyed; Unity's overloaded ==
        // makes a destroyed object compare equal to null.
        Assert.True(first == null);
        Assert.True(car != null);
        World.NoErrors();
    }

    [Fact]
    public void SceneryWheelsTurnColoursAlternateAndTimersDie()
    {
        World.Fresh();
        WheelMover wheel = World.Make("Wheel", null, typeof(WheelMover)).GetComponent<WheelMover>();
        wheel.Y = true;
        wheel.direction = -1f;
        animationColorScript colour = World.Make("Sign", null, typeof(MeshRenderer), typeof(animationColorScript)).GetComponent<animationColorScript>();
        DieTimer timer = World.Make("Debris", null, typeof(DieTimer)).GetComponent<DieTimer>();
        timer.SecondsToDie = 1f;
        Host.Run(0.06f);
        // With direction -1 the yaw turns backward and wraps, so -30 degrees reads as 330.
        Assert.Equal(330f, wheel.transform.localEulerAngles.y, 2);
        Host.Run(2f);
        Color c = colour.GetComponent<MeshRenderer>().material.color;
        // At about 2.06 s the sign is green and the one-second timer has destroyed its own object;
        // two seconds later the sign is red.
        Assert.True(c.g > 0.9f && c.r < 0.1f && c.b < 0.1f);
        Assert.True(timer == null);
        Host.Run(2f);
        c = colour.GetComponent<MeshRenderer>().material.color;
        Assert.True(c.r > 0.9f && c.g < 0.1f);
        World.NoErrors();
    }

    [Fact]
    public void SceneryOutlineShowsWhileTheHandStaysOnLevelTwo()
    {
        World.Fresh();
        Preferences.Instance.Level = 2;
        OutlineHandler outline = World.Make("Outline", null, typeof(BoxCollider), typeof(OutlineHandler)).GetComponent<OutlineHandler>();
        outline.obj1 = World.Make("Plain", null);
        outline.obj2 = World.Make("Lit", null);
        GameObject hand = World.Make("Hand", null, typeof(BoxCollider));
        hand.transform.position = new Vector3(50f, 0f, 0f);
        // The hand starts 50 units away so it doesn't overlap the outline box. Moving it to the
        // origin swaps which of obj1 and obj2 is active, and moving it away swaps them back.
        Host.Run(0.1f);
        Assert.True(outline.obj1.activeSelf);
        Assert.False(outline.obj2.activeSelf);
        hand.transform.position = Vector3.zero;
        Host.Run(0.1f);
        Assert.False(outline.obj1.activeSelf);
        Assert.True(outline.obj2.activeSelf);
        hand.transform.position = new Vector3(50f, 0f, 0f);
        Host.Run(0.1f);
        Assert.True(outline.obj1.activeSelf);
        Assert.False(outline.obj2.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void SceneryOnlyTheFirstDontDestroyOnLoadObjectOutlivesASceneLoad()
    {
        World.Fresh();
        GameObject first = World.Make("Music", null, typeof(DontDestroyOnLoad));
        GameObject second = World.Make("Music again", null, typeof(DontDestroyOnLoad));
        World.Make("Trolly", null, typeof(TrollyMovement));
        // A single step is enough for the second copy to remove itself, leaving the first to
        // outlive the load.
        Host.Step();
        Assert.True(second == null);
        Host.LoadScene("MainMenu");
        Assert.True(first != null);
        World.NoErrors();
    }

    [Fact]
    public void RopeSampleKeysLoadTheSampleScenesAndTheirHelpIsDrawn()
    {
        World.Fresh();
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            // Sample i gets build index i. Even indices hold a LogicLamp and odd ones a
            // LogicSimpleRopes, so Sample 0 shows the lamp help and Sample 3 the simple-rope help.
            Host.RegisterScene("Sample " + i, i, () =>
            {
                World.Make("Logic", null, typeof(LogicGlobal), index % 2 == 0 ? typeof(LogicLamp) : typeof(LogicSimpleRopes));
            });
        }
        Host.LoadScene("Sample 0");
        Host.Step();
        Assert.Equal("Press 1-4 to select different sample scenes", Host.GuiLabels[0]);
        Assert.Contains("Lamp rope physics test (procedural rope linked to a dynamic object)", Host.GuiLabels);
        // Keys are one-based against zero-based scenes: key 4 loads Sample 3 and key 2 loads
        // Sample 1.
        CF2Input.PressKey(KeyCode.Alpha4);
        Host.Step();
        Assert.Equal("Sample 3", Host.ActiveScene);
        Host.Step();
        Assert.Contains("Simple persistent rope test (procedural rope and linkedobjects rope)", Host.GuiLabels);
        CF2Input.PressKey(KeyCode.Alpha2);
        Host.Step();
        Assert.Equal("Sample 1", Host.ActiveScene);
        World.NoErrors();
    }
}
