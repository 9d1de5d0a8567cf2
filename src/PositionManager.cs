/*
 * Keeps the finish order for a race as parallel name and time slots, one per OpponentAI-tagged
 * object plus the player. NaN and 00:00 mark empty slots, and each update fills the first empty
 * one.
 */
using UnityEngine;

public class PositionManager : MonoBehaviour {

	public const string format = "{0:00}:{1:00}";

	public string[] names;
	public string[] times;

	public int opponentsFinished = 0;
	public int totalRacers;

	private bool updateTimeOnce = true;
	private bool updateNameOnce = true;

	void Start () {
		GameObject[] opps = GameObject.FindGameObjectsWithTag ("OpponentAI");
		totalRacers = opps.Length + 1;

		names = new string[totalRacers];
		times = new string[totalRacers];

		int i = 0;
		foreach (string name in names) {
			names [i] = "NaN";
			i++;
		}

		int j = 0;
		foreach (string time in times) {
			times [j] = "00:00";
			j++;
		}

		opponentsFinished = 0;
	}

	public void UpdatePositionName(string name) {
		if (name != "Player") {
			opponentsFinished++;
		}

		int k = 0;
		foreach (string slotName in names) {
			// The once flag limits the loop to the first empty slot and is reset afterwards; with
			// every slot full the call changes nothing.
			if (slotName == "NaN" && updateNameOnce) {
				names [k] = name;
				updateNameOnce = false;
			}

			k++;
		}

		updateNameOnce = true;
	}

	public void UpdatePositionTime(float time) {
		var minutes = Mathf.FloorToInt(time/ 60F);
		// Example: 125.7 s gives 2 minutes and 5 seconds, stored as 02:05.
		var seconds = Mathf.FloorToInt(time- minutes * 60F);
		int i = 0;
		foreach (string t in times) {
			if (t == "00:00" && updateTimeOnce) {
				times [i] = string.Format(format,minutes,seconds);
				updateTimeOnce = false;
			}

			i++;
		}

		updateTimeOnce = true;
	}
}
