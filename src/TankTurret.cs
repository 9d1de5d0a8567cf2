/*
 * Turns a turret toward a target whenever the target is within weaponRange of this object, by at
 * most weaponAimSpeed degrees per frame. aiming reports whether the target is in range and is
 * cleared once the turret's rotation equals the aim.
 */
using UnityEngine;

public class TankTurret : MonoBehaviour {

	public GameObject		turret;
	public GameObject		barrel;
	Quaternion				aimRotation;
	public bool				aiming;
	public Transform		target;
	public float			weaponRange = 20f;
	public float			weaponAimSpeed = 5f;

	void Start () {
	
	}
	
	void Update () {
		aiming = TargetInRange ();
		if (aiming) {
			AimAtTarget ();
			// Turns at most weaponAimSpeed degrees per frame from the turret's current rotation.
			turret.transform.rotation = Quaternion.RotateTowards (turret.transform.rotation, aimRotation, weaponAimSpeed);

			// A quaternion and its negation describe the same rotation, so both are compared.
			Quaternion negatedAim = new Quaternion (-aimRotation.x, -aimRotation.y, -aimRotation.z, -aimRotation.w);

			if (turret.transform.rotation == aimRotation || turret.transform.rotation == negatedAim) {

				aiming = false;
			}

		}
	}

	void AimAtTarget() {
		aimRotation = Quaternion.LookRotation (target.transform.position - transform.position);
	}

	bool TargetInRange() {
		Vector3 targetDirection = target.transform.position;
		// Compares squared distances to avoid a square root; with the default range of 20, the
		// target must be less than 400 squared units away.
		if ((targetDirection - transform.position).sqrMagnitude < weaponRange * weaponRange) {
			return true;
		} 
		return false;
	}


}
