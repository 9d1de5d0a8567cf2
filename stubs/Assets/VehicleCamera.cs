// Stand-in for the vehicle camera asset: the chase camera rig (nothing is rendered here).
using UnityEngine;

public class VehicleCamera : MonoBehaviour {
}
