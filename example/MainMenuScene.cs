// The MainMenu scene (build index 0), built from the game's classes; art is blank placeholders.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the build list with Host, passing Build only for the menu's entry. Build makes one
/// GameObject per game manager through Add, which hands the component to Fill before the caller
/// sets its values, so those assignments overwrite the blank objects Fill created. The Music object
/// must exist before the menu handler looks it up by name. The buy-icon loop uses the Image objects
/// Fill gave the upgrade handler.
/// </summary>
public static class MainMenuScene
{
	public static readonly string[] BuildList = { "MainMenu", "VoxelEditor", "GameScene", "GameSceneSP", "GameSceneSP_Speed", "GameSceneMP", "FreeDrive" };

	public static void AddBuildList()
	{
		Host.AddScene(BuildList[0], Build);
		// The other scenes are registered after the menu, in BuildList order, with no builder
		// passed.
		for (int i = 1; i < BuildList.Length; i++) Host.AddScene(BuildList[i], null);
	}

	public static void Build()
	{
		var vehicles = Add<VehicleList>("VehicleList");
		vehicles.playerCars = new[] { Prefab("Car0"), Prefab("Car1") };
		vehicles.playerTanks = new[] { Prefab("Tank0"), Prefab("Tank1") };
		vehicles.opponentCars = new[] { Prefab("Opponent0") };
		Add<AudioSource>("Music").gameObject.AddComponent<Soundtracks>();
		Add<AdManager>("AdManager");
		Add<GPGSActions>("GPGSActions").lead_ID = "best_round";
		Add<MenuLevelManager>("MenuLevelManager").unlockedLevelCount = 3;
		Add<MPLevelManager>("MPLevelManager").mpLevels = new[] { new GameObject("Desert"), new GameObject("City") };
		Add<TankUpgradeHandler>("TankUpgradeHandler");
		Add<Showroom>("Showroom");
		Add<EditorMenuHelper>("EditorMenuHelper");
		var settings = Add<CrashSettingsManager>("CrashSettingsManager");
		settings.difficultyName = new[] { "Easy", "Normal", "Hard" };
		settings.typeName = new[] { "Classic", "Survival" };
		var outliner = Add<ColorOutliner>("ColorOutliner");
		outliner.colorButtons = new[] { new GameObject("Red", typeof(Outline)), new GameObject("Blue", typeof(Outline)) };
		var upgrades = Add<UpgradeHandler>("UpgradeHandler");
		upgrades.maxUpgrades = 4;
		upgrades.maxTopSpeed = upgrades.maxDriveForce = upgrades.maxResistance = upgrades.maxHandling = 100f;
		upgrades.topSpeedUpgFactor = upgrades.driveForceUpgFactor = upgrades.resistanceUpgFactor = upgrades.handlingUpgFactor = 5f;
		// A chained assignment hands one array instance to all four fields, so changing an element
		// through one field changes it for all four.
		upgrades.startingTopSpeeds = upgrades.startingDriveForces = upgrades.startingResistances = upgrades.startingHandling = new[] { 40f, 50f };
		upgrades.priceTopSpeed = upgrades.priceDriveForce = upgrades.priceResistance = upgrades.priceHandling = new[] { 100, 200, 300, 400 };
		upgrades.hints = new[] { "Upgrade your car" };
		// Each buy icon is a button with an "Image" (buy) and a "Text" (maxed out) child.
		foreach (Image buy in new[] { upgrades.speedBuyImage, upgrades.forceBuyImage, upgrades.resistBuyImage, upgrades.handlingBuyImage })
		{
			// These Image fields were given objects by Fill inside Add; any Fill left null would
			// fail here.
			buy.gameObject.AddComponent<Button>();
			new GameObject("Image", typeof(Image)).transform.SetParent(buy.transform);
			new GameObject("Text", typeof(Text)).transform.SetParent(buy.transform);
		}
		var menu = Add<MenuHandlerMainMenu>("MenuHandlerMainMenu");
		menu.EnableMenu(menu.entranceMenu);
		// Finds the object made at the Music step, which is active and the only one with that name
		// in this scene.
		menu.musicSource = GameObject.Find("Music").GetComponent<AudioSource>();
		menu.soundOnColor = Color.white;
		menu.soundOffColor = Color.gray;
		// Shown instead of the showroom while not signed in (opened by a button's SetActive).
		var notLoggedIn = new GameObject("NotLoggedIn");
		notLoggedIn.transform.SetParent(menu.transform);
		// Deactivated so it starts hidden until a button activates it.
		notLoggedIn.SetActive(false);
		notLoggedIn.AddComponent<NotLoggedInUI>().lastMenu = menu.entranceMenu;
	}

	public static T Add<T>(string name) where T : Component
	{
		// Fill runs before the caller's own assignments, so values set at the call sites replace
		// Fill's blanks.
		T c = new GameObject(name).AddComponent<T>();
		Fill(c);
		return c;
	}

	static GameObject Prefab(string name)
	{
		GameObject go = Host.MakePrefab(new GameObject(name));
		// Spawned vehicles need a Rigidbody, since GameManager and PlayerHandler read it from the
		// player object.
		go.AddComponent<Rigidbody>();
		return go;
	}

	// Gives each empty GameObject, Text, Image, Button, Slider and AudioSource field a blank object of its own, named as the field.
	public static void Fill(Component c)
	{
		// Covers the public fields only. Value-type fields such as int or bool box to non-null and
		// are skipped at once.
		foreach (FieldInfo f in c.GetType().GetFields())
		{
			if (f.GetValue(c) != null) continue;
			// The child is created before the field's type is checked, so unmatched types destroy
			// it again.
			var go = new GameObject(f.Name);
			go.transform.SetParent(c.transform);
			// Any other type, such as the null GameObject[] playerCars of VehicleList, gets no
			// value, and its child is destroyed at once.
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, go);
			else if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image) || f.FieldType == typeof(Button) || f.FieldType == typeof(Slider) || f.FieldType == typeof(AudioSource)) f.SetValue(c, go.AddComponent(f.FieldType));
			else Object.DestroyImmediate(go);
		}
	}
}
