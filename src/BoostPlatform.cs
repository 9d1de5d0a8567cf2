/*
 * Boosts the player on this trigger. When a collider whose root is tagged Player enters, other
 * than one named Detector, a coroutine holds the Nitro axis at 1, slows time to 0.667 and shows
 * WarpBoost's warp particle, while Update pins the player's currentBoost at 100. After two seconds
 * it turns these off and restores time scale 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class BoostPlatform : MonoBehaviour {

	public float boostPower;
	public bool throttleOn;

	// Use this for initialization
	void Start () {
		throttleOn = false;
	}

	void OnTriggerEnter (Collider col) {

		if (col.gameObject.name == "Detector") {
			return;
		}

		if (col.transform.root.tag == "Player") {
			StartCoroutine (SlipPlayer ());
		}
	}

	IEnumerator SlipPlayer() {
		throttleOn = true;

		CrossPlatformInputManager.SetAxis ("Nitro", 1);
		Time.timeScale = 0.667f;

		ALRORIOSingleton<GameManager>.I.vcc.GetComponent <WarpBoost>().warpParticle.SetActive (true);
		// WaitForSeconds counts scaled time, so at a 0.667 time scale the effect lasts about 3
		// real seconds.
		yield return new WaitForSeconds (2.0f);
		ALRORIOSingleton<GameManager>.I.vcc.GetComponent <WarpBoost>().warpParticle.SetActive (false);

		throttleOn = false;

		Time.timeScale = 1.0f;
		CrossPlatformInputManager.SetAxis ("Nitro", 0);
	}

	// Update is called once per frame
	void Update () {
		if (throttleOn) {
			GameObject playerObject = ALRORIOSingleton<GameManager>.I.playerObject;
			playerObject.GetComponent<PlayerHandler> ().currentBoost = 100;
		}
	}
}
