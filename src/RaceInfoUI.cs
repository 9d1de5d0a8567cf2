/*
 * Fills this Text once at Start with the end-of-race summary. Outside races it shows elapsed time
 * and stars for overridden speed parking, both times for multiplayer, or the player's time
 * otherwise. In races it lists PositionManager's slots in order and marks a win or loss.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceInfoUI : MonoBehaviour {

	public const string format = "{0:00}:{1:00}";

	Text label;

	public Text unlockedYeah;

	// Use this for initialization
	void Start () {
		label = gameObject.GetComponent <Text> ();

		if (!ALRORIOSingleton<GameManager>.I.isRace) {
			if (ALRORIOSingleton<GameManager>.I.isSpeedParking && ALRORIOSingleton<GameManager>.I.overrideMultiplayer) {
				// The timer is floored first, so 95.8 s gives 1 minute 35 seconds, shown as 01:35.
				var minutes = Mathf.FloorToInt(Mathf.Floor (ALRORIOSingleton<TimeManager>.I.timer)  / 60F);
				var seconds = Mathf.FloorToInt(Mathf.Floor(ALRORIOSingleton<TimeManager>.I.timer) - minutes * 60F);
				label.text = "Time played: " + string.Format(format,minutes,seconds)
                    +"\n\nYou got " + ALRORIOSingleton<GameManager>.I.newStarsForThisLevel + " stars.";
			}
			else if (!ALRORIOSingleton<GameManager>.I.overrideMultiplayer && !ALRORIOSingleton<GameManager>.I.isSpeedParking) {
				label.text = "Your time: " + ALRORIOSingleton<GameManager>.I.playerTime.ToString("F2") + " sec" + "\n" + "Opponent time: " + ALRORIOSingleton<GameManager>.I.opponentTime.ToString("F2") + " sec";
			}
			else {
				label.text = "Your time: " + ALRORIOSingleton<GameManager>.I.playerTime.ToString("F2") + " sec";
			}
		}
		else {
			PositionManager pm = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.GetComponent<PositionManager>();

			label.text = string.Empty;

			int i = 0;

			int myPos = 0;
			foreach (string name in pm.names) {
				string time = pm.times [i];

				if (name == "Player") {
					label.text += (i + 1) + ". " + name + " \t\t\t\t\t" + time + "\n\r";
					myPos = i;
				}
				else if (name == "NaN") {
					// Slots no one has filled yet are labelled by their position, e.g. Opponent 3.
					label.text += (i + 1) + ". Opponent " + (i + 1) + " \t\t" + time + "\n\r";
				}
				else {
					label.text += (i + 1) + ". " + name + " \t\t" + time + "\n\r";
				}

				i++;
			}

			// Player in the first slot keeps unlockedYeah's existing text; any other slot replaces
			// it with the loss message.
			if (myPos == 0) {
				unlockedYeah.gameObject.SetActive (true);
			} 
			else {
				unlockedYeah.text = "You lost. Better luck next time :(";
				unlockedYeah.gameObject.SetActive (true);
			}
		}
	}
}
