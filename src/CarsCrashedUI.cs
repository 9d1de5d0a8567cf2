/*
 * Writes a one-time results summary into this object's Text, waiting one second before reading
 * HighwayManager's distance, coin and near-miss scores.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CarsCrashedUI : MonoBehaviour {

	public Text childText;

	void Start () {
		StartCoroutine (UpdateDelayed());
	}

	IEnumerator UpdateDelayed() {
		yield return new WaitForSeconds (1.0f);

		// The cast truncates, so a distance of 123.9 shows as $123.
		gameObject.GetComponent<Text> ().text = "Distance score: $" + ((int)ALRORIOSingleton<HighwayManager>.I.distancePassed).ToString();
		gameObject.GetComponent<Text> ().text += "\n\rCoins score: $" + ALRORIOSingleton<HighwayManager>.I.sessionScore.ToString();
		gameObject.GetComponent<Text> ().text += "\n\rNear miss score: $" + ALRORIOSingleton<HighwayManager>.I.nearMissScore.ToString();
	}
}
