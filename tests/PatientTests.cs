/*
 * Plays the example's operating scenes through the SceneTest helpers and checks how the patient,
 * organs, instruments and pickups behave over simulated time. Each fact builds a fresh level,
 * either through Play, which also presses start, or through OperatingScene.Build with an explicit
 * loading frame when setup must happen before that frame. The tests then change component state or
 * send Unity callbacks such as OnTriggerEnter and OnCollisionEnter by SendMessage instead of
 * relying on physics. Run then advances whole 0.1 s frames so that the timed behaviour can be
 * asserted.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class PatientTests : SceneTest
{
    [Fact]
    public void GridEasesBackToItsStartColourAndHidesWhenOff()
    {
        Play(1);
        GridColorizator grid = Find<GridColorizator>("grid");
        Material material = grid.meshRenderer.material;
        material.color = Color.black;
        Run(1);
        // After ten 0.1 s frames from black, the red channel must sit between 0.09 and 0.1. The
        // grid therefore moves only a small step back toward its start colour rather than snapping
        // to it.
        Assert.InRange(material.color.r, 0.09f, 0.1f);
        grid.BTN_gridIsOff();
        Run(0.1f);
        Assert.Equal(grid.Transparent, material.color);
        grid.BTN_gridIsOn();
        // The grid is switched on again here, so the second transparency check shows that a
        // disabled renderer alone keeps the material transparent.
        grid.meshRenderer.enabled = false;
        Run(0.1f);
        Assert.Equal(grid.Transparent, material.color);
    }

    [Fact]
    public void KinematicHairIsRemovedOnceTheSkullFalls()
    {
        Play(1);
        Rigidbody skull = Find<Rigidbody>("skull");
        // Freeing hair2 first means that only hair1 is still kinematic when the skull drops, which
        // separates "removed" from "already falling".
        Find<Rigidbody>("hair2").isKinematic = false;
        Run(0.5f);
        // Half a second with the skull still kinematic must leave hair1 in place, so removal waits
        // for the skull.
        Assert.NotNull(Find<Rigidbody>("hair1"));
        skull.isKinematic = false;
        Run(0.1f);
        Assert.Null(Find<Rigidbody>("hair1"));
        Assert.NotNull(Find<Rigidbody>("hair2"));
        // After one pass the component turns itself off.
        Assert.False(skull.GetComponent<HairIsNotKinematicAnymore>().enabled);
    }

    [Fact]
    public void EyesBlinkThenCloseForGoodOnLowBloodAndHitsCostBlood()
    {
        GameManager gm = Play(1);
        HeadBehaviour head = Find<HeadBehaviour>("head");
        Run(0.1f);
        // At 0.1 s the eyes are mid-blink. By 1.2 s they are open, and they are still open at 5.4
        // s.
        Assert.Same(head.EyesClose, head.mr.material.mainTexture);
        Run(1.1f);
        Assert.Same(head.EyesOpen, head.mr.material.mainTexture);
        Run(4.2f);
        Assert.Same(head.EyesOpen, head.mr.material.mainTexture);
        // One frame at 1400 blood is enough. Restoring 5000 and waiting 14 s still leaves the eyes
        // shut, so low blood closes them for good.
        gm.bloodLevel = 1400;
        Run(0.1f);
        gm.bloodLevel = 5000;
        Run(14);
        Assert.Same(head.EyesClose, head.mr.material.mainTexture);

        float blood = gm.bloodLevel;
        head.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("scalpel")));
        head.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("body")));
        // Only the total of the two collisions is fixed at 50, so the assertion allows either
        // object to account for it.
        Assert.Equal(blood - 50, gm.bloodLevel);
    }

    [Fact]
    public void PickupsHealOrHurtOnce()
    {
        GameManager gm = Play(1);
        GameObject collector = GameObject.Find("collector");
        Collider pack = Find<Collider>("healthPack");
        collector.SendMessage("OnTriggerEnter", pack);
        // The second enter must change nothing, because the first one recolours the pack black and
        // clears its tag.
        collector.SendMessage("OnTriggerEnter", pack);
        Assert.Equal(3000, gm.bloodLevel);
        Assert.Equal(Color.black, pack.GetComponent<Renderer>().material.color);
        Assert.Equal("Untagged", pack.tag);

        // The mini pickup is built here with only a tag and a collider, so the collector must
        // recognise it by its tag. It adds 500 blood, from 3000 to 3500.
        GameObject mini = new GameObject("mini") { tag = "HealthMini" };
        collector.SendMessage("OnTriggerEnter", mini.AddComponent<Collider>());
        Assert.Equal(3500, gm.bloodLevel);
        Assert.False(mini.activeSelf);

        Collider bomb = new GameObject("bomb") { tag = "BurgerBomb" }.AddComponent<Collider>();
        collector.SendMessage("OnTriggerStay", bomb);
        collector.SendMessage("OnTriggerStay", bomb);
        // The two OnTriggerStay calls take 3000 in total, from 3500 to 500.
        Assert.Equal(500, gm.bloodLevel);
    }

    [Fact]
    public void InstrumentClimbsWhileTouchingThePerson()
    {
        Play(1);
        GameObject scalpel = GameObject.Find("scalpel");
        Run(0.1f);
        scalpel.SendMessage("OnCollisionStay", new Collision(GameObject.Find("body")));
        // The instrument's y is compared to three decimal places. Contact with the head leaves it
        // at 2.5, so only contact with the body moves it.
        Assert.Equal(2.5f, scalpel.transform.position.y, 3);
        scalpel.SendMessage("OnCollisionStay", new Collision(GameObject.Find("head")));
        Assert.Equal(2.5f, scalpel.transform.position.y, 3);
    }

    [Fact]
    public void LevelsMissionColoursTheIntestine()
    {
        Play(2);
        // Level 2 makes mission2 the current mission.
        Assert.Same(Find<gMission>("mission2"), MissionController.Instance.currentMission);
        IntestineColorization intestine = Find<IntestineColorization>("intestine");
        intestine.Rend.material.color = Color.white;
        Run(0.1f);
        // A single frame restores TargetColor exactly, so the colour is set outright, not eased.
        Assert.Equal(intestine.TargetColor, intestine.Rend.material.color);
    }

    [Fact]
    public void RopeFallsAsOneOnlyAfterACollision()
    {
        Play(1);
        Rigidbody[] rope = Find<IntestineRopeKinematic>("intestine").IntRopeRB;
        rope[2].isKinematic = false;
        // Freeing a middle segment and waiting half a second must not free the first segment.
        Run(0.5f);
        Assert.True(rope[0].isKinematic);
        rope[0].gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("scalpel")));
        Run(0.1f);
        // One collision on the first segment frees every segment and disables every segment's
        // script.
        Assert.All(rope, segment => Assert.False(segment.isKinematic));
        Assert.All(rope, segment => Assert.False(segment.GetComponent<IntestineRopeKinematic>().enabled));
    }

    [Fact]
    public void LungsBeatOnlyOncePlaced()
    {
        Play(1);
        OrganAutoPlacer lungs = Find<OrganAutoPlacer>("lungs");
        Run(1);
        // Before placement, a second of play leaves the scale at exactly one.
        Assert.Equal(Vector3.one, lungs.transform.localScale);
        // At -4.6 the organ is near its spot, and it is expected to snap to -5 and switch to
        // isPlaced.
        lungs.transform.position = new Vector3(0, -4.6f, 0);
        Run(0.1f);
        Assert.Equal(OrganAutoPlacer.State.isPlaced, lungs.state);
        Assert.Equal(-5, lungs.transform.position.y, 3);
        for (int i = 0; i < 10; i++)
        {
            Run(0.1f);
            Assert.NotEqual(1, lungs.transform.localScale.x);
            // On each of ten frames the scale must differ from 1 and stay within 0.8 to 1.2.
            Assert.InRange(lungs.transform.localScale.x, 0.8f, 1.2f);
        }
    }

    [Fact]
    public void MaskCountsOnlyWhileInTheTrigger()
    {
        Play(1);
        gMission mission = MissionController.Instance.currentMission;
        MaskConnection connection = Find<MaskConnection>("maskPoint");
        Collider mask = connection.mask.GetComponent<Collider>();
        Run(1);
        Assert.False(mission.MaskIsOn);
        Assert.Equal(1, connection.mr.material.color.r);
        Assert.False(Find<HeadBehaviour>("head").CloseYourEyes);

        // Entering the trigger makes the mask kinematic and snaps it onto the point. It also
        // closes the eyes and turns the point's colour green.
        connection.gameObject.SendMessage("OnTriggerEnter", mask);
        Run(0.1f);
        Assert.True(mission.MaskIsOn);
        Assert.True(mask.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(connection.transform.position, mask.transform.position);
        Assert.True(Find<HeadBehaviour>("head").CloseYourEyes);
        Assert.Equal(1, connection.mr.material.color.g);

        // Leaving the trigger clears MaskIsOn again.
        connection.gameObject.SendMessage("OnTriggerExit", mask);
        Run(0.1f);
        Assert.False(mission.MaskIsOn);
    }

    [Fact]
    public void MissionWithoutMaskFixesTheMaskAndClosesTheEyes()
    {
        OperatingScene.Build(1);
        // MaskRequired is changed before the loading frame, because that frame is where the mask
        // gets fixed.
        Find<gMission>("mission1").MaskRequired = false;
        Engine.Frame(0);
        MaskConnection connection = Find<MaskConnection>("maskPoint");
        Assert.True(connection.mask.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(connection.transform.position, connection.mask.transform.position);
        Assert.True(Find<HeadBehaviour>("head").CloseYourEyes);
    }

    [Fact]
    public void CopierMirrorsOnlyAMissionOrgansEmission()
    {
        OperatingScene.Build(1);
        // The stranger belongs to no mission, so a copier that references it must leave its
        // emission at default(Color), which is all zeros.
        GameObject stranger = new GameObject("stranger");
        stranger.AddComponent<MeshRenderer>();
        GameObject strangerCopy = new GameObject("strangerCopy");
        strangerCopy.AddComponent<MeshRenderer>();
        strangerCopy.AddComponent<MaterialColorCopier>().Reference = stranger;
        Engine.Frame(0);
        Color glow = new Color(0, 1, 0);
        Find<Renderer>("intestine").material.SetColor("_EmissionColor", glow);
        stranger.GetComponent<Renderer>().material.SetColor("_EmissionColor", glow);
        Run(0.1f);
        Assert.Equal(glow, Find<Renderer>("intestineCopy").material.GetColor("_EmissionColor"));
        Assert.Equal(default(Color), strangerCopy.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void DraggedInstrumentRisesInTheHeadZoneUntilReleased()
    {
        Play(1);
        DragRigidbodyBrainScene dragger = Find<HeadZone>("headZone").dragger;
        Transform scalpel = GameObject.Find("scalpel").transform;
        // One 0.02 s frame with the button held at this position must pick the scalpel as the
        // dragged object.
        Input.mousePosition = new Vector3(2, 1, 0);
        Input.SetMouseButton(true);
        Engine.Frame(0.02f);
        Assert.Same(scalpel.gameObject, dragger.touchObj);
        for (int i = 0; i < 50; i++)
            Engine.Frame(0.02f);
        // Fifty 0.02 s frames make one second. The bound allows twelve frames' worth of 0.02 above
        // 4.15.
        Assert.InRange(scalpel.position.y, 4.15f, 4.15f + 12 * 0.02f);

        Input.SetMouseButton(false);
        Run(0.1f);
        Assert.Null(dragger.touchObj);
        scalpel.position = new Vector3(2, 1, 0);
        Run(1);
        // Once released, the instrument is no longer raised, and y stays at the value set by hand.
        Assert.Equal(1, scalpel.position.y);
    }
}
