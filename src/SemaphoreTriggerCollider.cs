/*
 * Logs a red-light penalty when a chassis enters while this collider carries the stop tag.
 */
using UnityEngine;

public class SemaphoreTriggerCollider : MonoBehaviour {

	void OnTriggerEnter(Collider col){
	if(col.gameObject.tag == "Chasis" && gameObject.tag == "SemaphoreColliderSTOP")
				Debug.Log("PLAYER: Penalty - pass throuh red light!!!");
	}
}
