/*
 * These tests exercise the loading handlers that finish a level's work. Each test builds the
 * objects a handler expects (slots, spots, hands, racks, a hole) under the level's SwitchVehicle,
 * and wires them into the handler's public fields. It then moves the vehicle so a tool collider
 * overlaps a tagged trigger and runs the host clock so timed steps complete. The checks cover
 * reparenting of loads onto vehicle parts, the time at which a hand-over or completion happens,
 * camera and controller switches, briefing text and LevelUnlock. The helpers build objects (At),
 * align a tool with a spot (Over), start a level (Level) and compare vectors within 1e-3 (Near).
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

public class LoadingWorkTests
{
    /// <summary>
    /// Both properties look the object up on every access, so after a new level starts they refer
    /// to the current scene's objects.
    /// </summary>
    static GameManager Gm { get { return Object.FindObjectOfType<GameManager>(); } }
    static string Brief { get { return Object.FindObjectOfType<MissionUI>().briefingText.text; } }

    // A tag gives the object a box collider: a trigger spot.
    static GameObject At(string name, Transform parent, Vector3 local, string tag = null, bool active = true, params Type[] types)
    {
        GameObject go = World.Make(name, parent, types);
        go.transform.localPosition = local;
        // Without a tag no collider is added, so untagged objects cannot trigger handlers through
        // their own collider.
        if (tag != null)
        {
            go.AddComponent<BoxCollider>();
            go.tag = tag;
        }
        // Activation comes last, so an object made inactive (such as every spot except the first)
        // is fully configured before a handler turns it on.
        go.SetActive(active);
        return go;
    }

    // Drives the vehicle so that its tool lies on the spot.
    static void Over(SwitchVehicle sv, Transform tool, Vector3 spot, float seconds)
    {
        // Moving the vehicle root by spot minus tool position brings the tool onto the spot,
        // provided the tool moves with the vehicle. For example, a tool at (5,0,2) and a spot at
        // (80,0,0) shift the vehicle by (75,0,-2).
        sv.vehicles[0].transform.position += spot - tool.position;
        Host.Run(seconds);
    }

    static SwitchVehicle Level(int n)
    {
        return World.StartLevel(n).sv[n - 1];
    }

    static void Near(Vector3 want, Vector3 got)
    {
        // The message shows both vectors, so a failure reports how far off the position was.
        Assert.True((want - got).magnitude < 1e-3f, want + " != " + got);
    }

    [Fact]
    public void TreesLoadOntoPartTwoThenTheLevel4VehicleTakesOver()
    {
        LevelManager lm = World.StartLevel(3);
        SwitchVehicle sv = lm.sv[2];
        TreePlacementHandler h = sv.vehicles[0].AddComponent<TreePlacementHandler>();
        // Thirteen of each: the switch check lags by one tree, so the thirteenth spot hands over.
        int n = 13;
        h.trees = new GameObject[n]; h.treesPick = new GameObject[n]; h.trrigers = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            // Trees stand at x 60, 10 apart. Their slots on part 2 are 0.5 apart, and the spots
            // are at x 80. Only the first spot is active, so each later spot must be activated by
            // the handler.
            h.trees[i] = At("Tree", sv.transform, new Vector3(60, 0, 10 * i));
            h.treesPick[i] = At("Tree Slot", sv.VehiclesParts[2].transform, new Vector3(0, 1, 0.5f * i));
            h.trrigers[i] = At("Tree Spot", sv.transform, new Vector3(80, 0, 10 * i), "tree", i == 0);
        }
        Host.Run(2.1f);
        // Level 4's farm vehicle set is what the tree level hands over to.
        SwitchVehicle farm = lm.farmLevelsSV[4].Levels[0];
        for (int i = 0; i < n; i++)
        {
            // Waiting 2 s before the last tree shows that twelve loaded trees do not yet hand
            // over.
            if (i == 12)
            {
                Host.Run(2f);
                Assert.False(farm.gameObject.activeSelf);
            }
            // Each visit must parent tree i to part 2 and place it at its slot within 0.7 s.
            Over(sv, sv.vehicles[0].transform, sv.transform.position + new Vector3(80, 0, 10 * i), 0.7f);
            Assert.Same(sv.VehiclesParts[2].transform, h.trees[i].transform.parent);
            Near(h.treesPick[i].transform.position, h.trees[i].transform.position);
        }
        Host.Run(2.1f);
        RCC_Camera rcc = Gm.RCCcamera.GetComponent<RCC_Camera>();
        Assert.True(farm.gameObject.activeSelf && farm.arrow.activeSelf && farm.vehicles[0].GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(Gm.RCCcamera.activeSelf && !Gm.freeLookCamera.activeSelf);
        Assert.Same(farm.vehicles[0], rcc.playerCar);
        // After the hand-over the RCC rig follows the farm vehicle at distance 16, and the farm's
        // arrow and controller are on.
        Assert.Equal(16f, rcc.TPSDistance);
        Host.Run(2f);
        // The black screen clears within a further 2 s, and the briefing shows field 4, page 0.
        Assert.False(Gm.BlackScreen.gameObject.activeSelf);
        Assert.Equal("Field 4, page 0", Brief);
        World.NoErrors();
    }

    [Fact]
    public void TreeTractorGrabsOnlyTheFirstTreeFrozenUntilTheArmSettles()
    {
        SwitchVehicle sv = Level(14);
        TreeTractorHandler.pick = 1; // static and never reset by the game: a fresh run starts at 1
        GameObject tractor = sv.vehicles[0];
        // The grab collider hangs under the arm at (0,-1,-4), so Over aligns it, not the tractor,
        // with the spot.
        TreeTractorHandler h = At("Grab", sv.arm.transform, new Vector3(0, -1, -4), null, true,
            typeof(BoxCollider), typeof(TreeTractorHandler)).GetComponent<TreeTractorHandler>();
        h.tractor = tractor; h.arm = sv.arm;
        GameObject[] p = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Hand 0 sits under the arm and the other five hands under hand 0, so they all move
            // with the arm.
            p[i] = At("Hand", i == 0 ? sv.arm.transform : p[0].transform, Vector3.zero);
        }
        h.hand = p[0]; h.hand1 = p[1]; h.hand2 = p[2]; h.downhand1 = p[3]; h.downhand2 = p[4]; h.downhand3 = p[5];
        h.tree1 = At("Log", sv.transform, new Vector3(70, 0, 0));
        GameObject first = At("Tree Spot", sv.transform, new Vector3(60, 0, 0), "tree");
        GameObject second = At("Tree Spot", sv.transform, new Vector3(60, 0, 20), "tree");
        Host.Run(0.1f);
        Rigidbody body = tractor.GetComponent<Rigidbody>();
        // Entering the first spot retags it "Un" and freezes the tractor's body while the arm
        // moves.
        Over(sv, h.transform, first.transform.position, 1.5f);
        Assert.Equal("Un", first.tag);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        // After 5 s the freeze is lifted, the arm rests at 30 degrees about x, and the log is
        // parented to the grab at a fixed offset.
        Host.Run(5f);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.Equal(30f, sv.arm.transform.localEulerAngles.x, 2);
        Assert.Same(h.transform, h.tree1.transform.parent);
        Near(new Vector3(-3.489999f, -3.475961f, -7.203013f), h.tree1.transform.localPosition);
        // The second spot is retagged too, but the arm does not move again and the body stays
        // unfrozen, so only one tree is grabbed.
        Over(sv, h.transform, second.transform.position, 1.5f);
        Assert.Equal("Un", second.tag);
        Assert.Equal(30f, sv.arm.transform.localEulerAngles.x, 2);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        World.NoErrors();
    }

    [Fact]
    public void WoodLoadsTwelvePiecesOntoPartFourThenCompletes()
    {
        SwitchVehicle sv = Level(9);
        woodenhandler h = sv.vehicles[0].AddComponent<woodenhandler>();
        h.speed = 0.3f;
        h.pick = new GameObject[12]; h.placing = new GameObject[12]; h.arrows = new GameObject[12]; h.trrigers = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            h.pick[i] = At("Wood Slot", sv.VehiclesParts[4].transform, new Vector3(0, 1, 0.3f * i));
            h.placing[i] = At("Wood", sv.transform, new Vector3(70, 0, 10 * i));
            // Each arrow floats 3 above its spot. Only the first arrow and spot start active.
            h.arrows[i] = At("Wood Arrow", sv.transform, new Vector3(80, 3, 10 * i), null, i == 0);
            h.trrigers[i] = At("Wood Spot", sv.transform, new Vector3(80, 0, 10 * i), "woodentrriger", i == 0);
        }
        Host.Run(0.6f);
        for (int i = 0; i < 12; i++)
        {
            if (i == 11)
            {
                // A 2.5 s wait before the last piece shows that eleven pieces do not complete the
                // level.
                Host.Run(2.5f);
                Assert.False(Gm.levelCompleteScreen.activeSelf);
            }
            Over(sv, sv.vehicles[0].transform, h.trrigers[i].transform.position, 0.4f);
            Assert.Same(sv.VehiclesParts[4].transform, h.placing[i].transform.parent);
            Near(h.pick[i].transform.position, h.placing[i].transform.position);
            // The i == 11 case short-circuits, so index 12 is never read. For every earlier piece
            // the next arrow and spot must now be active.
            Assert.True(i == 11 || h.arrows[i + 1].activeSelf && h.trrigers[i + 1].activeSelf);
        }
        // The complete screen appears between 1.5 s and 1.7 s after the twelfth piece, and
        // finishing level 9 unlocks level 10.
        Host.Run(1.5f);
        Assert.False(Gm.levelCompleteScreen.activeSelf);
        Host.Run(0.2f);
        Assert.True(Gm.levelCompleteScreen.activeSelf);
        Assert.Equal(10, Preferences.Instance.LevelUnlock);
        World.NoErrors();
    }

    static rackshandler Racks(string name, SwitchVehicle sv, int n)
    {
        // The handler sits at (40,0,0) with its rack 2 above. There are n shelves 0.5 apart, each
        // turned 90 degrees about y, and n boxes with Animators at x 30, 2 apart. Its camera is
        // the free-look rig's.
        rackshandler r = At(name, sv.transform, new Vector3(40, 0, 0), null, true, typeof(rackshandler)).GetComponent<rackshandler>();
        r.cam = Gm.freeLookCamera.GetComponent<Camera>();
        r.rack = At("Rack", r.transform, new Vector3(0, 2, 0));
        r.picks = new GameObject[n]; r.places = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            r.picks[i] = At("Shelf", r.rack.transform, new Vector3(1, 0.5f * i, 0));
            r.picks[i].transform.localRotation = Quaternion.Euler(0, 90, 0);
            r.places[i] = At("Box", sv.transform, new Vector3(30, 0, 2 * i), null, true, typeof(Animator));
        }
        return r;
    }

    [Fact]
    public void RacksFillEveryPlaceOnAClickThenStopAndPlaceItemsLoadsPartEight()
    {
        SwitchVehicle sv = Level(16);
        rackshandler racks = Racks("Racks", sv, 4);
        rackshandler items = Racks("Items", sv, 3);
        Host.Run(1.1f);
        // A single click must place all four boxes within 0.2 s. Each box is parented to the rack
        // at its shelf with yaw 90, and the camera's far clip is set to 50.
        racks.OnPointerClick(new PointerEventData());
        Host.Run(0.2f);
        Assert.Equal(50f, racks.cam.farClipPlane);
        for (int i = 0; i < 4; i++)
        {
            Assert.Same(racks.rack.transform, racks.places[i].transform.parent);
            Near(racks.picks[i].transform.position, racks.places[i].transform.position);
            Assert.Equal(90f, racks.places[i].transform.eulerAngles.y, 2);
        }
        // The chain has ended after the last place, so a second start moves nothing.
        racks.places[0].transform.position = Vector3.zero;
        racks.racksPlace();
        Host.Run(0.2f);
        Assert.Equal(Vector3.zero, racks.places[0].transform.position);

        // With arguments 3 and 1, after one step only box 0's Animator is enabled. After 2.1 s box
        // 0 is still under the vehicle set, while boxes 1 and 2 sit on part 8 at their shelves.
        items.placeItems(3, 1);
        Host.Step();
        Assert.True(items.places[0].GetComponent<Animator>().enabled);
        Assert.False(items.places[1].GetComponent<Animator>().enabled);
        Host.Run(2.1f);
        Assert.Same(sv.transform, items.places[0].transform.parent);
        for (int i = 1; i < 3; i++)
        {
            Assert.Same(sv.VehiclesParts[8].transform, items.places[i].transform.parent);
            Near(items.picks[i].transform.position, items.places[i].transform.position);
        }
        World.NoErrors();
    }

    [Fact]
    public void RacksKeepTheirParentOnLevel10()
    {
        SwitchVehicle sv = Level(10);
        rackshandler racks = Racks("Racks", sv, 2);
        Host.Run(1.1f);
        racks.racksPlace();
        Host.Run(0.2f);
        // On level 10 racksPlace moves the box to its shelf but leaves it parented to the vehicle
        // set.
        Assert.Same(sv.transform, racks.places[1].transform.parent);
        Near(racks.picks[1].transform.position, racks.places[1].transform.position);
        World.NoErrors();
    }

    [Fact]
    public void PickerTakesAPickObjectAndGetPickedSnapsIt()
    {
        SwitchVehicle sv = Level(11);
        ObjectsPicker picker = At("Picker", sv.arm.transform, new Vector3(0, -1, -4), null, true,
            typeof(BoxCollider), typeof(ObjectsPicker)).GetComponent<ObjectsPicker>();
        picker.pickerPosition = At("Hold", picker.transform, new Vector3(0, -0.3f, 0));
        // The hold point is turned 30 degrees about z, so the rock's z angle shows whether
        // getPicked copied the rotation.
        picker.pickerPosition.transform.localRotation = Quaternion.Euler(0, 0, 30);
        GameObject rock = At("Rock", sv.transform, new Vector3(60, 0, 0), "Pick", true, typeof(Rigidbody));
        Host.Run(1.1f);
        // 0.06 s of contact is enough to parent the rock to the hold point and hide part 8. The
        // rock is not yet turned.
        Over(sv, picker.transform, rock.transform.position, 0.06f);
        Assert.Same(picker.pickerPosition.transform, rock.transform.parent);
        Assert.False(sv.VehiclesParts[8].activeSelf);
        Assert.Equal(0f, rock.transform.eulerAngles.z, 2);
        picker.getPicked();
        Near(picker.pickerPosition.transform.position, rock.transform.position);
        Assert.Equal(30f, rock.transform.eulerAngles.z, 2);
        // One second later the rock's Rigidbody is gone and it sits at the hold point's origin.
        Host.Run(1f);
        Assert.Null(rock.GetComponent<Rigidbody>());
        Near(Vector3.zero, rock.transform.localPosition);
        World.NoErrors();
    }

    [Fact]
    public void StonesTurnTheHandDropTheStoneAndSwitchToTheRccVehicle()
    {
        SwitchVehicle sv = Level(8);
        stonesHandler h = At("Bucket", sv.arm.transform, new Vector3(0, -1, -4), null, true,
            typeof(BoxCollider), typeof(stonesHandler)).GetComponent<stonesHandler>();
        h.Hand = At("Hand", sv.arm.transform, Vector3.zero);
        GameObject stone = At("Stone", sv.transform, new Vector3(60, 0, 0), "Pick");
        Host.Run(1.6f);
        // Within 1.1 s the bucket's collider is disabled, the hand turns to 270 about z and the
        // stone gets a Rigidbody. Part 6 stays hidden and the RCC rig off.
        Over(sv, h.transform, stone.transform.position, 1.1f);
        Assert.False(h.GetComponent<BoxCollider>().enabled);
        Assert.Equal(270f, h.Hand.transform.localEulerAngles.z, 1);
        Assert.NotNull(stone.GetComponent<Rigidbody>());
        Assert.False(sv.VehiclesParts[6].activeSelf || Gm.RCCcamera.activeSelf);
        Host.Run(2.1f);
        // UnityEngine.Object's equality makes a destroyed stone compare equal to null.
        Assert.True(stone == null);
        RCC_Camera rcc = Gm.RCCcamera.GetComponent<RCC_Camera>();
        Assert.True(Gm.RCCcamera.activeSelf && !Gm.freeLookCamera.activeSelf && sv.vehicles[0].GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Same(sv.vehicles[0], rcc.playerCar);
        // After 2.1 s the RCC rig follows this vehicle at distance 14, the briefing moves to page
        // 1 and every excavator button is hidden.
        Assert.Equal(14f, rcc.TPSDistance);
        Assert.Equal("Field 7, page 1", Brief);
        Assert.All(Gm.EXBtnControlls, b => Assert.False(b.activeSelf));
        World.NoErrors();
    }

    // The hole and the excavator's "Hand" collider.
    static HoleFill Hole(SwitchVehicle sv, out Transform hand)
    {
        // The arm's collider is named "Hand", which the hole test relies on.
        hand = At("Hand", sv.arm.transform, new Vector3(0, -1, -4), null, true, typeof(BoxCollider)).transform;
        HoleFill hole = At("Hole", sv.transform, new Vector3(60, 0, 0), null, true, typeof(BoxCollider), typeof(HoleFill)).GetComponent<HoleFill>();
        hole.fillSand = At("Sand", hole.transform, new Vector3(0, -0.3f, 0));
        Host.Run(0.1f);
        return hole;
    }

    [Fact]
    public void HoleFillDropsSandWithTheArmOverTheHoleAndLevel2Completes()
    {
        SwitchVehicle sv = Level(2);
        HoleFill hole = Hole(sv, out Transform hand);
        Transform sand = hole.fillSand.transform;
        hole.FillSand();
        Host.Run(0.5f);
        // A fill before the hand is over the hole leaves the sand at its starting depth of -0.3.
        Assert.Equal(-0.3f, sand.localPosition.y, 3);
        Over(sv, hand, hole.transform.position, 0.1f);
        Assert.True(hole.areaFill);
        // Another arm collider and a stone pass through while the hand stays over the hole.
        foreach (string name in new[] { "Arm", "Stone" })
        {
            GameObject passing = At(name, hole.transform, Vector3.zero, null, true, typeof(BoxCollider));
            Host.Step();
            passing.transform.localPosition = new Vector3(0, 50, 0);
            Host.Step();
        }
        // The first fill sinks the sand to -0.85 and widens part 3 to 1.5. The second raises it to
        // -0.56 and narrows part 3 to 0.5.
        hole.FillSand();
        Host.Run(2.1f);
        Assert.Equal(-0.85f, sand.localPosition.y, 3);
        Assert.Equal(1.5f, sv.VehiclesParts[3].transform.localScale.x, 3);
        hole.FillSand();
        Host.Run(2.1f);
        Assert.Equal(-0.56f, sand.localPosition.y, 3);
        Assert.Equal(0.5f, sv.VehiclesParts[3].transform.localScale.x, 3);
        Assert.False(Gm.levelCompleteScreen.activeSelf);
        // Completion comes between 2.1 s and 3.1 s after the second fill, and it unlocks level 3.
        Host.Run(1f);
        Assert.True(Gm.levelCompleteScreen.activeSelf);
        Assert.Equal(3, Preferences.Instance.LevelUnlock);
        World.NoErrors();
    }

    [Fact]
    public void HoleFillElsewhereThanLevel2DoesNotComplete()
    {
        SwitchVehicle sv = Level(5);
        HoleFill hole = Hole(sv, out Transform hand);
        Over(sv, hand, hole.transform.position, 0.1f);
        hole.FillSand();
        Host.Run(0.1f);
        // Two fills 0.1 s apart still end at -0.56, yet nothing completes away from level 2.
        hole.FillSand();
        Host.Run(3.5f);
        Assert.Equal(-0.56f, hole.fillSand.transform.localPosition.y, 3);
        Assert.False(Gm.levelCompleteScreen.activeSelf);
        // Moving the hand 30 away along z clears areaFill.
        Over(sv, hand, hole.transform.position + new Vector3(0, 0, 30), 0.1f);
        Assert.False(hole.areaFill);
        World.NoErrors();
    }
}
