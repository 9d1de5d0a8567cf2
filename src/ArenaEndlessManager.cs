using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Round state of the crash arena on the managers object: opponents registered and crushed, cash
/// from detached parts and coins, and the two counter labels.
/// </summary>
public class ArenaEndlessManager : MonoBehaviour {

	public bool specialMode;

	public Text oppCounterLabel;
	public Text dmgCounterLabel;

	public int totalOpponents;
	public int deadOpponents;
	public int coinsCollectedCount;
	public int coinCashCollected;

	private List<GameObject> deadList = new List<GameObject>();

	void Start () {
		specialMode = PlayerPrefs.GetString(VehicleList.Instance.getPrefsPrefix() + "isSpecial") == "Yes";

		// PowerUpManager.SpawnCoins builds the coin points every coin respawn uses, so the coin
		// round starts it here.
		PowerUpManager pum = gameObject.GetComponent<PowerUpManager>();
		if(pum != null && pum.coins.Length > 0) {
			pum.SpawnCoins();
		}
	}

	/// <summary>
	/// Sent by name from each AI DamageManager that overrides its damage values.
	/// </summary>
	public void RegisterOpponent() {
		totalOpponents++;
	}

	/// <summary>
	/// Part cash and coin cash make one total, shown as PowerUpManager shows it.
	/// </summary>
	public void AddCashForPartDeducted(int amount) {
		coinCashCollected += amount;
		dmgCounterLabel.text = "Cash Earned: $" + coinCashCollected.ToString();
	}

	public void AI_Died(GameObject ai) {
		if(deadList.Contains(ai)) {
			return;
		}
		deadList.Add(ai);
		deadOpponents++;
		oppCounterLabel.text = "Opponents crushed: " + deadOpponents;
	}
}
