/*
 * Runs the per-frame multiplayer exchange for a race. It watches for a silent or quitting opponent
 * and counts down to a forced win. It broadcasts the player's car state eight times a second, with
 * a message type derived from the ready, respawn and finish flags, and applies the opponent's
 * latest message to the opponent controller. Start needs a GPGSActions on the same GameObject and
 * GameManager's player object already set, and the receive branches need opController assigned.
 * All send and receive timing uses scaled time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Globalization;

public class MP_GameManager : MonoBehaviour {

	public float disconnectEndTime;
	public float disconnectNoticeTime;

	public Text disconnectTimer;
	public GameObject disconnectNotice;

	float timer;
	bool firedQuit;
	/// <summary>
	/// Set here on timeout or by GPGSActions when PlayerQuit arrives; it starts the countdown in
	/// Update.
	/// </summary>
	public bool disconnectQuit;

	public SteeringWheel sw;
	public RCCUIController gas;
	public RCCUIController brake;
	public GearBoxUI gearbox;

	public GameObject playerCar;
	private EVP.VehicleController pvc;
	public Transform playerTransform;
	public Rigidbody playerRigid;

	public GameObject otherPlayerCar;
	public s_Waypoints_MP opController;
		
	public GPGSActions mp;

	public bool mpEnabled;
	private float nextBroadcastTime = 0.0f;

	public Text msgDebug;

	/// <summary>
	/// Advances only while in game, and is the clock GPGSActions uses to stamp received messages.
	/// </summary>
	public float timeSinceStart;
	public float timeSinceLastMessage;
	public float msgTimeDiff;

	public GameObject opponentEndLabel;

	public CheckpointManager cm;

	void Start () {
		mp = gameObject.GetComponent<GPGSActions>();

		playerCar = ALRORIOSingleton<GameManager>.I.playerObject;
		playerTransform = playerCar.GetComponent<Transform>();
		playerRigid = playerCar.GetComponent<Rigidbody>();
		pvc = playerCar.GetComponent<EVP.VehicleController>();

		opponentEndLabel.SetActive (false);

		cm = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.GetComponent <CheckpointManager> ();

		timer = disconnectNoticeTime;
	}

	/// <summary>
	/// After 0.1 s, stops the game, leaves the room and ends it as a win for this player.
	/// </summary>
	IEnumerator EndGameDisconnected() {
		yield return new WaitForSeconds(0.1f);
		ALRORIOSingleton<GameManager>.I.inGame = false;
		ALRORIOSingleton<GPGSActions>.I.LeaveRoom ();
		ALRORIOSingleton<GameManager>.I.EndGame ("Win");
	}

	// Update is called once per frame
	void Update () {
		// TIMER DISCONNECTED
		if (timeSinceStart > mp._lastMessageTime + disconnectEndTime && ALRORIOSingleton<GameManager>.I.inGame  &&!ALRORIOSingleton<GameManager>.I.overrideMultiplayer) {
			// Example: with disconnectEndTime 5 and a last message at 12.0, this trips once
			// timeSinceStart passes 17.0.
			disconnectQuit = true;
		}

		if (disconnectQuit) {
			disconnectTimer.gameObject.SetActive (true);
			disconnectNotice.gameObject.SetActive (true);

			timer -= Time.deltaTime;
			// N0 rounds, so 3.6 seconds left shows as 4.
			disconnectTimer.text = timer.ToString("N0");

			// firedQuit makes the end sequence start once; this countdown runs before the inGame
			// check, so it continues after inGame is cleared.
			if (timer <= 1.0f && !firedQuit) {
				StartCoroutine (EndGameDisconnected());
				firedQuit = true;
			}
		}

		if (!ALRORIOSingleton<GameManager>.I.inGame) {
			return;
		}

		timeSinceStart = timeSinceStart + Time.deltaTime;
		msgTimeDiff = timeSinceStart - mp._lastMessageTime;

		if (ALRORIOSingleton<GameManager>.I.inGame) {

			// SEND MESSAGE
			if (mpEnabled && Time.time >= nextBroadcastTime) {

				string msgType = string.Empty;

				// Until both sides are ready every message is R. After that, respawning takes
				// priority as S, and the four finish combinations map to I, F, W and E, so a
				// message type is always chosen.
				if (ALRORIOSingleton<GameManager>.I.playerReady && ALRORIOSingleton<GameManager>.I.opponentReady) {
					if (ALRORIOSingleton<GameManager>.I.playerRespawning) {
						msgType = "S";
					}
					else if (!ALRORIOSingleton<GameManager>.I.playerFinished && !ALRORIOSingleton<GameManager>.I.opponentFinished) {
						msgType = "I";
					}
					else if (ALRORIOSingleton<GameManager>.I.playerFinished && !ALRORIOSingleton<GameManager>.I.opponentFinished) {
						msgType = "F";
					}
					else if (!ALRORIOSingleton<GameManager>.I.playerFinished && ALRORIOSingleton<GameManager>.I.opponentFinished) {
						msgType = "W";
					}
					else if (ALRORIOSingleton<GameManager>.I.playerFinished && ALRORIOSingleton<GameManager>.I.opponentFinished) {
						msgType = "E";
					}
				}
				else {
					msgType = "R";
				}

				float playerSteerInput = sw.GetInput ();
				float playerThrottleInput = gas.input;
				float playerBrakeInput = brake.input;
				bool playerForward = gearbox.GoForward;

				int lastCheckpointIndex = cm.lastSpotPassedIndex;

				mp.SendTransformUnreliable(msgType, playerTransform.position.x, playerTransform.position.y, playerTransform.position.z, playerTransform.rotation.eulerAngles.x, playerTransform.rotation.eulerAngles.y, playerTransform.rotation.eulerAngles.z, playerRigid.velocity.x, playerRigid.velocity.y, playerRigid.velocity.z, playerSteerInput, playerThrottleInput, playerBrakeInput, playerForward, lastCheckpointIndex);

				if (opController != null) {
					opController._lastUpdateTime = Time.time;
				}

				// Time.time is scaled, so at BoostPlatform's 0.667 time scale the 0.125 s interval
				// stretches to about 0.19 real seconds.
				nextBroadcastTime = Time.time + 0.125f; // send trans, rot, speed 8 times per second
			}

			// RECEIVE MESSAGE
			if (mpEnabled && mp._lastReceivedMessage != string.Empty && mp._lastReceivedMessage != "PlayerQuit") {

				string[] strArr = mp._lastReceivedMessage.Split(',');

				// F comes from an opponent that has finished while this player has not.
				if (strArr[0] == "F") {// opponent finished
					ALRORIOSingleton<GameManager>.I.opponentFinished = true;
					opponentEndLabel.SetActive (true);
				}

				if (strArr[0] == "R") { // opponent is ready
					ALRORIOSingleton<GameManager>.I.opponentReady = true;
				}

				if (strArr[0] == "S") {// opponent is respaning
					ALRORIOSingleton<GameManager>.I.opponentRespawning = true;
				}

				if (strArr[0] == "E") {
					float[] v;
					bool fwd;
					int lcp;
					if (TryParseOpponentState(strArr, out v, out fwd, out lcp)) {
						opController._destinationPos = new Vector3(v[0], v[1], v[2]);
						opController._destinationRot = Quaternion.Euler(v[3], v[4], v[5]);
						opController.playerSpeed = new Vector3(v[6], v[7], v[8]);

						opController.vmi.mp_SteerInput = v[9];
						opController.vmi.mp_ThrottleInput = v[10];
						opController.vmi.mp_BrakeInput = v[11];
						opController.vmi.goForward = fwd;

						ALRORIOSingleton<GameManager>.I.lastOpponentCheckpointIndex = lcp;
					}
				}

				if (strArr[0] == "W") {
					ALRORIOSingleton<GameManager>.I.opponentTime = mp._lastMessageTime;

					float[] v;
					bool fwd;
					int lcp;
					if (TryParseOpponentState(strArr, out v, out fwd, out lcp)) {
						opController._destinationPos = new Vector3(v[0], v[1], v[2]);
						opController._destinationRot = Quaternion.Euler(v[3], v[4], v[5]);
						opController.playerSpeed = new Vector3(v[6], v[7], v[8]);

						opController.vmi.mp_SteerInput = v[9];
						opController.vmi.mp_ThrottleInput = v[10];
						opController.vmi.mp_BrakeInput = v[11];
						opController.vmi.goForward = fwd;

						ALRORIOSingleton<GameManager>.I.lastOpponentCheckpointIndex = lcp;
					}
				}

				if (strArr[0] == "I") {
					ALRORIOSingleton<GameManager>.I.opponentTime = mp._lastMessageTime;

					float[] v;
					bool fwd;
					int lcp;
					if (TryParseOpponentState(strArr, out v, out fwd, out lcp)) {
						opController._destinationPos = new Vector3(v[0], v[1], v[2]);
						opController._destinationRot = Quaternion.Euler(v[3], v[4], v[5]);
						opController.playerSpeed = new Vector3(v[6], v[7], v[8]);

						opController.vmi.mp_SteerInput = v[9];
						opController.vmi.mp_ThrottleInput = v[10];
						opController.vmi.mp_BrakeInput = v[11];
						opController.vmi.goForward = fwd;

						ALRORIOSingleton<GameManager>.I.lastOpponentCheckpointIndex = lcp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads fields 1 to 12 as invariant floats into values (position, Euler rotation, velocity,
	/// steer, throttle, brake), field 13 as the forward flag and field 14 as the checkpoint index;
	/// fields past 14 are ignored. Any failure returns false and the callers then change nothing,
	/// though values may be partly filled. Example:
	/// I,1.00,2.00,3.00,0.00,90.00,0.00,5.00,0.00,1.00,0.25,1.00,0.00,True,4 gives forward true and
	/// checkpoint 4.
	/// </summary>
	private bool TryParseOpponentState(string[] strArr, out float[] values, out bool forward, out int checkpoint) {
		values = new float[12];
		forward = false;
		checkpoint = 0;
		if (strArr.Length < 15) {
			return false;
		}
		for (int i = 0; i < values.Length; i++) {
			if (!float.TryParse(strArr[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) {
				return false;
			}
		}
		return bool.TryParse(strArr[13], out forward) && int.TryParse(strArr[14], out checkpoint);
	}
		
	// TO SHOW LEADERBOARD FOR ENDLESS
	public void ShowLeaderboardForEndless(string lid)  {
		ALRORIOSingleton<GPGSActions>.I.ShowLeaderboard (lid);
	}
}
