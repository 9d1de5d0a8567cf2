using UnityEngine;

/// <summary>
/// Drives a traffic car along its route. WaypointManager calls LateCustomUpdate every LateUpdate.
/// </summary>
public class s_Waypoints : MonoBehaviour {

	public float speedLimit;
	public bool destroyAtEnd;
	public Transform parentSpawner;
	public Transform[] waypoints;
	public Transform waypoint;

	private int waypointIndex;

	/// <summary>
	/// Moves toward waypoint by at most speedLimit per second and faces it. On arrival the next
	/// waypoint follows; after the last, with destroyAtEnd, the car is removed and its spawner
	/// frees the slot, otherwise it stays there.
	/// </summary>
	public void LateCustomUpdate() {
		transform.position = Vector3.MoveTowards(transform.position, waypoint.position, speedLimit * Time.deltaTime);
		if(transform.position != waypoint.position) {
			transform.LookAt(waypoint);
		}
		else if(waypointIndex < waypoints.Length - 1) {
			waypointIndex++;
			waypoint = waypoints[waypointIndex];
		}
		else if(destroyAtEnd) {
			parentSpawner.GetComponent<WaypointCarSpawner>().DeductSpawnedCar();
			Destroy(gameObject);
		}
	}
}
