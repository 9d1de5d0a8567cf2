/*
 * Tracks chains of part hits and the damage they cause, slows the game while a chain is live, and
 * keeps the largest chain total as a score. RecordHit starts or extends a chain, and RecordDamage
 * adds to its running total. Update closes the chain once half the hit window passes with no
 * chained hit, then appends its total to comboDamages. Every frame, Update also sets
 * Time.timeScale and the slow-motion camera from isCrashing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ComboManager : MonoBehaviour {
	/// <summary>
	/// Hit window in TimeManager timer units; half of it with no chained hit ends the chain.
	/// </summary>
	public float timeStepMax;
	public float lastHitTime;
	public float lastComboTime;
	public string[] partHitList;
	public string[] tempList;
	public int listStartingSize;
	public bool isCrashing;
	public GameObject crashSloMoCam;

	public GameObject maxDamageLabel;
	private Text damageAmountUI;
	private Image damageBg;

	/// <summary>
	/// One total per finished chain; Update reads its Length every frame, so it must not be null.
	/// </summary>
	public float[] comboDamages;
	public float lastComboDamage;
	private float levelScore;

	void Start () {
		crashSloMoCam.gameObject.SetActive(false);

		// Get damage Text and Bg
		this.damageAmountUI = maxDamageLabel.GetComponentInChildren<Text>();
		this.damageBg = maxDamageLabel.GetComponentInChildren<Image>();
		this.damageBg.color = Color.red;

		// The starting best comes from the level's LevelScore, not from the PlayerPrefs key that
		// Update writes.
		this.levelScore = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.gameObject.GetComponent<LevelScore>().bestScore; 
	}

	void Update () {
		if(isCrashing == true) {
			// With timeStepMax 2 and the last chained hit at 11.5, the chain ends on the first
			// frame after 12.5.
			if(ALRORIOSingleton<TimeManager>.I.timer - lastComboTime > (this.timeStepMax/2f)) {
				isCrashing = false;

				// Both branches grow the array by one and put lastComboDamage last, e.g. {300}
				// becomes {300, 450}.
				if(this.comboDamages.Length > 0) {
					float[] temp = new float[this.comboDamages.Length];
					int t = 0;
					foreach(float i in this.comboDamages) {
						temp[t] = i;
						t++;
					}

					this.comboDamages = new float[temp.Length+1];
					
					int t2 = 0;
					foreach(float i in temp) {
						this.comboDamages[t2] = i;
						t2++;
					}

					this.comboDamages[this.comboDamages.Length-1] = this.lastComboDamage;
				}
				else {
					this.comboDamages = new float[this.comboDamages.Length+1];
					this.comboDamages[this.comboDamages.Length-1] = this.lastComboDamage;
				}

				this.lastComboDamage = 0;
			}
		}

		if(isCrashing == true) {
			// Deriving the rate from globalTimeScale each frame, not from the current timeScale,
			// keeps the halving from compounding.
			Time.timeScale = ALRORIOSingleton<GameManager>.I.globalTimeScale / 2f;
			this.crashSloMoCam.gameObject.SetActive(true);
		}
		else {
			Time.timeScale = ALRORIOSingleton<GameManager>.I.globalTimeScale;
			this.crashSloMoCam.gameObject.SetActive(false);
		}

		// Update the UI
		if(this.comboDamages.Length != 0) {
			damageAmountUI.text = "Max Combo Damage: $" + this.comboDamages.Max().ToString();

			if(this.comboDamages.Max() > this.levelScore) {
				this.damageBg.color = Color.green;

				// Once the round has ended, a best combo above the level's best is stored as the new best.
				if(ALRORIOSingleton<GameManager>.I.firedStartOnce && !ALRORIOSingleton<GameManager>.I.inGame) {
					this.levelScore = this.comboDamages.Max();
					// The saved value is truncated to an int, while levelScore keeps the float.
					// After one write, Max no longer exceeds levelScore, so the key is written
					// again only for a higher total.
					PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_bestComboScore", (int)this.levelScore);
				}
			}
		}
	}

	public void RecordHit(string partName) {
		this.lastHitTime = ALRORIOSingleton<TimeManager>.I.timer;

		// A hit inside the window chains onto the combo and starts slow motion. A later hit
		// restarts the part list and the damage sum, so a single hit never triggers slow motion.
		if(ALRORIOSingleton<TimeManager>.I.timer - this.lastComboTime < this.timeStepMax) {
			if(isCrashing == false) {
				isCrashing = true;
			}

			// Builds a copy one longer with partName last, then copies it back into partHitList.
			this.tempList = new string[partHitList.Length+1];
			int i = 0;
			foreach(string str in this.partHitList) {
				this.tempList[i] = str;
				i++;
			}
			this.tempList[tempList.Length-1] = partName;
			
			this.partHitList = new string[tempList.Length];
			int q = 0;
			foreach(string str in this.tempList) {
				this.partHitList[q] = str;
				q++;
			}

			tempList = new string[0];
			this.lastComboTime = this.lastHitTime; 
		}
		else {
			this.lastComboTime = this.lastHitTime;
			// Drops any damage summed since the previous chain was closed.
			this.lastComboDamage = 0;
			this.partHitList = new string[1];
			this.partHitList[0] = partName;
		}
	}

	public void RecordDamage(float amount) {
		if(amount != 0) {
			this.lastComboDamage += amount;
			StartCoroutine(ShowPointsLabel(amount));
		}
	}

	public void AllGrounded() {
	}
    
	IEnumerator ShowPointsLabel(float amount) {
		MenuHandlerGameplay.Instance.lostPointsLabel.GetComponentInChildren<Text>().text = "+ $" + amount.ToString();
		MenuHandlerGameplay.Instance.lostPointsLabel.SetActive(true);
		// WaitForSeconds runs on scaled time, so in slow motion the label stays up longer in real
		// time.
		yield return new WaitForSeconds(1.0f);
		MenuHandlerGameplay.Instance.lostPointsLabel.SetActive(false);
    }

	IEnumerator SloMoOff() {
		yield return new WaitForSeconds(this.timeStepMax/2);
		this.isCrashing = false;
	}
}
