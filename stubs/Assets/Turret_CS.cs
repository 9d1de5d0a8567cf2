// Stand-in for the tank asset's turret: whether it seeks a target.
using UnityEngine;

public class Turret_CS : MonoBehaviour {
	public bool canSeek;

	public void SetCanSeek(bool state) {
		canSeek = state;
	}
}
