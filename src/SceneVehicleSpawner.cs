using UnityEngine;

/// <summary>
/// Spawns the selected vehicle (CarIndex) at this transform in Awake, so it exists before the other
/// scripts start, tags it Player and hands it to GameManager.playerObject.
/// </summary>
public class SceneVehicleSpawner : MonoBehaviour
{
	private static SceneVehicleSpawner _Instance;

	// Read by s_Waypoints_MP: the opponent respawns 2.5 ahead of its checkpoint instead of behind.
	public bool spawnAtOffset;
	// Tank scenes take the vehicle from the tank list.
	public bool spawnTank;

	public static SceneVehicleSpawner Instance
	{
		get
		{
			if(_Instance == null)
				_Instance = GameObject.FindObjectOfType<SceneVehicleSpawner>();
			return _Instance;
		}
	}

	void Awake () {
		int carIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex");
		GameObject[] vehicles = spawnTank ? VehicleList.Instance.playerTanks : VehicleList.Instance.playerCars;

		GameObject player = (GameObject)Instantiate(vehicles[carIndex], transform.position, transform.rotation);
		player.tag = "Player";
		ALRORIOSingleton<GameManager>.I.playerObject = player;
	}
}
