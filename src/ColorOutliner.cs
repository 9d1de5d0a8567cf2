/*
 * Highlights one color button: the Outline is enabled on every entry in colorButtons whose name
 * matches g and disabled on the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorOutliner : MonoBehaviour {

	public GameObject[] colorButtons;

	// Use this for initialization
	void Start () {
		
	}

	public void ToggleOutline(GameObject g){
		foreach(GameObject go in colorButtons){
			if(g.name == go.name){
				go.GetComponent<Outline>().enabled = true;
			}else{
				go.GetComponent<Outline>().enabled = false;
			}
		}
	}
}
