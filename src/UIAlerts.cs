/*
 * Shows collision warnings as four arrow images that start hidden; ShowAlert picks one by name and
 * blinks it.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Collections;
 

public class UIAlerts : MonoBehaviour {

public Image up;
	public Image down;
	public Image left;
	public Image right;
	public string currentCollision;

	void Start () {
	up.enabled = false;
	down.enabled = false;
	left.enabled = false;
	right.enabled = false;
	}

	public void ShowAlert(string direction){
		// Names other than Up, Down, Left and Right show nothing, as does an image whose object is
		// inactive in the hierarchy.
		if (direction == "Up" && up.gameObject.activeInHierarchy == true) {
			StartCoroutine(BlinkDetect(up));
			} else if (direction == "Down" && down.gameObject.activeInHierarchy == true) {
				StartCoroutine(BlinkDetect (down));
				} else if (direction == "Left" && left.gameObject.activeInHierarchy == true) {
					StartCoroutine(BlinkDetect (left));
					} else if (direction == "Right" && right.gameObject.activeInHierarchy == true) {
						StartCoroutine(BlinkDetect (right));
				} 
		}

 IEnumerator BlinkDetect(Image img){
	// Blinks three times, 0.2 s on and 0.2 s off, ending hidden after 1 s. Overlapping calls run
	// separate blinks on the same image.
	img.enabled = true;
	yield return new WaitForSeconds(.2f);
	img.enabled = false;
	yield return new WaitForSeconds(.2f);
	img.enabled = true;
	yield return new WaitForSeconds(.2f);
	img.enabled = false;
	yield return new WaitForSeconds(.2f);
	img.enabled = true;
	yield return new WaitForSeconds(.2f);
	img.enabled = false;
	}
}
