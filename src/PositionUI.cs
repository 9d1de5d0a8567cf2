/*
 * Shows the player's place in a two-player race, refreshing every 0.05 s for as long as the object
 * stays active, and only when multiplayer is not overridden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PositionUI : MonoBehaviour {

	Text positionLabel;

	void Start () {
		positionLabel = gameObject.GetComponentInChildren<Text> ();
		if (!ALRORIOSingleton<GameManager>.I.overrideMultiplayer) {
			StartCoroutine (SlowUpdate ());
		}
	}

	IEnumerator SlowUpdate() {
		while (true) {
			yield return new WaitForSeconds (0.05f);
			UpdateLabel ();
		}
	}

	void UpdateLabel() {
		if (ALRORIOSingleton<GameManager>.I.playerReady == true && ALRORIOSingleton<GameManager>.I.opponentReady == true) {
			int lastCheckPointIndexPlayer = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.GetComponent<CheckpointManager>().lastSpotPassedIndex;
			int lastCheckPointIndexOpponent = ALRORIOSingleton<GameManager>.I.lastOpponentCheckpointIndex;

			string positionTextPart = string.Empty;
			// Compares the player's last passed checkpoint index with the opponent's received one;
			// a tie, such as 4 against 4, counts as first.
			if (lastCheckPointIndexPlayer >= lastCheckPointIndexOpponent) {
				positionTextPart = " 1 / 2 ";
			}
			else {
				positionTextPart = " 2 / 2 ";
			}

			positionLabel.text = "Position:" + positionTextPart;
		}
	}

}
