using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests : SceneTest
{
    [Fact]
    public void LevelStartSetsBloodClockRecordAnimalAndItems()
    {
        // Prefs are set after Build, which wipes them, and before Frame(0), so the start can read
        // them.
        OperatingScene.Build(14);
        PlayerPrefs.SetInt("syringes", 1);
        // 125 seconds = 2 × 60 + 5, giving the expected Best Time: 02:05.
        PlayerPrefs.SetInt("lvlTimeBest14", 125);
        for (int i = 1; i < 5; i++)
            PlayerPrefs.SetInt("takenitem_id=" + i, 100);
        PlayerPrefs.SetInt("randomweapon", 0);
        GameManager gm = GameManager.Instance;
        GameObject clamp = gm.ObjectsToSpawn[0];
        // A nonzero velocity lets the assertion below show that the start zeroes it.
        clamp.GetComponent<Rigidbody>().velocity = Vector3.one;
        Engine.Frame(0);
        Run(2);

        Assert.Equal("2750 ml", gm.bloodLevelText.text);
        Assert.Equal("-1 ml/sec", gm.bloodLevelDeltaText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("syringes"));
        Assert.Equal("Time: 00:00", gm.gameTimeText.text);
        // With timeScale 0, Frame adds nothing to Time.time, which is why the clock still reads
        // 00:00 after two seconds of frames.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Best Time: 02:05", gm.RecordText.text);
        Assert.True(gm.Animals[1].activeSelf);
        Assert.True(clamp.activeSelf);
        Assert.Equal(gm.SpawnPoints[0].position, clamp.transform.position);
        Assert.Equal(Vector3.zero, clamp.GetComponent<Rigidbody>().velocity);
        Assert.Equal(gm.SpawnPoints[5].position, GameObject.Find("clamp(Clone)").transform.position);
        Assert.Equal(200, PlayerPrefs.GetInt("randomweapon"));
    }

    [Fact]
    public void ClockTicksEachSecondAndBloodDrains()
    {
        GameManager gm = Play(14);
        Assert.Equal("Best Time: N/A", gm.RecordText.text);
        Run(3);
        Assert.Equal("Time: 00:03", gm.gameTimeText.text);
        Assert.Equal("2245ml", gm.bloodLevelText.text);
        gm.ChangeBloodLevelDelta(2);
        Assert.Equal("-2 ml/sec", gm.bloodLevelDeltaText.text);
    }

    [Fact]
    public void BloodAtZeroLosesOnce()
    {
        GameManager gm = Play(1);
        int ads = GBNHZshow.Instance.requests;
        AudioSource death = Find<AudioSource>("sndDeath");
        gm.bloodLevel = 1;
        Run(1);
        Assert.True(gm.panelLose.activeSelf);
        Assert.False(gm.panelGame.activeSelf);
        Assert.Equal("0ml", gm.bloodLevelText.text);
        Assert.Null(GameObject.Find("ambient_hospital"));
        Assert.Null(GameObject.Find("breath"));
        Assert.Null(GameObject.Find("monster_near"));
        // The death sound is expected between 3 and 3.5 seconds after bloodLevel was set: silent
        // after Run(1) and Run(2), playing after another half second.
        Run(2);
        Assert.False(death.isPlaying);
        Run(0.5f);
        Assert.True(death.isPlaying);
        // A second Lose must not ask for another ad: the count rises by one in all.
        gm.Lose();
        Assert.Equal(ads + 1, GBNHZshow.Instance.requests);
    }

    [Fact]
    public void WinPaysAndStoresTheResultOnce()
    {
        GameManager gm = Play(3);
        Run(2);
        // Frame clears pressed keys at its end, so Y is down for this one frame only, and the win
        // panel must stay shut.
        Input.PressKey(KeyCode.Y);
        Engine.Frame(0.1f);
        Assert.False(gm.panelWin.activeSelf);
        gm.Win();
        Assert.True(gm.panelWin.activeSelf);
        Assert.False(gm.panelGame.activeSelf);
        Assert.All(gm.WinStars, star => Assert.True(star.activeSelf));
        Assert.Equal("500", gm.RewardMoneyText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("money"));
        Assert.Equal("Time: 00:02", gm.WinTimeText.text);
        // Read with a default of -1, so the expected 0 means the next level's entry was written.
        Assert.Equal(3, PlayerPrefs.GetInt("lvlStar_id=3"));
        Assert.Equal(0, PlayerPrefs.GetInt("lvlStar_id=4", -1));
        Assert.Equal(2, PlayerPrefs.GetInt("lvlTimeBest3"));
        Assert.Equal(("Win lvl", "3"), LANRIDORFlurry.Instance.events.Last());

        // A repeated Win, or a Lose after a win, must change nothing: money stays 500 and the lose
        // panel stays shut.
        gm.Win();
        gm.Lose();
        Assert.Equal(500, PlayerPrefs.GetInt("money"));
        Assert.False(gm.panelLose.activeSelf);
    }

    /// <summary>
    /// Each row pairs the blood left at Win with the stars and money expected; with 0 blood a loss
    /// is logged instead.
    /// </summary>
    [Theory]
    [InlineData(1600, 2, 250, "Win lvl")]
    [InlineData(800, 1, 100, "Win lvl")]
    [InlineData(0, 0, 0, "Lose lvl")]
    public void StarsAndMoneyFollowTheBloodLeft(float blood, int stars, int money, string result)
    {
        GameManager gm = Play(3);
        gm.bloodLevel = blood;
        gm.Win();
        Assert.Equal(stars, gm.WinStars.Count(star => star.activeSelf));
        Assert.Equal(money, PlayerPrefs.GetInt("money"));
        Assert.Equal((result, "3"), LANRIDORFlurry.Instance.events.Last());
    }

    [Fact]
    public void CloseLvlKeepsTheBetterStarsAndTime()
    {
        GameManager gm = Play(3);
        PlayerPrefs.SetInt("lvlStar_id=3", 3);
        // Stored results better than this run's (3 stars, 1 s) must survive a close after 2 s with
        // 1 star.
        PlayerPrefs.SetInt("lvlTimeBest3", 1);
        Run(2);
        gm.CloseLvl(1);
        Assert.Equal(3, PlayerPrefs.GetInt("lvlStar_id=3"));
        Assert.Equal(1, PlayerPrefs.GetInt("lvlTimeBest3"));
    }

    [Fact]
    public void PauseStopsTheClockAndEveryThirdPauseShowsAnAd()
    {
        GameManager gm = Play(1);
        gm.SetPause(true);
        Run(3);
        Assert.Equal("Time: 00:00", gm.gameTimeText.text);
        gm.SetPause(false);
        Run(1);
        Assert.Equal("Time: 00:01", gm.gameTimeText.text);

        int ads = GBNHZshow.Instance.requests;
        gm.PauseADS();
        gm.PauseADS();
        gm.PauseADS();
        Assert.Equal(ads + 1, GBNHZshow.Instance.requests);
    }

    [Fact]
    public void ZoomStepsStayWithin30And60()
    {
        GameManager gm = Play(1);
        // Three steps take the field of view from 60 to 30, z from -10 to -8.5 and the x tilt from
        // 0 to 15; a fourth ZoomIn moves nothing, and four ZoomOut calls, one more than needed,
        // stop at the start values.
        for (int i = 0; i < 3; i++)
            gm.ZoomIn();
        Assert.Equal(30, gm.cam.fieldOfView);
        Assert.Equal(-8.5f, gm.cam.transform.position.z);
        Assert.Equal(15, gm.cam.transform.eulerAngles.x);
        gm.ZoomIn();
        Assert.Equal(-8.5f, gm.cam.transform.position.z);
        for (int i = 0; i < 4; i++)
            gm.ZoomOut();
        Assert.Equal(60, gm.cam.fieldOfView);
        Assert.Equal(-10, gm.cam.transform.position.z);
        Assert.Equal(0, gm.cam.transform.eulerAngles.x);
    }

    [Theory]
    [InlineData(3, 4, 1)]
    [InlineData(10, 10, 0)]
    public void NextLevelAdvancesBelowTenElseGoesToTheMenu(int level, int next, int scene)
    {
        Play(level).NextLevel();
        Assert.Equal(next, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(scene, Application.loadedLevel);
        Assert.Null(GameObject.Find("GameManager"));
    }

    [Fact]
    public void RestartMenuAndShopLoadTheirScenes()
    {
        GameManager gm = Play(3);
        gm.SetPause(true);
        gm.Restart();
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("GameManager"));

        // Menu and shop both load scene 0 and differ only in the showshop pref, 0 or 1.
        Play(3).LoadMenu();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("showshop"));

        Play(3).LoadShop();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("showshop"));
    }

    [Fact]
    public void BloodSplatsAtMostEveryTwoSecondsAndGoAfterFive()
    {
        GameManager gm = Play(1);
        Run(0.1f);
        gm.MakeTheBlood(new Vector3(1, 2, 3));
        GameObject first = GameObject.Find("BloodSplat(Clone)");
        Assert.Equal(new Vector3(1, 2, 3), first.transform.position);
        // Renaming keeps later clones, all named BloodSplat(Clone), from being mistaken for the
        // first splat.
        first.name = "first";
        // Made 0.1 s in, the first splat blocks this one; a splat 2.1 s later is allowed, and by
        // 5.1 s after it was made the first is gone.
        gm.MakeTheBlood(Vector3.zero);
        Assert.Null(GameObject.Find("BloodSplat(Clone)"));
        Run(2.1f);
        gm.MakeTheBlood(Vector3.zero);
        Assert.NotNull(GameObject.Find("BloodSplat(Clone)"));
        Run(3);
        Assert.Null(GameObject.Find("first"));
    }

    [Fact]
    public void InstanceIsTheScenesManagerOrANewOne()
    {
        OperatingScene.Build(1);
        GameManager scenes = Find<GameManager>("GameManager");
        Assert.Same(scenes, GameManager.Instance);
        SceneManager.LoadScene(0);
        Assert.NotSame(scenes, GameManager.Instance);
        Assert.Same(Find<GameManager>("GameManager"), GameManager.Instance);
    }
}
