/*
 * Switches between the chase camera and an interior camera mounted in the player vehicle, and
 * exposes the current choice as icam for other scripts.
 */
using UnityEngine;
using System.Collections;

public class InteriorCamera : ALRORIOSingleton<InteriorCamera> {
    public GameObject mainCamObject;

    public GameObject mainCamObjectParent;

    public Transform interiorCamPos; 

    public GameObject interiorCamObject;

    public bool icam;
	void Start () {
	interiorCamObject.SetActive(false);
        StartCoroutine(assignDelayed());

	}
    IEnumerator assignDelayed()
    {

        // After 0.5 s, the interior camera copies the pose of the InteriorCamPos-tagged object and
        // is parented to the player object so it moves with it.
        yield return new WaitForSeconds(.5f);

        interiorCamPos = GameObject.FindGameObjectWithTag("InteriorCamPos").transform;
        interiorCamObject.transform.position = interiorCamPos.position;
        interiorCamObject.transform.rotation = interiorCamPos.rotation;
        interiorCamObject.transform.SetParent(ALRORIOSingleton<GameManager>.I.playerObject.transform);
    }

    public void interiorCamToggle()
    {
		// Each call flips icam, enabling exactly one of the two cameras, with VehicleCamera
		// enabled only alongside the chase camera.
		if (icam == false) {
			interiorCamObject.SetActive(true);
			mainCamObjectParent.GetComponent<VehicleCamera>().enabled = false;
			mainCamObject.SetActive(false);
			icam = true;
		} else {
			interiorCamObject.SetActive(false);
			mainCamObjectParent.GetComponent<VehicleCamera>().enabled = true;
			mainCamObject.SetActive(true);
			icam = false;
		}
    }
}
