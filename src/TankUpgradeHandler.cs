using UnityEngine;

/// <summary>
/// The tank upgrade room; SelectTank sets which tank it works on.
/// </summary>
public class TankUpgradeHandler : MonoBehaviour {
	public int selectedCarIndex;
}
