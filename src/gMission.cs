using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level's mission: whether the anaesthesia mask is needed, and which organs it marks.
/// </summary>
public class gMission : MonoBehaviour {

    public bool MaskRequired;
    // Written by MaskConnection while the mask is on.
    public bool MaskIsOn;
    public List<GameObject> CorrectOrgans = new List<GameObject>();
    public List<GameObject> WrongOrgans = new List<GameObject>();
    public List<GameObject> AnaesteticTarget = new List<GameObject>();

    public void Colorize(Renderer rend, Color color) {
        rend.material.color = color;
    }
}
