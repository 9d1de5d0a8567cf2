/*
 * Keeps the damage state of one player or AI vehicle. Start counts its detachable parts and hides
 * its effects. For the player, it applies saved upgrade and paint values; when
 * overrideDamageValues is set, it adds this component's minVelocity, looseForce and breakForce
 * onto the vehicle's damage component and onto each part. Damage arrives through DeductPart, for
 * each detached part, and AddDamage, for scaled hit damage. Either path can mark an AI vehicle
 * dead, switch on its fire and explosion effects and destroy it ten seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using EVP;

public class DamageManager : MonoBehaviour {
	public bool isAI;
	public bool isDead;
	public GameObject[] parts;
	public int totalParts;
	public int detachedParts;
	public bool overrideDamageValues;
	public float minVelocity;
	public float looseForce;
	public float breakForce;
	public GameObject smokeParticle;
	public GameObject impactParticle;
	public GameObject fireParticle;
	public GameObject explodeParticle;

	[Header("Deform HP Variables")]
	public bool useDeform;
	public int currentDamage;
	public int maxDamage = 1000;
	public int damageModifierAI = 1;
	public int damageModifierPlayer = 3;

	void Start () {
		// DeductPart compares the detached count with this total to tell when every part is gone.
		this.totalParts = parts.Length;
		this.detachedParts = 0;

		// Only AI vehicles have these effects switched off here, and only AI vehicles switch them
		// on later.
		if(this.isAI == true) {
			this.fireParticle.SetActive(false);
			this.explodeParticle.SetActive(false);
		}

		this.smokeParticle.SetActive(false);

		// Apply Deform Values
		if(isAI == false) {
			// This must run before the override block: without deform, it replaces breakForce with
			// the saved resist value, and that value is what gets added to each part.
			this.ApplyUpgradeValues();

			// GetInt gives 0 when no CarIndex is saved, so the colour key checked is then the one
			// for index 0.
			int carIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex");
			
			if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "current_color_carIndex_" + carIndex) == true)
			{
				this.ApplyColorValues();
			}
		}

		// Apply external value modifiers
		if(this.overrideDamageValues == true) {
			if(this.isAI == true) {
				VehicleDamageAI dmgMngr = this.gameObject.GetComponent<VehicleDamageAI>();
				dmgMngr.minVelocity = dmgMngr.minVelocity + this.minVelocity;

				// DontRequireReceiver keeps SendMessage from logging an error if nothing handles
				// RegisterOpponent.
				ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("RegisterOpponent", SendMessageOptions.DontRequireReceiver);

				foreach(GameObject p in this.parts) {
					// These are additions, so they stack with any later OverrideAIValues call.
					p.gameObject.GetComponent<DetachablePartAI>().looseForce += this.looseForce;
					p.gameObject.GetComponent<DetachablePartAI>().breakForce += this.breakForce;
				} 
			}

			if(this.isAI == false) {
				VehicleDamage dmgMngr = this.gameObject.GetComponent<VehicleDamage>();
				dmgMngr.minVelocity = dmgMngr.minVelocity + this.minVelocity;

				foreach(GameObject p in this.parts) {
					p.gameObject.GetComponent<DetachablePart>().looseForce += this.looseForce;
					p.gameObject.GetComponent<DetachablePart>().breakForce += this.breakForce;
				}
			}
		}
	}

	private void ApplyUpgradeValues() {
		// The upgrade path runs only when the saved flag is absent or exactly "No".
		string isSpecial = "No";
		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "isSpecial")) {
			isSpecial = PlayerPrefs.GetString(VehicleList.Instance.getPrefsPrefix() + "isSpecial");
		}

		if(isSpecial == "No") {
			int cIndex = 0;
			
			float sVal = 0; 
			float fVal = 0;
			float rVal = 0;

			if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "CarIndex")) {
				cIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex");				
			}
			if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "SpeedValue_"+cIndex.ToString())) {
				sVal = PlayerPrefs.GetFloat(VehicleList.Instance.getPrefsPrefix() + "SpeedValue_"+cIndex.ToString());				
			}
			if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "ForceValue_"+cIndex.ToString())) {
				fVal = PlayerPrefs.GetFloat(VehicleList.Instance.getPrefsPrefix() + "ForceValue_"+cIndex.ToString());				
			}
			if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "ResistValue_"+cIndex.ToString())) {
				rVal = PlayerPrefs.GetFloat(VehicleList.Instance.getPrefsPrefix() + "ResistValue_"+cIndex.ToString());				
			}

			// Speed and force are applied only as a pair, and only when both are saved and
			// non-zero.
			if(fVal != 0 && sVal != 0) {
				this.gameObject.GetComponent<VehicleController>().maxSpeedForward = sVal;
				this.gameObject.GetComponent<VehicleController>().maxDriveForce = fVal;
			}

			// apply if no deform
			if(this.useDeform == false) {
				// The resist value replaces breakForce, so with no saved key, breakForce becomes
				// 0.
				this.breakForce = rVal;
			}
			// apply if using deform
			if(this.useDeform == true) {
				Debug.Log("Applying additional maxDamage: " + this.maxDamage + ", + " + Mathf.CeilToInt(rVal * 100));
				// With maxDamage 1000 and rVal 2.5, this adds 250, giving 1250.
				this.maxDamage = this.maxDamage + Mathf.CeilToInt(rVal * 100);
			}		
		}
	}

	/// <summary>
	/// Adds to the current values, so calling it twice applies each increment twice.
	/// </summary>
	public void OverridePlayerValues(float vel, float looseF, float breakF) {
		VehicleDamage dmgMngr = this.gameObject.GetComponent<VehicleDamage>();
		dmgMngr.minVelocity = dmgMngr.minVelocity + vel;

		foreach(GameObject p in this.parts) {
			p.gameObject.GetComponent<DetachablePart>().looseForce += looseF;
			p.gameObject.GetComponent<DetachablePart>().breakForce += breakF;
		}
	}

	/// <summary>
	/// Along with the part forces, raises the AI car's engine torque and anti-roll by the given
	/// amounts.
	/// </summary>
	public void OverrideAIValues(float vel, float looseF, float breakF, float torque, float antiroll) {
		VehicleDamageAI dmgMngr = this.gameObject.GetComponent<VehicleDamageAI>();
		dmgMngr.minVelocity = dmgMngr.minVelocity + vel;

		SAICSmartAICar aiVar = this.gameObject.GetComponent<SAICSmartAICar>();
		aiVar.engineTorque += torque;
		aiVar.antiRoll += antiroll;

		foreach(GameObject p in this.parts) {
			p.gameObject.GetComponent<DetachablePartAI>().looseForce += looseF;
			p.gameObject.GetComponent<DetachablePartAI>().breakForce += breakF;
		}
	}

	public void DeductPart() {
		this.detachedParts += 1;
		// Goes straight to currentDamage, so the damage modifiers and the maxDamage check in
		// AddDamage are not applied.
		currentDamage += 50;

		ArenaEndlessManager endlessMngr = ALRORIOSingleton<SimulatorManager>.I.GetComponent<ArenaEndlessManager>();

		// Cash is paid only while parts remain after this one; with totalParts 8, parts one to
		// seven pay and the eighth does not.
		if(this.detachedParts < this.totalParts && this.isDead == false && this.isAI == true && ALRORIOSingleton<GameManager>.I.inGame == true) {
			if(!endlessMngr.specialMode) {
				ALRORIOSingleton<SimulatorManager>.I.gameObject.SendMessage("AddCashForPartDeducted", this.gameObject.GetComponent<SAICSmartAICar>().partValue, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Smoke starts at the fifth detached part and is never switched off here.
		if(this.detachedParts >= 5) {
			this.smokeParticle.SetActive(true);
		}

		// True once every part is detached; the body freezes after five seconds and is destroyed
		// after ten.
		if(this.isAI == true && this.detachedParts > this.totalParts-1) {

			if(endlessMngr.specialMode == false) {
				StartCoroutine(DelayedKinematic());
			}
			else {
				StartCoroutine(DelayedKinematic());
			}

			if(this.isAI == true) {
				this.explodeParticle.SetActive(true);
				this.fireParticle.SetActive(true);
			}

			this.isDead = true;
			StartCoroutine(RemoveBodyDelayed());
		}
	}

	/// <summary>
	/// Waits on scaled time before stopping collisions and freezing the body.
	/// </summary>
	IEnumerator DelayedKinematic() {
		yield return new WaitForSeconds(5);
		gameObject.GetComponent<Rigidbody>().detectCollisions = false;
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
	}

	IEnumerator RemoveBodyDelayed() {
		yield return new WaitForSeconds(10);
		Destroy(this.gameObject);
	}

	private void ApplyColorValues() {
		int carIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex");

		string colorString = PlayerPrefs.GetString(VehicleList.Instance.getPrefsPrefix() + "current_color_carIndex_" + carIndex);
		// The saved string needs at least three comma-separated values, or the indexing below
		// throws.
		string[] colorValues = colorString.Split(',');
		// Expects the saved string as three comma-separated floats (red, green, blue) with a decimal
		// point, whatever the device's locale.
		Color newColor = new Color(float.Parse(colorValues[0], CultureInfo.InvariantCulture),float.Parse(colorValues[1], CultureInfo.InvariantCulture),float.Parse(colorValues[2], CultureInfo.InvariantCulture));

		// Collects one renderer per mesh in VehicleDamage.meshes.
		MeshRenderer[] renders = new MeshRenderer[this.gameObject.GetComponent<VehicleDamage>().meshes.Length];
		
		int i = 0;
		foreach (MeshFilter mesh in this.gameObject.GetComponent<VehicleDamage>().meshes) {
			renders[i] = mesh.gameObject.GetComponent<MeshRenderer>();
			i++;
		}

		if(renders.Length > 0) {
			foreach(MeshRenderer m in renders) {
				// Reading materials gives this renderer its own material instances, so other
				// objects sharing the material keep their colour; only materials with the
				// car-paint shader are tinted.
				foreach(Material mat in m.materials) {
					if(mat.shader.name == "3DAutosports/Car Paint") {
						mat.SetColor("_Color", newColor);
					}
				}
			}
		}
	}

	public void AddDamage(int amount) {
		ArenaEndlessManager endlessMngr = ALRORIOSingleton<SimulatorManager>.I.GetComponent<ArenaEndlessManager>();

		if(this.isAI == false) {
			// With amount 20, a player modifier of 3 adds 60, while an AI modifier of 1 adds 20.
			this.currentDamage += Mathf.CeilToInt(amount*this.damageModifierPlayer);
		}
		if(this.isAI == true) {
			this.currentDamage += amount*this.damageModifierAI;
		}

		// Only AI vehicles outside special mode are stopped here; player damage only accumulates.
		if(currentDamage >= maxDamage && this.isAI == true && !endlessMngr.specialMode) {
			this.gameObject.GetComponent<SAICSmartAICar>().canControl = false;
			this.gameObject.GetComponent<SAICSmartAICar>().waypoint = null;
			this.gameObject.GetComponent<SAICSmartAICar>().brakeOnEnd = true;

			// for arena
			gameObject.GetComponent<Rigidbody>().detectCollisions = false;
			gameObject.GetComponent<Rigidbody>().isKinematic = true;

			if(this.isAI == true) {
				this.explodeParticle.SetActive(true);
				this.fireParticle.SetActive(true);
			}

			this.isDead = true;
			StartCoroutine(RemoveBodyDelayed());
		}
	}
}

[Serializable]
public class PartJoint {
	public Vector3 hingeAnchor;
	public Vector3 hingeAxis = Vector3.right;
	public bool useLimits = false;
	public float minLimit = 0;
	public float maxLimit = 0;
	public float bounciness = 1.0f;
	public bool useSpring = true;
	public float springTargetPosition = 1.0f;
	public float springForce = 1.0f;
	public float springDamper = 1.0f;
}
