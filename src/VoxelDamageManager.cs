/*
 * Tracks damage for one car, player or AI, and drives the reactions to it. Collisions blast voxels
 * at the contact point through the Exploder. A trigger detector box lets near misses with traffic
 * be reported to HighwayManager. UpdateChunks adds up destroyed chunks, feeds the score to
 * VoxelArenaManager and shows smoke past half of totalHP. AIisDead runs a timed shutdown that ends
 * in VoxelArenaManager.RecycleOpponent, and GameOverPlayerDied hands off to HighwayManager after a
 * delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PicaVoxel;

public class VoxelDamageManager : MonoBehaviour {

	[Header("References")]
	public PicaVoxel.Exploder exploder;
	public PicaVoxel.Volume voxelVolume;
	public GameObject hpCanvas;
	public BoxCollider detectorBox;
	/// <summary>
	/// Slot in VoxelArenaManager's pool; it is set at pooling time and used by RecycleOpponent to
	/// find this car.
	/// </summary>
	public int poolCarIndex;

	[Header("Player or AI?")]
	public bool isPlayer;

	[Header("Damage Variables")]
	public int totalHP = 1000;
	public int smokeDamageAmount = 500;
	public int activeChunks;
	public int destroyedChunks;
	/// <summary>
	/// For pooled AI this marks membership in the active list; near misses also count only while it
	/// is true.
	/// </summary>
	public bool isActive = true;
	public bool isDead;

	[Header("Particle Effects")]
	public GameObject smokeParticle;
	public GameObject fireParticle;
	public GameObject explosionParticle;

	/// <summary>
	/// isCollided blocks new collision blasts for 0.667 s; checkingNearMiss allows only one
	/// near-miss check at a time.
	/// </summary>
	private bool isCollided;
	private bool checkingNearMiss;

	// Use this for initialization
	void Start () {
		exploder = transform.FindChild("Exploder").GetComponent<Exploder>();
		ApplyUpgradeValues();
		smokeParticle.SetActive(false);
		fireParticle.SetActive(false);
		explosionParticle.SetActive(false);
		if(detectorBox == null){
			CreateDetectorBox();
		}
	}

	private void CreateDetectorBox(){
		GameObject detector = new GameObject("Detector");
		detector.transform.parent = transform;
		// The box is raised half a unit, scaled 2.7 by 1 by 2, and is a trigger, so it overlaps
		// other cars without pushing them.
		detector.transform.localPosition = new Vector3(0, 0.5f, 0);
		detector.AddComponent<BoxCollider>();
		detector.GetComponent<BoxCollider>().isTrigger = true;
		detector.transform.localScale = new Vector3(2.7f, 1, 2f);
		detectorBox = detector.GetComponent<BoxCollider>();
	}
	
	/// <summary>
	/// Only the player gets upgrades. The stored resistance for the current car index is used, with
	/// index 0 and amount 0 when nothing is stored, and it is rounded up: 150.2 makes totalHP 1000
	/// + 151 = 1151.
	/// </summary>
	private void ApplyUpgradeValues(){
		if(isPlayer){
			int index = 0;
			float amount = 0;
			if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "CarIndex")){
				index = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex");
			}
			if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "ResistValue_" + index)){
				amount = PlayerPrefs.GetFloat(VehicleList.Instance.getPrefsPrefix() + "ResistValue_" + index);
			}
			totalHP += Mathf.CeilToInt(amount);
		}
	}

	private void OnCollisionEnter(Collision col){
		// Floor contacts never blast, and neither does any contact within 0.667 s of the last
		// blast.
		if(isCollided || col.gameObject.tag == "MapFloor"){
			return;
		}
		
		// Two AI cars hitting each other do not damage one another.
		if(col.transform.root.tag == "OtherPlayerCar" && transform.tag == "OtherPlayerCar"){
			return;
		}
		isCollided = true;
		// The blast goes off at the first contact point, raised 0.25 units, with an upward push of
		// 5.
		exploder.transform.position = col.contacts[0].point;
		exploder.transform.position += new Vector3(0f, 0.25f, 0f);
		exploder.Explode(new Vector3(0, 5, 0));
		StartCoroutine(ReEnableCollision());
	}

	void OnTriggerEnter(Collider col){
		//Let's see if we got enough points: don't forget to kick the pixels outta your opponents
		if(col.transform.root.gameObject.tag != "OtherPlayerCar"){
			return;
		}
		if(checkingNearMiss){
			return;
		}
		// Only roots with a TrafficCarController start a check, and the flag is set only in that
		// case.
		TrafficCarController otherCar = col.transform.root.GetComponent<TrafficCarController>();
		if(otherCar != null){
			StartCoroutine(CheckNearMiss(otherCar));
			checkingNearMiss = true;
		}
	}

	/// <summary>
	/// doubleScore is decided at once: it needs HighwayManager.typeValue 1 and a lineIndex of at
	/// most 1. After 0.067 s, the near miss counts only if no collision, death or deactivation
	/// happened in the meantime. Another 0.6 s must pass before the next check can start.
	/// </summary>
	IEnumerator CheckNearMiss(TrafficCarController tcc){
		bool doubleScore = false;
		if(ALRORIOSingleton<HighwayManager>.I.typeValue == 1 && tcc.lineIndex <= 1){
			doubleScore = true;
		}
		yield return new WaitForSeconds(0.067f);
		if(!isCollided && !isDead && isActive){
			ALRORIOSingleton<HighwayManager>.I.RegisterNearMiss(doubleScore);
		}
		yield return new WaitForSeconds(0.6f);
		checkingNearMiss = false;
	}

	IEnumerator ReEnableCollision(){
		yield return new WaitForSeconds(0.667f);
		isCollided = false;
	}

	IEnumerator DummyFirstExplosion(){
		yield return new WaitForSeconds(0.5f);
		voxelVolume.Rebuild();
	}

	public void AIisDead(){
		isDead = true;
		isActive = false;
		explosionParticle.SetActive(true);
		fireParticle.SetActive(true);
		SoundEffects(MenuHandlerGameplay.Instance.blastSFX);
		StartCoroutine(DisableAI());

	}

	public void ShowSmoke(){
		smokeParticle.SetActive(true);
	}

	/// <summary>
	/// After death, the label, the crushed counter and the navigation stop happen at once. The
	/// explosion is hidden at 1.5 s and the body turns kinematic at 11.5 s. At 16.5 s the AI script
	/// is disabled and the car is handed to RecycleOpponent, which rebuilds it and re-enables the
	/// AI.
	/// </summary>
	IEnumerator DisableAI(){
		ALRORIOSingleton<SimulatorManager>.I.GetComponent<VoxelArenaManager>().ShowRed("Opponent crushed!");
		ALRORIOSingleton<SimulatorManager>.I.GetComponent<VoxelArenaManager>().UpdateOppCounter(1);
		gameObject.GetComponent<SAICSmartAICar>().navigator.Stop();
		yield return new WaitForSeconds(1.5f);
		explosionParticle.SetActive(false);
		yield return new WaitForSeconds(10f);
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		yield return new WaitForSeconds(5f);
		gameObject.GetComponent<SAICSmartAICar>().enabled = false;
		ALRORIOSingleton<SimulatorManager>.I.GetComponent<VoxelArenaManager>().RecycleOpponent(poolCarIndex);
	}
		
	/// <summary>
	/// The sound object has no parent, and spatialBlend 0 makes it fully 2D, so its position does
	/// not change what is heard; it is destroyed when the clip ends.
	/// </summary>
	void SoundEffects(AudioClip sfxClip){
		GameObject sfxPlayerGo = new GameObject(sfxClip.name);
		sfxPlayerGo.AddComponent<AudioSource>();
		sfxPlayerGo.transform.localPosition = Vector3.zero;
		sfxPlayerGo.GetComponent<AudioSource>().spatialBlend = 0f;
		sfxPlayerGo.GetComponent<AudioSource>().volume = 1f;
		sfxPlayerGo.GetComponent<AudioSource>().clip = sfxClip;
		sfxPlayerGo.GetComponent<AudioSource>().Play();
		Destroy(sfxPlayerGo, sfxClip.length);
	}

	/// <summary>
	/// Damage is always added to this car. g's root also gets it when that root is an AI car; when
	/// the root is the player, the amount is instead sent by message to SimulatorManager.
	/// </summary>
	public void UpdateChunks(int amount, GameObject g){
		destroyedChunks += amount;
		GameObject actualCar = g.transform.root.gameObject;
		//Assign damage to player (amount) so we can update the counter
		if(actualCar.tag == "Player" && actualCar.GetComponent<VoxelDamageManager>().isPlayer){
			ALRORIOSingleton<SimulatorManager>.I.SendMessage("UpdatePlayerHealthHighway", amount, SendMessageOptions.DontRequireReceiver);
		}
		//Assign damage to opponent if it's not the player
		if(actualCar.tag == "OtherPlayerCar" && !actualCar.GetComponent<VoxelDamageManager>().isPlayer){
			VoxelDamageManager vdm = actualCar.GetComponent<VoxelDamageManager>();
			vdm.destroyedChunks += amount;
		}
		//increase the score - closing in on some
		if(!isPlayer){
			ALRORIOSingleton<SimulatorManager>.I.GetComponent<VoxelArenaManager>().UpdateScore(amount);
		}
		// Uses integer half: with totalHP 1000, smoke appears from 501 destroyed chunks.
		if(destroyedChunks > (totalHP / 2)){
			smokeParticle.SetActive(true);
		}
	}

	public void GameOverPlayerDied(){
		StartCoroutine(GameOverByPlayerDeath());
	}

	/// <summary>
	/// Flags the player dead at once, then after 3 s shows the banner and asks HighwayManager to
	/// end the run.
	/// </summary>
	IEnumerator GameOverByPlayerDeath(){
		isDead = true;
		isActive = false;
		yield return new WaitForSeconds(3f);
		ALRORIOSingleton<AdManager>.I.DisplayBanner();
		ALRORIOSingleton<SimulatorManager>.I.GetComponent<HighwayManager>().DestroyPlayerEnd();
	}
}
