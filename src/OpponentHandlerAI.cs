/*
 * Steers an AI opponent through the active level's checkpoints by handing each target to its
 * SAICSmartAICar, and reports its name and TimeManager time to the level when it reaches a parking
 * spot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class OpponentHandlerAI : MonoBehaviour {

	public Transform nextCheckpoint;

	private int maxCheckpoints;

	private int startingCheckpointIndex = 1;

	void Start () {
		StartCoroutine (AssignFirstCheckpoint ());
	}

	IEnumerator AssignFirstCheckpoint() {
		yield return new WaitForSeconds (0.3f);
		nextCheckpoint = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[startingCheckpointIndex].transform;
		gameObject.GetComponent<SAICSmartAICar> ().waypoint = nextCheckpoint;
		// Last valid checkpoint index, e.g. 4 for five checkpoints.
		maxCheckpoints = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.GetComponent<CheckpointManager> ().totalCheckPoints - 1;
	}

	public void SetNextWaypoint(string waypointName) {
		// Clamped at maxCheckpoints, so the car keeps targeting the last checkpoint; before
		// AssignFirstCheckpoint has run, with maxCheckpoints 0, it drops to index 0.
		if (startingCheckpointIndex >= maxCheckpoints) {
			startingCheckpointIndex = maxCheckpoints;
		}
		else {
			startingCheckpointIndex += 1;
		}

		nextCheckpoint = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[startingCheckpointIndex].transform;
		gameObject.GetComponent<SAICSmartAICar> ().waypoint = nextCheckpoint;
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "ParkingSpot") {
			gameObject.GetComponent<SAICSmartAICar> ().brakeOnEnd = true;
			// PositionManager on the level records the finish; DontRequireReceiver avoids an error
			// if no receiver exists.
			ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.SendMessage("UpdatePositionName", gameObject.name, SendMessageOptions.DontRequireReceiver);
			ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.SendMessage("UpdatePositionTime", ALRORIOSingleton<TimeManager>.I.timer, SendMessageOptions.DontRequireReceiver);
		}
	}
}
