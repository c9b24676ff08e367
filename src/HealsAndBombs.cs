/*
 * Changes the GameManager's blood when this trigger touches tagged objects: a HealthPack adds
 * 1000, a HealthMini adds 500 and hides, and a BurgerBomb inside takes 3000.
 */
using UnityEngine;

public class HealsAndBombs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  void OnTriggerEnter(Collider other)
  {
    if(other.tag == "HealthPack")
    {
            GameObject.Find("GameManager").GetComponent<GameManager>().bloodLevel += 1000f;
      other.GetComponent<Renderer>().material.color = Color.black;
      // Retagging to Untagged makes each pack or bomb count only once.
      other.tag = "Untagged";
    }
    else if (other.tag == "HealthMini")
    {
            GameObject.Find("GameManager").GetComponent<GameManager>().bloodLevel += 500f;
            other.gameObject.SetActive(false);
    }
  }
  void OnTriggerStay(Collider other)
  {
    if (other.tag == "BurgerBomb")
    {
           GameObject.Find("GameManager").GetComponent<GameManager>().bloodLevel -= 3000f;
      other.tag = "Untagged";
    }
  }
}
