/*
 * If Reference is one of the current mission's correct, wrong or anaesthetic-target organs, each
 * frame copies its emission color onto this renderer; otherwise Update does nothing.
 */
using UnityEngine;

public class MaterialColorCopier : MonoBehaviour
{

  public GameObject Reference;
  Renderer referenceRenderer;
  Renderer MyRenderer;
  bool isMissionObject;
	// Use this for initialization
	void Start () {
      MyRenderer = GetComponent<Renderer>();
      if (MissionController.Instance.currentMission.CorrectOrgans.Contains(Reference) ||
                    MissionController.Instance.currentMission.WrongOrgans.Contains(Reference) ||
                    MissionController.Instance.currentMission.AnaesteticTarget.Contains(Reference))
        {
            isMissionObject = true;
            referenceRenderer = Reference.GetComponent<Renderer>();
            // On the standard shader, _EmissionColor shows only while the _EMISSION keyword is
            // enabled.
            MyRenderer.material.EnableKeyword("_EMISSION");
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isMissionObject)
        {
            MyRenderer.material.SetColor("_EmissionColor", referenceRenderer.material.GetColor("_EmissionColor"));
        }
	}
}
