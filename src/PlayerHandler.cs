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
	/// Impulse per boost point along the car's forward.
	/// </summary>
	public float superBoostPower = 100f;

	/// <summary>
	/// Spends all stored boost on one forward push and shows the particles for a second.
	/// </summary>
	public void DoSuperBoost() {
		gameObject.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * currentBoost * superBoostPower, ForceMode.Impulse);
		currentBoost = 0;
		StartCoroutine(ShowBoostParticles());
	}

	IEnumerator ShowBoostParticles() {
		boostParticles.SetActive(true);
		yield return new WaitForSeconds(1f);
		boostParticles.SetActive(false);
	}
}
