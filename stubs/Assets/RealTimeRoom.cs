// Stand-in for the game service's real-time multiplayer: one room, found by quick match. It keeps what
// is sent; the host hands in the room's completion, the disconnection and the messages received.
using System;
using System.Collections.Generic;
using System.Text;

public static class RealTimeRoom {

	public class SentMessage {
		public bool reliable;
		public byte[] data;
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}

	public static event Action<bool> onWaitingRoomCompletedEvent;
	public static event Action onDisconnectedOrLeftRoom;
	public static event Action<string, byte[]> onRealTimeMessageReceivedEvent;

	public static List<SentMessage> sent = new List<SentMessage>();
	public static bool searching;
	public static bool inRoom;
	public static int minOpponents;
	public static int maxOpponents;
	public static string participantId = "self";

	public static void StartQuickMatch(int minOpponentCount, int maxOpponentCount, int matchVariant) {
		minOpponents = minOpponentCount;
		maxOpponents = maxOpponentCount;
		searching = true;
	}

	public static void SendMessageToAll(bool reliable, byte[] data) {
		sent.Add(new SentMessage { reliable = reliable, data = data });
	}

	public static void LeaveRoom() {
		searching = false;
		Disconnect();
	}

	public static string GetSelfParticipantId() {
		return participantId;
	}

	/// <summary>
	/// Host: the waiting room closes, with the room filled or not.
	/// </summary>
	public static void CompleteRoom(bool success) {
		searching = false;
		inRoom = success;
		if(onWaitingRoomCompletedEvent != null) {
			onWaitingRoomCompletedEvent(success);
		}
	}

	/// <summary>
	/// Host: the connection to the room is lost (LeaveRoom ends here too).
	/// </summary>
	public static void Disconnect() {
		inRoom = false;
		if(onDisconnectedOrLeftRoom != null) {
			onDisconnectedOrLeftRoom();
		}
	}

	/// <summary>
	/// Host: a message from another participant arrives.
	/// </summary>
	public static void Receive(string senderId, byte[] data) {
		if(onRealTimeMessageReceivedEvent != null) {
			onRealTimeMessageReceivedEvent(senderId, data);
		}
	}

	/// <summary>
	/// Host: no room, nothing sent, no listeners.
	/// </summary>
	public static void Reset() {
		onWaitingRoomCompletedEvent = null;
		onDisconnectedOrLeftRoom = null;
		onRealTimeMessageReceivedEvent = null;
		sent.Clear();
		searching = false;
		inRoom = false;
		minOpponents = maxOpponents = 0;
		participantId = "self";
	}
}
