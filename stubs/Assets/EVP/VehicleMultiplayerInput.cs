// Stand-in for the Edy's Vehicle Physics asset: the input of a car driven by the remote player.
using UnityEngine;

namespace EVP
{
	public class VehicleMultiplayerInput : MonoBehaviour
	{
		public float mp_SteerInput;
		public float mp_ThrottleInput;
		public float mp_BrakeInput;
		public bool goForward = true;
	}
}
