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
	/// Called once SetControlMode has shown the tilt panel; the panel needs nothing more here.
	/// </summary>
	public void PrepareTiltUI() {
	}
}
