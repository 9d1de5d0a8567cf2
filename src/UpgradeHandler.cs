/*
 * Runs the upgrade screen for the selected vehicle across four stats: top speed, drive force,
 * resistance and handling. PullData loads the car index, the coin balance and the four saved
 * upgrade levels, then fills the sliders, price labels and a random hint. Each shown stat is the
 * car's starting value plus its upgrade factor times its level. Each Upgrade method, when the
 * upgrade is affordable and below maxUpgrades, raises one level, takes the price from the main
 * menu's coin total, saves both in PlayerPrefs and redraws. All keys begin with VehicleList's
 * prefix and end with the car index.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeHandler : MonoBehaviour {

    [Header("References")]
        public Slider speedSlider;
        public Slider forceSlider;
        public Slider resistanceSlider;
        public Slider handlingSlider;

        public Text speedPriceLabel;
        public Text forcePriceLabel;
        public Text resistancePriceLabel;
        public Text handlingPriceLabel;

        public Image speedBuyImage;
        public Image forceBuyImage;
        public Image resistBuyImage;
        public Image handlingBuyImage;

        private Color upgColor;
        /// <summary>
        /// Filled from upgButton in Start; SetIcons changes its normal and disabled colors and
        /// assigns it to each buy button, so the buttons take upgButton's other colors. ColorBlock
        /// is a struct, so edits here do not reach upgButton itself.
        /// </summary>
        private ColorBlock upgColors;
        public Button upgButton;

        public Color upgOnColor;
        public Color upgOffColor;

        public Sprite maxOutImage;
        public Sprite noBuyImage;
        public Sprite buyImage;

        public Text hintLabel;


    /// <summary>
    /// These fields are set by PullData and the Upgrade methods; they appear in the Inspector only
    /// so they can be inspected.
    /// </summary>
    [Header("Debug")]
        public int selectedCarIndex;
        /// <summary>
        /// Cached copy of the main menu's coin total; purchases check this copy, then refresh it
        /// from the menu after paying.
        /// </summary>
        public int playerCash;
        /// <summary>
        /// Upgrade levels for the selected car, from 0 up to maxUpgrades; each level adds the
        /// matching factor once to the starting value.
        /// </summary>
        public int currentSpeedUpgradeIndex;
        public int currentForceUpgradeIndex;
        public int currentResistanceUpgradeIndex;
        public int currentHandlingUpgradeIndex;

    /// <summary>
    /// Slider maxima for the four stats, plus maxUpgrades, the highest level any stat can reach.
    /// </summary>
    [Header("Max Values")]
        public float maxTopSpeed;
        public float maxDriveForce;
        public float maxResistance;
        public float maxHandling;
        public int maxUpgrades;
    
    /// <summary>
    /// All per-car arrays here and below are indexed by selectedCarIndex, so each needs an entry
    /// for every index the main menu can report.
    /// </summary>
    [Header("Starting Values")]
        public float[] startingTopSpeeds;
        public float[] startingDriveForces;
        public float[] startingResistances;
        public float[] startingHandling;

    [Header("Upgrade Factors")]
        public float topSpeedUpgFactor;
        public float driveForceUpgFactor;
        public float resistanceUpgFactor;
        public float handlingUpgFactor;

    /// <summary>
    /// One price per car rather than per level: every upgrade of a stat on a given car costs the
    /// same.
    /// </summary>
    [Header("Price Settings")]
        public int[] priceTopSpeed;
        public int[] priceDriveForce;
        public int[] priceResistance;
        public int[] priceHandling;

    [Header("Hints")]
    public string[] hints;

	void Start () 
    {
        // Takes the button's colors before any SetIcons call changes them; SetIcons relies on this
        // having run first.
        upgColors = upgButton.colors;
	}
	
	/// <summary>
	/// Must run before the other methods, because it sets selectedCarIndex and the levels they
	/// index with. PlayerPrefs.GetInt returns 0 for a key that was never written, so a car that has
	/// never been upgraded starts at level 0 on every stat.
	/// </summary>
	public void PullData()
    {
        selectedCarIndex = GetSelectedCarIndex();
        playerCash = MenuHandlerMainMenu.Instance.playerCoins;
        currentSpeedUpgradeIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "SpeedIndex_" + selectedCarIndex);
        currentForceUpgradeIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() +"ForceIndex_" + selectedCarIndex);
        currentResistanceUpgradeIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "ResistIndex_" + selectedCarIndex);
        currentHandlingUpgradeIndex = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "HandlingIndex_" + selectedCarIndex);

        SetSliderValues();
        SetNextUpgradePrices();
        SetHint();

    }
    /// <summary>
    /// Clears only the in-memory levels; the saved PlayerPrefs values stay, and the next PullData
    /// reads them back.
    /// </summary>
    public void BackToShowRoom()
    {
        currentSpeedUpgradeIndex = 0;
        currentForceUpgradeIndex = 0;
        currentResistanceUpgradeIndex = 0;
        currentHandlingUpgradeIndex = 0;
    }
	/// <summary>
	/// maxValue is set before value so the new value is not clamped to the old maximum. Example:
	/// starting speed 40, factor 5, level 3 gives 40 + 5 × 3 = 55. The first three sliders use
	/// whole numbers, so a result of 52.5 is shown rounded; handling keeps fractions.
	/// </summary>
	public void SetSliderValues()
    {
        speedSlider.wholeNumbers = true;
        speedSlider.maxValue = maxTopSpeed;
        speedSlider.value = startingTopSpeeds[selectedCarIndex] + topSpeedUpgFactor * currentSpeedUpgradeIndex;

        forceSlider.wholeNumbers = true;
        forceSlider.maxValue = maxDriveForce;
        forceSlider.value = startingDriveForces[selectedCarIndex] + driveForceUpgFactor * currentForceUpgradeIndex;

        resistanceSlider.wholeNumbers = true;
        resistanceSlider.maxValue = maxResistance;
        resistanceSlider.value = startingResistances[selectedCarIndex] + resistanceUpgFactor * currentResistanceUpgradeIndex;

        handlingSlider.wholeNumbers = false;
        handlingSlider.maxValue = maxHandling;
        handlingSlider.value = startingHandling[selectedCarIndex] + handlingUpgFactor * currentHandlingUpgradeIndex;

        // Refreshes the buy buttons so they match the levels and cash just shown.
        SetIcons();
    }
    /// <summary>
    /// Gives each stat's buy button one of three states. It is buyable when the level is below
    /// maxUpgrades and cash is at least the price. It is maxed when the level has reached
    /// maxUpgrades, which hides the Image child and shows the Text child. Otherwise it is disabled
    /// with the off color. Example: maxUpgrades 5, level 2, cash 300, price 500 fails the first
    /// test on cash and the second on level, so the third branch disables the button.
    /// </summary>
    public void SetIcons()
    {
        if (currentSpeedUpgradeIndex < maxUpgrades && playerCash >= priceTopSpeed[selectedCarIndex])
        {
            speedBuyImage.GetComponent<Button>().interactable = true;
            upgColors.normalColor = upgOnColor;
            speedBuyImage.GetComponent<Button>().colors = upgColors;
            speedBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            speedBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
        }
        else if(currentSpeedUpgradeIndex >= maxUpgrades)
        {
            // The maxed state leaves colors alone, so the button keeps whatever block it was last
            // assigned.
            speedBuyImage.GetComponent<Button>().interactable = false;
            speedBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = false;
            speedBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = true;
            
        }
        else if (playerCash <= priceTopSpeed[selectedCarIndex])
        {
            speedBuyImage.GetComponent<Button>().interactable = false;
            speedBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            speedBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
            // disabledColor is set in the shared block, so it stays set for every button assigned
            // this block afterwards, including buyable ones later in this method.
            upgColors.disabledColor = upgOffColor;
            speedBuyImage.GetComponent<Button>().colors = upgColors;

        }

        // FORCE
        
        if (currentForceUpgradeIndex < maxUpgrades && playerCash >= priceDriveForce[selectedCarIndex])
        {
            upgColors.normalColor = upgOnColor;
            forceBuyImage.GetComponent<Button>().colors = upgColors;
            forceBuyImage.GetComponent<Button>().interactable = true;
            forceBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            forceBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
        }
        else if(currentForceUpgradeIndex >= maxUpgrades)
        {
            forceBuyImage.GetComponent<Button>().interactable = false;
            forceBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = false;
            forceBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = true;
            
        }
        else if (playerCash <= priceDriveForce[selectedCarIndex])
        {
            forceBuyImage.GetComponent<Button>().interactable = false;
            forceBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            forceBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
            upgColors.disabledColor = upgOffColor;
            forceBuyImage.GetComponent<Button>().colors = upgColors;
        }

        // RESIST

        if (currentResistanceUpgradeIndex < maxUpgrades && playerCash >= priceResistance[selectedCarIndex])
        {
            upgColors.normalColor = upgOnColor;
            resistBuyImage.GetComponent<Button>().colors = upgColors;
            resistBuyImage.GetComponent<Button>().interactable = true;
            resistBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            resistBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
        }
        else if (currentResistanceUpgradeIndex >= maxUpgrades)
        {
            resistBuyImage.GetComponent<Button>().interactable = false;
            resistBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = false;
            resistBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = true;
            
        }
        else if (playerCash <= priceResistance[selectedCarIndex])
        {
            resistBuyImage.GetComponent<Button>().interactable = false;
            resistBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            resistBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
            upgColors.disabledColor = upgOffColor;
            resistBuyImage.GetComponent<Button>().colors = upgColors;
        }

        // HANDLING

        if (currentHandlingUpgradeIndex < maxUpgrades && playerCash >= priceHandling[selectedCarIndex])
        {
            upgColors.normalColor = upgOnColor;
            handlingBuyImage.GetComponent<Button>().colors = upgColors;
            handlingBuyImage.GetComponent<Button>().interactable = true;
            handlingBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            handlingBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
        }
        else if (currentHandlingUpgradeIndex >= maxUpgrades)
        {
            handlingBuyImage.GetComponent<Button>().interactable = false;
            handlingBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = false;
            handlingBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = true;
        }
        else if (playerCash <= priceHandling[selectedCarIndex])
        {
            handlingBuyImage.GetComponent<Button>().interactable = false;
            handlingBuyImage.transform.FindChild("Image").GetComponent<Image>().enabled = true;
            handlingBuyImage.transform.FindChild("Text").GetComponent<Text>().enabled = false;
            upgColors.disabledColor = upgOffColor;
            handlingBuyImage.GetComponent<Button>().colors = upgColors;
        }

    }
    /// <summary>
    /// Prices depend only on the car, not the level, so this is called from PullData and not after
    /// a purchase.
    /// </summary>
    public void SetNextUpgradePrices()
    {
        speedPriceLabel.text = "$" + priceTopSpeed[selectedCarIndex];
        forcePriceLabel.text = "$" + priceDriveForce[selectedCarIndex];
        resistancePriceLabel.text = "$" + priceResistance[selectedCarIndex];
        handlingPriceLabel.text = "$" + priceHandling[selectedCarIndex];

    }
    /// <summary>
    /// Random.Range with int arguments excludes hints.Length, so the index always falls inside the
    /// array.
    /// </summary>
    public void SetHint()
    {
        int randomHint = Random.Range(0, hints.Length);
        hintLabel.text = "Hint: " + hints[randomHint];
    }
    /// <summary>
    /// PullData stores the result, so later purchases keep using the same car even if the menu's
    /// selection changes.
    /// </summary>
    public int GetSelectedCarIndex()
    {
        return MenuHandlerMainMenu.Instance.activeCarIndex;
    }
    /// <summary>
    /// Checks the cached playerCash, so PullData must run first. upgIndex is the level after the
    /// purchase and is saved under the same key PullData reads. The price then comes off the menu's
    /// coin total, and the new total is cached and saved under the prefixed PlayerCoins key.
    /// Example: cash 800, price 300, level 1 gives saved level 2 and 500 coins.
    /// </summary>
    public void UpgradeTopSpeed()
    {
        if(playerCash >= priceTopSpeed[selectedCarIndex] && currentSpeedUpgradeIndex < maxUpgrades)
        {
            var upgIndex = currentSpeedUpgradeIndex;
            upgIndex++;
            currentSpeedUpgradeIndex++;
            Debug.Log(VehicleList.Instance.getPrefsPrefix() + "SpeedIndex_" + selectedCarIndex + ", upgIndex: " +upgIndex);
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "SpeedIndex_" + selectedCarIndex, upgIndex);
            MenuHandlerMainMenu.Instance.playerCoins -= priceTopSpeed[selectedCarIndex];
            playerCash = MenuHandlerMainMenu.Instance.playerCoins;
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins", playerCash);
            // Redraws sliders and buttons; with less cash, other buy buttons may now switch to
            // disabled.
            SetSliderValues();
        }
    }
    /// <summary>
    /// Same steps as UpgradeTopSpeed, for drive force under the ForceIndex_ key.
    /// </summary>
    public void UpgradeDriveForce()
    {
        if(playerCash >= priceDriveForce[selectedCarIndex] && currentForceUpgradeIndex < maxUpgrades)
        {
            var upgIndex = currentForceUpgradeIndex;
            upgIndex++;
            currentForceUpgradeIndex++;
            Debug.Log(VehicleList.Instance.getPrefsPrefix() + "ForceIndex_" + selectedCarIndex + ", upgIndex: " + upgIndex);
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "ForceIndex_" + selectedCarIndex, upgIndex);
            MenuHandlerMainMenu.Instance.playerCoins -= priceDriveForce[selectedCarIndex];
            playerCash = MenuHandlerMainMenu.Instance.playerCoins;
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins", playerCash);
            SetSliderValues();
        }
    }
    /// <summary>
    /// Same steps as UpgradeTopSpeed, for resistance under the ResistIndex_ key.
    /// </summary>
    public void UpgradeResistance()
    {
        if (playerCash >= priceResistance[selectedCarIndex] && currentResistanceUpgradeIndex < maxUpgrades)
        {
            int upgIndex = currentResistanceUpgradeIndex;
            upgIndex++;
            currentResistanceUpgradeIndex++;
            Debug.Log(VehicleList.Instance.getPrefsPrefix() + "ResistIndex_" + selectedCarIndex + ", upgIndex: " + upgIndex);
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "ResistIndex_" + selectedCarIndex, upgIndex);
            MenuHandlerMainMenu.Instance.playerCoins -= priceResistance[selectedCarIndex];
            playerCash = MenuHandlerMainMenu.Instance.playerCoins;
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins", playerCash);
            SetSliderValues();
        }
    }
    /// <summary>
    /// Same steps as UpgradeTopSpeed, for handling under the HandlingIndex_ key.
    /// </summary>
    public void UpgradeHandling()
    {
        if(playerCash >= priceHandling[selectedCarIndex] && currentHandlingUpgradeIndex < maxUpgrades)
        {
            int upgIndex = currentHandlingUpgradeIndex;
            upgIndex++;
            currentHandlingUpgradeIndex++;
            Debug.Log(VehicleList.Instance.getPrefsPrefix() + "HandlingIndex_" + selectedCarIndex + ", upgIndex: " + upgIndex);
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "HandlingIndex_" + selectedCarIndex, upgIndex);
            MenuHandlerMainMenu.Instance.playerCoins -= priceHandling[selectedCarIndex];
            playerCash = MenuHandlerMainMenu.Instance.playerCoins;
            PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins", playerCash);
            SetSliderValues();
        }
    }
    /// <summary>
    /// Saves the final stat values rather than the levels, using the same formula as
    /// SetSliderValues but without slider rounding, so a speed of 52.5 is stored as 52.5. It reads
    /// the in-memory levels, so calling it after BackToShowRoom stores the starting values.
    /// </summary>
    public void SaveDataForSelectedVehicle()
    {
        float newSpeedValue = startingTopSpeeds[selectedCarIndex] + topSpeedUpgFactor * currentSpeedUpgradeIndex;
        PlayerPrefs.SetFloat(VehicleList.Instance.getPrefsPrefix() + "SpeedValue_" + selectedCarIndex, newSpeedValue);
        float newForceValue = startingDriveForces[selectedCarIndex] + driveForceUpgFactor * currentForceUpgradeIndex;
        PlayerPrefs.SetFloat(VehicleList.Instance.getPrefsPrefix() + "ForceValue_" + selectedCarIndex, newForceValue);
        float newResistValue = startingResistances[selectedCarIndex] + resistanceUpgFactor * currentResistanceUpgradeIndex;
        PlayerPrefs.SetFloat(VehicleList.Instance.getPrefsPrefix() + "ResistValue_" + selectedCarIndex, newResistValue);
        float newHandlingValue = startingHandling[selectedCarIndex] + handlingUpgFactor * currentHandlingUpgradeIndex;
        PlayerPrefs.SetFloat(VehicleList.Instance.getPrefsPrefix() + "HandlingValue_" + selectedCarIndex, newHandlingValue);
        Debug.Log("Setting " + newSpeedValue + " top speed, " + newForceValue + " drive force, " + newResistValue + " resistance, " + newHandlingValue + " handling, FINAL values...");
    }
}
