// Stand-in for the smart AI car asset: the AI driver's state. It does not drive (the host moves the cars);
// it reports each waypoint its car reaches.
using UnityEngine;

public class SAICSmartAICar : MonoBehaviour {
	public bool canControl = true;
	public Transform waypoint;
	public bool brakeOnEnd;
	public int partValue;
	public float engineTorque;
	public float antiRoll;
	public SAICNavigator navigator;
	public float waypointReachedDistance = 5.0f;

	private Transform reachedWaypoint;

	/// <summary>
	/// Within waypointReachedDistance of its waypoint, the car sends SetNextWaypoint once for that
	/// waypoint, with the waypoint's name.
	/// </summary>
	void Update () {
		if(waypoint != null && waypoint != reachedWaypoint && Vector3.Distance(transform.position, waypoint.position) <= waypointReachedDistance) {
			reachedWaypoint = waypoint;
			gameObject.SendMessage("SetNextWaypoint", waypoint.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>
/// The path follower. The car does not drive here, so stopping and resuming it change nothing.
/// </summary>
public struct SAICNavigator {
	public void Stop() {
	}

	public void Resume() {
	}
}
