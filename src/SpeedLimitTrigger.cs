/*
 * While a chassis stays in the trigger, reads the Player-tagged object's speed and logs whether it
 * exceeds SpeedLimit.
 */
using UnityEngine;

public class SpeedLimitTrigger : MonoBehaviour {
public float SpeedLimit;
	private GameObject playerCar;
	private Rigidbody playerCarRigidbody;
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnTriggerStay(Collider col){
		if (col.gameObject.tag == "Chasis") {
			
			playerCar = GameObject.FindGameObjectWithTag("Player");
			playerCarRigidbody = playerCar.GetComponent<Rigidbody>();
			
			// Rigidbody speed is in m/s and 3.6 converts it to km/h, so 15 m/s is 54 km/h.
			double carSpeed = playerCarRigidbody.velocity.magnitude * 3.6;
			
			if(carSpeed > SpeedLimit) {
				Debug.Log("Overspeeding: " + carSpeed);
			}
			else{
				Debug.Log ("Speed limit OK: " + carSpeed);
			}
		}
	}
}
