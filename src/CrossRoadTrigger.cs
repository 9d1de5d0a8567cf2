/*
 * Clears canSwitch when a non-semaphore collider enters and sets it again when any collider
 * leaves.
 */
using UnityEngine;

public class CrossRoadTrigger : MonoBehaviour {
public bool canSwitch;

		void Start () {
		canSwitch = true;
		}

void OnTriggerEnter(Collider col){
	if (col.gameObject.tag.Contains("Semaphore")){
		return;
		}
	canSwitch = false;
	}

	void OnTriggerExit(Collider col){
	canSwitch = true;
	}
}
