using UnityEngine;

/// <summary>
/// The steering mode and the three control panels that SetControlMode switches between.
/// </summary>
public class TiltInput : MonoBehaviour {

	public bool useTilt;
	public bool useArrows;
	public GameObject tiltControls;
	public GameObject wheelControls;
	public GameObject arrowControls;
	public SteeringWheel sw;

	/// <summary>
	/// Tilt steers in place of the wheel, so the wheel's input is switched off.
	/// </summary>
	public void PrepareTiltUI() {
		sw.steeringWheel.enabled = false;
	}
}
