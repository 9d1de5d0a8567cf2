// Builders of small scenes for the tests, and the base that resets the engine between tests.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Host.Reset();
		RealTimeRoom.Reset();
		UnityEngine.Random.InitState(1);
	}

	public void Dispose() { Host.Reset(); }
}

public static class Scenes
{
	// round and in-game menu
	// A game scene for the saved CarIndex and SelectedLevelGameObjectName: cars Car0, Car1, tank Tank0, "GameManagers",
	// "Level 1" and "Level 2" under the SimulatorManager, the spawner at (5,0,5) turned 90, the gameplay canvas on.
	public static MenuHandlerGameplay GameScene()
	{
		var vehicles = MainMenuScene.Add<VehicleList>("VehicleList");
		vehicles.playerCars = new[] { GameCar("Car0"), GameCar("Car1") };
		vehicles.playerTanks = new[] { GameCar("Tank0") };
		new GameObject("GameManagers", typeof(GameManager), typeof(TimeManager), typeof(ScoreManager)).GetComponent<GameManager>().vcc = MainMenuScene.Add<WarpBoost>("VehicleCamera").gameObject;
		var sim = MainMenuScene.Add<SimulatorManager>("SimulatorManager");
		Type[] level = { typeof(LevelTime), typeof(LevelScore) };
		sim.gameObject.AddComponent<SimpleLevelManager>().levels = new[] { GameChild("Level 1", sim, true, level), GameChild("Level 2", sim, true, level) };
		var music = MainMenuScene.Add<AudioSource>("Music");
		music.gameObject.AddComponent<Soundtracks>();
		MainMenuScene.Add<AdManager>("AdManager");
		var spawner = new GameObject("SceneVehicleSpawner");
		spawner.transform.position = new Vector3(5, 0, 5);
		spawner.transform.rotation = Quaternion.Euler(0, 90, 0);
		spawner.AddComponent<SceneVehicleSpawner>();
		var menu = new GameObject("MenuHandlerGameplay").AddComponent<MenuHandlerGameplay>();
		menu.musicSource = music;
		MainMenuScene.Fill(menu);
		menu.soundsONSprite = new Sprite();
		menu.soundsOFFSprite = new Sprite();
		var end = menu.gamewinCanvas.AddComponent<EndGameHelper>();
		end.stepOne = new[] { GameChild("StepOne", end, false) };
		end.stepTwo = new[] { GameChild("StepTwo", end, false) };
		end.stepThree = new[] { GameChild("StepThree", end, false) };
		end.buttons = new[] { GameChild("Buttons", end, false) };
		foreach (var go in new[] { menu.gameoverCanvas, menu.gamewinCanvas, menu.optionsMenu, menu.loadingCanvas, menu.exitMenu }) go.SetActive(false);
		return menu;
	}

	public static MenuHandlerGameplay GameScene(string level, int car = 0)
	{
		PlayerPrefs.SetString("SelectedLevelGameObjectName", level);
		PlayerPrefs.SetInt("CarIndex", car);
		return GameScene();
	}

	// A car prefab with engine sound and a "Chasis" collider.
	static GameObject GameCar(string name)
	{
		GameObject car = Host.MakePrefab(new GameObject(name, typeof(Rigidbody), typeof(AudioSource)));
		GameChild("Chasis", car.transform, true, typeof(BoxCollider)).tag = "Chasis";
		return car;
	}

