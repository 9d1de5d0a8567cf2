using UnityEngine;

/// <summary>
/// Child trigger of a pickup. It marks itself collided when touched; the pickup clears the mark.
/// </summary>
public class Coin : MonoBehaviour {

	public bool collided;

	void OnTriggerEnter(Collider col) {
		collided = true;
	}
}
