using System;
using EVP;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MainMenuTests : SceneTest
{
	MenuHandlerMainMenu menu;
	UpgradeHandler shop;

	public MainMenuTests()
	{
		menu = Scenes.MainMenu();
		shop = Object.FindObjectOfType<UpgradeHandler>();
	}

	void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Run(0.04f);
		menu = MenuHandlerMainMenu.Instance;
	}

	[Fact]
	public void PanelsOpenOneAtATimeRoomsShowTheVehicleAndEscapeOpensExit()
	{
		menu.EnableMenu(menu.optionsMenu);
		Assert.False(!menu.optionsMenu.activeSelf || menu.entranceMenu.activeSelf || menu.exitMenu.activeSelf || menu.tankSelectMenu.activeSelf);
		menu.GraphicsMenu();
		Assert.False(menu.optionsMenu.activeSelf || menu.logoTitle.activeSelf || menu.crossPromo.activeSelf);
		menu.GraphicsMenu();
		menu.ExitMenu();
		menu.OptionsMenu();
		menu.DisableBackground();
		Assert.True(menu.logoTitle.activeSelf && menu.crossPromo.activeSelf && menu.exitMenu.activeSelf && menu.optionsMenu.activeSelf && !menu.graphicsMenu.activeSelf && !menu.backgroundMenu.activeSelf);
		menu.ExitMenu();
		menu.OptionsMenu();
		menu.EnableBackground();
		Assert.False(menu.optionsMenu.activeSelf || menu.exitMenu.activeSelf || !menu.backgroundMenu.activeSelf);

		menu.SelectCar(1);
		menu.ShowroomMenu();
		Transform car = GameObject.Find("Car1(Clone)").transform;
		Host.Frame();
		Assert.NotEqual(0f, car.eulerAngles.y);
		menu.TuningMenu();
		float y = car.eulerAngles.y;
		Host.Run(0.1f);
		Assert.Equal(y, car.eulerAngles.y);
		menu.UpgradeMenu();
		menu.CustomizeMenu();
		menu.TankUpgradeMenu();
		menu.TankSelectMenu();
		Host.Frame();
		Assert.True(menu.showroom.activeSelf && menu.tuningRoom.activeSelf && menu.upgraderoom.activeSelf && menu.customizeRoom.activeSelf && menu.tankRoom.activeSelf && menu.tankShowRoom.activeSelf);
		Assert.Equal("Tank1(Clone)", Assert.Single(Object.FindObjectsOfType<Rigidbody>()).name);

		var levels = new GameObject("SurvivalLevels");
		menu.SetSelectedLevelType(levels);
		menu.LoadSelectedLevelType();
		Assert.True(levels.activeSelf && !menu.optionsMenu.activeSelf);

		// Escape is ignored while a room is open.
		Host.Press(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.False(menu.exitMenu.activeSelf);
		menu.ShowroomMenu();
		menu.UpgradeMenu();
		menu.CustomizeMenu();
		menu.TuningMenu();
		menu.TankUpgradeMenu();
		menu.TankSelectMenu();
		Host.Press(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.True(menu.exitMenu.activeSelf && !menu.entranceMenu.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SoundAndMusicButtonsFlipStoredVolumesThatStartApplies()
	{
		menu.EnableSound();
		menu.EnableMusic();
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerVolume") + PlayerPrefs.GetInt("MusicVolume"));
		Assert.False(menu.musicSource.enabled || AudioListener.volume > 0f);
		AudioListener.volume = 1f;
		Application.LoadLevel(0);
		Host.Frame();
		menu = MenuHandlerMainMenu.Instance;
		ColorBlock own = menu.soundButton.colors;
		own.highlightedColor = Color.red;
		menu.soundButton.colors = own;
		Host.Frame();
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(menu.musicSource.enabled || menu.soundsOn || menu.musicOn);
		Assert.Equal(Color.gray, menu.soundButton.colors.normalColor);
		Assert.Equal(Color.gray, menu.musicButton.colors.normalColor);

		menu.EnableSound();
		menu.EnableMusic();
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerVolume") + PlayerPrefs.GetInt("MusicVolume"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(menu.musicSource.enabled && menu.soundsOn && menu.musicOn);
		Assert.Equal(Color.white, menu.musicButton.colors.normalColor);
		Assert.NotEqual(Color.red, menu.musicButton.colors.highlightedColor);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ChoosingAVehicleStoresItAndSigningInOpensTheShowroom()
	{
		menu.SelectTank(1);
		Assert.Equal((1, 1), (Object.FindObjectOfType<TankUpgradeHandler>().selectedCarIndex, PlayerPrefs.GetInt("CarIndex")));
		menu.SelectCar(0);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("CarIndex"), menu.activeCarIndex));

		menu.isLoggedInGoogle = false;
		GameObject panel = menu.transform.Find("NotLoggedIn").gameObject;
		menu.entranceMenu.SetActive(false);
		panel.SetActive(true);
		Host.Frame();
		Assert.True(panel.activeSelf && !menu.showroomMenuOn);
		menu.isLoggedInGoogle = true;
		Host.Frame();
		Assert.True(menu.entranceMenu.activeSelf && !panel.activeSelf && menu.showroomMenuOn);
		Assert.NotNull(GameObject.Find("Car0(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UpgradesAreBoughtWithinCashAndMaxAndTheSavedValuesTuneThePlayersCar()
	{
		menu.AddBunchOfCash(1000);
		menu.SelectCar(1);
		shop.PullData();
		for (int i = 0; i < 5; i++) shop.UpgradeTopSpeed();
		shop.UpgradeDriveForce();
		shop.UpgradeResistance();
		shop.UpgradeHandling();
		Assert.Equal(70f, shop.speedSlider.value);
		Assert.Equal(55f, shop.forceSlider.value);
		Assert.Equal((50f, 0), (shop.resistanceSlider.value, PlayerPrefs.GetInt("ResistIndex_1")));
		Assert.Equal((4, 0, 0), (PlayerPrefs.GetInt("SpeedIndex_1"), PlayerPrefs.GetInt("PlayerCoins"), menu.playerCoins));
		Assert.Equal("$200 Hint: Upgrade your car", shop.speedPriceLabel.text + " " + shop.hintLabel.text);
		Assert.False(shop.speedBuyImage.GetComponent<Button>().interactable || shop.resistBuyImage.GetComponent<Button>().interactable);
		Assert.True(shop.speedBuyImage.GetComponentInChildren<Text>().enabled && !shop.resistBuyImage.GetComponentInChildren<Text>().enabled);
		shop.SaveDataForSelectedVehicle();

		Load("Car");
		DamageManager car = Object.FindObjectOfType<DamageManager>();
		var drive = car.GetComponent<VehicleController>();
		Assert.Equal("70 55 50 1050", string.Join(" ", drive.maxSpeedForward, drive.maxDriveForce, car.breakForce, Object.FindObjectOfType<VoxelDamageManager>().totalHP));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SavedUpgradesSkipSpecialCarsNeedBothSpeedAndForceAndRaiseDeformCapacity()
	{
		PlayerPrefs.SetFloat("SpeedValue_0", 70f);
		PlayerPrefs.SetFloat("ResistValue_0", 1.5f);
		Application.LoadLevel("Car");
		Host.Frame();
		var car = Object.FindObjectOfType<DamageManager>();
		car.useDeform = true;
		Host.Frame();
		Assert.Equal("27.78 1150 1002", string.Join(" ", car.GetComponent<VehicleController>().maxSpeedForward, car.maxDamage, Object.FindObjectOfType<VoxelDamageManager>().totalHP));

		PlayerPrefs.SetFloat("ForceValue_0", 55f);
		PlayerPrefs.SetString("isSpecial", "Yes");
		Load("Car");
		car = Object.FindObjectOfType<DamageManager>();
		Assert.Equal(2000f, car.GetComponent<VehicleController>().maxDriveForce);
		Assert.Equal(0f, car.breakForce);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CoinsShowOnTheLabelAndARewardSurvivesTheNextPurchase()
	{
		menu.AddBunchOfCash(100);
		menu.EarnVirtualItem(true);
		menu.EarnVirtualItem(false);
		Host.Frame();
		Assert.Equal("$1600", menu.coinsLabel.text);
		shop.PullData();
		shop.UpgradeTopSpeed();
		Assert.Equal((1500, 1500), (PlayerPrefs.GetInt("PlayerCoins"), menu.playerCoins));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ArenaSettingsStepWithinTheirRangesAreStoredAndReadBackAtStart()
	{
		var s = Object.FindObjectOfType<CrashSettingsManager>();
		for (int i = 0; i < 8; i++)
		{
			s.SetOpponentCountCar(true);
			s.SetDelayValueCar(false);
			s.SetOpponentCount(false);
			s.SetDelayValue(true);
			s.SetOpponentCountSurvival(true);
			s.SetDelayValueSurvival(false);
			s.SetDifficultyLevel(true);
			s.SetTypeIndex(false);
		}
		s.SetOpponentCountSurvival(false);
		s.SetDelayValueSurvival(true);
		s.SetTypeIndex(true);
		Load("MainMenu");
		s = Object.FindObjectOfType<CrashSettingsManager>();
		Assert.Equal("9 5 2 10 8 6 Hard Survival", string.Join(" ", s.oppCountLabelCar.text, s.spawnDelayLabelCar.text, s.opponentCount, s.spawnDelay,
			s.opponentCountSurvival, s.spawnDelaySurvival, s.difficultyLabel.text, s.typeLabel.text));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LevelButtonsStoreTheLevelShowAnAdAndLoadTheirSceneASecondLater()
	{
		int ads = Advertisement.Shown.Count;
		menu.SelectScene("Level 2");
		Host.Run(0.5f);
		Assert.Equal("Level 2 Level 2", PlayerPrefs.GetString("SceneIndex") + " " + PlayerPrefs.GetString("SelectedLevelGameObjectName"));
		Assert.Equal(ads + 1, Advertisement.Shown.Count);
		menu.SetSelectedLevel(1);
		Assert.Equal("LEVEL: City PLAYER STATS: City", menu.selectedLevelTitle.text + " " + menu.playerStatsHeader.text);
		Assert.Equal(1, ALRORIOSingleton<MPLevelManager>.I.selectedLevelIndex);

		var buttons = new (Action<MenuHandlerMainMenu>, string)[] { (m => m.LoadFreeDrive(), "FreeDrive"), (m => m.StartScene(), "GameSceneSP_Speed"), (m => m.MenuNextLevel(), "GameScene") };
		foreach (var (press, scene) in buttons)
		{
			Load("MainMenu");
			press(menu);
			Host.Run(0.9f);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Host.Run(0.2f);
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Assert.Equal("FreeDrive Level 4", PlayerPrefs.GetString("SceneIndex") + " " + PlayerPrefs.GetString("SelectedLevelGameObjectName"));
		Assert.Equal(ads + 3, Advertisement.Shown.Count);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GraphicsButtonsSetQualityLevels()
	{
		menu.LowGraphics();
		int low = QualitySettings.GetQualityLevel();
		menu.MedGraphics();
		int med = QualitySettings.GetQualityLevel();
		menu.HighGraphics();
		Assert.Equal("1 2 3", string.Join(" ", low, med, QualitySettings.GetQualityLevel()));
	}

	[Fact]
	public void PaintButtonsOutlineOnlyThePressedOneAndTheSavedColourPaintsTheCar()
	{
		var outliner = Object.FindObjectOfType<ColorOutliner>();
		outliner.ToggleOutline(outliner.colorButtons[1]);
		Assert.False(outliner.colorButtons[0].GetComponent<Outline>().enabled);
		Assert.True(outliner.colorButtons[1].GetComponent<Outline>().enabled);

		menu.SelectCar(1);
		PlayerPrefs.SetString("current_color_carIndex_1", "0.5,0.25,1");
		CommaLocale();
		Load("Car");
		Material[] paint = Object.FindObjectOfType<DamageManager>().GetComponent<MeshRenderer>().materials;
		Assert.Equal(new Color(0.5f, 0.25f, 1f), paint[0].color);
		Assert.Equal(Color.white, paint[1].color);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LinkAndQuitButtons()
	{
		menu.OpenURL("https://x.test");
		Assert.Equal("https://x.test", Assert.Single(Host.OpenedUrls));
		menu.Exit();
		Assert.True(Host.QuitRequested);
	}
}
