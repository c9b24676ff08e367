/*
 * Fades the mesh color back toward its starting color while the grid is on and the renderer is
 * enabled, and sets it to the transparent color otherwise; the two button handlers flip the flag
 * that Update reads.
 */
using UnityEngine;

public class GridColorizator : MonoBehaviour {

    public Color Default;
    public Color Transparent;
    public MeshRenderer meshRenderer;

    public float speed = 0.1f;
    bool gridIsOn = true;

    // Use this for initialization
    void Start () {
        Default = meshRenderer.material.color;
    }
    public void BTN_gridIsOn() {
        gridIsOn = true;
    }
    public void BTN_gridIsOff() {
        gridIsOn = false;
    }

        // Update is called once per frame
        void Update () {
        if (gridIsOn)
        {
            if (meshRenderer.enabled)
            {
                // The factor is deltaTime*speed, so at speed 0.1 and 60 fps about 0.17% of the gap
                // closes each frame.
                meshRenderer.material.color = Color.Lerp(meshRenderer.material.color, Default, Time.deltaTime*speed);
            }
            else
            {
                meshRenderer.material.color = Transparent;
            }
        }
        else {

            meshRenderer.material.color = Transparent;
        }
	}
}
