/*
 * Holds the opponent count and spawn delay for three modes, plus difficulty and game-type indices.
 * Start loads each value from PlayerPrefs under the VehicleList prefix, or saves the current
 * default when the key is absent. Update copies the values into their labels every frame. The Set
 * methods, called with a direction flag, move one value by one step, clamp it and save it at once,
 * so stored settings always match what the labels show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CrashSettingsManager : MonoBehaviour {
	public Text oppCountLabel;
	public Text spawnDelayLabel;
	public Text oppCountLabelCar;
	public Text spawnDelayLabelCar;
	public Text oppCountLabelSurvival;
	public Text spawnDelayLabelSurvival;
	
	[Header("Difficulty")]
	public string[] difficultyName;
	public Text difficultyLabel;

	[Header("Type Settings")]
	public string[] typeName;
	public int typeValue;
	public Text typeLabel;

	/// <summary>
	/// These unsuffixed fields are saved under the keys ending in Tank; their min and max values
	/// bound only the Set methods.
	/// </summary>
	[Header("TANK")]
	public int opponentCount = 4;
	public float spawnDelay = 7.0f;
	// MinMax range
	public int minOppCount = 2;
	public int maxOppCount = 9;
	public float minSpawnDelay = 5.0f;
	public float maxSpawnDelay = 10.0f;

	[Header("CAR")]
	public int opponentCountCar = 3;
	public float spawnDelayCar = 7.0f;
	// MinMax range
	public int minOppCountCar = 2;
	public int maxOppCountCar = 9;
	public float minSpawnDelayCar = 5.0f;
	public float maxSpawnDelayCar = 10.0f;

	[Header("Survival")]
	public int opponentCountSurvival = 4;
	public float spawnDelaySurvival = 7.0f;
	// MinMax range
	public int minOppCountSurvival = 2;
	public int maxOppCountSurvival = 9;
	public float minSpawnDelaySurvival = 5.0f;
	public float maxSpawnDelaySurvival = 10.0f;

	/// <summary>
	/// Index into difficultyName; on a first run, Start saves this default.
	/// </summary>
	public int difficultyValue = 1;

	/// <summary>
	/// Loaded values are used as stored: the min/max ranges and the name-array bounds are applied
	/// only when a Set method runs.
	/// </summary>
	void Start () {	
		// TANK
		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsTank") == true) {
			this.opponentCount = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsTank");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsTank", this.opponentCount);
		}

		// Delays are kept as ints, saved through RoundToInt and read with GetInt, so a default of
		// 7.4 is saved as 7 and reloads as 7.0.
		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayTank") == true) {
			this.spawnDelay = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayTank");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayTank", Mathf.RoundToInt(this.spawnDelay));
		}

		// CAR
		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsCar") == true) {
			this.opponentCountCar = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsCar");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsCar", this.opponentCountCar);
		}

		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayCar") == true) {
			this.spawnDelayCar = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayCar");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayCar", Mathf.RoundToInt(this.spawnDelayCar));
		}

		// Survival
		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsSurvival") == true) {
			this.opponentCountSurvival = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsSurvival");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsSurvival", this.opponentCountSurvival);
		}

		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_spawnDelaySurvival") == true) {
			this.spawnDelaySurvival = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelaySurvival");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelaySurvival", Mathf.RoundToInt(this.spawnDelaySurvival));
		}

		// DIFFICULTY
		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_difficultyLevel") == true) {
			this.difficultyValue = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_difficultyLevel");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_difficultyLevel", this.difficultyValue);
		}

		// LEVEL TYPE
		if(PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "_GameType") == true) {
			this.typeValue = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "_GameType");
		}
		else {
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_GameType", this.typeValue);
		}
	}
	
	/// <summary>
	/// difficultyName and typeName must each have an entry at the current index, or the lookup
	/// throws.
	/// </summary>
	void Update () {
		oppCountLabel.text = this.opponentCount.ToString();
		spawnDelayLabel.text = this.spawnDelay.ToString();

		oppCountLabelCar.text = this.opponentCountCar.ToString();
		spawnDelayLabelCar.text = this.spawnDelayCar.ToString();

		oppCountLabelSurvival.text = this.opponentCountSurvival.ToString();
		spawnDelayLabelSurvival.text = this.spawnDelaySurvival.ToString();

		difficultyLabel.text = this.difficultyName[this.difficultyValue];

		typeLabel.text = this.typeName[this.typeValue];
	}

	/// <summary>
	/// With maxOppCountCar 9, an increase at 9 gives 10, which is clamped back to 9, and 9 is saved
	/// again.
	/// </summary>
	public void SetOpponentCountCar(bool increase) {
		if(increase == true) {
			this.opponentCountCar++;
			if(this.opponentCountCar >= this.maxOppCountCar) {
				this.opponentCountCar = this.maxOppCountCar;
			}
		}
		else {
			this.opponentCountCar--;
			if(this.opponentCountCar <= this.minOppCountCar) {
				this.opponentCountCar = this.minOppCountCar;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsCar", this.opponentCountCar);
	}

	/// <summary>
	/// Same step, clamp and save as the car count, on the Survival fields and key.
	/// </summary>
	public void SetOpponentCountSurvival(bool increase) {
		if(increase == true) {
			this.opponentCountSurvival++;
			if(this.opponentCountSurvival >= this.maxOppCountSurvival) {
				this.opponentCountSurvival = this.maxOppCountSurvival;
			}
		}
		else {
			this.opponentCountSurvival--;
			if(this.opponentCountSurvival <= this.minOppCountSurvival) {
				this.opponentCountSurvival = this.minOppCountSurvival;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsSurvival", this.opponentCountSurvival);
	}

	/// <summary>
	/// Writes the Tank key, which is the one Start reads into opponentCount.
	/// </summary>
	public void SetOpponentCount(bool increase) {
		if(increase == true) {
			this.opponentCount++;
			if(this.opponentCount >= this.maxOppCount) {
				this.opponentCount = this.maxOppCount;
			}
		}
		else {
			this.opponentCount--;
			if(this.opponentCount <= this.minOppCount) {
				this.opponentCount = this.minOppCount;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_maxOpponentsTank", this.opponentCount);
	}

	/// <summary>
	/// A delay loaded below the range, e.g. 3 with min 5, becomes 2 on a decrease and is then
	/// clamped up to 5.
	/// </summary>
	public void SetDelayValue(bool increase) {
		if(increase == true) {
			this.spawnDelay += 1;
			if(this.spawnDelay >= this.maxSpawnDelay) {
				this.spawnDelay = this.maxSpawnDelay;
			}
		}
		else {
			this.spawnDelay -= 1;
			if(this.spawnDelay <= this.minSpawnDelay) {
				this.spawnDelay = this.minSpawnDelay;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayTank", Mathf.RoundToInt(this.spawnDelay));
	}

	/// <summary>
	/// Same stepping as the tank delay, bounded by the Survival range.
	/// </summary>
	public void SetDelayValueSurvival(bool increase) {
		if(increase == true) {
			this.spawnDelaySurvival += 1;
			if(this.spawnDelaySurvival >= this.maxSpawnDelaySurvival) {
				this.spawnDelaySurvival = this.maxSpawnDelaySurvival;
			}
		}
		else {
			this.spawnDelaySurvival -= 1;
			if(this.spawnDelaySurvival <= this.minSpawnDelaySurvival) {
				this.spawnDelaySurvival = this.minSpawnDelaySurvival;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelaySurvival", Mathf.RoundToInt(this.spawnDelaySurvival));
	}

	/// <summary>
	/// Same stepping as the tank delay, bounded by the Car range.
	/// </summary>
	public void SetDelayValueCar(bool increase) {
		if(increase == true) {
			this.spawnDelayCar += 1;
			if(this.spawnDelayCar >= this.maxSpawnDelayCar) {
				this.spawnDelayCar = this.maxSpawnDelayCar;
			}
		}
		else {
			this.spawnDelayCar -= 1;
			if(this.spawnDelayCar <= this.minSpawnDelayCar) {
				this.spawnDelayCar = this.minSpawnDelayCar;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_spawnDelayCar", Mathf.RoundToInt(this.spawnDelayCar));
	}

	/// <summary>
	/// Clamps to 0 through difficultyName.Length-1; with three names, an increase at 2 gives 3,
	/// which is clamped back to 2.
	/// </summary>
	public void SetDifficultyLevel(bool increase) {
		if(increase == true) {
			this.difficultyValue += 1;
			if(this.difficultyValue >= this.difficultyName.Length-1) {
				this.difficultyValue = this.difficultyName.Length-1;
			}
		}
		else {
			this.difficultyValue--;
			if(this.difficultyValue <= 0) {
				this.difficultyValue = 0;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_difficultyLevel", this.difficultyValue);
	}

	/// <summary>
	/// Bounded by typeName in the same way that difficulty is bounded by difficultyName.
	/// </summary>
	public void SetTypeIndex(bool increase) {
		if(increase == true) {
			typeValue += 1;
			if(typeValue >= typeName.Length-1) {
				typeValue = typeName.Length-1;
			}
		}
		else {
			typeValue--;
			if(typeValue <= 0) {
				typeValue = 0;
			}
		}

		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "_GameType", this.typeValue);
	}
}
