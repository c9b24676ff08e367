using UnityEngine;

public class IntestineColorization : MonoBehaviour {

    public Renderer Rend;
    public Color TargetColor;
    gMission gmission;

	// Use this for initialization
	void Start () {
        // The mission is fetched once, and the colour is reapplied every frame.
        gmission = MissionController.Instance.currentMission;
	}
	
	// Update is called once per frame
	void Update () {
        gmission.Colorize(Rend, TargetColor);
    }
}
