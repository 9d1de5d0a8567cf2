// Stand-in for the mobile car controls asset: the on-screen steering wheel.
using UnityEngine;
using UnityEngine.UI;

public class SteeringWheel : MonoBehaviour {
	public Image steeringWheel;
	public float maximumSteeringAngle = 200f;
	public float wheelAngle;

	/// <summary>
	/// The wheel's turn as steering input: -1 (full left) to 1 (full right).
	/// </summary>
	public float GetInput() {
		return wheelAngle / maximumSteeringAngle;
	}
}
