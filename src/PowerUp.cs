/*
 * A spinning pickup whose flags choose its effects when a chassis enters its trigger. Coin,
 * health, boost and strength each send their own message to the SimulatorManager object, and
 * explode pushes the car away. The flags are checked independently, so one pickup can fire several
 * effects and sounds in the same contact.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
	
	private BoxCollider myCollider;
	private Transform myTransform;
	public float timeAmount;
	Coin coinTrigger;
	public float rotationSpeed = 60;

	public bool giveHealth;
	public bool giveBoost;
	public bool giveStrenght;
	public bool explode;

	[Header("Explode Varibles")]
	public GameObject fuseParticle;
	public GameObject explodeParticle;
	public float radius;
    public float power;
	public float explosionOffset = 3;

	public bool isCoin;

	[Header("Coin Varibles")]
	public int coinValue;

	void Start () {
		myCollider = gameObject.GetComponent<BoxCollider>();
		myTransform = gameObject.transform;
		coinTrigger = gameObject.GetComponentInChildren<Coin> ();

		if(explode)
				fuseParticle.SetActive(true);
	}
	
	void Update () {
		myTransform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
	
	}

	void OnTriggerEnter(Collider col){
    // Only a chassis on the ThePlayer layer gets these rewards, while the explosion below needs
    // just the Chasis tag, so any car can set it off.
    if(col.gameObject.tag == "Chasis" && col.gameObject.layer == LayerMask.NameToLayer("ThePlayer")) {
			if (isCoin == true) {
				ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage ("CoinCollected", gameObject, SendMessageOptions.DontRequireReceiver);
				SoundEffects (MenuHandlerGameplay.Instance.coinsSFX);
				
			}
		if(giveHealth == true){
		ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("RepairPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
			SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			}
		if (giveBoost == true){
		ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("BoostPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
			SoundEffects(MenuHandlerGameplay.Instance.batterySFX);
			}

		if (giveStrenght ==  true){
		ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("StrengthPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	if (col.gameObject.tag == "Chasis" && explode == true ){
		SoundEffects(MenuHandlerGameplay.Instance.blastSFX);
			explodeParticle.GetComponent<ParticleSystem>().Play();
			// Integer Range(1,4) yields 1, 2 or 3, so the blast centre is the pickup itself or
			// explosionOffset to either side on X. For example, offset 3 at x 10 gives 10, 13 or
			// 7.
			int random = Random.Range(1,4);
			Vector3 explodePosition = new Vector3(0,0,0);
			if(random == 1){
			explodePosition = transform.position;
			}
			else if (random == 2){
			explodePosition = new Vector3(transform.position.x + explosionOffset, transform.position.y, transform.position.z);
			}
			else if (random == 3){
			explodePosition = new Vector3(transform.position.x - explosionOffset, transform.position.y, transform.position.z);
				}
			// The force goes to the Rigidbody on the car's root as an impulse, and the upward
			// modifier of 3 lifts the car.
			col.transform.root.gameObject.GetComponent<Rigidbody>().AddExplosionForce(power, explodePosition, radius, 3.0f, ForceMode.Impulse);
			ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("ExplosionPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	void SoundEffects(AudioClip sfxClip)
    {
        GameObject sound_GameObject = new GameObject(sfxClip.name);
        sound_GameObject.AddComponent<AudioSource>();
        // The sound object is parented to this pickup's parent rather than the pickup. It plays at
        // 0.8 volume with no 3D falloff and is destroyed after the clip's length.
        sound_GameObject.transform.parent = transform.parent;
        sound_GameObject.transform.localPosition = Vector3.zero;
        sound_GameObject.GetComponent<AudioSource>().spatialBlend = 0.0f;
        sound_GameObject.GetComponent<AudioSource>().volume = .8f;
        sound_GameObject.GetComponent<AudioSource>().clip = sfxClip;
        sound_GameObject.GetComponent<AudioSource>().Play();
        Destroy(sound_GameObject, sfxClip.length);
    }
}
