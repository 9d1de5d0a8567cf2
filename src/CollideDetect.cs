/*
 * Flashes a directional UIAlerts warning when anything other than a parking spot enters its
 * trigger while the interior camera is on. The warning is chosen by this object's name, which must
 * be Up, Down, Left or Right.
 */
using UnityEngine;
using System.Collections;

public class CollideDetect : MonoBehaviour {
public UIAlerts alertUI;

	void Start(){
	if(Application.loadedLevel == 1)
		StartCoroutine(AssignAlertDelayed());
	}

	    IEnumerator AssignAlertDelayed(){
		yield return new WaitForSeconds(.5f);
        alertUI = GameObject.FindGameObjectWithTag("AlertUI").GetComponent<UIAlerts>();
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag != "ParkingSpot") {
			if (ALRORIOSingleton<InteriorCamera>.I.icam == true)
				alertUI.ShowAlert (gameObject.name);
		}
	}

	void OnTriggerExit(){
	
	}
}
