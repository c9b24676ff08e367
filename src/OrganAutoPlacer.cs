using UnityEngine;

public class OrganAutoPlacer : MonoBehaviour {

    public enum State { isFree, isPlaced }
    public State state = State.isFree;
    public Transform Place;

	// Update is called once per frame
	void Update () {
        // A free organ brought within 0.5 of its place snaps onto it and stays there.
        if (state == State.isFree && (transform.position - Place.position).magnitude < 0.5f)
        {
            transform.position = Place.position;
            GetComponent<Rigidbody>().isKinematic = true;
            state = State.isPlaced;
        }
	}
}
