using UnityEngine;

/// <summary>
/// Shows the selected car or tank (CarIndex) at this transform, in place of the one on show, and
/// turns it until RemoveShowroomRotation.
/// </summary>
public class Showroom : MonoBehaviour
{
	private static Showroom _Instance;

	public int carIndex;
	public float rotationSpeed = 20f;

	private GameObject shownVehicle;
	private bool rotating;

	public static Showroom Instance
	{
		get
		{
			if(_Instance == null)
				_Instance = GameObject.FindObjectOfType<Showroom>();
			return _Instance;
		}
	}

	public void SpawnCar () {
		ShowVehicle(VehicleList.Instance.playerCars);
	}

	public void SpawnOneTank () {
		ShowVehicle(VehicleList.Instance.playerTanks);
	}

	public void RemoveShowroomRotation () {
		rotating = false;
	}

	void ShowVehicle (GameObject[] vehicles) {
		carIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex");
		if(shownVehicle != null)
			Destroy(shownVehicle);

		shownVehicle = (GameObject)Instantiate(vehicles[carIndex], transform.position, transform.rotation);
		rotating = true;
	}

	void Update () {
		if(rotating && shownVehicle != null)
			shownVehicle.transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
	}
}
