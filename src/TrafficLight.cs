/*
 * Cycles a traffic light forever. It activates all light objects except lights[lightIndex] and
 * holds each state for pauses[lightIndex] seconds before advancing and wrapping to 0.
 */
using UnityEngine;
using System.Collections;

public class TrafficLight : MonoBehaviour {
public GameObject[] lights;
public int[] pauses;
public int initialPause;
public GameObject stopCollider;

public int lightIndex;

	IEnumerator Start () {
		while (true) {
		// Index 0 tags the stop collider as go, and any other index tags it as stop.
		if (lightIndex > 0) {
			stopCollider.gameObject.tag = "SemaphoreColliderSTOP";
				} else {
			stopCollider.gameObject.tag = "SemaphoreColliderGO";
				}

							foreach (GameObject l in lights) {
									l.gameObject.SetActive(true);
							}
							lights [lightIndex].gameObject.SetActive (false);
							yield return new WaitForSeconds (pauses [lightIndex]);
							lightIndex++;
							if (lightIndex >= lights.Length)
									lightIndex = 0;
				}
	}
}
