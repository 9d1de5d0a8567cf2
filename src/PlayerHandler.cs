using UnityEngine;
using System.Collections;

/// <summary>
/// The player's boost store and slide state.
/// </summary>
public class PlayerHandler : MonoBehaviour {

	public float totalBoost = 100f;
	public float currentBoost;
	public bool playerSliding;
	public GameObject boostParticles;

	/// <summary>
	/// Spends all stored boost on one forward push, a boost point per m/s, and shows the particles
	/// for a second.
	/// </summary>
	public void DoSuperBoost() {
		gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * currentBoost, ForceMode.VelocityChange);
		currentBoost = 0;
		StartCoroutine(ShowBoostParticles());
	}

	IEnumerator ShowBoostParticles() {
		boostParticles.SetActive(true);
		yield return new WaitForSeconds(1f);
		boostParticles.SetActive(false);
	}
}
