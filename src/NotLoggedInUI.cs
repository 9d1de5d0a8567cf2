/*
 * Waits each frame for a Google login, then restores lastMenu, hides itself (which stops Update)
 * and optionally opens the showroom.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotLoggedInUI : MonoBehaviour {

	public GameObject lastMenu;

	public bool showShowroom = true;

	// Update is called once per frame
	void Update () {
		if (MenuHandlerMainMenu.Instance.isLoggedInGoogle) {
			lastMenu.gameObject.SetActive (true);
			gameObject.SetActive (false);

			if (showShowroom) {
				MenuHandlerMainMenu.Instance.ShowroomMenu ();
			}
		}
	}
}
