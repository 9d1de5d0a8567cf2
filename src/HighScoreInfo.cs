/*
 * Shows the round's total cash, which is distance, session score and near-miss score from
 * HighwayManager truncated to int. It compares this against the best stored in PlayerPrefs and
 * shows the high-score alert only when the total reaches or beats that best.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class HighScoreInfo : MonoBehaviour {

	public Text highScoreAlert;

	int roundGameScore;
	int thisRoundScore;

	// Use this for initialization
	void Start () {
		roundGameScore = PlayerPrefs.GetInt (VehicleList.Instance.getPrefsPrefix()+"BestRoundCash");
		thisRoundScore = (int)(ALRORIOSingleton<HighwayManager>.I.distancePassed + ALRORIOSingleton<HighwayManager>.I.sessionScore + ALRORIOSingleton<HighwayManager> .I.nearMissScore);

		// A missing key reads as 0, so any non-negative total on a first round counts as a new
		// high score.
		if (thisRoundScore >= roundGameScore) {
			gameObject.GetComponent<Text> ().text = "TOTAL: $"+thisRoundScore.ToString();
			highScoreAlert.text = "NEW HIGH SCORE!";
			highScoreAlert.gameObject.SetActive (true);
		} else {
			gameObject.GetComponent<Text> ().text = "TOTAL: $"+thisRoundScore.ToString()+ "\n\rBest so far: $"+roundGameScore.ToString();
			highScoreAlert.text = "NEW HIGH SCORE!";
			highScoreAlert.gameObject.SetActive (false);

		}
	}
}
