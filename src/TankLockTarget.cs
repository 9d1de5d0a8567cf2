/*
 * Toggles a turret's target lock from a UI button. Each click flips canSeek, swaps the button's
 * normal colour between the lock-off and lock-on colours, and passes the flag to the Turret_CS if
 * one is set. In special mode the turret is looked up by the "Turret" tag three seconds after
 * start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TankLockTarget : MonoBehaviour {

	public Turret_CS tcs;
	public bool canSeek = true;
	public Color lockOffColor;
	public Color lockOnColor;
	ColorBlock buttonColors;

	// Use this for initialization
	void Start () {
		canSeek = true;
		// Defaults to "No", so a missing key is treated as normal mode.
		string isSpecial = "No";
		
		if (PlayerPrefs.HasKey (VehicleList.Instance.getPrefsPrefix()+"isSpecial")) {
			isSpecial = PlayerPrefs.GetString (VehicleList.Instance.getPrefsPrefix()+"isSpecial");
		}
		
		if (isSpecial == "Yes") {
			StartCoroutine (AssignPlayerDataDelayed());
		}

		// ColorBlock is a struct, so edits to buttonColors take effect only when it is assigned
		// back to the button.
		buttonColors = gameObject.GetComponent<Button> ().colors;
		buttonColors.normalColor = lockOffColor;
		gameObject.GetComponent<Button> ().colors = buttonColors;
	}

	IEnumerator AssignPlayerDataDelayed() {
		yield return new WaitForSeconds(3);
		
		GameObject player = ALRORIOSingleton<GameManager>.I.playerObject;
		
		tcs = GameObject.FindGameObjectWithTag ("Turret").GetComponent<Turret_CS> ();
		
	}

	public void LockToggleOnClick() {
		if (canSeek) {
			// Note the pairing: canSeek false shows lockOnColor, and canSeek true shows
			// lockOffColor.
			canSeek = false;
			buttonColors.normalColor = lockOnColor;
			gameObject.GetComponent<Button> ().colors = buttonColors;
		} 
		else {
			canSeek = true;
			buttonColors.normalColor = lockOffColor;
			gameObject.GetComponent<Button> ().colors = buttonColors;
		}

		// Clicks made before the delayed lookup finishes, or outside special mode, change only the
		// colour.
		if (tcs != null ) {
			tcs.SetCanSeek(canSeek);	
		}
	}
}
