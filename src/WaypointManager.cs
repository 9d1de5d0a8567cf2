/*
 * Drives traffic cars from one place: every 5 s, starting 1 s after Start, it rebuilds the list of
 * s_Waypoints under TrafficParent, and each LateUpdate calls LateCustomUpdate on every entry that
 * exists.
 */
using UnityEngine;

public class WaypointManager : ALRORIOSingleton <WaypointManager >
{
	public s_Waypoints[] sCars;
	public int sCarsNum;
	public Transform carsParent;

	void Start ()
	{
		carsParent = GameObject.Find ("TrafficParent").transform;

		// Invoked by name, so renaming RegisterCar stops the rebuild.
		InvokeRepeating ("RegisterCar", 1f, 5f);
	}

	void LateUpdate()
	{
		if (sCarsNum > 0) {
			for (int i = 0; i < sCarsNum; i++) {
				if (sCars [i]) {
					sCars [i].LateCustomUpdate ();
				}
			}
		}
	}

	public void RegisterCar ()
	{
		int i = 0;

		int childCount = carsParent.childCount;

		sCars = new s_Waypoints[childCount];

		foreach (Transform tf in carsParent) {
			
			sCars[i] = tf.gameObject.GetComponent<s_Waypoints> ();
			i++;
		}

		sCarsNum = sCars.Length;
	}

	public void DeregisterCar ()
	{
		sCars = FindObjectsOfType<s_Waypoints> ();
		sCarsNum = sCars.Length;
	}
}
