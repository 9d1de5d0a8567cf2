using UnityEngine;

public class DeathCollider : MonoBehaviour {
	void OnTriggerEnter(Collider col){
	if (col.gameObject.tag == "Chasis" && col.transform.root.gameObject.tag == "Player"){
			Debug.Log("Sad bi bilo dobro spawnat");
			ALRORIOSingleton<GameManager>.I.playerRespawning = true;
		ALRORIOSingleton<GameManager>.I.ResetVehicleAtSpawnPoint();
		}

	// AI cars are sent to a random arena spawn point. Random.Range with int bounds excludes the
	// upper bound, so any spawn position can be chosen; with one entry k is always 0.
	if (col.gameObject.tag == "Chasis" && col.transform.root.gameObject.tag == "OtherPlayerCar"){
			VoxelArenaManager voxelArenaManager = ALRORIOSingleton<SimulatorManager>.I.GetComponent<VoxelArenaManager>(); 

			int k = Random.Range(0, voxelArenaManager.spawnPositions.Length);

			col.transform.root.gameObject.transform.position = voxelArenaManager.spawnPositions[k].transform.position;
		}
	}
}
