using UnityEngine;

/// <summary>
/// The race route on the level root. Checkpoint 0 is the start; lastSpotPassedIndex advances as the
/// player comes within passRadius of the next checkpoint in order.
/// </summary>
public class CheckpointManager : MonoBehaviour {

	public Transform[] checkpoints;
	public int totalCheckPoints;
	public int lastSpotPassedIndex;
	public float passRadius = 10f;

	void Start () {
		totalCheckPoints = checkpoints.Length;
		lastSpotPassedIndex = 0;
	}

	void Update () {
		GameObject player = ALRORIOSingleton<GameManager>.I.playerObject;
		if(player == null || lastSpotPassedIndex >= totalCheckPoints - 1) {
			return;
		}
		if(Vector3.Distance(player.transform.position, checkpoints[lastSpotPassedIndex + 1].position) <= passRadius) {
			lastSpotPassedIndex++;
		}
	}
}
