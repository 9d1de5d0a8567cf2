/*
 * Runs the main menu scene. At start it loads the coin total and applies the stored sound and
 * music choices, then redraws the coin label every frame. UI buttons switch panels, toggle overlay
 * rooms, save vehicle and level choices, and start scenes after an ad request. Panels shown
 * through EnableMenu exclude one another. The options, graphics, exit, showroom, upgrade,
 * customize, tuning and tank rooms are separate toggles, each tracked by its own bool. The room
 * flags also gate the Escape key. Coins and settings live in PlayerPrefs under keys built from
 * VehicleList's prefix, the keys the gameplay handler also reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuHandlerMainMenu : MonoBehaviour 
{
	/// <summary>
	/// Stays null when the scene has no MenuHandlerMainMenu, so Instance searches again on each
	/// access.
	/// </summary>
	private static MenuHandlerMainMenu _Instance;
	/// <summary>
	/// In-memory coin total, loaded in Start. EarnVirtualItem and AddBunchOfCash write it back
	/// under PlayerCoins, and DisplayingGUI shows it each frame.
	/// </summary>
	public int playerCoins;
	
	public Text coinsLabel;
	
	/// <summary>
	/// Set by SetSelectedLevel from MPLevelManager's mpLevels.
	/// </summary>
	public GameObject selectedLevel;
	
	public Text selectedLevelTitle;
	
	public Text playerStatsHeader;
	
	public GameObject backgroundMenu;
	
	public GameObject entranceMenu;
	public GameObject optionsMenu;
	public GameObject exitMenu;
	public GameObject graphicsMenu;
	public GameObject gameTypeMenu;
	public GameObject selectVehicleMenu;
	public GameObject showroom;
	public GameObject upgradeMenu;
	public GameObject upgraderoom;
	public GameObject customizeMenu;
	public GameObject customizeRoom;
	public GameObject tuningMenu;
	public GameObject tuningRoom;
	public GameObject tankMenu;
	public GameObject tankSelectMenu;
	public GameObject tankRoom;
	public GameObject tankShowRoom;
	public GameObject freeRideStagesMenu;
	public GameObject parkingStagesMenu;
	public GameObject getCoinsMenu;
	public GameObject getCoinsMenuDone;
	public GameObject getCoinsMenuError;
	public GameObject loadingMenu;	
	public GameObject loadingMenuMP;		
	public GameObject achievementsMenu;
	public GameObject logoTitle;
	public GameObject unlockMenu;
	
	public GameObject loadingArenaSurvival;
	public GameObject loadingArenaEndless;
	
	public GameObject loadingArenaHunt;
	
	public GameObject levelSelectionSurvival;
	public GameObject levelSelectionEndless;
	public GameObject levelSelectionHunt;
	
	public GameObject customLeaderboard;
	
	public GameObject creditsMenu;
	
	/// <summary>
	/// Remembered by SetSelectedLevelType and shown later by LoadSelectedLevelType.
	/// </summary>
	public GameObject selectedModeLevels;
	
	public bool optionsMenuOn;
	public bool exitMenuOn;
	public bool graphicsMenuOn;
	/// <summary>
	/// While any of these room flags is true, Update ignores the Escape key.
	/// </summary>
	public bool showroomMenuOn;
	public bool upgradeMenuOn;
	public bool customizeMenuOn;
	public bool tankMenuOn;
	public bool tuningMenuOn;
	public bool tankSelectMenuOn;
	
	public bool soundsOn;
	
	public bool musicOn;
	
	public Image soundSprite;
	public Sprite soundsONSprite;
	public Sprite soundsOFFSprite;
	
	private Color soundColor;
	/// <summary>
	/// Copies of the buttons' ColorBlock taken in Start. ColorBlock is a struct, so after
	/// normalColor changes, the whole block must be assigned back to the button before the change
	/// shows.
	/// </summary>
	private ColorBlock soundColors;
	private Color musicColor;
	private ColorBlock musicColors;
	
	public Button soundButton;
	public Button musicButton;
	/// <summary>
	/// Both the sound and music buttons use these two colors.
	/// </summary>
	public Color soundOnColor;
	public Color soundOffColor;
	
	public AudioSource musicSource;
	public bool isLoggedInGoogle;
	
	/// <summary>
	/// The last index passed to SelectCar or SelectTank.
	/// </summary>
	public int activeCarIndex;
	
	public GameObject crossPromo;
	
	public static MenuHandlerMainMenu Instance
	{
		get
		{
			//If _instance hasn't been set yet, we grab it from the scene!
			//This will only happen the first time this reference is used.
			if(_Instance == null)
				_Instance = GameObject.FindObjectOfType<MenuHandlerMainMenu>();
			return _Instance;
		}
	}

	void Start() 
	{
		// Start must run before EnableSound or EnableMusic, because they change these copies
		// instead of reading the buttons again.
		soundColors = soundButton.colors;
		musicColors = musicButton.colors;
		Time.timeScale = 1f;
		Application.targetFrameRate = 60;
		
		// Coins Checker
		
		playerCoins = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins");
			
		// GetInt above already returned 0 for a missing key, so a first run starts with 0 coins
		// and this line only saves that 0.
		if(!PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins"))
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins", 0);
		
		// --------------------- BACKGROUND MUSIC CHECKER -------------
		
		if(!PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume"))
		{
			// Unlike the gameplay handler, this writes the missing key as 1. The button color and
			// sprite keep their Inspector defaults.
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume", 1);
			soundsOn = true;
		}
		else
		{
			// Only a stored 0 means off, and any other value turns sound on.
			if(PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume") == 0)
			{
				AudioListener.volume = 0f; 
				soundColors.normalColor = soundOffColor;
				soundButton.colors = soundColors;
				soundSprite.sprite = soundsOFFSprite;
				soundsOn = false;
			}			
			else
			{
				AudioListener.volume = 1f;
				soundColors.normalColor = soundOnColor;
				soundButton.colors = soundColors;
				soundSprite.sprite = soundsONSprite;
				soundsOn = true;
			}
		}
		
		// --------------------- BACKGROUND MUSIC CHECKER -------------
		
		if(!PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "MusicVolume"))
		{
			// A missing MusicVolume key is stored as 1, and musicSource keeps its current enabled
			// state.
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "MusicVolume", 1);
			musicOn = true;
		}
		else
		{
			if(PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "MusicVolume") == 0)
			{
				musicSource.enabled = false; 
				musicColors.normalColor = soundOffColor;
				musicButton.colors = musicColors;
				musicOn = false;
			}			
			else
			{
				musicSource.enabled = true;
				musicColors.normalColor = soundOnColor;
				musicButton.colors = musicColors;
				musicOn = true;
			}
		}
		
		isLoggedInGoogle = true;
	}
	
	void Update()
	{
		// Runs every frame, before the Escape check.
		DisplayingGUI();
		
		//Backbutton
		if(Input.GetKeyDown(KeyCode.Escape) && !showroomMenuOn && !upgradeMenuOn && !customizeMenuOn && !tuningMenuOn && !tankMenuOn && !tankSelectMenuOn)
		{	
			StartCoroutine(ShowExitDelayed());
		}
	}
	
	IEnumerator ShowExitDelayed()
	{
		// Hides the entrance panel at once. The coroutine resumes no earlier than the next frame
		// and then shows the exit panel through EnableMenu.
		entranceMenu.SetActive(false);		
		yield return new WaitForSeconds(.001f);
		EnableMenu(exitMenu);
	}
	
	//Menu tabs methods	
	public void EnableMenu(GameObject activeMenu)
	{
		// Hides every panel listed here, then shows activeMenu, which must not be null. No flags
		// are set. Rooms such as showroom and tuningRoom, plus loadingMenuMP, logoTitle and
		// backgroundMenu, are not in the list and keep their state.
		entranceMenu.SetActive(false);
		optionsMenu.SetActive(false);
		graphicsMenu.SetActive(false);
		gameTypeMenu.SetActive(false);
		selectVehicleMenu.SetActive(false);
		freeRideStagesMenu.SetActive(false);	
		parkingStagesMenu.SetActive(false);
		getCoinsMenu.SetActive(false);
		getCoinsMenuDone.SetActive(false);
		getCoinsMenuError.SetActive(false);
		loadingMenu.SetActive(false);			
		achievementsMenu.SetActive(false);
		exitMenu.SetActive(false);
		upgradeMenu.SetActive(false);
		customizeMenu.SetActive(false);				
		loadingArenaEndless.SetActive(false);				
		loadingArenaSurvival.SetActive(false);
		
		levelSelectionEndless.SetActive(false);	
		levelSelectionSurvival.SetActive(false);	
			
		creditsMenu.SetActive(false);		
		
		loadingArenaHunt.SetActive(false);
		
		levelSelectionHunt.SetActive(false);
		
		tankMenu.SetActive(false);
		tuningMenu.SetActive(false);
		tankSelectMenu.SetActive(false);
		
		activeMenu.SetActive(true);
	}
	//Menu tabs methods
	public void OptionsMenu()
	{
		// Opening options also closes the graphics menu, so only one of the two is visible, and
		// brings back the logo and cross promo that the graphics menu hid.
		if(!optionsMenuOn)
		{
			optionsMenu.SetActive(true);			
			optionsMenuOn = true;
			
			graphicsMenu.SetActive(false);
			graphicsMenuOn = false;		
			logoTitle.SetActive(true);
			crossPromo.SetActive(true);
		}	
		else
		{
			// Closing leaves the graphics menu, logo and cross promo as they are.
			optionsMenu.SetActive(false);			
			optionsMenuOn = false;	
		}
	}
	
	public void ExitMenu()
	{
		// exitMenuOn tracks only the changes made by this method.
		if(!exitMenuOn)
		{
			exitMenu.SetActive(true);			
			exitMenuOn = true;			
		}	
		else
		{
			exitMenu.SetActive(false);			
			exitMenuOn = false;	
		}
	}
	
	public void GraphicsMenu()
	{
		// Opening graphics hides options, the logo and the cross promo. Closing brings back the
		// logo and cross promo but not the options panel.
		if(!graphicsMenuOn)
		{
			logoTitle.SetActive(false);
			graphicsMenu.SetActive(true);
			graphicsMenuOn = true;
			
			optionsMenu.SetActive(false);
			crossPromo.SetActive(false);
			optionsMenuOn = false;
		}	
		else
		{
			logoTitle.SetActive(true);
			
			graphicsMenu.SetActive(false);
			crossPromo.SetActive(true);
			graphicsMenuOn = false;
		}
	}
	
	public void EnableSound()
	{
		// Decides from the stored flag, not soundsOn. Start writes the key if it is missing. If it
		// were still missing, GetInt's default of 0 would make this call switch sound on.
		if(PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume") == 0)
		{
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume", 1);
			
			AudioListener.volume = 1f;
			// Volume, button color, sprite and soundsOn all change together, so they stay in step
			// with the stored value.
			soundColors.normalColor = soundOnColor;
			soundButton.colors = soundColors;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
		else
		{
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume", 0);
		
			AudioListener.volume = 0f;
			soundColors.normalColor = soundOffColor;
			soundButton.colors = soundColors;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		}
	}
	
	public void EnableMusic()
	{
		// Same flip between 0 and 1 for MusicVolume, acting on musicSource.enabled. Only the
		// button color shows the music state, since there is no music sprite.
		if(PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "MusicVolume") == 0)
		{
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "MusicVolume", 1);
			
			musicSource.enabled = true;
			musicColors.normalColor = soundOnColor;
			musicButton.colors = musicColors;
			musicOn = true;
		}
		else
		{
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "MusicVolume", 0);
		
			musicSource.enabled = false;
			musicColors.normalColor = soundOffColor;
			musicButton.colors = musicColors;
			musicOn = false;
		}
	}
	
	public void EnableBackground()
	{
		backgroundMenu.SetActive(true);
	}
	
	public void DisableBackground()
	{
		backgroundMenu.SetActive(false);
	}
	
	public void ShowroomMenu()
	{
		if(!showroomMenuOn)
		{
			// Opening a room also asks Showroom to spawn the car. Closing only hides the room
			// object.
			showroom.SetActive(true);			
			showroomMenuOn = true;
			Showroom.Instance.SpawnCar();			
		}	
		else
		{
			showroom.SetActive(false);			
			showroomMenuOn = false;	
		}
	}
	
	public void UpgradeMenu()
	{
		if(!upgradeMenuOn)
		{
			upgraderoom.SetActive(true);			
			upgradeMenuOn = true;
			// Same SpawnCar call as ShowroomMenu.
			Showroom.Instance.SpawnCar();
		}	
		else
		{
			upgraderoom.SetActive(false);			
			upgradeMenuOn = false;	
		}
	}
	
	public void CustomizeMenu()
	{
		if(!customizeMenuOn)
		{
			customizeRoom.SetActive(true);			
			customizeMenuOn = true;
			Showroom.Instance.SpawnCar();
		}	
		else
		{
			customizeRoom.SetActive(false);			
			customizeMenuOn = false;	
		}
	}
	
	public void TuningMenu()
	{
		if(!tuningMenuOn)
		{
			tuningRoom.SetActive(true);			
			tuningMenuOn = true;
			// This room calls RemoveShowroomRotation instead of spawning a car.
			Showroom.Instance.RemoveShowroomRotation();
		}	
		else
		{
			tuningRoom.SetActive(false);			
			tuningMenuOn = false;	
		}
	}
	
	public void TankUpgradeMenu()
	{
		if(!tankMenuOn)
		{
			tankRoom.SetActive(true);			
			tankMenuOn = true;
			// Tank rooms call SpawnOneTank instead of SpawnCar.
			Showroom.Instance.SpawnOneTank();
		}	
		else
		{
			tankRoom.SetActive(false);			
			tankMenuOn = false;	
		}
	}
	
	public void TankSelectMenu()
	{
		if(!tankSelectMenuOn)
		{
			tankShowRoom.SetActive(true);			
			tankSelectMenuOn = true;
			Showroom.Instance.SpawnOneTank();
		}	
		else
		{
			tankShowRoom.SetActive(false);			
			tankSelectMenuOn = false;	
		}
	}
	
	//selection button public void
	public void SelectCar(int carIndex)
	{
		// Saved right away, so the choice is still there after a scene load.
		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex", carIndex);
		activeCarIndex = carIndex;
	}
	
	public void SelectTank(int carIndex)
	{
		// Needs a TankUpgradeHandler in the scene. Tanks and cars share the CarIndex key, so
		// choosing one replaces the other.
		TankUpgradeHandler tk = (TankUpgradeHandler)FindObjectOfType(typeof(TankUpgradeHandler));
		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "CarIndex", carIndex);
		activeCarIndex = carIndex;
		tk.selectedCarIndex = carIndex;
	}
	
	// selection button public void
	public void SelectScene(string selectedLevelIndex)
	{
		// Stores the level under both SceneIndex and SelectedLevelGameObjectName and requests an
		// ad. No scene is loaded here; StartScene does that.
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix() + "SceneIndex", selectedLevelIndex);
		SetLevelStringName(selectedLevelIndex);
		StartCoroutine(showAdDelayed());
	}
	
	private IEnumerator showAdDelayed()
	{
		yield return new WaitForSeconds(.5f);
		// Unlike the gameplay version, the ad is requested only if the AdManager object is active
		// in the hierarchy.
		if(ALRORIOSingleton<AdManager>.I.gameObject.activeInHierarchy)
			ALRORIOSingleton<AdManager>.I.DisplayInterstitial();	
	}
	
	public void SetLevelStringName(string name)
	{
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix() + "SelectedLevelGameObjectName", name);
	}
	
	//start b4 clicking level button
	public void StartScene()
	{
		// Loads GameSceneSP_Speed 1 s later. Start set the time scale to 1, so the wait is one
		// real second.
		StartCoroutine(startSceneDelayed("GameSceneSP_Speed"));
	}
	
	IEnumerator startSceneDelayed(string selectedLevelName)
	{
		yield return new WaitForSeconds(1f);
		
		Application.LoadLevel(selectedLevelName);		
	}
	
	public void DisplayingGUI()
	{
		if (coinsLabel.text != playerCoins.ToString()) 
		{
			// Shows the coins with a leading dollar sign: 250 coins become "$250".
			coinsLabel.text = "$" + playerCoins.ToString();
		}	
	}
	
	public void LowGraphics () 
	{
		// These indexes follow the order of the project's Quality Settings list. None of these
		// buttons uses index 0.
		QualitySettings.SetQualityLevel (1);
	}
	
	public void MedGraphics () 
	{
		QualitySettings.SetQualityLevel (2);
	}
	
	public void HighGraphics () 
	{
		QualitySettings.SetQualityLevel (3);
	}
	
	/// <summary>
	/// Adds 1500 to playerCoins and the stored total, e.g. 200 becomes 1700. A failed reward
	/// changes nothing.
	/// </summary>
	public void EarnVirtualItem(bool successful)
	{
		if(successful)
		{
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins", (playerCoins += 1500));
		}
		else
		{
		}
				
	}
	
	public void Exit ()
	{
		Application.Quit();
	}
	
	public void OpenURL(string mgURL)
	{
		Application.OpenURL(mgURL);
	}
	
	public void MenuNextLevel()
	{
		// Example: with unlockedLevelCount at 3, "Level 4" is stored as the selected name and
		// GameScene loads 1 s later. Unlike gameplay's NextLevel, SceneIndex is not written.
		int num = ALRORIOSingleton<MenuLevelManager>.I.unlockedLevelCount + 1;
		string t = "Level " + num;
		SetLevelStringName(t);	
		StartCoroutine(showAdDelayed());
		StartCoroutine(startSceneDelayed("GameScene"));
	}
	
	public void LoadFreeDrive()
	{
		// FreeDrive is both the stored level name and the scene that loads.
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix() + "SceneIndex", "FreeDrive");
		SetLevelStringName("FreeDrive");		
		StartCoroutine(showAdDelayed());		
		StartCoroutine(startSceneDelayed("FreeDrive"));
	}
	
	public void SetSelectedLevel(int levelIndex)
	{
		// levelIndex must be a valid index into mpLevels. A level object named Desert gives the
		// title "LEVEL: Desert", and MPLevelManager keeps the index.
		selectedLevel = ALRORIOSingleton<MPLevelManager>.I.mpLevels[levelIndex];
		selectedLevelTitle.text = "LEVEL: " + selectedLevel.gameObject.name;
		playerStatsHeader.text = "PLAYER STATS: " + selectedLevel.gameObject.name;
		ALRORIOSingleton<MPLevelManager>.I.selectedLevelIndex = levelIndex;
	}
	
	public void AddBunchOfCash(int cash)
	{
		// Replaces the coin total, in playerCoins and stored, with the given value.
		PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerCoins", playerCoins = cash);
	}
	
	public void SetSelectedLevelType(GameObject g)
	{
		// First step of a two-step choice. LoadSelectedLevelType later passes this panel to
		// EnableMenu, so it must be set before that call.
		selectedModeLevels = g;
	}
	
	public void LoadSelectedLevelType()
	{
		EnableMenu(selectedModeLevels);
	}
}
