/*
 * Spawns random traffic cars at spawnPoint on a timer while the game runs and sets each one to
 * follow the children of waypoints in order. spawnedCars caps how many there are.
 */
using UnityEngine;

public class WaypointCarSpawner : MonoBehaviour {
public int startingDelay = 5;
public int spawnDelay;
public int maxCars = 9;
public float maxSpeed;
private int spawnedCars;
public GameObject waypoints;
public Transform spawnPoint;
public GameObject[] waypointCars;
public Transform tP;

	void Start () {
		// The first call comes after startingDelay seconds and then every spawnDelay seconds.
		// Calls made out of game or at maxCars do nothing.
		InvokeRepeating("SpawnWaypointCar", startingDelay, spawnDelay);
		tP = GameObject.Find("TrafficParent").transform;
	}
	
	void SpawnWaypointCar() {
	if (!ALRORIOSingleton<GameManager>.I.inGame || spawnedCars >= maxCars)
			return;

	int random = Random.Range (0, waypointCars.Length);
	GameObject waypointCar = (GameObject)Instantiate (waypointCars [random], spawnPoint.transform.position, spawnPoint.transform.rotation);
	waypointCar.GetComponent<s_Waypoints> ().speedLimit = maxSpeed;
	waypointCar.GetComponent<s_Waypoints>().destroyAtEnd = true;

	waypointCar.GetComponent<s_Waypoints>().parentSpawner = transform;
	waypointCar.transform.SetParent(tP);
	
	s_Waypoints carWaypoints = waypointCar.gameObject.GetComponent<s_Waypoints>();
	carWaypoints.waypoints = new Transform[waypoints.transform.childCount];
	int index = 0;
	foreach (Transform t in waypoints.transform){
		// The first child is the car's starting target.
		if (index == 0)
			carWaypoints.waypoint = t.gameObject.transform;
		
		carWaypoints.waypoints [index] = t.gameObject.transform;
		
		index++;
	}
	spawnedCars ++;

	}

	/// <summary>
	/// Lowers the count so another car can spawn under maxCars.
	/// </summary>
	public void DeductSpawnedCar(){
	spawnedCars -= 1;
	}
}
