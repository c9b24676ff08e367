/*
 * Swaps the head texture between open and closed eyes. While blood is fine it blinks, closed for
 * 0.5–1 s and then open for 5–12 s; below 1500 blood, or once CloseYourEyes is set, the eyes
 * close. Collisions with objects tagged inst take 50 from the GameManager's blood.
 */
using UnityEngine;

public class HeadBehaviour : MonoBehaviour {

    public Texture EyesOpen;
    public Texture EyesClose;

    public GameManager gm;
    public Renderer mr;

    public bool CloseYourEyes;
    bool LowBlood;

    bool blink;
    float blinkTimer;
    float blinkInterval;

	// Use this for initialization
	void Start () {
        mr = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // LowBlood latches, since nothing clears it, so the eyes stay closed even if blood rises
        // again or CloseYourEyes is reset.
        if(gm.bloodLevel < 1500 && !LowBlood || CloseYourEyes)
        {
            LowBlood = true;
            mr.material.mainTexture = EyesClose;
        }
        if (!LowBlood && !CloseYourEyes)
        {
            if (!blink)
            {
                if (blinkInterval < Time.time)
                {
                    blink = true;
                    mr.material.mainTexture = EyesClose;
                    blinkTimer = Time.time + Random.Range(.5f, 1);
                }
            }
            else
            {
                if (blinkTimer < Time.time)
                {
                    blink = false;
                    mr.material.mainTexture = EyesOpen;
                    blinkInterval = Time.time + Random.Range(5f, 12f);
                }

            }
        }
	}

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "inst")
        {
            gm.bloodLevel -= 50;
        }
    }
}
