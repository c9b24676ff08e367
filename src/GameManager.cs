using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class GameManager : MonoBehaviour
{
  public int CurrentScene;
  int curLvl;
  public bool gameIsFinish;
  public int gameResult;
  public int gameTime;
  public float bloodLevel;
  public float bloodLevelDelta;
  public Text gameTimeText;
  public Text bloodLevelText;
  public Text bloodLevelDeltaText;
  float bloodT;
  float timeT;
  public bool gameIsPlay;
  public int StartBloodLevel;
  public GameObject panelWin;
  public GameObject panelLose;
  public GameObject panelPause;
  public GameObject panelGame;
  public GameObject[] WinStars;
  public Text WinTimeText;
  Grayscale graycomp;
  MissionController mc;
  bool GravityControl;
  float GravityTimer;
  bool StrongGravity;
  public Camera cam;
  public GameObject GravityText;
  public Text RecordText;
  public Text RewardMoneyText;

  public Transform[] SpawnPoints;
  public GameObject[] ObjectsToSpawn;

  public GameObject BloodSplat;
  float BloodTimer;
  public GameObject[] Animals;

  static GameManager instance;

  /// <summary>
  /// Lazy singleton. It returns the scene's GameManager, or builds an empty object carrying a new
  /// one, so callers never get null.
  /// </summary>
  public static GameManager Instance
  {
    get
    {
      if (instance == null)
      {
        instance = GameObject.FindObjectOfType<GameManager>();
        if (instance == null)
        {
          GameObject g = new GameObject("GameManager");
          instance = g.AddComponent<GameManager>();
        }
      }

      return instance;
    }
  }
  
  void Awake()
  {
    mc = GameObject.Find("missionController").GetComponent<MissionController>();
  }

  /// <summary>
  /// Blood scale per group of ten levels, indexed by curLvl / 10. levelCurrent must stay below 40
  /// for this array and for Animals.
  /// </summary>
  float[] BloodCoefficients = new float[] { .4f, .45f, .05f, .2f };
  float bloodCoefficient;

  void Start()
  {
    PlayerPrefs.SetInt("SceneNumber", CurrentScene);
    curLvl = PlayerPrefs.GetInt("levelCurrent");
    // Example: level 14 uses index 1, so the coefficient is 0.45, start blood is 2250 ml and the
    // drain is 1.35 ml/sec, shown as 1.
    bloodCoefficient = BloodCoefficients[curLvl / 10];
    StartBloodLevel = (int)(5000 * bloodCoefficient);
    SpawnBuyedObjects();

    // Each syringe adds 500 ml on top of StartBloodLevel. The count is cleared right after, so
    // syringes are spent once. StartBloodLevel itself excludes them.
    bloodLevel = StartBloodLevel + PlayerPrefs.GetInt("syringes") * 500;
    PlayerPrefs.SetInt("syringes", 0);
    bloodLevelText.text = (int)bloodLevel + " ml";
    bloodLevelDelta = 3 * bloodCoefficient;
    bloodLevelDeltaText.text = "-" + (int)bloodLevelDelta + " ml/sec";
    bloodT = 1;
    timeT = 1;
    // The clock stays frozen until StartGameIsPlay restores the scale. Update still runs, but with
    // deltaTime 0 the timers don't move.
    Time.timeScale = 0;
    gameTime = 0;
    gameIsPlay = true;
    // Seconds shown as "mm:ss" digit by digit. Example: 125 s gives 0,2 : 0,5, which reads
    // "02:05".
    gameTimeText.text = "Time: " + gameTime / 600 + (gameTime / 60) % 10 + ":" + (gameTime % 60) / 10 + gameTime % 10;
    // 10000 means no record yet. CloseLvl reads the same key with default 100000, so any real time
    // replaces it.
    int record = PlayerPrefs.GetInt("lvlTimeBest" + curLvl, 10000);
    if (record != 10000)
    {
      RecordText.text = "Best Time: " + record / 600 + (record / 60) % 10 + ":" + (record % 60) / 10 + record % 10;
    }
    else
    {
      RecordText.text = "Best Time: N/A";
    }
    Animals[curLvl / 10].SetActive(true);
  }

  /// <summary>
  /// At most one splat per 2 seconds. Each splat is destroyed after 5 s.
  /// </summary>
  public void MakeTheBlood(Vector3 pos)
  {
    if(BloodTimer < 0)
    {
      GameObject g = Instantiate(BloodSplat, pos, Quaternion.identity);
      Destroy(g, 5f);
      BloodTimer = 2;
    }
  }

  /// <summary>
  /// Slots 0–4 hold bought item ids, and 100 or more means an empty slot. The objects are moved
  /// rather than copied, so an id used in two slots ends at the later point.
  /// </summary>
  public void SpawnBuyedObjects()
  {
    for(int i=0;i<5;i++)
      {
        int k = PlayerPrefs.GetInt("takenitem_id=" + i);
        if(k < 100)
        {
          ObjectsToSpawn[k].transform.SetParent(SpawnPoints[i]);
          ObjectsToSpawn[k].transform.localPosition = Vector3.zero;
          
          ObjectsToSpawn[k].SetActive(true);          
          ObjectsToSpawn[k].transform.localPosition = Vector3.zero;
          ObjectsToSpawn[k].GetComponent<Rigidbody>().velocity = Vector3.zero;

        }
      }
      // 200 means no bonus weapon. An id below 100 spawns a copy at point 5, and the key is reset
      // so it is used once.
      int randomWeapon = PlayerPrefs.GetInt("randomweapon", 200);
      if (randomWeapon <100)
        {
          
          GameObject g = Instantiate(ObjectsToSpawn[randomWeapon], SpawnPoints[5].position, Quaternion.identity);
          g.SetActive(true);
          // The copy has no parent, so it takes the source's world scale to keep the same size.
          g.transform.localScale = ObjectsToSpawn[randomWeapon].transform.lossyScale;
          PlayerPrefs.SetInt("randomweapon", 200);
        } 
  }

  public void StartGameIsPlay()
  {
    gameIsPlay = true;
    Time.timeScale = 1;
  }

  /// <summary>
  /// One step moves the camera 0.5 forward, tilts it 5° and lowers FOV by 10. ZoomOut reverses
  /// exactly one step, and FOV is held within 30–60.
  /// </summary>
  public void ZoomIn()
  {
    if(cam.fieldOfView > 30)
    {
      cam.transform.position += new Vector3(0,0,0.5f);
      cam.transform.Rotate(new Vector3(5,0,0));
      cam.fieldOfView -= 10;
    }
    else
    {
      cam.fieldOfView = 30;
    }
  }

  public void ZoomOut()
  {
    if(cam.fieldOfView < 60)
    {
      cam.transform.position += new Vector3(0,0,-0.5f);
      cam.transform.Rotate(new Vector3(-5,0,0));
      cam.fieldOfView += 10;
    }
    else
    {
      cam.fieldOfView = 60;
    }
  }
  void Update()
  {
    BloodTimer -= Time.deltaTime;
#if UNITY_EDITOR
    if (Input.GetKeyDown(KeyCode.Y))
      Win();
#endif
    if (gameIsPlay)
    {
      UpdateBlood();
      UpdateTime();
    }
  }

  void UpdateTime()
  {
    // Whole-second counter. Resetting to 1 instead of adding drops any overshoot within a frame.
    timeT -= Time.deltaTime;
    if(timeT < 0)
    {
      timeT = 1;
      gameTime++;
      gameTimeText.text = "Time: " + gameTime / 600 + (gameTime/60) % 10+ ":" + (gameTime % 60) / 10 + gameTime % 10;
    }
  }
  
  void UpdateBlood()
  {
    bloodT -= Time.deltaTime;
    if(bloodT < 0)
    {
      bloodT = 1;
      // Drain is applied once per second in a single step, and blood never goes below 0.
      bloodLevel = Mathf.Max(bloodLevel - bloodLevelDelta, 0);
      if (!gameIsFinish)
      {
        if(bloodLevel <= 0)
        {
          gameIsFinish = false;
          Lose();
        }
      }
      bloodLevelText.text = (int)bloodLevel + "ml";
    }
  }

  public void ChangeBloodLevelDelta(float val)
  {
    // Changes are scaled like the base drain. Example: val 2 at coefficient 0.2 adds 0.4 ml/sec.
    bloodLevelDelta += val * bloodCoefficient;
    bloodLevelDeltaText.text = "-" + (int)bloodLevelDelta + " ml/sec";
  }

  public void NextLevel()
  {
    int curLevel = PlayerPrefs.GetInt("levelCurrent");
    // The level only advances while levelCurrent is below 10. After that the player returns to the
    // menu.
    if (curLevel < 10)
    {
      PlayerPrefs.SetInt("levelCurrent", curLevel + 1);
      Application.LoadLevel(CurrentScene);
    }
    else
    {
      LoadMenu();
    }
  }

  public void Lose()
  {
    // gameIsFinish blocks a second Lose, and a Lose after Win.
    if (!gameIsFinish)
    {
      gameIsFinish = true;
      panelLose.SetActive(true);
      panelGame.SetActive(false);
      GBNHZshow.Instance.ShowNow();

      // The death sound plays 2.3 s later in scaled time. Find returns only active objects, so
      // these three must still be active here.
      Invoke("ActivateDeathSounds", 2.3f);
      GameObject.Find("ambient_hospital").SetActive(false);
      GameObject.Find("breath").SetActive(false);
      GameObject.Find("monster_near").SetActive(false);
    }
  }
  void ActivateDeathSounds()
  {
    GameObject.Find("sndDeath").GetComponent<AudioSource>().Play();
  }


IEnumerator GrayS()
  {
    float gt = 1;
    while (gt > 0)
    {
      yield return new WaitForSeconds(0.2f);
      gt -= 0.025f;
    }
  }
  
  /// <summary>
  /// Stores the level result. Stars only rise, the best time only falls, and the next level's star
  /// key is created with 0 if it is absent.
  /// </summary>
  public void CloseLvl(int star)
  {
    GBNHZshow.Instance.ShowNow();
    curLvl = PlayerPrefs.GetInt("levelCurrent");
    if (star > PlayerPrefs.GetInt("lvlStar_id=" + curLvl))
    {
      PlayerPrefs.SetInt("lvlStar_id=" + curLvl,star);
    }
    if (PlayerPrefs.GetInt("lvlStar_id=" + (curLvl + 1)) < 1)
    {
      PlayerPrefs.SetInt("lvlStar_id=" + (curLvl + 1), 0);
    }
    if(gameTime < PlayerPrefs.GetInt("lvlTimeBest" + curLvl, 100000))
    {
      PlayerPrefs.SetInt("lvlTimeBest" + curLvl, gameTime);
    }

    if(star > 0)
      LANRIDORFlurry.Instance.pSetEventKeyVal("Win lvl", curLvl.ToString());
    else
      LANRIDORFlurry.Instance.pSetEventKeyVal("Lose lvl", curLvl.ToString());
  }

  public void Win()
  {
    int curMoney = PlayerPrefs.GetInt("money");
    int addMoney = 0;
    if (!gameIsFinish)
    {
      // Stars are based on blood left against StartBloodLevel: above 80% gives three, above 40%
      // two, above 0 one.
      if (bloodLevel > StartBloodLevel * 0.8f)
      {
        CloseLvl(3);
        WinStars[0].SetActive(true);
        WinStars[1].SetActive(true);
        WinStars[2].SetActive(true);          
        // Coins grow with n = levelCurrent % 10. Three stars pay 125(1+n), two pay half of that
        // rounded to a multiple of 5, one pays 25(1+n). At n=3 that is 500, 250 and 100.
        addMoney = 125 + 125 * (PlayerPrefs.GetInt("levelCurrent") % 10);
        PlayerPrefs.SetInt("money", curMoney + addMoney);
      }
      else if (bloodLevel > StartBloodLevel * 0.4f)
      {
        CloseLvl(2);
        WinStars[0].SetActive(true);
        WinStars[1].SetActive(true);          
        addMoney = 5 * Mathf.RoundToInt((62.5f + 62.5f*(PlayerPrefs.GetInt("levelCurrent")%10))/5f);
        PlayerPrefs.SetInt("money", curMoney + addMoney);
      }
      else if (bloodLevel > 0)
      {
        CloseLvl(1);
        WinStars[0].SetActive(true);
        addMoney = 25 + 25 * (PlayerPrefs.GetInt("levelCurrent") % 10);
        PlayerPrefs.SetInt("money", curMoney + addMoney);
      }
      else
      {
        CloseLvl(0);
      }
      RewardMoneyText.text = addMoney.ToString();
      WinTimeText.text = gameTimeText.text;
      gameIsFinish = true;
      panelWin.SetActive(true);
      panelGame.SetActive(false);
      Debug.Log("win!");
    }
  }

  public void SetPause(bool on)
  {
    gameIsPlay = !on;
    Debug.Log("pause change");
    if (on)
    {
      Time.timeScale = 0;
    }
    else
    {
      Time.timeScale = 1;
    }
  }

  /// <summary>
  /// Static, so the count survives scene reloads. An ad shows on every third pause.
  /// </summary>
  static int pauseAdsCounter = 0;
  public void PauseADS()
  {
    pauseAdsCounter++;
    if (pauseAdsCounter % 3 == 0)
    {
      GBNHZshow.Instance.ShowNow();
    }
  }
  
  public void Restart()
  {
    // timeScale persists across scenes, so it is restored before loading; otherwise a paused game
    // would load frozen.
    Time.timeScale = 1;
    Application.LoadLevel(Application.loadedLevel);
  }

  public void LoadMenu()
  {
    Time.timeScale = 1;    
    Application.LoadLevel(0);
  }

  public void LoadShop()
  {
    Time.timeScale = 1;
    PlayerPrefs.SetInt("showshop", 1);
    Application.LoadLevel(0);
  }
}
