/*
 * Checks watering, spraying, harvesting, road and garbage cleaning, and wheat rolling. Start
 * caches a level's LevelManager, GameManager and SwitchVehicle. Tool, or an existing arm child,
 * carries the job's script, Row lays tagged spots ahead of it, and Drive steps the vehicle over
 * them. Tests check the progress text one spot short of the total and completion at the total,
 * plus the changed look of a spot. The sprinkler test calls OnParticleCollision directly instead
 * of driving.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WateringAndCleaningTests
{
    LevelManager lm;
    GameManager gm;
    SwitchVehicle sv;

    void Start(int level)
    {
        lm = World.StartLevel(level);
        gm = UnityEngine.Object.FindObjectOfType<GameManager>();
        // Levels are one-based and sv is zero-based, so level 6 uses sv[5].
        sv = lm.sv[level - 1];
    }

    Transform Vehicle { get { return sv.vehicles[0].transform; } }

    // A tool on the vehicle: its own collider, the job's script, 3 m ahead of the vehicle.
    T Tool<T>(Transform parent = null) where T : Component
    {
        GameObject tool = World.Make(typeof(T).Name, parent ?? Vehicle, typeof(BoxCollider), typeof(T));
        // The tool is placed by world position, 3 m ahead in z, so the offset holds whatever the
        // parent is; the parent defaults to the vehicle.
        tool.transform.position = Vehicle.position + new Vector3(0f, 0f, 3f);
        return tool.GetComponent<T>();
    }

    // n tagged spots in the level, in a row 2 m apart ahead of the tool, each with an inactive child
    // (the cleared look).
    GameObject[] Row(Component tool, string tag, int n, params Type[] c)
    {
        GameObject[] spots = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            spots[i] = World.Make(tag + " " + i, sv.transform, c);
            spots[i].tag = tag;
            // Spot i is 2(i + 1) m ahead of the tool: spot 0 at 2 m, spot 1 at 4 m. Drive moves 2
            // m a step, so after k steps forward the tool sits on spot k - 1.
            spots[i].transform.position = tool.transform.position + new Vector3(0f, 0f, 2f * (i + 1));
            // The look child is created first, so a child added later, such as a harvesting piece,
            // sits at index 1.
            World.Make("Look", spots[i].transform).SetActive(false);
        }
        return spots;
    }

    // Drives the vehicle 2 m a fixed step (one spot), backwards for negative steps.
    void Drive(int steps)
    {
        for (int i = 0; i < Math.Abs(steps); i++)
        {
            // Math.Sign gives the direction and Math.Abs the count, so Drive(-1) backs up one spot
            // and Drive(0) does nothing.
            Vehicle.position += new Vector3(0f, 0f, 2f * Math.Sign(steps));
            Host.Step();
        }
    }

    void AssertComplete(bool complete, int level)
    {
        Assert.Equal(complete, gm.levelCompleteScreen.activeSelf);
        Assert.Equal(complete ? level + 1 : 1, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void WateringArmWetsEachSpotWithTheLevelMaterialAndCompletesAtTheTotal()
    {
        Start(6);
        sv.arm.name = "Water";
        Watering w = sv.arm.transform.GetChild(0).gameObject.AddComponent<Watering>();
        w.v = new Vector3(2f, 2f, 2f);
        w.Mat = new Material();
        GameObject[] spots = Row(w, "Watering", 340, typeof(MeshRenderer), typeof(BoxCollider));
        // The arm is still raised, so passing spot 0 leaves its tag.
        Drive(1);
        Assert.Equal("Watering", spots[0].tag);
        lm.sc.tructorArmDown();
        Host.Run(0.3f);
        Assert.Equal(5f, sv.arm.transform.localEulerAngles.x, 2);
        // With the arm lowered, the tool moves from spot 0 to spot 338. One more step reaches spot
        // 339, the last, and the level completes within 3 s.
        Drive(338);
        Host.Step();
        Assert.Equal("99%", gm.ProgressText.text);
        AssertComplete(false, 6);
        Drive(1);
        Host.Run(3f);
        Assert.Equal("100%", gm.ProgressText.text);
        AssertComplete(true, 6);
        Assert.Equal("Un", spots[339].tag);
        // On level 6 the wetted spot takes the job's Mat and a uniform x/y scale between 1 and 2.
        Assert.Same(w.Mat, spots[339].GetComponent<MeshRenderer>().material);
        float s = spots[339].transform.localScale.x;
        Assert.True(s >= 1f && s <= 2f && s == spots[339].transform.localScale.y);
        World.NoErrors();
    }

    [Fact]
    public void WateringKeepsTheMaterialOffLevels6_11_17AndCountsASpotOnce()
    {
        Start(5);
        Watering w = Tool<Watering>();
        w.total = 2;
        w.Mat = new Material();
        GameObject[] spots = Row(w, "Watering", 1, typeof(MeshRenderer), typeof(BoxCollider));
        // Passing on, off and on again over one spot must count it once: one of a total of 2 is
        // "50%".
        Drive(1);
        Drive(-1);
        Drive(1);
        Host.Step();
        Assert.Equal("50%", gm.ProgressText.text);
        AssertComplete(false, 5);
        // Level 5 isn't a material level, so the renderer keeps its own material.
        Assert.NotSame(w.Mat, spots[0].GetComponent<MeshRenderer>().material);
        World.NoErrors();
    }

    [Fact]
    public void SprinklerParticlesWaterEachPlantOnceThenSetFCAndComplete()
    {
        Start(17);
        characterparticlecollision p = sv.particle.AddComponent<characterparticlecollision>();
        p.v = new Vector3(1f, 0f, 1f);
        p.height = 3f;
        lm.sc.tructorArmDown();
        Host.Run(0.3f);
        GameObject[] plants = new GameObject[340];
        for (int i = 0; i < plants.Length; i++)
        {
            plants[i] = World.Make("Plant " + i, sv.transform);
            plants[i].tag = "Watering";
            World.Make("Soil", plants[i].transform, typeof(MeshRenderer));
            World.Make("Crop", plants[i].transform.GetChild(0));
        }
        for (int i = 0; i < 339; i++)
        {
            // SendMessage calls OnParticleCollision on the particle object's components, with the
            // plant as the argument.
            sv.particle.SendMessage("OnParticleCollision", plants[i]);
        }
        // Hitting plant 0 again must not count, so 339 of 340 reads "99%".
        sv.particle.SendMessage("OnParticleCollision", plants[0]);
        Host.Step();
        Assert.Equal("99%", gm.ProgressText.text);
        Assert.NotEqual('W', gm.FC);
        AssertComplete(false, 17);
        sv.particle.SendMessage("OnParticleCollision", plants[339]);
        Host.Run(1.1f);
        Assert.Equal('W', gm.FC);
        AssertComplete(true, 17);
        Assert.Equal("Un", plants[339].tag);
        Transform soil = plants[339].transform.GetChild(0);
        Assert.False(soil.GetComponent<MeshRenderer>().enabled);
        // The crop's scale is v with y replaced by height: (1, 0, 1) with height 3 gives (1, 3,
        // 1).
        Assert.Equal(new Vector3(1f, 3f, 1f), soil.GetChild(0).localScale);
        World.NoErrors();
    }

    [Fact]
    public void SprayerScalesEachPlantEmitsOverItAndCompletesAtTheTotal()
    {
        Start(16);
        spreyHandler s = Tool<spreyHandler>(sv.arm.transform);
        s.s = sv.particle.GetComponent<ParticleSystem>();
        GameObject[] plants = Row(s, "sprey", 340, typeof(BoxCollider));
        // 339 steps take the tool over plants 0 to 338. Stepping back and forward onto 338 must
        // not count it again, leaving 339 of 340.
        Drive(339);
        Drive(-1);
        Drive(1);
        Host.Step();
        Assert.Equal("99%", gm.ProgressText.text);
        AssertComplete(false, 16);
        Drive(1);
        Host.Run(3f);
        Assert.Equal("100%", gm.ProgressText.text);
        AssertComplete(true, 16);
        // Each sprayed plant gets forty particles (340 × 40), emitted from one unit above the
        // plant, which ends at scale 1.5.
        Assert.Equal(340 * 40, s.s.particleCount);
        Assert.Equal(plants[339].transform.position + Vector3.up, s.s.transform.position);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), plants[339].transform.localScale);
        World.NoErrors();
    }

    // Bales of the field: the tagged piece sits in an empty bale parent.
    Harvesting Harvester(int total, int id, out GameObject[] pieces)
    {
        Harvesting h = Tool<Harvesting>();
        h.total = total;
        h.id = id;
        h.Particle = World.Make("Dust", h.transform);
        h.Particle.SetActive(false);
        h.harvest = World.Make("Chaff", h.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        GameObject[] bales = Row(h, "Bale", total);
        pieces = new GameObject[total];
        for (int i = 0; i < total; i++)
        {
            // Each piece is the bale's second child, after Row's inactive look.
            pieces[i] = World.Make("Wheat", bales[i].transform, typeof(MeshRenderer), typeof(BoxCollider));
            pieces[i].tag = "Harvesting";
        }
        return h;
    }

    [Fact]
    public void HarvesterCutsEachPieceAndCompletesAtTheTotal()
    {
        Start(9);
        GameObject[] pieces;
        Harvesting h = Harvester(338, 1, out pieces);
        // 337 steps cut pieces 0 to 336, and 337 of 338 is 99.7 per cent, shown as "99%".
        Drive(337);
        Host.Step();
        Assert.Equal("99%", gm.ProgressText.text);
        AssertComplete(false, 9);
        Assert.True(h.Particle.activeSelf);
        Assert.False(pieces[0].GetComponent<MeshRenderer>().enabled);
        // The piece's collider is removed, not just disabled.
        Assert.True(pieces[0].GetComponent<BoxCollider>() == null);
        Drive(1);
        Host.Step();
        Assert.Equal("100%", gm.ProgressText.text);
        AssertComplete(true, 9);
        // Each cut piece emits a hundred chaff particles: 338 × 100.
        Assert.Equal(338 * 100, h.harvest.particleCount);
        World.NoErrors();
    }

    [Fact]
    public void HarvesterWithId2StartsLevelOnePhaseTwoInsteadOfCompleting()
    {
        Start(1);
        GameObject[] pieces;
        // With id 2 the last piece starts phase two instead of completing. Please-wait shows at
        // once, the vehicle parts and the RCC camera switch to vehicles[1] within 1.1 s, and
        // please-wait is gone by 3.1 s.
        Harvester(2, 2, out pieces);
        Drive(2);
        Assert.True(gm.pleaseWaitScreen.activeSelf);
        Host.Run(1.1f);
        Assert.False(sv.VehiclesParts[9].activeSelf);
        Assert.True(sv.VehiclesParts[2].activeSelf);
        Assert.True(sv.vehicles[1].GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Same(sv.vehicles[1], gm.RCCcamera.GetComponent<RCC_Camera>().playerCar);
        Host.Run(2f);
        Assert.False(gm.pleaseWaitScreen.activeSelf);
        AssertComplete(false, 1);
        World.NoErrors();
    }

    [Fact]
    public void RoadCleanerClearsDirtSpotsFillsTheBarAndCompletesOnThe71st()
    {
        Start(2);
        cleanroadscript c = Tool<cleanroadscript>();
        c.Hand = World.Make("Brush", Vehicle);
        GameObject[] dirt = Row(c, "dirt", 71, typeof(MeshRenderer), typeof(MeshCollider));
        Host.Run(1.1f);
        Assert.NotEqual(0f, c.Hand.transform.localEulerAngles.y);
        Drive(70);
        Host.Run(0.3f);
        Text text = sv.VehiclesParts[2].GetComponent<Text>();
        Image fill = sv.VehiclesParts[3].GetComponent<Image>();
        // 70 of 71 is 98.6 per cent, shown as "98%", while the fill bar takes the exact 70/71.
        Assert.Equal("98%", text.text);
        Assert.Equal(70f / 71f, fill.fillAmount, 4);
        AssertComplete(false, 2);
        Assert.False(dirt[0].GetComponent<MeshRenderer>().enabled);
        Assert.False(dirt[0].GetComponent<MeshCollider>().enabled);
        Assert.True(dirt[0].transform.GetChild(0).gameObject.activeSelf);
        Drive(1);
        Host.Run(0.3f);
        Assert.Equal("100%", text.text);
        Assert.Equal(1f, fill.fillAmount, 4);
        AssertComplete(true, 2);
        World.NoErrors();
    }

    [Fact]
    public void GarbageHandPicksUpDebrisWhileRaisedAndCompletesOnThe21st()
    {
        Start(3);
        GameObject hand = World.Make("Hand", Vehicle);
        hand.transform.localPosition = new Vector3(0f, 0f, 3f);
        GarbageClean g = Tool<GarbageClean>(hand.transform);
        g.Hand = hand;
        g.HandCollider = g.gameObject;
        BoxCollider box = g.GetComponent<BoxCollider>();
        // The collider starts disabled, so debris 0 stays tagged "Break" until HandActivate raises
        // the hand to 20 degrees.
        box.enabled = false;
        GameObject[] debris = Row(g, "Break", 21, typeof(MeshRenderer), typeof(BoxCollider));
        Host.Run(2.1f);
        Drive(1);
        Assert.Equal("Break", debris[0].tag);
        g.HandActivate();
        Host.Run(1.1f);
        Assert.Equal(20f, hand.transform.localEulerAngles.x, 2);
        Drive(19);
        Host.Run(0.3f);
        Text text = sv.VehiclesParts[11].GetComponent<Text>();
        // The raised hand takes debris 0 where it stands and debris 1 to 19 on the way, 20 of 21.
        // That is 95.2 per cent, shown as "95%".
        Assert.Equal("95%", text.text);
        AssertComplete(false, 3);
        Drive(1);
        Host.Run(0.3f);
        Assert.Equal("100%", text.text);
        Assert.Equal(1f, sv.VehiclesParts[12].GetComponent<Image>().fillAmount, 4);
        AssertComplete(true, 3);
        Assert.True(debris[20].transform.GetChild(0).gameObject.activeSelf);
        // After completion, HandActivate lowers the hand to 325 degrees with the collider off.
        // HandUp and HandDown each play the lift sound, and within 1.1 s they reach 20 degrees
        // with the collider on, or 325 with it off.
        g.HandActivate();
        Host.Run(1.1f);
        Assert.False(box.enabled);
        Assert.Equal(325f, hand.transform.localEulerAngles.x, 2);
        g.HandUp();
        Assert.True(gm.liftAudio.isPlaying);
        Host.Run(1.1f);
        Assert.True(box.enabled);
        Assert.Equal(20f, hand.transform.localEulerAngles.x, 2);
        g.HandDown();
        Assert.True(gm.liftAudio.isPlaying);
        Host.Run(1.1f);
        Assert.False(box.enabled);
        Assert.Equal(325f, hand.transform.localEulerAngles.x, 2);
        World.NoErrors();
    }

    [Fact]
    public void WheatRollerFlattensEachStalkOnce()
    {
        Start(19);
        wheatextrahandler w = Tool<wheatextrahandler>();
        GameObject[] wheat = Row(w, "wheatextra", 3, typeof(BoxCollider));
        Drive(3);
        Host.Run(0.6f);
        foreach (GameObject stalk in wheat)
        {
            Assert.Equal("Un", stalk.tag);
            Assert.Equal(new Vector3(2f, 0.001f, 3f), stalk.transform.localScale);
            // Rolling retags each stalk "Un". After the scales are reset, driving back leaves them
            // at one, so each stalk is flattened only once.
            stalk.transform.localScale = Vector3.one;
        }
        Drive(-3);
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, wheat[0].transform.localScale);
        World.NoErrors();
    }
}
