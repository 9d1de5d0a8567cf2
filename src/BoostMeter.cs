/*
 * Shows the player's boost on a Slider: after a 0.7 s delay it links the PlayerHandler and caches
 * the fill's colour, then each in-game frame copies currentBoost and recolours the fill.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BoostMeter : MonoBehaviour {

	public PlayerHandler ph;
	public Slider bs;
	private Image fillSprite;
	private Color fillMainColor;

	public Color fillAltColor = Color.gray;

	void Start () {
		StartCoroutine (GetPlayerData ());
	}

	IEnumerator GetPlayerData() {
		yield return new WaitForSeconds (0.7f);
		ph = ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<PlayerHandler> ();
		bs = gameObject.GetComponent<Slider> ();

		fillSprite = bs.fillRect.GetComponent <Image> ();
		fillMainColor = fillSprite.color;

		bs.maxValue = ph.totalBoost;
		bs.value = ph.currentBoost;
	}
	
	void Update () {

		// The null checks skip frames until GetPlayerData has run.
		if (ALRORIOSingleton<GameManager>.I.inGame == true && ph != null && bs != null) {
			bs.value = ph.currentBoost;

			// A value of 50 shows fillAltColor and 51 restores the colour cached in GetPlayerData.
			if (bs.value <= 50) {
				fillSprite.color = fillAltColor;
			}
			else {
				fillSprite.color = fillMainColor;
			}
		}
	}
}
