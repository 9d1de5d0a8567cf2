/*
 * Loads the stored best combo score, under the vehicle list's prefs prefix, when the object
 * starts.
 */
using UnityEngine;

public class LevelScore : MonoBehaviour {

	public float 	winScore;
	public int 		bestScore;
	public string	leaderboardID;

	// Use this for initialization
	void Start () {
		bestScore = PlayerPrefs.GetInt (VehicleList.Instance.getPrefsPrefix()+"_bestComboScore");
	}
}
