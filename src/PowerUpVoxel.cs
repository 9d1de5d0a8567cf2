/*
 * Spinning pickup that reacts once when a car enters its trigger. Explosive pickups fire on a
 * collider tagged Chasis: they push the car's root Rigidbody from a randomly offset point and
 * notify SimulatorManager of the bomb. Other pickups fire on the PlayerBody layer and send the
 * coin, repair and boost messages for whichever flags are set. In both cases the pickup hides
 * itself, plays its sounds on separate objects and destroys itself half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpVoxel : MonoBehaviour {

	private Collider myCollider;
	private Transform myTransform;
	public float timeAmount;
	private Coin coinTrigger;
	public bool giveHealth;
	public bool giveBoost;
	public bool explode;
	public bool isCoin;
	[Header("Explode Varibles")]
	public GameObject explodeParticle;
	/// <summary>
	/// Degrees per second around the Y axis.
	/// </summary>
	public float rotationSpeed = 60f;
	public float radius;
	public float power;
	public float explosionOffset = 3f;
	[Header("Coin Varibles")]
	public int coinValue;

	// Use this for initialization
	void Start () {
		myCollider = gameObject.GetComponent<Collider>();
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.Rotate(0.0f, rotationSpeed * Time.deltaTime, 0.0f);
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Chasis" && explode){
			// Disabling the trigger first stops repeated OnTriggerEnter calls during the half
			// second before destruction.
			myCollider.enabled = false;
			SoundEffects(MenuHandlerGameplay.Instance.blastSFX);
			explodeParticle.SetActive(true);
			ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("BombPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
			// Int Random.Range excludes the upper bound, so this gives 1, 2 or 3. At x = 10 with
			// offset 3, the blast point is at x 10, 13 or 7.
			int randValue = Random.Range(1, 4);
			Vector3 explodePos = new Vector3(0,0,0);
			if(randValue == 1){
				explodePos = transform.position;
			}else if(randValue == 2){
				explodePos = new Vector3(transform.position.x + explosionOffset, transform.position.y, transform.position.z);
			}else if(randValue == 3){
				explodePos = new Vector3(transform.position.x - explosionOffset, transform.position.y, transform.position.z);
			}
			col.transform.root.gameObject.GetComponent<Rigidbody>().AddExplosionForce(power, explodePos, radius, 3f, ForceMode.Impulse);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<Collider>().enabled = false;
			StartCoroutine(DestroyObjectDelayed());
		}else if(col.gameObject.layer == LayerMask.NameToLayer("PlayerBody") && !explode){
			myCollider.enabled = false;
			// The flags are independent, so a pickup with several set sends each message and plays
			// each sound.
			if(isCoin){
				ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("CoinCollected", gameObject, SendMessageOptions.DontRequireReceiver);
				SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			}
			if(giveHealth){
				ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("RepairPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
				SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			}
			if(giveBoost){
				ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("BoostPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
				SoundEffects(MenuHandlerGameplay.Instance.batterySFX);
			}
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<Collider>().enabled = false;
			StartCoroutine(DestroyObjectDelayed());
		}
	}

	IEnumerator DestroyObjectDelayed(){
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}

	void SoundEffects(AudioClip sfxClip){
		GameObject sfxPlayerGo = new GameObject(sfxClip.name);
		sfxPlayerGo.AddComponent<AudioSource>();
		// The sound object hangs under the pickup's parent rather than the pickup, so the
		// Destroy(gameObject) half a second later does not cut the clip short.
		sfxPlayerGo.transform.parent = transform.parent;
		sfxPlayerGo.transform.localPosition = Vector3.zero;
		sfxPlayerGo.GetComponent<AudioSource>().spatialBlend = 0f;
		sfxPlayerGo.GetComponent<AudioSource>().volume = 0.7f;
		sfxPlayerGo.GetComponent<AudioSource>().clip = sfxClip;
		sfxPlayerGo.GetComponent<AudioSource>().Play();
		Destroy(sfxPlayerGo, sfxClip.length);
	}
}
