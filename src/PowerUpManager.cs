/*
 * Places power-ups and coins at random child points of two spawn parents and handles pickups. Each
 * pickup handler starts a coroutine that applies its effect, shows a label for one second and
 * sends the item to respawn. Respawning hides the item, parents it under a new random point and
 * reactivates it after a delay. Power-up respawns read the array that Start fills, and coin
 * respawns read the array that SpawnCoins fills. Coin pickups update counters and labels on an
 * ArenaEndlessManager on this same object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PowerUpManager : MonoBehaviour {

	[Header("PowerUp Variables")]
	public Transform		spawnPositions;
	public int 				spawnDelay;
	public Transform[] 		spawnPosition;
	public GameObject[]		powerUps;

	[Header("Coin Variables")]
	public Transform		coinSpawnPositions;
	public Transform[] 		coinSpawnPosition;
	public GameObject[]		coins;

	public GameObject 		powerUpLabel;

	// Use this for initialization
	void Start () {

		// Copies the spawn parent's direct children into an array in hierarchy order, so points
		// can be picked by index.
		spawnPosition = new Transform[spawnPositions.childCount];
		int i = 0;

		foreach (Transform child in spawnPositions) {
			spawnPosition [i] = child;
			i++;
				}

		//deactivate health powerups
		string isSpecial = PlayerPrefs.GetString (VehicleList.Instance.getPrefsPrefix()+"isSpecial");
		// The flags are compared with the exact string "Yes"; any other value, including a missing
		// key, counts as off.
		string isSurvival = PlayerPrefs.GetString (VehicleList.Instance.getPrefsPrefix()+"isSurvival");

		foreach (GameObject particularPowerUp in powerUps) {

			// In special or survival mode, health power-ups are deactivated and not placed.
			if ((isSpecial == "Yes" || isSurvival == "Yes") && particularPowerUp.GetComponent<PowerUp>().giveHealth) {
				// The continue skips placement, so deactivated health items keep their scene
				// position and parent.
				particularPowerUp.SetActive(false);
				continue;
			}

			// Integer Random.Range excludes the max, so picks run from 0 to Length-1; e.g. 5
			// points give 0–4.
			int spawnIndex = Random.Range (0, spawnPosition.Length);
			// Only one redraw is made and its result is used as is, so two items may still end up
			// on the same point.
			if (spawnPosition [spawnIndex].transform.childCount > 0) {
				Debug.Log ("Already occupied spawn transform, calculating new one...");
				spawnIndex = Random.Range (0, spawnPosition.Length);
			}

		// Parenting the item to the point makes that point's childCount nonzero, which is what
		// later occupancy checks read.
		particularPowerUp.transform.position = spawnPosition [spawnIndex].transform.position;
			particularPowerUp.transform.SetParent (spawnPosition [spawnIndex].transform);
				}
					}

	/// <summary>
	/// Hides the item at once; the coroutine moves it and shows it again after spawnDelay seconds.
	/// </summary>
	public void SendPowerUpToRespawn(GameObject g) {
		g.SetActive(false);

		StartCoroutine (AssignNewPowerUpPosition(g));
	}

	public void SendCoinToRespawn(GameObject g) {
		g.SetActive(false);
		
		StartCoroutine (AssignNewCoinPosition(g));
	}

	/// <summary>
	/// Rebuilds the coin point array from coinSpawnPositions on each call, then places every coin
	/// the way Start places power-ups.
	/// </summary>
	public void SpawnCoins() {
		coinSpawnPosition = new Transform[coinSpawnPositions.childCount];
		int i = 0;
		
		foreach (Transform child in coinSpawnPositions) {
			coinSpawnPosition [i] = child;
			i++;
		}
		
		foreach (GameObject particularCoin in coins) {

			int spawnIndex = Random.Range (0, coinSpawnPosition.Length);
			if (coinSpawnPosition [spawnIndex].transform.childCount > 0) {
				Debug.Log ("Already occupied spawn transform, calculating new one...");
				spawnIndex = Random.Range (0, coinSpawnPosition.Length);
			}
			
			particularCoin.transform.position = coinSpawnPosition [spawnIndex].transform.position;
			particularCoin.transform.SetParent (coinSpawnPosition [spawnIndex].transform);
		}
	}

	IEnumerator AssignNewCoinPosition(GameObject g) {
		
		int cIndex = Random.Range (0, coinSpawnPosition.Length);
		
		// g is still parented to its old point while hidden, so its own former point counts as
		// occupied here.
		if (coinSpawnPosition [cIndex].transform.childCount > 0) {
			Debug.Log ("Already occupied spawn transform, calculating new one...");
			cIndex = Random.Range (0, coinSpawnPosition.Length);
		}
		
		g.transform.position = coinSpawnPosition [cIndex].transform.position;
		g.transform.SetParent (coinSpawnPosition [cIndex].transform);
		
		// Coins reappear after a random whole number of seconds: the int overload of Random.Range
		// excludes the max, so a spawnDelay of 5 gives 1 to 4 seconds.
		yield return new WaitForSeconds (Random.Range (1, spawnDelay));
		
		g.SetActive(true);
	}

	IEnumerator AssignNewPowerUpPosition(GameObject g) {

		int pIndex = Random.Range(0, spawnPosition.Length);

		if (spawnPosition [pIndex].transform.childCount > 0) {
			Debug.Log ("Already occupied spawn transform, calculating new one...");
			pIndex = Random.Range(0, spawnPosition.Length);
		}

		g.transform.position = spawnPosition [pIndex].transform.position;
		g.transform.SetParent (spawnPosition [pIndex].transform);

		yield return new WaitForSeconds (spawnDelay);

		g.SetActive(true);
	}

	public void CoinCollected(GameObject g) {

		Debug.Log ("POKUPIJO COIJN?");
		StartCoroutine (CoinCollectDelayed (g));
	}

	/// <summary>
	/// Looks up the ArenaEndlessManager on this object on each pickup, so one must be attached
	/// alongside this component.
	/// </summary>
	IEnumerator CoinCollectDelayed(GameObject g) {

		ArenaEndlessManager aem = gameObject.GetComponent<ArenaEndlessManager>();

		aem.coinsCollectedCount +=1;
		aem.oppCounterLabel.text = "Coins collected: "+ aem.coinsCollectedCount.ToString ();
		// The coin's value is read from its PowerUp component before the coin is sent to respawn.
		aem.coinCashCollected += g.GetComponent<PowerUp>().coinValue;					
		aem.dmgCounterLabel.text = "Cash Earned: $" + aem.coinCashCollected.ToString ();


		// For example, a coinValue of 50 shows "+ $50 cash".
		powerUpLabel.gameObject.GetComponentInChildren<Text> ().text = "+ $" + g.GetComponent<PowerUp>().coinValue + " cash";
		powerUpLabel.SetActive (true);
		SendCoinToRespawn (g);

		yield return new WaitForSeconds (1);
		powerUpLabel.SetActive (false);
	}

	public void RepairPowerUp(GameObject g) {

		StartCoroutine (RepairPowerUpDelayed (g));
	}

	IEnumerator RepairPowerUpDelayed(GameObject g) {

		// The repair is applied to the player's VehicleDamage with an argument of 3 before the
		// label appears.
		ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<EVP.VehicleDamage>().RepairReset (3);

		powerUpLabel.gameObject.GetComponentInChildren<Text> ().text = "Repairing...";
		powerUpLabel.SetActive (true);
		SendPowerUpToRespawn (g);
		
		yield return new WaitForSeconds (1);
		powerUpLabel.SetActive (false);
	}

	public void BoostPowerUp(GameObject g) {

		StartCoroutine (BoostPowerUpDelayed (g));
	}

	IEnumerator BoostPowerUpDelayed(GameObject g) {
		
		powerUpLabel.gameObject.GetComponentInChildren<Text> ().text = "Boost Added...";

		// Adds 100 to the player's currentBoost; no cap is applied here.
		ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<PlayerHandler>().currentBoost += 100;

		powerUpLabel.SetActive (true);
		SendPowerUpToRespawn (g);
		
		yield return new WaitForSeconds (1);
		powerUpLabel.SetActive (false);
	}

	public void ExplosionPowerUp(GameObject g) {
		
		StartCoroutine (ExplosionPowerUpDelayed (g));
	}

	/// <summary>
	/// Hides the item's mesh at once but leaves it active for one second before the label shows and
	/// the item goes to respawn. The coroutine runs on this manager, so it goes on while g is
	/// inactive and turns the mesh back on, so the item is visible once it reactivates.
	/// </summary>
	IEnumerator ExplosionPowerUpDelayed(GameObject g) {
		
		powerUpLabel.gameObject.GetComponentInChildren<Text> ().text = "BOOOM!!!";
		g.GetComponent<MeshRenderer> ().enabled = false;

		yield return new WaitForSeconds (1);

		powerUpLabel.SetActive (true);
		SendPowerUpToRespawn (g);
		
		yield return new WaitForSeconds (1);
		powerUpLabel.SetActive (false);
		g.GetComponent<MeshRenderer> ().enabled = true;
	}

	public void StrengthPowerUp(GameObject g) {
		
		StartCoroutine (StrengthPowerUpDelayed (g));
	}

	/// <summary>
	/// Only shows the label and respawns the item; no effect on the player is applied here.
	/// </summary>
	IEnumerator StrengthPowerUpDelayed(GameObject g) {
		
		powerUpLabel.gameObject.GetComponentInChildren<Text> ().text = "Invincible...";
		
		powerUpLabel.SetActive (true);
		SendPowerUpToRespawn (g);
		
		yield return new WaitForSeconds (1);
		powerUpLabel.SetActive (false);
	}

}
