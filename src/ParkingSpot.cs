using UnityEngine;

/// <summary>
/// The goal on the ParkingSpot-tagged object. In endless mode reaching it asks the managers object
/// for the next spot; otherwise reaching it wins the level.
/// </summary>
public class ParkingSpot : MonoBehaviour {

	public bool endlessMode;

	/// <summary>
	/// Trigger messages reach disabled scripts too, so a switched-off spot ignores them here. It is
	/// switched off before InitNextSpot, which switches it on again.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if(!enabled || col.gameObject.tag != "Chasis" || col.transform.root.tag != "Player") {
			return;
		}
		enabled = false;

		if(endlessMode) {
			ALRORIOSingleton<SimulatorManager>.I.SendMessage("InitNextSpot", SendMessageOptions.DontRequireReceiver);
			return;
		}

		if(ALRORIOSingleton<GameManager>.I.isRace) {
			ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.SendMessage("UpdatePositionName", "Player", SendMessageOptions.DontRequireReceiver);
			ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.SendMessage("UpdatePositionTime", ALRORIOSingleton<TimeManager>.I.timer, SendMessageOptions.DontRequireReceiver);
		}
		ALRORIOSingleton<GameManager>.I.playerFinished = true;
		ALRORIOSingleton<GameManager>.I.EndGame("Win");
	}
}
