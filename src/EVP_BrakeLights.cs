using UnityEngine;

public class EVP_BrakeLights : MonoBehaviour {
	public Light leftBrake; // left brake light reference
	public Light rightBrake; // right brake light reference
	EVP.VehicleController vc;
	public float intensity; // amount of light when enabled
	void Start(){
		vc = this.gameObject.GetComponent<EVP.VehicleController>();
		leftBrake.enabled = false;
		rightBrake.enabled = false;
	}
	/// <summary>
	/// The lights are switched on the first time the brake is pressed and then only dimmed to
	/// intensity 0, never disabled again.
	/// </summary>
	void LateUpdate () { // late update is called after all Update functions have been called
		if(vc.brakeInput > 0){
			leftBrake.enabled = true;
			rightBrake.enabled = true;
			leftBrake.intensity = intensity;
			rightBrake.intensity = intensity;

		}
		else{
			leftBrake.intensity = 0;
			rightBrake.intensity = 0;

		}
	}
}
