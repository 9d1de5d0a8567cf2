using UnityEngine;

/// <summary>
/// The game's vehicle prefabs, taken by CarIndex, and the prefix of every PlayerPrefs key.
/// </summary>
public class VehicleList : MonoBehaviour
{
	private static VehicleList _Instance;

	public string prefsPrefix;

	public GameObject[] playerCars;
	public GameObject[] playerTanks;
	public GameObject[] opponentCars;

	public static VehicleList Instance
	{
		get
		{
			if(_Instance == null)
				_Instance = GameObject.FindObjectOfType<VehicleList>();
			return _Instance;
		}
	}

	public string getPrefsPrefix()
	{
		return prefsPrefix;
	}
}
