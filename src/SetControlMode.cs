/*
 * Switches the TiltInput between tilt, steering-wheel and arrow steering by setting its mode flags
 * and showing only the matching control panel.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class SetControlMode : MonoBehaviour {
 public TiltInput ti;

	/// <summary>
	/// True selects tilt and prepares its UI; false is wheel mode, with both useTilt and useArrows
	/// cleared.
	/// </summary>
	public void SetTilt(bool status){
		if (status == true) {
			ti.useTilt = true;
			ti.useArrows = false;
			
			ti.tiltControls.SetActive (true);
			ti.wheelControls.SetActive (false);
			ti.arrowControls.SetActive (false);
			
			ti.PrepareTiltUI ();
		} else {
			ti.useTilt = false;
			ti.useArrows = false;
			
			ti.sw.steeringWheel.enabled = true;
			ti.tiltControls.SetActive (false);
			ti.wheelControls.SetActive (true);
			ti.arrowControls.SetActive (false);
		}
	}
	public void SetArrows(){
	ti.useArrows = true;
	ti.useTilt = false;
	// The steering wheel component is disabled here; SetTilt(false) enables it again.
	ti.sw.steeringWheel.enabled = false;
	
	ti.arrowControls.SetActive(true);
	ti.wheelControls.SetActive(false);
	ti.tiltControls.SetActive(false);
	}
}
