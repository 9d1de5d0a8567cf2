/*
 * Wraps Unity's Social API for sign-in and leaderboards, plus a RealTimeRoom match for two-player
 * races, sending race data as UTF-8 text messages. Incoming messages are only stored in
 * _lastReceivedMessage, stamped with MP_GameManager's clock, and MP_GameManager parses them each
 * frame. Update loads the multiplayer scene once the waiting room succeeds and isSingle is false,
 * while QuickSceneMatchSingle loads the single-player scene directly. A PlayerQuit message sets
 * _isGameOver, which clears _isGameInProgress.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Globalization;
using UnityEngine.SocialPlatforms;

public class GPGSActions : ALRORIOSingleton<GPGSActions> {

	/// <summary>
	/// Default leaderboard used by SubmitLeaderboardScore and GetLeaderBoardMeta.
	/// </summary>
	public string lead_ID;

	/// <summary>
	/// Holds only the latest message; MP_GameManager reads it every frame without clearing it, so
	/// the same state is applied again until a newer message replaces it.
	/// </summary>
	public string _lastReceivedMessage = string.Empty;
	public bool _isGameInProgress;
	public bool _isGameOver;
	bool callOverOnce;
	/// <summary>
	/// Time of the last received message on MP_GameManager's timeSinceStart clock; MP_GameManager
	/// compares against it to detect a silent opponent.
	/// </summary>
	public float _lastMessageTime;

	public bool isSingle;

	public void AuthUser() {
		Social.localUser.Authenticate((bool success) => Debug.Log("Signed in: " + success));
	}

	public void ShowLeaderboard(string leaderboardID) {
		Social.ShowLeaderboardUI(leaderboardID);
	}

	/// <summary>
	/// The parameter hides the field of the same name, so the id passed in is the one loaded;
	/// GetLeaderBoardMeta passes the field.
	/// </summary>
	public void LoadScoresForLeaderboard(string lead_ID) {
		Social.LoadScores(lead_ID, (IScore[] scores) => {
			foreach (IScore score in scores)
				Debug.Log(lead_ID + ": " + score.userID + " " + score.value);
		});
	}

	public void SubmitLeaderboardScore(int score) {
		SubmitScoreForLeaderboard(lead_ID, score);
	}

	public void SubmitScoreForLeaderboard(string lid, int score) {
		Social.ReportScore(score, lid, (bool success) => Debug.Log("Score reported: " + success));
	}

	public void ShowLeaderboards() {
		Social.ShowLeaderboardUI();
	}

	public void GetLeaderBoardMeta() {
		LoadScoresForLeaderboard(lead_ID);
	}

	public void StartQuickMatch() {
		RealTimeRoom.StartQuickMatch(1, 1, 0);
	}
		
	public string GetCurrentParticipantId() {
		return RealTimeRoom.GetSelfParticipantId();
	}

	public void ShowShare(string url) {
		ShareSheet.Share(url);
	}

	public void SendMessageUnreliable() {
		string message = "Current time: " + System.DateTime.Now;
		byte[] messageData = System.Text.Encoding.UTF8.GetBytes(message);
		RealTimeRoom.SendMessageToAll(false, messageData);
	}

	/// <summary>
	/// Wire format is 15 comma-separated fields: type, position xyz, Euler rotation xyz, velocity
	/// xyz, steer, throttle, brake, forward flag, last checkpoint index. Floats carry two decimals
	/// after a point in any locale, so 12.345 goes out as "12.35". MP_GameManager.TryParseOpponentState
	/// reads this exact order.
	/// </summary>
	public void SendTransformUnreliable(string code, float ppX, float ppY, float ppZ, float prX, float prY, float prZ, float pvX, float pvY, float pvZ, float swI, float gI, float bI, bool forward, int lcp) {
		// Booleans serialise as True or False, which bool.TryParse reads back on the receiving
		// side.
		string message =  code + "," + ppX.ToString("F2", CultureInfo.InvariantCulture) + "," + ppY.ToString("F2", CultureInfo.InvariantCulture) + "," + ppZ.ToString("F2", CultureInfo.InvariantCulture) + "," + prX.ToString("F2", CultureInfo.InvariantCulture) + "," + prY.ToString("F2", CultureInfo.InvariantCulture) + "," + prZ.ToString("F2", CultureInfo.InvariantCulture) + "," + pvX.ToString("F2", CultureInfo.InvariantCulture) + "," + pvY.ToString("F2", CultureInfo.InvariantCulture) + "," + pvZ.ToString("F2", CultureInfo.InvariantCulture) + "," + swI.ToString("F2", CultureInfo.InvariantCulture) + "," + gI.ToString("F2", CultureInfo.InvariantCulture) + "," + bI.ToString("F2", CultureInfo.InvariantCulture) + "," + forward.ToString() + "," + lcp.ToString();
		byte[] messageData = System.Text.Encoding.UTF8.GetBytes(message);
		RealTimeRoom.SendMessageToAll(false, messageData);
	}


	public void SendInputUnreliable(float steer, float throttle, float brake) {
		string message = "I," + steer.ToString(CultureInfo.InvariantCulture) + "," + throttle.ToString(CultureInfo.InvariantCulture) + "," + brake.ToString(CultureInfo.InvariantCulture);
		byte[] messageData = System.Text.Encoding.UTF8.GetBytes(message);
		RealTimeRoom.SendMessageToAll(false, messageData);
	}


	public void SendPositionUnreliable(bool status) {
		string message =  "P," + status;
		byte[] messageData = System.Text.Encoding.UTF8.GetBytes(message);
		RealTimeRoom.SendMessageToAll(false, messageData);
	}

	public void SendQuitUnreliable() {
		// MP_GameManager and onRealTimeMessageReceivedEvent compare against this exact text.
		string message = "PlayerQuit";
		byte[] messageData = System.Text.Encoding.UTF8.GetBytes(message);
		RealTimeRoom.SendMessageToAll(false, messageData);
	}

	public void SendCarIdReliable(int carIndex) {
		string message = "C," + carIndex;
		byte[] messageData = System.Text.Encoding.UTF8.GetBytes(message);
		// The only send here with the reliable flag set.
		RealTimeRoom.SendMessageToAll(true, messageData);
	}


	public void LeaveRoom() {
		RealTimeRoom.LeaveRoom();
	}

	void Start() {
	}

	public bool IsSignedIn() {
		return Social.localUser.authenticated;
	}

	/// <summary>
	/// Stores the level under both prefixed keys, so levelNum 3 becomes Level 3, and clears
	/// isSingle without loading a scene; Update loads GameSceneMP once the waiting room reports
	/// success.
	/// </summary>
	public void QuickSceneMatch(string levelNum) {
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix () + "SceneIndex","Level " + levelNum);
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix () + "SelectedLevelGameObjectName", "Level " + levelNum);

		isSingle = false;
	}


	public void QuickSceneMatchSingle(string levelNum) {
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix () + "SceneIndex","Level " + levelNum);
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix () + "SelectedLevelGameObjectName", "Level " + levelNum);

		isSingle = true;

		Application.LoadLevel ("GameSceneSP");
	}


	public void QuitMatchMainMenu() {
		LeaveRoom();
	}

	public void QuitMatch() {
		Time.timeScale = 1;
		ALRORIOSingleton<GameManager>.I.EndGame ("Fail");
	}

	// Update is called once per frame
	void Update () {
		if(_isGameInProgress && !isSingle) {
			Application.LoadLevel("GameSceneMP");
		}

		// callOverOnce is never reset, so this clears _isGameInProgress on the first game over
		// only.
		if (_isGameOver && !callOverOnce) {
			_isGameInProgress = false;
			callOverOnce = true;
		}
	}

	/// <summary>
	/// Subscribing here and removing the same handlers in OnDisable keeps the RealTimeRoom events
	/// from calling this component while it is disabled or destroyed.
	/// </summary>
	void OnEnable() {
		RealTimeRoom.onWaitingRoomCompletedEvent += onWaitingRoomCompletedEvent;
		RealTimeRoom.onDisconnectedOrLeftRoom += onDisconnectedOrLeftRoom;
		RealTimeRoom.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
	}

	void OnDisable() {
		RealTimeRoom.onWaitingRoomCompletedEvent -= onWaitingRoomCompletedEvent;
		RealTimeRoom.onDisconnectedOrLeftRoom -= onDisconnectedOrLeftRoom;
		RealTimeRoom.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
	}

	void onWaitingRoomCompletedEvent( bool didSucceed ) {
		_isGameInProgress = didSucceed;
	}

	void onDisconnectedOrLeftRoom() {
		_isGameInProgress = false;
	}

	void onRealTimeMessageReceivedEvent( string senderParticipantId, byte[] message ) {

		string receivedMsg = System.Text.Encoding.UTF8.GetString(message);
		_lastReceivedMessage = receivedMsg;
		// Requires an MP_GameManager on the same GameObject; this stamp feeds its disconnect
		// timeout.
		_lastMessageTime = gameObject.GetComponent<MP_GameManager>().timeSinceStart;

		if (receivedMsg == "PlayerQuit") {
			_isGameOver = true;
			gameObject.GetComponent<MP_GameManager>().disconnectQuit = true;
		}
	}
}
