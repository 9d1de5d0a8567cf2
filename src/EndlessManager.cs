/*
 * Runs endless parking rounds. Each round fills random child spots of availableSpots with parked
 * car prefabs, then moves either the parking spot or the pickup to one of the remaining free
 * spots. Shuffle builds the spot lists and spawns cars, and RecountFreeSpots packs the free ones
 * and calls the placement method. InitNextSpot adds time, clears the round and shuffles again.
 * lastParkingSpotIndex carries the previous target between rounds, so that spot gets neither a car
 * nor the target.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Collections;
	
using System.Collections.Generic;   

public class EndlessManager : MonoBehaviour {
	public bool usePickups;

	public Transform availableSpots;
	public GameObject[] carPrefabs;

	public GameObject parkingSpot;

	public Transform[] spots;
	public Transform[] tempFreeSpots;
	public Transform[] freeSpots; 
	public GameObject pickupObject;
	[Header("Endless Settings")]
	public TimeManager timeManager;
	public float startingTime = 60;
	public float addOnTime = 10;
	public GameObject takenPointsLabel;
	public int totalSpots;
	public int spawnedTotal;

	[Header("Spawn chance: Int 1-100")]
	public	int	spawnChance = 70; // spawn chance int from 1 - 100
	[Header("Other Settings")]
	public bool useOriginalPrefabRotation = true;

	Transform originalParkingSpotParent;
	public int	maxFreeSlots = 5; // how many free slots on min should be open
	/// <summary>
	/// 9999 matches no real index, so the first round excludes no spot.
	/// </summary>
	public int lastParkingSpotIndex = 9999;
	void Start () {
		takenPointsLabel.SetActive(false);
		timeManager.timeToComplete = startingTime;
		parkingSpot = GameObject.FindGameObjectWithTag("ParkingSpot");
		Shuffle();
	}

	public void Shuffle(){
	// Both arrays are sized to the child count; tempFreeSpots keeps each spot's own index, leaving
	// nulls where cars went.
	spots = new Transform[availableSpots.childCount];
	tempFreeSpots = new Transform[availableSpots.childCount];
	int siblingIndex = 0;
		foreach (Transform t in availableSpots){
			spots[siblingIndex] = t.transform;
			siblingIndex++;
		}
	totalSpots = siblingIndex;

	parkingSpot.GetComponent<ParkingSpot>().enabled = true;
	parkingSpot.GetComponent<ParkingSpot>().endlessMode = true;

	int spotIndex = 0; 
	foreach (Transform t in spots){
	// Integer Range excludes its upper bound, so this yields 1 to 99; with spawnChance 70, 70 of
	// the 99 values spawn a car.
	int randomSpawnChance = Random.Range(1,100);
		// Cars stop once spawnedTotal reaches totalSpots minus maxFreeSlots, and the skipped
		// previous spot counts too. For example, 10 spots with 5 free slots cap spawnedTotal at 5.
		if(randomSpawnChance <= spawnChance && spawnedTotal < totalSpots - maxFreeSlots && spotIndex != lastParkingSpotIndex){
			spawnedTotal++;
			int random = Random.Range(0,carPrefabs.Length);
				if(useOriginalPrefabRotation == true){
			GameObject spawnedCar = (GameObject) Instantiate(carPrefabs[random], t.transform.position, carPrefabs[random].transform.rotation);
					spawnedCar.transform.SetParent(t.transform);
					}
				else{
				GameObject spawnedCar = (GameObject) Instantiate(carPrefabs[random], t.transform.position, t.transform.rotation);
					spawnedCar.transform.SetParent(t.transform);
					}

		}
	else if (spotIndex != lastParkingSpotIndex){
			tempFreeSpots[spotIndex] = t.transform;
			}
		else if(spotIndex == lastParkingSpotIndex) {
			   // The previous target spot counts as taken, so the free-spot count below still
			   // equals the non-null entries in tempFreeSpots.
			   spawnedTotal++;
				}
	spotIndex++;
	}
	// Recount free spots
	RecountFreeSpots();
}

	void RecountFreeSpots(){
	// This needs spawnedTotal to start the round at zero, which the clean-up methods set before
	// each later Shuffle.
	int lenghtRecount = totalSpots - spawnedTotal;
	freeSpots = new Transform[lenghtRecount];
	int index = 0;
	foreach(Transform fs in tempFreeSpots){
											if(fs!= null){	
												freeSpots[index] = fs.transform;
												index++;
												}
           									}
	if(!usePickups)
		PlaceParkingSpot();
	else
		PlacePickupObject();
	}

	// Used for Pickups //
	void PlacePickupObject(){
	int random = Random.Range(0, freeSpots.Length);
	int spotIndex = 0;
		foreach (Transform s in spots){
			// Spots are matched by name to recover the chosen free spot's index in spots, so
			// duplicate names give the last match.
			if(s.gameObject.name == freeSpots[random].gameObject.name){
			lastParkingSpotIndex = spotIndex;
				}
		spotIndex++;
			}
	// The current parent is remembered so the clean-up can move the pickup back before the spot's
	// children are destroyed.
	originalParkingSpotParent = pickupObject.transform.parent;
	if(useOriginalPrefabRotation == true){
    pickupObject.transform.position = freeSpots[random].transform.position;
	}
	else
	{
	pickupObject.transform.position = freeSpots[random].transform.position;
	pickupObject.transform.rotation = freeSpots[random].transform.rotation;
	}
	pickupObject.transform.SetParent(freeSpots[random].transform);
	}
	// Used for Endless Slalom
	void PlaceParkingSpot(){
	int random = Random.Range(0, freeSpots.Length);
	int spotIndex = 0;
		foreach (Transform s in spots){
			if(s.gameObject.name == freeSpots[random].gameObject.name){
			lastParkingSpotIndex = spotIndex;
				}
		spotIndex++;
			}
	originalParkingSpotParent = parkingSpot.transform.parent;
	if(useOriginalPrefabRotation == true){
    parkingSpot.transform.position = freeSpots[random].transform.position;
	}
	else
	{
	parkingSpot.transform.position = freeSpots[random].transform.position;
	parkingSpot.transform.rotation = freeSpots[random].transform.rotation;
	}
	parkingSpot.transform.SetParent(freeSpots[random].transform);
	
	}

	/// <summary>
	/// Order matters: the clean-up resets spawnedTotal and takes the target out of its spot before
	/// Shuffle counts and places again.
	/// </summary>
	public void InitNextSpot(){
	StartCoroutine(ShowTakenPoints());
	parkingSpot.GetComponent<ParkingSpot>().enabled = true;
	parkingSpot.GetComponent<ParkingSpot>().endlessMode = true;
	timeManager.timeToComplete = timeManager.timeToComplete + addOnTime;
		if(!usePickups)
				CleanUpStuff();
		else
				CleanUpPickups();

		Shuffle();
	}

	IEnumerator ShowTakenPoints(){
	// With addOnTime 10 the label reads "+10 sec added!" for 0.6 seconds.
	takenPointsLabel.GetComponentInChildren<Text>().text = "+" + addOnTime + " sec added!";
		takenPointsLabel.SetActive(true);
	yield return new WaitForSeconds(0.6f);
		takenPointsLabel.SetActive(false);
	}

	void CleanUpPickups()
	{
	// Reparenting first keeps the pickup, which is a child of its spot, out of the destroy loop
	// below.
	pickupObject.transform.SetParent(originalParkingSpotParent.transform);
	spawnedTotal = 0;
	foreach (Transform s in spots){
		foreach (Transform t in s){
	Destroy(t.gameObject);
			}
        }
	}

	void CleanUpStuff()
	{
	parkingSpot.transform.SetParent(originalParkingSpotParent.transform);
	spawnedTotal = 0;
	foreach (Transform s in spots){
		foreach (Transform t in s){
	Destroy(t.gameObject);
			}
        }
	}
}
