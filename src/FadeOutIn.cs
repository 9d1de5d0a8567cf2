/*
 * Sets an Image's alpha in a single frame when isFadingIn or isFadingOut is raised, then lowers
 * that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOutIn : MonoBehaviour {
public bool isFadingIn;
public bool isFadingOut;
Image img;
	// Use this for initialization
	void Start () {
	img = gameObject.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isFadingIn == true) {
			Color color;
			color = img.color;
			// SmoothStep clamps 3 to 1 and returns 1, so Lerp gives its end value: 255 here, and 0
			// when fading out.
			color.a = Mathf.Lerp (0f, 255f, Mathf.SmoothStep(0f, 1f, 3f));
			img.color = color;
			isFadingIn = false;
		}
		
		if (isFadingOut == true) {
			Color color;
			color = img.color;
			color.a = Mathf.Lerp (255f, 0f, Mathf.SmoothStep(0f, 1f, 3f));
			img.color = color;
			isFadingOut = false;
		}
	}
	
}
