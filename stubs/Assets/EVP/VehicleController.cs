// Stand-in for the Edy's Vehicle Physics asset: the vehicle controller's tuning fields and its speed.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float maxSpeedForward = 27.78f;
		public float maxDriveForce = 2000.0f;
		public float tireFriction = 1.0f;
		public float brakeInput;

		/// <summary>
		/// The Rigidbody's velocity along the car's forward, in m/s; negative when reversing.
		/// </summary>
		public float speed {
			get { return Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward); }
		}
	}
}
