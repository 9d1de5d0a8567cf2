/*
 * Switches the vehicle UI between two layouts by the stored isSpecial flag. Special mode shows the
 * shoot and lock controls and hides both nitro controls, and other modes do the reverse.
 */
using UnityEngine;

public class TankUISetup : MonoBehaviour {

	public GameObject	nitroUI;
	public GameObject	shootUI;
	public GameObject	nitroUpUI;
	public GameObject	lockUI;
	// Use this for initialization
	void Start () {
		string isSpecial = "No";
		
		if (PlayerPrefs.HasKey (VehicleList.Instance.getPrefsPrefix()+"isSpecial")) {
			isSpecial = PlayerPrefs.GetString (VehicleList.Instance.getPrefsPrefix()+"isSpecial");
		}

		// The NitroUP and LockTarget children are found by name, replacing any inspector values
		// for these two fields.
		nitroUpUI = transform.FindChild ("NitroUP").gameObject;
		lockUI = transform.FindChild ("LockTarget").gameObject;

		if (isSpecial == "Yes") {
			nitroUI.SetActive (false);
			shootUI.SetActive (true);
			nitroUpUI.SetActive (false);
			lockUI.SetActive (true);
				}
		else {
			nitroUI.SetActive (true);
			shootUI.SetActive (false);
			nitroUpUI.SetActive (true);
			lockUI.SetActive (false);
				}

	}
}
