/*
 * Runs the gameplay scene's menus and pause flow. At start it applies the stored sound and music
 * choices and picks a time scale. After that, buttons and the Escape key switch panels, pause or
 * resume the run, and leave for a restart, the main menu or the next level. Pausing flips
 * gamePaused, slows time almost to a stop and disables every AudioSource except those on a
 * Soundtracks object, and resuming undoes this. Scene changes first ask AdManager for an
 * interstitial, then load the scene after a WaitForSeconds delay. Settings use PlayerPrefs keys
 * built from VehicleList's prefix, the same keys the main menu handler writes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using UnityEngine.Advertisements;

public class MenuHandlerGameplay : MonoBehaviour 
{
	/// <summary>
	/// Stays null when the scene has no MenuHandlerGameplay, in which case Instance searches again
	/// on every access.
	/// </summary>
	private static MenuHandlerGameplay _Instance;

	public JSON_CrossPromo[] CrossPromos;
	
	public Slider totalEnergyBar;
	public Slider totalHPBar;
	
	public Text totalPointsLabel;
	
	public Animator overSpeedBar;
	
	public Text coinsNumberLabel;
	public Text ringsNumberLabel;
	
	// Gameplay Canvas
	public GameObject gameplayCanvas;
	public GameObject gameoverCanvas;
	public GameObject gamewinCanvas;
	public GameObject loadingCanvas;
	public GameObject exitMenu;
	
	public AudioClip batterySFX;
	public AudioClip coinsSFX;
	public AudioClip lowBatterySFX;
	public AudioClip crashSFX;
	public AudioClip blastSFX;
	
	
	
	public GameObject optionsMenu;
	public Image soundSprite;
	public Sprite soundsONSprite;
	public Sprite soundsOFFSprite;
	
	/// <summary>
	/// Set by OptionsMenu and cleared by UnFreezeGame as well.
	/// </summary>
	public bool optionsMenuOn;
	public bool exitMenuOn;
	/// <summary>
	/// Mirrors the stored PlayerVolume flag: true unless the stored value is 0.
	/// </summary>
	public bool soundsOn;
	public GameObject lostPointsLabel;
	
	public GameObject[] disabledOnWeb;
	
	/// <summary>
	/// Filled in Start from the Soundtracks object, so an Inspector value is replaced. Its enabled
	/// flag is the music on or off state.
	/// </summary>
	public AudioSource musicSource;
	/// <summary>
	/// The PauseGame toggle, copied into TimeManager's isGamePaused in both branches.
	/// </summary>
	public bool gamePaused;
	
	public static MenuHandlerGameplay Instance
	{
		get
		{
			//If _instance hasn't been set yet, we grab it from the scene!
			//This will only happen the first time this reference is used.
			if(_Instance == null)
				_Instance = GameObject.FindObjectOfType<MenuHandlerGameplay>();
			return _Instance;
		}
	}

	void Start() 
	{	
		// Start needs a Soundtracks object in the scene, because its AudioSource is used without a
		// null check.
		Soundtracks soundtracks = GameObject.FindObjectOfType<Soundtracks>();
		musicSource = soundtracks.gameObject.GetComponent<AudioSource>();
		
		// GameManager's global time scale is used only when an object named GameManagers exists.
		// Otherwise the scale is 1.
		if(GameObject.Find("GameManagers") != null)
		{
			Time.timeScale = ALRORIOSingleton<GameManager>.I.globalTimeScale;
		}
		else
		{
			Time.timeScale = 1f;
		}
		
		// --------------------- BACKGROUND MUSIC CHECKER -------------
		
		if(!PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume"))
		{
			// A missing PlayerVolume key counts as sound on, and AudioListener.volume keeps its
			// current value.
			soundsOn = true;
		}
		else
		{
			// Only a stored 0 means off, so 1 or any other number turns sound on.
			if(PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume") == 0)
			{
				AudioListener.volume = 0f; 
				soundsOn = false;
			}			
			else
			{
				AudioListener.volume = 1f;
				soundsOn = true;
			}
		}
		
		// --------------------- BACKGROUND MUSIC CHECKER -------------
		if(!PlayerPrefs.HasKey(VehicleList.Instance.getPrefsPrefix() + "MusicVolume"))
		{
			// A missing MusicVolume key leaves music playing, just as a missing PlayerVolume key
			// leaves sound on.
			musicSource.enabled = true;
		}
		else
		{
			if(PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "MusicVolume") == 0)
			{
				musicSource.enabled = false;
			}			
			else
			{
				musicSource.enabled = true;
			}
		}
	}
	
	public void EnableMenu(GameObject activeMenu)
	{
		// With null, only the options panel is hidden and the other panels keep their state.
		// gameoverCanvas and gamewinCanvas are never changed here.
		if(activeMenu == null)
		{
			optionsMenu.SetActive(false);
			return;
		}
		
		optionsMenu.SetActive(false);
		loadingCanvas.SetActive(false);
		exitMenu.SetActive(false);
		gameplayCanvas.SetActive(false);
		
		activeMenu.SetActive(true);
	}
	
	/// <summary>
	/// Waits 0.5 s of scaled time before the ad request. NextLevel starts this together with a 1 s
	/// scene load, so the request comes before the load.
	/// </summary>
	private IEnumerator showAdDelayed()
	{
		yield return new WaitForSeconds(.5f);
		ALRORIOSingleton<AdManager>.I.DisplayInterstitial();
	}
	
	public void showAdFromPauseMainMenu()
	{
		// Sets the time scale back to 1 to undo a pause freeze, then ends the run as a failure at
		// once. The Escape path waits one second first.
		Time.timeScale = 1;
		
		ALRORIOSingleton<GameManager>.I.EndGame("Fail");
		
	}
	
	private void showAdPause()
	{
		ALRORIOSingleton<AdManager>.I.DisplayInterstitial();
	}
	
	void Update()
	{
		//Backbutton
		if(Input.GetKeyDown(KeyCode.Escape))
		{	
			// Back only acts during a run. It restores normal speed, so a paused game ends too, and
			// ends the run as a failure after a 1 s wait.
			if(ALRORIOSingleton<GameManager>.I.inGame)
				StartCoroutine(ShowQuitDelayed());
		}
	}
	
	IEnumerator ShowExitDelayed()
	{
		yield return new WaitForSeconds(.2f);
		EnableMenu(exitMenu);
	}
	
	IEnumerator ShowQuitDelayed()
	{
		// The scale is reset before the wait. At the frozen scale of 0.0001, a 1 s wait would take
		// 1 / 0.0001 = 10000 s of real time.
		Time.timeScale = 1;
		yield return new WaitForSeconds(1f);
		ALRORIOSingleton<GameManager>.I.EndGame("Fail");
	}
	
	public void DisableMenu(GameObject activeMenu)
	{
		activeMenu.SetActive(false);
	}
	
	public void PauseGame()
	{	
		// Each call flips gamePaused. Pausing shows the banner, freezes, opens the options panel
		// and sets TimeManager's flag. Resuming clears the flag, unfreezes, shows the gameplay
		// panel, hides the banner and clears AdManager's isNativeReady.
		if(gamePaused)
		{
			gamePaused = false;
			
			ALRORIOSingleton<TimeManager>.I.isGamePaused = false;
			
			UnFreezeGame();
			EnableMenu(gameplayCanvas);
			ALRORIOSingleton<AdManager>.I.HideBanner();
			ALRORIOSingleton<AdManager>.I.isNativeReady = false;
			
			Debug.Log("Game was paused, resuming...");
		}
		else
		{
			gamePaused = true;
			ALRORIOSingleton<AdManager>.I.DisplayBanner();
			
			FreezeGame();
			EnableMenu(optionsMenu);
			ALRORIOSingleton<TimeManager>.I.isGamePaused = true;	
			Debug.Log("Game was running, pausing...");
		}
	}
	
	public void FreezeGame()
	{
		AudioSource[] audios = FindObjectsOfType<AudioSource>();
		
		
		// Time is slowed rather than stopped. Only sources that exist at this moment are disabled,
		// and any source with Soundtracks keeps playing.
		Time.timeScale = 0.0001f;
		
		foreach(AudioSource aud in audios)
		{
			if(aud.GetComponent<Soundtracks>() == null)
			{
				aud.enabled = false;
			}
		}
	}
	
	public void UnFreezeGame()
	{	
		AudioSource[] audios = FindObjectsOfType<AudioSource>();
		
		// Restores GameManager's global time scale, not 1. This also re-enables non-music sources
		// that were off before the freeze.
		Time.timeScale = ALRORIOSingleton<GameManager>.I.globalTimeScale;
		
		foreach(AudioSource aud in audios)
		{
			if(aud.GetComponent<Soundtracks>() == null)
				aud.enabled = true;
		}
		
		// Cleared because resuming returns to the gameplay panel, which closes the options panel.
		optionsMenuOn = false;
	}
	
	public void OptionsMenu()
	{
		AudioSource[] audios = FindObjectsOfType<AudioSource>();
		
		// This toggle is separate from gamePaused. Opening runs at speed 1 with non-music audio
		// off. Closing picks the time scale the same way Start does.
		if(!optionsMenuOn)
		{
			EnableMenu(optionsMenu);
			Time.timeScale = 1f;
			optionsMenuOn = true;
			
			foreach(AudioSource aud in audios)
			{
				if(aud.GetComponent<Soundtracks>() == null)
				{
					aud.enabled = false;
				}
			}
		}	
		else
		{
			// Passing null hides only the options panel.
			EnableMenu(null);
			if(GameObject.Find("GameManagers") != null)
				Time.timeScale = ALRORIOSingleton<GameManager>.I.globalTimeScale;
			else
				Time.timeScale = 1f;
			
			optionsMenu.SetActive(false);			
			optionsMenuOn = false;
			
			foreach(AudioSource aud in audios)
			{
				if(aud.GetComponent<Soundtracks>() == null)
					aud.enabled = true;
			}
			
		}
	}
	
	/// <summary>
	/// A missing key counts as sound on, as in Start, so the first press turns sound off.
	/// </summary>
	public void EnableSound()
	{
		if(PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume", 1) == 0)
		{
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume", 1);
			
			AudioListener.volume = 1f;
			// Unlike Start, this also swaps the button sprite to match the new state.
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
		else
		{
			PlayerPrefs.SetInt(VehicleList.Instance.getPrefsPrefix() + "PlayerVolume", 0);			
		
			AudioListener.volume = 0f;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		}
	}
	
	public void ResetCar()
	{
		// Needs a SceneVehicleSpawner and a Player-tagged object. The tag is looked up twice, once
		// for the position and once for the rotation.
		SceneVehicleSpawner vp = FindObjectOfType<SceneVehicleSpawner>();
		
		GameObject.FindGameObjectWithTag("Player").transform.position = vp.transform.position;
		GameObject.FindGameObjectWithTag("Player").transform.rotation = vp.transform.rotation;		
	}
	
	public void RestartScene()
	{
		// Hides the pause banner. The coroutine then requests an interstitial and reloads the
		// current scene by name 1 s later.
		ALRORIOSingleton<AdManager>.I.HideBanner();
		StartCoroutine(RestartSceneNoAd());
	}
	
	IEnumerator RestartSceneNoAd()
	{
		ALRORIOSingleton<AdManager>.I.DisplayInterstitial();
			
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void MainMenu()
	{
		// Same sequence as RestartScene, but it loads the scene named MainMenu.
		ALRORIOSingleton<AdManager>.I.HideBanner();
		StartCoroutine(MainMenuNoAd());
	}
	
	IEnumerator MainMenuNoAd()
	{
		ALRORIOSingleton<AdManager>.I.DisplayInterstitial();
			
		yield return new WaitForSeconds(1f);
		
		Application.LoadLevel("MainMenu");
	}
	
	public void OpenURL(string mgURL)
	{
		Application.OpenURL(mgURL);
	}
	
	public void Exit ()
	{
		Application.Quit();
	}
	
	public void NextLevel()
	{	
		// Example: currentLevelName "Level 4" parses to 4, so "Level 5" is stored under both
		// SceneIndex and SelectedLevelGameObjectName, and GameScene loads 1 s later.
		int num = ParseLevelData() + 1;
	
		string t = "Level " + num;
    	Debug.Log(t);
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix() + "SceneIndex", t);
		StartCoroutine(showAdDelayed());
		SetLevelStringName(t);
		StartCoroutine(startSceneDelayed("GameScene"));
	}
	
	public void SetLevelStringName(string name)
	{
		// Writes the same prefixed key as MenuHandlerMainMenu.SetLevelStringName.
		PlayerPrefs.SetString(VehicleList.Instance.getPrefsPrefix() + "SelectedLevelGameObjectName", name);
	}
	
	IEnumerator startHomeDelayed()
	{
		yield return new WaitForSeconds(1f);
		
		// Loads the scene at build index 0.
		Application.LoadLevel(0);		
	}
	
	IEnumerator startSceneDelayed(string selectedLevelName)
	{
		yield return new WaitForSeconds(1f);
		
		Application.LoadLevel(selectedLevelName);		
	}
	
	public int ParseLevelData()
    {
    	// Expects a word, a space, then a number: "Level 12" gives 12. A name without a space
    	// throws IndexOutOfRangeException, a non-numeric second word throws FormatException, and
    	// text after a second space is ignored.
    	string l = ALRORIOSingleton<SimulatorManager>.I.currentLevelName;
    	string[] t = l.Split(' ');
    	
    	return int.Parse(t[1]);
    }	
    
    private void DisableForWeb()
    {
    	// Deactivates every object in disabledOnWeb.
    	foreach(GameObject go in disabledOnWeb)
    	{
    		go.SetActive(false);
    	}
    }
}
