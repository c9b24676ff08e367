using UnityEngine;

public class MissionController : MonoBehaviour {

    public GameObject[] mission;
    public gMission currentMission;

    static MissionController instance;

    public static MissionController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<MissionController>();
            }

            return instance;
        }
    }

    void Awake () {
        // Same index as MaskConnection: levelCurrent − 1, so the default 1 picks mission[0]. Set
        // before any Start, where the missions are read.
        currentMission = mission[PlayerPrefs.GetInt("levelCurrent", 1) - 1].GetComponent<gMission>();
    }
}
