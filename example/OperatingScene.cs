using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The host's part: builds the operating scene as the engine would load it, with the fields wired
/// as the scene sets them, and plays it through the engine stand-in's frame driver.
/// </summary>
public static class OperatingScene
{
    /// <summary>Loads scene 1 afresh, with fresh PlayerPrefs, for the given level (from 1).</summary>
    public static void Build(int level)
    {
        SceneManager.LoadScene(1);
        // Prefs are wiped after the load; anyone needing other keys sets them after Build returns
        // and before the first frame.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("levelCurrent", level);

        MissionController mc = Make("missionController").AddComponent<MissionController>();
        // Exactly level missions exist, so mission[level - 1] is the last one and matches the
        // index MissionController.Awake takes from levelCurrent; for level 0 the array is empty
        // and the lookup below throws.
        mc.mission = Enumerable.Range(1, level).Select(i => Make("mission" + i)).ToArray();
        foreach (GameObject m in mc.mission)
            m.AddComponent<gMission>();
        gMission current = mc.mission[level - 1].GetComponent<gMission>();
        current.MaskRequired = true;

        GameManager gm = Make("GameManager").AddComponent<GameManager>();
        gm.CurrentScene = 1;
        gm.gameTimeText = Make("gameTimeText").AddComponent<Text>();
        gm.bloodLevelText = Make("bloodLevelText").AddComponent<Text>();
        gm.bloodLevelDeltaText = Make("bloodLevelDeltaText").AddComponent<Text>();
        gm.WinTimeText = Make("WinTimeText").AddComponent<Text>();
        gm.RecordText = Make("RecordText").AddComponent<Text>();
        gm.RewardMoneyText = Make("RewardMoneyText").AddComponent<Text>();
        gm.panelWin = Make("panelWin", active: false);
        gm.panelLose = Make("panelLose", active: false);
        gm.panelPause = Make("panelPause", active: false);
        gm.panelGame = Make("panelGame");
        gm.WinStars = new[] { Make("star1", active: false), Make("star2", active: false), Make("star3", active: false) };
        // Camera.main finds the camera by the MainCamera tag; z = -10 is where the zoom tests
        // expect it to start and end.
        GameObject camera = Make("camera", new Vector3(0, 0, -10), "MainCamera");
        gm.cam = camera.AddComponent<Camera>();
        DragRigidbodyBrainScene dragger = camera.AddComponent<DragRigidbodyBrainScene>();
        // Spawn points run from (0, -8, 0) to (5, -8, 0).
        gm.SpawnPoints = Enumerable.Range(0, 6).Select(i => Make("spawnPoint" + i, new Vector3(i, -8, 0)).transform).ToArray();
        GameObject clamp = Make("clamp", active: false);
        clamp.AddComponent<Rigidbody>();
        gm.ObjectsToSpawn = new[] { clamp };
        gm.BloodSplat = Make("BloodSplat");
        gm.Animals = Enumerable.Range(1, 4).Select(i => Make("animal" + i, active: false)).ToArray();
        Make("ambient_hospital");
        Make("breath");
        Make("monster_near");
        Make("sndDeath").AddComponent<AudioSource>();

        GameObject head = Make("head");
        head.AddComponent<MeshRenderer>();
        HeadBehaviour headBehaviour = head.AddComponent<HeadBehaviour>();
        headBehaviour.EyesOpen = new Texture();
        headBehaviour.EyesClose = new Texture();
        headBehaviour.gm = gm;
        Make("body", Vector3.zero, "person");

        GameObject skull = Make("skull");
        skull.AddComponent<Rigidbody>().isKinematic = true;
        skull.AddComponent<HairIsNotKinematicAnymore>().Hair_rb = new[] { Body("hair1", true), Body("hair2", true) };

        GameObject mask = Make("mask");
        mask.AddComponent<Rigidbody>();
        mask.AddComponent<Collider>();
        MaskConnection maskConnection = Make("maskPoint", new Vector3(0, 0, 1)).AddComponent<MaskConnection>();
        maskConnection.mask = mask;
        maskConnection.mc = mc;
        maskConnection.mr = Make("maskMarker").AddComponent<MeshRenderer>();
        maskConnection.Head = head;
        Make("headZone").AddComponent<HeadZone>().dragger = dragger;

        // Every segment is kinematic and gets the same array, so each one sees the whole rope.
        Rigidbody[] rope = { Body("intestine", true), Body("intestine2", true), Body("intestine3", true) };
        foreach (Rigidbody segment in rope)
            segment.gameObject.AddComponent<IntestineRopeKinematic>().IntRopeRB = rope;
        GameObject intestine = rope[0].gameObject;
        IntestineColorization colorization = intestine.AddComponent<IntestineColorization>();
        colorization.Rend = intestine.AddComponent<MeshRenderer>();
        colorization.TargetColor = new Color(0.8f, 0.4f, 0.4f);
        current.CorrectOrgans.Add(intestine);
        GameObject copy = Make("intestineCopy");
        copy.AddComponent<MeshRenderer>();
        copy.AddComponent<MaterialColorCopier>().Reference = intestine;

        Rigidbody lungs = Body("lungs", false);
        // The lungs start 2 from lungsPlace, outside the 0.5 snap radius; moved to (0, -4.6, 0),
        // 0.4 away, the next Update would snap them to (0, -5, 0) and make them kinematic.
        lungs.transform.position = new Vector3(0, -3, 0);
        lungs.gameObject.AddComponent<OrganAutoPlacer>().Place = Make("lungsPlace", new Vector3(0, -5, 0)).transform;
        lungs.gameObject.AddComponent<LungsAutoBeat>();

        GameObject grid = Make("grid");
        grid.AddComponent<GridColorizator>().meshRenderer = grid.AddComponent<MeshRenderer>();

        Rigidbody scalpel = Body("scalpel", false);
        scalpel.tag = "inst";
        scalpel.transform.position = new Vector3(2, 1, 0);
        scalpel.gameObject.AddComponent<Collider>();
        scalpel.gameObject.AddComponent<InstrumentToTop>();

        Make("collector").AddComponent<HealsAndBombs>();
        GameObject healthPack = Make("healthPack", new Vector3(-2, 0, 0), "HealthPack");
        healthPack.AddComponent<MeshRenderer>();
        healthPack.AddComponent<Collider>();
    }

