/*
 * Pulses the object's scale while its OrganAutoPlacer reports it placed, and otherwise eases back
 * to the original scale.
 */
using UnityEngine;

public class LungsAutoBeat : MonoBehaviour {

    Transform tr;
    OrganAutoPlacer organAutoPlacer;
    public float Frequency = 8f;
    Vector3 DefaultScale;

    // Use this for initialization
    void Start()
    {
        tr = transform;
        organAutoPlacer = GetComponent<OrganAutoPlacer>();
        DefaultScale = tr.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (organAutoPlacer.state == OrganAutoPlacer.State.isPlaced)
        {
            // The target swings between 0.8 and 1.2 times the original scale, with a period of
            // about 0.79 s at frequency 8.
            tr.localScale = Vector3.Lerp(tr.localScale, DefaultScale * (1+Mathf.Sin(Time.time*Frequency)*0.2f), Time.deltaTime);
        }
        else
        {
            tr.localScale = Vector3.Lerp(tr.localScale, DefaultScale, Time.deltaTime);
        }
    }
}
