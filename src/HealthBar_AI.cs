/*
 * Drives an opponent's health slider from one of two damage sources: a DamageManager on the
 * parent, counted in detached parts or in damage points, or a voxel damage manager, counted as HP
 * less destroyed chunks. Start picks the source by isVoxel and sets the slider's range after a
 * short delay. Update then refreshes the slider each frame while a game is running, and on death
 * it reports the death and hides this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EVP;

public class HealthBar_AI : MonoBehaviour {

	public DamageManager		ai;
	public VoxelDamageManager	vdm;
	public Slider				aislider;
	public bool					useDeform;
	public int 					totalAIParts;
	private bool 				showedSmoke;
	public bool 				isVoxel = true;
	public bool 				isDead;

	void Start () {
		
		if (!isVoxel) {
			ai = transform.parent.GetComponent<DamageManager> ();
			useDeform = ai.useDeform;
			StartCoroutine (PrepareAI());
		}

		if (isVoxel) {
			StartCoroutine (PrepareVoxel());
		}
		                        
		isDead = false;
	}

	/// <summary>
	/// Waits 0.3 s before reading totalParts and maxDamage, so until then the slider keeps its
	/// default range.
	/// </summary>
	IEnumerator PrepareAI() {
		yield return new WaitForSeconds (.3f);

		totalAIParts = ai.totalParts;
		if (!useDeform) {
			aislider.maxValue = totalAIParts;
			aislider.value = totalAIParts;
		}
		if (useDeform) {
			aislider.maxValue = ai.maxDamage;
			aislider.value = ai.maxDamage;
		}

	}

	IEnumerator PrepareVoxel() {
		yield return new WaitForSeconds (1f);
		aislider.maxValue = vdm.totalHP;
		aislider.value = vdm.totalHP;
	}
	
	void Update () {

		if (ALRORIOSingleton<GameManager>.I.inGame) {
			if (!isVoxel) {
				if (!ai.isDead) {
					if (!useDeform) {
						// For example, 10 parts with 3 detached shows 7.
						aislider.value = totalAIParts - ai.detachedParts;
					}
					
					if (useDeform) {
						aislider.value = ai.maxDamage - ai.currentDamage;
					}

				}

				if (ai.isDead) {
					Debug.Log("AI DIED???");
					ALRORIOSingleton<SimulatorManager>.I.gameObject.GetComponent<ArenaEndlessManager>().AI_Died(ai.gameObject);
					// Disabling this object stops Update, so AI_Died is not called again on later
					// frames.
					this.gameObject.SetActive(false);
				}
			}


			if (isVoxel) {
				aislider.value = vdm.totalHP - vdm.destroyedChunks;
				
				// Once HP minus destroyed chunks reaches zero, the value is clamped to 0, AIisDead
				// runs and the object is disabled, which stops further Update calls.
				if (aislider.value <= 0) {
					aislider.value = 0;
					vdm.AIisDead();
					this.gameObject.SetActive(false);
				}
			}
		}
	}
}
