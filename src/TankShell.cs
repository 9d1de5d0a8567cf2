/*
 * Governs a fired shell, which destroys itself destroyTime seconds after spawning. On hitting an
 * object tagged "OtherPlayerCar" it counts a hit, blasts the car, hides its trail and line, plays
 * the impact effect and may ask the GameManager for slow motion. After a hit is counted, countTank
 * blocks further hits from counting for 0.8 s.
 */
using UnityEngine;
using System.Collections;

public class TankShell : MonoBehaviour {

	public GameObject impactParticle;
	private float destroyCounter;
	public float destroyTime = 5;
	private bool countTank = true;

	void Start () {
		StartCoroutine (DestroyGO(this.gameObject));
		}

	IEnumerator DestroyGO(GameObject g) {
		yield return new WaitForSeconds (destroyTime);
		Destroy (g);
	}

	IEnumerator CountTankRefresh() {
		yield return new WaitForSeconds (.8f);
		countTank = true;
	}

	void OnCollisionEnter(Collision col) {

		if (countTank && col.gameObject.tag == "OtherPlayerCar") {
			ALRORIOSingleton<GameManager>.I.tankHits +=1;
			countTank = false;
			// The explosion origin sits 2 units below the contact point, so the 50000 force within
			// a 5-unit radius pushes the car upward as well as away.
			col.gameObject.GetComponent<Rigidbody>().AddExplosionForce(50000, col.contacts[0].point + new Vector3(0, -2, 0), 5f);
			StartCoroutine (CountTankRefresh());

			//hide trail and shell
			GetComponent<TrailRenderer>().enabled = false;
			GetComponent<LineRenderer> ().enabled = false;

			impactParticle.SetActive(true);
			impactParticle.transform.position = col.transform.position;
			impactParticle.GetComponent<ParticleSystem>().Play ();
			StartCoroutine (DestroyGO(this.gameObject));

			// Integer Random.Range(1,100) gives 1 to 99, so values 67 to 99 trigger slow motion,
			// which is 33 of 99, or one in three.
			int comboSloMoChance = Random.Range(1,100);

			if (comboSloMoChance > 66) {
			ALRORIOSingleton<GameManager>.I.SendMessage ("SloMo", col.gameObject, SendMessageOptions.DontRequireReceiver);}
		}
	}


	/// <summary>
	/// Detaches the impact effect from the shell, then destroys it after destroyTime.
	/// </summary>
	void SpawnMiniExplosion(Transform t) {
		impactParticle.transform.SetParent (null);
		impactParticle.transform.position = t.transform.position;
		impactParticle.SetActive(true);
		impactParticle.GetComponent<ParticleSystem>().Play ();
		StartCoroutine (DestroyGO(impactParticle.gameObject));
	}
}
