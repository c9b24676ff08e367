/*
 * After a collision, checks the rope bodies; if any one is not kinematic, all become non-kinematic
 * and each one's copy of this component is disabled.
 */
using UnityEngine;

public class IntestineRopeKinematic : MonoBehaviour {

    public Rigidbody[] IntRopeRB;
    int i;
    int j;
    Rigidbody rb;
    int CheckForKinematic;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
    }
	
	void OnCollisionEnter () {
        // Counts down one per FixedUpdate, so the check runs on the next two physics steps.
        CheckForKinematic=2;
    }
    void FixedUpdate () {
        if (CheckForKinematic > 0)
        {
            for (i = 0; i < IntRopeRB.Length; i++)
            {
                if (!IntRopeRB[i].isKinematic)
                {
                    for (j = 0; j < IntRopeRB.Length; j++)
                    {
                        IntRopeRB[j].isKinematic = false;
                        IntRopeRB[j].GetComponent<IntestineRopeKinematic>().enabled = false;
                    }
                }
            }
            CheckForKinematic--;
        }

    }
}
