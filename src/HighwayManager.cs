using UnityEngine;

/// <summary>
/// Highway run on the managers object: distance, coin and near-miss scores, the run's health, the
/// slippery alert, the moving checkpoint and the end of the run.
/// </summary>
public class HighwayManager : ALRORIOSingleton<HighwayManager> {

	public float distancePassed;
	public int sessionScore;
	public int nearMissScore;
	public int nearMissValue = 10;
	public int typeValue;
	public float defaultTireFric = 1f;
	public int playerDamage;

	public GameObject slipperyAlert;
	public Transform checkPoint;
	public float checkpointDistance = 500f;

	private Transform player;
	private Vector3 lastPlayerPos;

	void Start () {
		typeValue = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_GameType");
	}

	/// <summary>
	/// Only travel along the car's forward counts, and only while the round runs.
	/// </summary>
	void Update () {
		if(!ALRORIOSingleton<GameManager>.I.inGame || ALRORIOSingleton<GameManager>.I.playerObject == null) {
			player = null;
			return;
		}
		if(player == null) {
			player = ALRORIOSingleton<GameManager>.I.playerObject.transform;
			lastPlayerPos = player.position;
		}
		float forwardTravel = Vector3.Dot(player.position - lastPlayerPos, player.forward);
		if(forwardTravel > 0) {
			distancePassed += forwardTravel;
		}
		lastPlayerPos = player.position;
	}

	/// <summary>
	/// Sent by name from the road's coins when the player picks one up.
	/// </summary>
	public void CoinCollected(GameObject coin) {
		sessionScore += coin.GetComponent<PowerUpVoxel>().coinValue;
	}

	public void RegisterNearMiss(bool doubleScore) {
		nearMissScore += doubleScore ? nearMissValue * 2 : nearMissValue;
	}

	public void ToggleSlipperyAlert() {
		slipperyAlert.SetActive(!slipperyAlert.activeSelf);
	}

	public void RepositionCheckpoint() {
		checkPoint.position += checkPoint.forward * checkpointDistance;
	}

	/// <summary>
	/// Sent by name from VoxelDamageManager with the voxels the player's car lost. The player's health
	/// is its car's totalHP less that damage; at zero the run ends through the player's death path.
	/// In the voxel arena, its own manager keeps the player's health instead.
	/// </summary>
	public void UpdatePlayerHealthHighway(int amount) {
		if(GetComponent<VoxelArenaManager>() != null)
			return;
		VoxelDamageManager vdm = ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<VoxelDamageManager>();
		playerDamage += amount;
		if(playerDamage >= vdm.totalHP && ALRORIOSingleton<GameManager>.I.inGame) {
			ALRORIOSingleton<GameManager>.I.inGame = false;
			vdm.GameOverPlayerDied();
		}
	}

	/// <summary>
	/// Stores the run's total as BestRoundCash when it beats it, then ends the run.
	/// </summary>
	public void DestroyPlayerEnd() {
		int total = (int)(distancePassed + sessionScore + nearMissScore);
		if(total > PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "BestRoundCash")) {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "BestRoundCash", total);
		}
		ALRORIOSingleton<GameManager>.I.EndGame("Fail");
	}
}
