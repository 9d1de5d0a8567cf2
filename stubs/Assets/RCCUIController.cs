// Stand-in for the mobile car controls asset: a pedal button (gas or brake) and how far it is pressed, 0 to 1.
using UnityEngine;

public class RCCUIController : MonoBehaviour {
	public float input;
}
