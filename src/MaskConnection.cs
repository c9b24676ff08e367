/*
 * Reads the current level's mission to decide whether a mask is needed. If not, the mask is pinned
 * here and the head's eyes close at once. If so, trigger events track whether the mask is in this
 * zone, and Update reports that to the mission, flashes this renderer green or red, and pins the
 * mask once it is on.
 */
using UnityEngine;

public class MaskConnection : MonoBehaviour {

    public GameObject mask;
    public gMission gm;
    public MissionController mc;
    public Renderer mr;
    bool MaskRequired;
    bool MaskIsOn;
    public GameObject Head;

    // Use this for initialization
    void Start () {
        // Missions are indexed from level 1, so levelCurrent 3 reads mission[2], and the default
        // of 1 reads mission[0].
        gm = mc.mission[PlayerPrefs.GetInt("levelCurrent", 1) - 1].GetComponent<gMission>();
        if (gm.MaskRequired)
            MaskRequired = true;
        else
        {
            mask.GetComponent<Rigidbody>().isKinematic = true;
            mask.transform.position = transform.position;
            Head.GetComponent<HeadBehaviour>().CloseYourEyes = true;
        }
        mr.material.color = Color.white;

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == mask)
            MaskIsOn = true;
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == mask)
            MaskIsOn = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (MaskRequired)
        {
            if (MaskIsOn)
            {
                gm.MaskIsOn = true;
                // Time % 2 picks the half of a two-second cycle and Time % 1 the progress within
                // it, so the color fades from green to white, then from white back to green.
                if (Time.time % 2 >= 1)
                {
                    mr.material.color = Color.Lerp(Color.white, Color.green, Time.time % 1);
                }
                else
                {
                    mr.material.color = Color.Lerp(Color.green, Color.white, Time.time % 1);
                }
                mask.GetComponent<Rigidbody>().isKinematic = true;
                mask.transform.position = transform.position;
                Head.GetComponent<HeadBehaviour>().CloseYourEyes = true;
            }
            else
            {
                gm.MaskIsOn = false;
                if (Time.time % 2 >= 1)
                {
                    mr.material.color = Color.Lerp(Color.white, Color.red, Time.time % 1);
                }
                else
                {
                    mr.material.color = Color.Lerp(Color.red, Color.white, Time.time % 1);
                }

            }
        }

    }
}
