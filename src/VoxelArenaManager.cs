/*
 * Runs an arena round. A fixed pool of opponent cars waits hidden at inactivePosition; on a
 * repeating timer, one is placed at a random spawn point while fewer than maxOpponents are active,
 * and killed cars return to the pool. Pool membership follows each car's
 * VoxelDamageManager.isActive, and activeAiTransforms and inactiveAiTransforms are rebuilt from
 * allAiTransforms on every activation. currentOpponentCount rises on activation and falls in
 * RecycleOpponent. A slider shows the player's health, derived every frame from the player's
 * VoxelDamageManager, and reaching zero ends the game. VoxelDamageManager calls back into ShowRed,
 * UpdateOppCounter, UpdateScore and RecycleOpponent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using PicaVoxel;

public class VoxelArenaManager : MonoBehaviour {

	public VoxelDamageManager vdmPlayer;
	public Slider playerSlider;

	[Header("Leaderboards")]
	public string leaderboardID;

	[Header("UI Variables")]
	public Text oppCounterLabel;
	public Text dmgCounterLabel;
	public GameObject redTextLabel;
	public GameObject greenTextLabel;
	private Text redText;
	private Text greenText;
	public Text scoreLabel;
	public MiniMap minimap;
	
	[Header("Transforms")]
	public Transform spawnPositionsParent;
	public Transform inactivePosition;
	public Transform[] spawnPositions;
	public Transform[] allAiTransforms;
	public Transform[] activeAiTransforms;
	public Transform[] inactiveAiTransforms;
	
	[Header("Wave Config")]
	public int totalWaves = 3;
	public int currentWave = 1;
	public int maxOpponents = 3;
	public int maxPoolSize = 15;
	public float spawnDelay = 10f;
	
	[Header("Opponent Debug")]
	public int deadOpponentCount;
	public int currentOpponentCount;
	public int totalDamage;
	/// <summary>
	/// Only the exact string "Yes" counts as special. It switches pooled opponents to a self-only
	/// explosion and halves the score rate in UpdateScore.
	/// </summary>
	private string isItSpecial;
	
	// Use this for initialization
	void Start () {
		// Read first, because PoolAllCars, called at the end of Start, uses it to set up each
		// opponent's Exploder.
		isItSpecial = PlayerPrefs.GetString(VehicleList.Instance.getPrefsPrefix() + "isSpecial");
		// Copies the children of spawnPositionsParent in hierarchy order; ActivateNewOpponent
		// picks among them by index.
		spawnPositions = new Transform[spawnPositionsParent.childCount];
		int i = 0;
		foreach(Transform t in spawnPositionsParent){
			spawnPositions[i] = t;
			i++;
		}
		
		// Assigns vdmPlayer after half a second. Update reads vdmPlayer only once more than one
		// second has passed since the level loaded.
		StartCoroutine(PreparePlayerValues());

		currentWave = 1;
		currentOpponentCount = 0;
		deadOpponentCount = 0;
		totalDamage = 0;
		// UpdateScore(0) adds nothing, since CeilToInt(0) is 0, and only writes the starting
		// label.
		UpdateScore(totalDamage);
		UpdateOppCounter(deadOpponentCount);
		redText = redTextLabel.GetComponentInChildren<Text>();
		greenText = greenTextLabel.GetComponentInChildren<Text>();

		// Stored overrides only apply when positive; zero or missing keeps the inspector values.
		// The cap stops at the pool's size, as only pooled opponents can be activated.
		int storedMaxOpponents = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsCar");
		if(storedMaxOpponents > 0){
			maxOpponents = Mathf.Min(storedMaxOpponents, maxPoolSize);
		}

		// Read before PoolAllCars schedules InvokeRepeating, so this value sets the spawn interval.
		int storedSpawnDelay = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayCar");
		if(storedSpawnDelay > 0){
			spawnDelay = storedSpawnDelay;
		}
		PoolAllCars();
	}

	/// <summary>
	/// Creates all maxPoolSize opponents up front, disabled at inactivePosition with isActive
	/// false. Every slot starts in inactiveAiTransforms, and allAiTransforms is not rebuilt
	/// afterwards.
	/// </summary>
	private void PoolAllCars(){
		allAiTransforms = new Transform[maxPoolSize];
		inactiveAiTransforms = new Transform[maxPoolSize];
		int playerCarIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex");
		// Caps the opponent prefab range relative to the player's car index. With index 2 the base
		// is 6, which is below 9 for 10 prefabs, so prefabs 0 to 5 can be picked. With index 6 the
		// base of 10 passes the check and becomes 10, allowing prefabs 0 to 9.
		int carIndexBase = playerCarIndex + 4;
		if(carIndexBase >= VehicleList.Instance.opponentCars.Length - 1){
			carIndexBase = VehicleList.Instance.opponentCars.Length;
		}
		for(int i = 0; i < maxPoolSize; i++){
			int oppCarIndex = Random.Range(0, carIndexBase);
			GameObject aiCar = (GameObject)Instantiate(VehicleList.Instance.opponentCars[oppCarIndex], inactivePosition.position, inactivePosition.rotation);
			allAiTransforms[i] = aiCar.transform;
			// poolCarIndex equals the array slot; RecycleOpponent uses it to find this car again.
			aiCar.GetComponent<VoxelDamageManager>().poolCarIndex = i;
			aiCar.GetComponent<VoxelDamageManager>().isActive = false;
			aiCar.SetActive(false);
			//Did we buy the special explosion? Apply it to every newly instantiated opponent
			if(isItSpecial == "Yes"){
				Exploder ex = aiCar.transform.FindChild("Exploder").GetComponent<Exploder>();
				ex.ExplosionRadius = 0.6f; //seems to be the sweet spot to not dent the wheel but damage the chassis
				ex.ExplodeTarget = Exploder.ExplodeTargets.SelfOnly;
			}
			inactiveAiTransforms[i] = aiCar.transform;

		}

		// InvokeRepeating finds the method by its name string, so renaming ActivateOpponents stops
		// spawning. The first attempt comes at 5 seconds, then one every spawnDelay seconds.
		InvokeRepeating("ActivateOpponents", 5f, spawnDelay);
	}

	IEnumerator InstantiateDelayed(int maxOpponentIndex){
		for(int i = 0; i < maxPoolSize; i++){
			yield return new WaitForSeconds(0.1f);
			int spawnedCarIndex = Random.Range(0,maxOpponentIndex);
			GameObject opponentCar = (GameObject)Instantiate(VehicleList.Instance.opponentCars[spawnedCarIndex], inactivePosition.position, inactivePosition.rotation);
			allAiTransforms[i] = opponentCar.transform;
			opponentCar.GetComponent<VoxelDamageManager>().poolCarIndex = i;
			opponentCar.GetComponent<VoxelDamageManager>().isActive = false;
			opponentCar.SetActive(false);
			inactiveAiTransforms[i] = opponentCar.transform;
		}
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Each tick activates at most one opponent. It does nothing once the active count reaches
	/// maxOpponents or while GameManager reports the game is not running.
	/// </summary>
	private void ActivateOpponents(){
		if(currentOpponentCount >= maxOpponents || !ALRORIOSingleton<GameManager>.I.inGame){
			return;
		}
		//We will proceed with inactive opponents now :D
		int oppIndex = Random.Range(0, inactiveAiTransforms.Length);
		// inactiveAiTransforms is non-empty here, since the cap is at most the pool's size.
		GameObject oppToActivate = inactiveAiTransforms[oppIndex].gameObject;
		oppToActivate.GetComponent<VoxelDamageManager>().isActive = true;
		// Counts activations; RecycleOpponent lowers it again when a pooled car returns.
		currentOpponentCount++;

		//Reset all indexes so we have them freshly correct BEFORE Activating the new opponent (so we won't pick the same)
		int activeCount = 0;
		int inactiveCount = 0;
		foreach(Transform t in allAiTransforms){
			if(t.gameObject.GetComponent<VoxelDamageManager>().isActive){
				activeCount += 1;
			}
			if(!t.gameObject.GetComponent<VoxelDamageManager>().isActive){
				inactiveCount += 1;
			}
		}
		// Both arrays are sized from the first pass so the second pass fills each exactly. For
		// example, 15 pooled cars with 3 active give 3 and 12 slots.
		activeAiTransforms = new Transform[activeCount];
		inactiveAiTransforms = new Transform[inactiveCount];
		
		//Reset all indexes so we have them freshly correct BEFORE Activating the new opponent (so we won't pick the same)
		int activeIndex = 0;
		int inactiveIndex = 0;
		foreach(Transform t2 in allAiTransforms){
			if(t2.GetComponent<VoxelDamageManager>().isActive){
				activeAiTransforms[activeIndex] = t2;
				activeIndex += 1;
			}
			if(!t2.GetComponent<VoxelDamageManager>().isActive){
				inactiveAiTransforms[inactiveIndex] = t2;
				inactiveIndex += 1;
			}
		}

		ActivateNewOpponent(oppToActivate);
	}
	
	/// <summary>
	/// Places the car at a random spawn point and turns physics back on, undoing the kinematic
	/// state DisableAI leaves on dead cars. Then it enables the car, adds a minimap blip and
	/// flashes the green label.
	/// </summary>
	private void ActivateNewOpponent(GameObject g){
		// The int upper bound is exclusive, so every spawn point can be chosen.
		int spawnIndex = Random.Range(0, spawnPositionsParent.childCount);
		g.transform.position = spawnPositions[spawnIndex].position;
		g.transform.rotation = spawnPositions[spawnIndex].rotation;
		g.GetComponent<Rigidbody>().isKinematic = false;
		g.SetActive(true);
		minimap.RegisterNewMiniMapBlip(g);
		StartCoroutine(ShowGreenLabel("Opponent ready!"));
	}
	
	/// <summary>
	/// Waits half a second before looking up GameManager.playerObject, then sets the slider's
	/// maximum and value to the player's totalHP.
	/// </summary>
	IEnumerator PreparePlayerValues(){
		yield return new WaitForSeconds(0.5f);
		vdmPlayer = ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<VoxelDamageManager>();
		playerSlider.maxValue = vdmPlayer.totalHP;
		playerSlider.value = vdmPlayer.totalHP;
	}
	
	// Update is called once per frame
	void Update () {
		// Remaining health is totalHP minus destroyedChunks; 1000 HP with 400 destroyed shows 600.
		// Setting inGame false at zero stops this block and ActivateOpponents from running again,
		// so GameOverPlayerDied is called once.
		if(ALRORIOSingleton<GameManager>.I.inGame && Time.timeSinceLevelLoad > 1f){
			playerSlider.value = vdmPlayer.totalHP - vdmPlayer.destroyedChunks;
			if(playerSlider.value <= 0f){
				playerSlider.value = 0f;
				ALRORIOSingleton<GameManager>.I.inGame = false;
				vdmPlayer.GameOverPlayerDied();
			}
		}
	}

	/// <summary>
	/// Scans the whole pool for the non-player car with this poolCarIndex; if several matched, the
	/// last one wins. With no match, nothing is reset and the count stays the same.
	/// </summary>
	public void RecycleOpponent(int opponentIndex){
		GameObject poolOpponent = null;
		foreach(Transform t in allAiTransforms){
			if(t.gameObject.GetComponent<VoxelDamageManager>().poolCarIndex == opponentIndex && !t.gameObject.GetComponent<VoxelDamageManager>().isPlayer){
				poolOpponent = t.gameObject;
			}
		}
		if(poolOpponent == null){
			return;
		}
		//Fix the rebuilt and all the boolean values, dad!
		VoxelDamageManager vdm = poolOpponent.GetComponent<VoxelDamageManager>();
		// Restores the voxel mesh, zeroes the damage and hides the death effects so the car comes
		// back intact when reused.
		vdm.voxelVolume.Rebuild();
		vdm.destroyedChunks = 0;
		vdm.explosionParticle.SetActive(false);
		vdm.fireParticle.SetActive(false);
		vdm.smokeParticle.SetActive(false);
		vdm.hpCanvas.SetActive(true);
		//reset transforms to position inactive and wait..
		poolOpponent.transform.position = inactivePosition.position;
		poolOpponent.transform.rotation = inactivePosition.rotation;
		vdm.isDead = false;
		// With isActive cleared, the next rebuild in ActivateOpponents lists this car as inactive
		// again; until then it stays parked at inactivePosition.
		vdm.isActive = false;
		//resume navigation
		poolOpponent.GetComponent<SAICSmartAICar>().navigator.Resume();
		poolOpponent.GetComponent<SAICSmartAICar>().enabled = true;
		// Frees a slot below maxOpponents for the next spawn tick.
		currentOpponentCount -= 1;
	}

	public void ShowRed(string text){
		StartCoroutine(ShowRedLabel(text));
	}

	public void ShowRedLoop(string text){
		StartCoroutine(ShowRedLabelLoop(text));
	}

	IEnumerator ShowRedLabelLoop(string text){
		redText.text = text;
		redTextLabel.SetActive(true);
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Each call hides the label one second after its own start, so overlapping messages share one
	/// label.
	/// </summary>
	IEnumerator ShowRedLabel(string text){
		redText.text = text;
		redTextLabel.SetActive(true);
		yield return new WaitForSeconds(1f);
		redTextLabel.SetActive(false);
	}

	IEnumerator ShowGreenLabel(string text){
		greenText.text = text;
		greenTextLabel.SetActive(true);
		yield return new WaitForSeconds(1f);
		greenTextLabel.SetActive(false);
	}

	/// <summary>
	/// Turns damage into score, rounding up. 7 chunks add 3 normally (7/3 = 2.33) or 2 when special
	/// (7/6 = 1.17), and any positive amount adds at least 1.
	/// </summary>
	public void UpdateScore(int amount){
		if(isItSpecial == "Yes"){
			totalDamage += Mathf.CeilToInt(amount / 6f);
		}else{
			totalDamage += Mathf.CeilToInt(amount / 3f);
		}
		scoreLabel.text = "Total Damage: $" + totalDamage;
	}

	public void UpdateOppCounter(int amount){
		deadOpponentCount += amount;
		oppCounterLabel.text = "Opponents crushed: " + deadOpponentCount;
	}

	/// <summary>
	/// Adds 50 to PlayerHandler.currentBoost and flashes the boost particles for one second.
	/// </summary>
	public void UpdatePlayerBoost(){
		StartCoroutine(ActivateBoostParticles());
		PlayerHandler ph = vdmPlayer.gameObject.GetComponent<PlayerHandler>();
		ph.currentBoost += 50f;
		StartCoroutine(ShowGreenLabel("Boost added!!!"));
	}

	public void UpdatePlayerHealth(){
		StartCoroutine(ActivateBoostParticles());
		// Zeroing destroyedChunks refills the health slider on the next Update, since the slider
		// is derived from it.
		vdmPlayer.destroyedChunks = 0;
		vdmPlayer.smokeParticle.SetActive(false);
		vdmPlayer.voxelVolume.Rebuild();
		StartCoroutine(ShowGreenLabel("Repair done!!!"));
	}

	IEnumerator ActivateBoostParticles(){
		PlayerHandler ph = vdmPlayer.gameObject.GetComponent<PlayerHandler>();
		ph.boostParticles.SetActive(true);
		yield return new WaitForSeconds(1f);
		ph.boostParticles.SetActive(false);
	}

	/// <summary>
	/// Raising destroyedChunks lowers the slider in Update and can trigger the game over there.
	/// </summary>
	public void UpdatePlayerHealthByAiHit(int amount){
		vdmPlayer.destroyedChunks += amount;
	}

}
