/*
 * Makes this trigger a slippery hazard for the player's vehicle. When a collider under a
 * Player-tagged root enters, it lowers the vehicle controller's tire friction to targetSlip and
 * spins the car with a torque impulse in a random direction. It also toggles the slippery alert,
 * then restores friction and the alert after slipDuration seconds. Two flags keep slips from
 * overlapping: this object's slippedOnce and the PlayerHandler's playerSliding, which is shared by
 * every hazard of this type.
 */
using EVP;
using UnityEngine;
using System.Collections;

public class Oil : MonoBehaviour {
    public WheelCollider[] wheelColliders;
	public float targetSlip = 0.25f; // if less, more slippery.
	public float slipDuration = 3f;
		
	/// <summary>
	/// Saved per-wheel stiffness and curves that SlipAI uses to restore each wheel.
	/// </summary>
	private float[] defaultSlips;
	private WheelFrictionCurve[] frictionCurves;
	private RCCSkidmarks skidmarks;
	private bool slippedOnce = false;
	
    void Start() {
		
    }

    void OnTriggerEnter(Collider col) {
		// Colliders named Detector are ignored before any other check.
		if(col.gameObject.name == "Detector")
		{
			return;
		}
		
		// slippedOnce blocks repeat triggers until the slip ends. If the player is already
		// sliding, nothing starts and this hazard can fire again later.
		if(col.transform.root.tag == "Player" && !slippedOnce)
		{
			GameObject p = ALRORIOSingleton<GameManager>.I.playerObject;
			PlayerHandler ph = p.GetComponent<PlayerHandler>();				
          	
			if(!ph.playerSliding)
			{
				slippedOnce = true;
				ph.playerSliding = true;
				StartCoroutine(SlipPlayer());
			}
		}
    }
	
	/// <summary>
	/// Spins the given car and sets each wheel's sideways stiffness to targetSlip for 2 s, then
	/// restores the saved values. WheelFrictionCurve is a struct, so each changed copy must be
	/// assigned back to its wheel.
	/// </summary>
	IEnumerator SlipAI(GameObject ai){
		
		ai.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up*500, ForceMode.Impulse);
		wheelColliders = ai.GetComponentsInChildren<WheelCollider>();
		defaultSlips = new float[wheelColliders.Length];
		frictionCurves = new WheelFrictionCurve[wheelColliders.Length];
		for(int i=0;i<wheelColliders.Length;i++){
			defaultSlips[i] = wheelColliders[i].sidewaysFriction.stiffness;
			frictionCurves[i] = wheelColliders[i].sidewaysFriction;
			frictionCurves[i].stiffness = targetSlip;
			wheelColliders[i].sidewaysFriction = frictionCurves[i];
		}
		yield return new WaitForSeconds(2);
		for(int i=0;i<wheelColliders.Length;i++){
			frictionCurves[i].stiffness = defaultSlips[i];
			wheelColliders[i].sidewaysFriction = frictionCurves[i];
		}
		slippedOnce = false;
	}
	
	IEnumerator SlipPlayer(){
		GameObject player = ALRORIOSingleton<GameManager>.I.playerObject;
		
		// EVP
		VehicleController vc = player.GetComponent<VehicleController>();
		// The restore value comes from HighwayManager's defaultTireFric, not from the controller's
		// friction before the slip.
		float originalFric = ALRORIOSingleton<HighwayManager>.I.defaultTireFric;
		
		// EVP
		ALRORIOSingleton<HighwayManager>.I.ToggleSlipperyAlert();
		
		vc.tireFriction = targetSlip; 
		
		// The int overload of Range excludes 2, so each spin direction has an even chance.
		bool spinClockwise = UnityEngine.Random.Range(0, 2) == 0;
		
		if(spinClockwise == true)
		{
			player.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up*30, ForceMode.Impulse);
		}
		else
		{
			player.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.down*30, ForceMode.Impulse);
		}
		
		yield return new WaitForSeconds(slipDuration);
		PlayerHandler ph = player.GetComponent<PlayerHandler>();		
		ph.playerSliding = false;
		
		//EVP
		vc.tireFriction = originalFric;
		
		// This is the second ToggleSlipperyAlert call of the slip, paired with the one before the
		// friction change.
		ALRORIOSingleton<HighwayManager>.I.ToggleSlipperyAlert();
		slippedOnce = false;
	}
}
