using UnityEngine;
using System.Collections;

/// <summary>
/// The round's state. The round starts once the spawner has handed over the player; EndGame ends
/// it once and shows the in-game menu's win or game-over canvas.
/// </summary>
public class GameManager : ALRORIOSingleton<GameManager> {
	public GameObject playerObject;
	// The vehicle camera, which carries the WarpBoost effect.
	public GameObject vcc;

	public bool inGame;
	public float globalTimeScale = 1f;
	public bool firedStartOnce;

	public bool overrideMultiplayer;
	public bool playerReady;
	public bool opponentReady;
	public bool playerRespawning;
	public bool opponentRespawning;
	public bool playerFinished;
	public bool opponentFinished;
	public int lastOpponentCheckpointIndex;
	public float playerTime;
	public float opponentTime;

	public bool isRace;
	public bool isSpeedParking;
	public int newStarsForThisLevel;
	public int tankHits;

	private bool gameEnded;

	void Update () {
		if(!firedStartOnce && playerObject != null)
		{
			firedStartOnce = true;
			playerReady = true;
			inGame = true;
		}
	}

	/// <summary>
	/// "Win" shows the win canvas, anything else the game-over canvas. Later calls do nothing;
	/// callers may clear inGame first.
	/// </summary>
	public void EndGame(string result) {
		if(gameEnded)
			return;
		gameEnded = true;
		// An online round runs on after the player's finish, so MP_GameManager tells the opponent (F, then E).
		inGame = playerFinished && !overrideMultiplayer;
		playerTime = ALRORIOSingleton<TimeManager>.I.timer;

		if(result == "Win")
			MenuHandlerGameplay.Instance.EnableMenu(MenuHandlerGameplay.Instance.gamewinCanvas);
		else
			MenuHandlerGameplay.Instance.EnableMenu(MenuHandlerGameplay.Instance.gameoverCanvas);
	}

	public void ResetVehicleAtSpawnPoint() {
		Transform spawnPoint = SceneVehicleSpawner.Instance.transform;
		playerObject.transform.position = spawnPoint.position;
		playerObject.transform.rotation = spawnPoint.rotation;
		playerObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		playerObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		StartCoroutine(ClearRespawning());
	}

	IEnumerator ClearRespawning() {
		// Held for one 0.125 s broadcast, so MP_GameManager tells the opponent about the respawn.
		yield return new WaitForSeconds(0.125f);
		playerRespawning = false;
	}

	// Sent by TankShell on a hit.
	void SloMo(GameObject target) {
		StartCoroutine(SloMoDelayed());
	}

	IEnumerator SloMoDelayed() {
		globalTimeScale = 0.3f;
		Time.timeScale = globalTimeScale;
		// Scaled time: 0.5 s here lasts about 1.7 real seconds.
		yield return new WaitForSeconds(0.5f);
		globalTimeScale = 1f;
		Time.timeScale = globalTimeScale;
	}
}
