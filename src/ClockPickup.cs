/*
 * A spinning pickup that, when a chassis enters its trigger, plays a short coin sound, clears the
 * child Coin's collided flag and asks the SimulatorManager object to set up the next spot through
 * InitNextSpot.
 */
using UnityEngine;
public class ClockPickup : MonoBehaviour {

private BoxCollider myCollider;
private Transform myTransform;
public float timeAmount;
Coin coinTrigger;
public float rotationSpeed = 60;

	void Start () {
		myCollider = gameObject.GetComponent<BoxCollider>();
		myTransform = gameObject.transform;
		coinTrigger = gameObject.GetComponentInChildren<Coin>();
	}
	
	void Update () {
	// A rotationSpeed of 60 gives one full turn about Y every 6 seconds.
	myTransform.Rotate(0, rotationSpeed * Time.deltaTime, 0);

	}

void OnTriggerEnter(Collider col){
if(col.gameObject.tag == "Chasis"){
	SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
	coinTrigger.collided = false;

	// DontRequireReceiver keeps the message from raising an error when nothing on that object
	// defines InitNextSpot.
	ALRORIOSingleton<SimulatorManager>.I.SendMessage("InitNextSpot", SendMessageOptions.DontRequireReceiver);

	}
  }
void SoundEffects(AudioClip sfxClip)
{
	GameObject sound_GameObject = new GameObject(sfxClip.name);
	sound_GameObject.AddComponent<AudioSource>();
	sound_GameObject.transform.parent = transform;
	sound_GameObject.transform.localPosition = Vector3.zero;
	sound_GameObject.GetComponent<AudioSource>().spatialBlend = 0.0f;
	sound_GameObject.GetComponent<AudioSource>().volume = .25f;
	sound_GameObject.GetComponent<AudioSource>().clip = sfxClip;
	sound_GameObject.GetComponent<AudioSource>().Play();
	Destroy(sound_GameObject, sfxClip.length);
}

}
