/*
 * Puts a button into a cooldown. Cooldown disables the button and sets the cooling flag, Update
 * raises the image alpha with elapsed time while cooling, and EndCooling re-enables the button and
 * resets the timer after timerLimit seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShootUITimeout : MonoBehaviour {

	public bool isCooling;
	public int	alphaValue;
	public float timer;
	public float timerLimit = 1f;

	// Use this for initialization
	void Start () {
		timer = 0;
		isCooling = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (isCooling) {
			timer += Time.deltaTime;

			Image i = this.GetComponent<Image>();
			Color c = i.color;

			float v = 0.003921569f;
			// 0.003921569 is 1/255, so the alpha works out to the timer value itself; for example,
			// 0.5 s gives an alpha of 0.5.
			c.a = v * timer * 255;
								
			i .color = new Color (255, 255, 255, c.a);

		}
	}

	public void Cooldown() {
		//disable button
		this.GetComponent<Button>().enabled = false;

		//visually disable button
		Image i = this.GetComponent<Image>();
		Color c = i.color;
		c.a = 120;

		i .color = new Color (255, 255, 255, c.a);

		//start cooldown
		isCooling = true;
		StartCoroutine (EndCooling());

	}

	IEnumerator EndCooling() {
		// Update keeps adding to timer until this wait ends, so the fade runs for timerLimit
		// seconds.
		yield return new WaitForSeconds (timerLimit);
		isCooling = false;
		timer = 0;
		this.GetComponent<Button>().enabled = true;
	}
}
