// Stand-in for the car crash asset's detachable part: a part that breaks off the car on a hard enough hit.
using UnityEngine;

public class DetachablePart : MonoBehaviour {
	public float looseForce = 1.0f;
	public float breakForce = 5.0f;
	public bool detached;

	/// <summary>
	/// A hit at breakForce or harder (relative speed) breaks the part off once: the car's
	/// DamageManager deducts it and the scene's combo records the part by name.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(detached || collision.relativeVelocity.magnitude < breakForce) {
			return;
		}

		detached = true;
		DamageManager car = GetComponentInParent<DamageManager>();
		transform.SetParent(null);
		car.DeductPart();

		ComboManager combo = FindObjectOfType<ComboManager>();
		if(combo != null) {
			combo.RecordHit(name);
		}
	}
}