	static GameObject GameChild(string name, Component parent, bool active, params Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	// crash arena
	public static (ArenaEndlessManager, DamageManager, DamageManager) Arena()
	{
		new GameObject("VehicleList", typeof(VehicleList));
		new GameObject("Music", typeof(AudioSource), typeof(Soundtracks));
		var menu = MainMenuScene.Add<MenuHandlerGameplay>("Menu");
		menu.coinsSFX = menu.batterySFX = menu.blastSFX = AudioClip.Create("sfx", 1, 1, 1, false);
		menu.lostPointsLabel.AddComponent<UnityEngine.UI.Text>();
		var level = new GameObject("Arena", typeof(LevelScore));
		new GameObject("Levels").AddComponent<SimpleLevelManager>().levels = new[] { level };
		PlayerPrefs.SetString("SelectedLevelGameObjectName", "Arena");
		DamageManager pl = Car("Player", false), ai = Car("AI", true);
		var m = new GameObject("GameManagers", typeof(SimulatorManager), typeof(TimeManager));
		m.AddComponent<GameManager>().playerObject = pl.gameObject;
		var cm = m.AddComponent<ComboManager>();
		cm.timeStepMax = 2;
		cm.comboDamages = new float[0];
		cm.partHitList = new string[0];
		cm.crashSloMoCam = new GameObject("SloMoCam");
		cm.crashSloMoCam.SetActive(false);
		MainMenuScene.Fill(cm.crashSloMoCam.AddComponent<SloMoCamUI>());
		MainMenuScene.Fill(cm);
		cm.maxDamageLabel.AddComponent<UnityEngine.UI.Text>();
		cm.maxDamageLabel.AddComponent<UnityEngine.UI.Image>();
		var pum = m.AddComponent<PowerUpManager>();
		MainMenuScene.Fill(pum);
		pum.powerUpLabel.AddComponent<UnityEngine.UI.Text>();
		pum.spawnDelay = 3;
		pum.spawnPositions = Points("Spawn", 5);
		pum.coinSpawnPositions = Points("CoinSpawn", 3);
		PowerUp h = Pickup("Health"), b = Pickup("Boost"), s = Pickup("Strength"), x = Pickup("Bomb"), c = Pickup("Coin");
		h.giveHealth = b.giveBoost = s.giveStrenght = x.explode = c.isCoin = true;
		c.coinValue = 25;
		x.power = x.radius = 10;
		x.explodeParticle.AddComponent<ParticleSystem>();
		pum.powerUps = new[] { h.gameObject, b.gameObject, s.gameObject, x.gameObject };
		pum.coins = new[] { c.gameObject };
		var aem = m.AddComponent<ArenaEndlessManager>();
		MainMenuScene.Fill(aem);
		return (aem, ai, pl);
	}

	static DamageManager Car(string n, bool ai)
	{
		var car = new GameObject(n, typeof(Rigidbody), typeof(BoxCollider), ai ? typeof(EVP.VehicleDamageAI) : typeof(EVP.VehicleDamage), ai ? typeof(SAICSmartAICar) : typeof(PlayerHandler));
		car.tag = "Chasis";
		var d = car.AddComponent<DamageManager>();
		d.isAI = ai;
		MainMenuScene.Fill(d);
		d.parts = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			d.parts[i] = new GameObject(n + i, typeof(BoxCollider), ai ? typeof(DetachablePartAI) : typeof(DetachablePart));
			d.parts[i].transform.SetParent(car.transform);
		}
		if (!ai) car.layer = LayerMask.NameToLayer("ThePlayer");
		else
		{
			car.GetComponent<SAICSmartAICar>().partValue = 10;
			var bar = new GameObject("HealthBar").AddComponent<HealthBar_AI>();
			bar.transform.SetParent(car.transform);
			bar.isVoxel = false;
			MainMenuScene.Fill(bar);
		}
		return d;
	}

	static Transform Points(string n, int count)
	{
		var t = new GameObject(n).transform;
		for (int i = 0; i < count; i++) new GameObject(n + i).transform.SetParent(t);
		return t;
	}

	static PowerUp Pickup(string n)
	{
		var p = new GameObject(n, typeof(BoxCollider), typeof(MeshRenderer)).AddComponent<PowerUp>();
		p.GetComponent<BoxCollider>().isTrigger = true;
		MainMenuScene.Fill(p);
		return p;
	}

	// driving aids and voxel editor
	// The player car at (10,0,0), GameManager's playerObject, with brake lights, blob shadow, InteriorCamPos at (0,1,0.5) and
	// trigger sensors Up, Down, Left, Right; the interior camera, the alert UI and the speed label.
	public static GameObject HudScene()
	{
		var car = new GameObject("Player", typeof(Rigidbody), typeof(EVP.VehicleController));
		car.tag = "Player";
		car.transform.position = new Vector3(10, 0, 0);
		new GameObject("GameManagers").AddComponent<GameManager>().playerObject = car;
		var bl = car.AddComponent<EVP_BrakeLights>();
		bl.leftBrake = GameChild("L", car.transform, true, typeof(Light)).GetComponent<Light>();
		bl.rightBrake = GameChild("R", car.transform, true, typeof(Light)).GetComponent<Light>();
		GameChild("BlobShadow", car.transform, true, typeof(Projector));
		car.AddComponent<BlobFollow>();
		var pos = GameChild("InteriorCamPos", car.transform, true);
		pos.tag = "InteriorCamPos";
		pos.transform.localPosition = new Vector3(0, 1, 0.5f);
		foreach (var n in new[] { "Up", "Down", "Left", "Right" })
			GameChild(n, car.transform, true, typeof(BoxCollider), typeof(CollideDetect)).GetComponent<Collider>().isTrigger = true;
		MainMenuScene.Add<InteriorCamera>("InteriorCamera").mainCamObjectParent.AddComponent<VehicleCamera>();
		MainMenuScene.Add<UIAlerts>("AlertUI").gameObject.tag = "AlertUI";
		MainMenuScene.Add<SpeedUI>("SpeedUI");
		return car;
	}

	// The editor scene: player cars Car0, Car1 each with a voxel volume, the manager at (0,0,10), the tap actions on a camera
	// at the origin looking along z.
	public static LeanTapActions VoxelEditor()
	{
		MainMenuScene.Add<VehicleList>("VehicleList").playerCars = new[] { VoxelCar("Car0"), VoxelCar("Car1") };
		var vem = new GameObject("VoxelEditorManager").AddComponent<VoxelEditorManager>();
		vem.transform.position = new Vector3(0, 0, 10);
		var tap = MainMenuScene.Add<LeanTapActions>("Main Camera");
		(tap.vca = tap.gameObject.AddComponent<VoxelClickActions>()).vem = tap.vem = vem;
		tap.mainCam = tap.gameObject.AddComponent<Camera>();
		return tap;
	}

	static GameObject VoxelCar(string n)
	{
		var car = Host.MakePrefab(new GameObject(n));
		GameChild("Body", car.transform, true, typeof(PicaVoxel.Volume));
		return car;
	}
}
