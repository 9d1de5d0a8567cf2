/*
 * Counts down from startTime while waiting for a room and shows the back and retry buttons when it
 * runs out; ResetTime hides them and restarts the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomConnectionUI : MonoBehaviour {

	public float timeLeft = 0.0f;
	public GameObject backButton;
	public GameObject retryButton;

	public Text counterLabel;

	public float startTime = 10.0f;

	// Use this for initialization
	void Start () {
		backButton.SetActive (false);
		retryButton.SetActive (false);
		timeLeft = startTime;
	}
	
	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime;

		// Below 0.1 the count is pinned to 0, so the label ends on 0.0.
		if (timeLeft < 0.1f) {
			timeLeft = 0.0f;

			backButton.SetActive (true);
			retryButton.SetActive (true);
		}

		counterLabel.text = timeLeft.ToString ("F1");
	}

	public void ResetTime() {
		backButton.SetActive (false);
		retryButton.SetActive (false);
		timeLeft = startTime;
	}
}