    static GameObject Make(string name, Vector3 position = default, string tag = "Untagged", bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        g.SetActive(active);
        return g;
    }

    static Rigidbody Body(string name, bool kinematic)
    {
        Rigidbody r = Make(name).AddComponent<Rigidbody>();
        r.isKinematic = kinematic;
        return r;
    }

    /// <summary>Plays the level: start, five seconds of frames with a pickup and a hit, then the win.</summary>
    public static void Main(string[] args)
    {
        Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        // A zero-length frame runs Awake then Start on the active components without moving
        // Time.time, so the first printed line shows the start state.
        Engine.Frame(0);
        GameManager gm = GameManager.Instance;
        Console.WriteLine("Level " + PlayerPrefs.GetInt("levelCurrent") + ": " + gm.bloodLevelText.text + ", " + gm.bloodLevelDeltaText.text + ", " + gm.RecordText.text);
        gm.StartGameIsPlay();
        // Ten 0.1 s frames per pass make one second before Frame scales it by Time.timeScale.
        for (int second = 1; second <= 5; second++)
        {
            for (int i = 0; i < 10; i++)
                Engine.Frame(0.1f);
            // SendMessage calls OnTriggerEnter on each collector component that has one, passing
            // the health pack's Collider.
            if (second == 2)
                GameObject.Find("collector").SendMessage("OnTriggerEnter", GameObject.Find("healthPack").GetComponent<Collider>());
            if (second == 3)
                GameObject.Find("head").SendMessage("OnCollisionEnter", new Collision(GameObject.Find("scalpel")));
            Console.WriteLine(gm.gameTimeText.text + "  " + gm.bloodLevelText.text);
        }
        gm.Win();
        Console.WriteLine("Win: " + gm.WinStars.Count(s => s.activeSelf) + " stars, reward " + gm.RewardMoneyText.text + ", money " + PlayerPrefs.GetInt("money") + ", " + gm.WinTimeText.text);
    }
}
