// Builders of small scenes for the tests, and the base that resets the engine between tests.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share global engine state, so they run one at a time.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		// Each test starts from a reset engine and network room, with the random seed at 1, so
		// random spawns repeat from run to run.
		Host.Reset();
		RealTimeRoom.Reset();
		UnityEngine.Random.InitState(1);
	}

	/// <summary>
	/// Captured at construction so that Dispose restores any culture a test set with CommaLocale.
	/// </summary>
	readonly CultureInfo culture = CultureInfo.CurrentCulture;
	public void Dispose() { Host.Reset(); CultureInfo.CurrentCulture = culture; }

	// A device whose locale writes decimals with a comma.
	protected static void CommaLocale() { CultureInfo.CurrentCulture = new CultureInfo("de-DE"); }
}

public static class Scenes
{
	// round and in-game menu
	// A game scene for the saved CarIndex and SelectedLevelGameObjectName: cars Car0, Car1, tank Tank0, "GameManagers",
	// "Level 1" and "Level 2" under the SimulatorManager, the spawner at (5,0,5) turned 90, the gameplay canvas on.
	public static MenuHandlerGameplay GameScene()
	{
		// The saved CarIndex picks from playerCars; index 1 spawns "Car1(Clone)".
		var vehicles = MainMenuScene.Add<VehicleList>("VehicleList");
		vehicles.playerCars = new[] { GameCar("Car0"), GameCar("Car1") };
		vehicles.playerTanks = new[] { GameCar("Tank0") };
		var gm = new GameObject("GameManagers", typeof(GameManager), typeof(TimeManager), typeof(ScoreManager)).GetComponent<GameManager>();
		gm.vcc = MainMenuScene.Add<WarpBoost>("VehicleCamera").gameObject;
		gm.overrideMultiplayer = true;
		var sim = MainMenuScene.Add<SimulatorManager>("SimulatorManager");
		Type[] level = { typeof(LevelTime), typeof(LevelScore) };
		// Both levels start active under the SimulatorManager; the tests expect only the selected
		// one to stay active.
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
		// The four reveal groups start hidden and are shown one at a time after a win.
		var end = menu.gamewinCanvas.AddComponent<EndGameHelper>();
		end.stepOne = new[] { GameChild("StepOne", end, false) };
		end.stepTwo = new[] { GameChild("StepTwo", end, false) };
		end.stepThree = new[] { GameChild("StepThree", end, false) };
		end.buttons = new[] { GameChild("Buttons", end, false) };
		// Hidden, so a test can see which one the round turns on.
		foreach (var go in new[] { menu.gameoverCanvas, menu.gamewinCanvas, menu.optionsMenu, menu.loadingCanvas, menu.exitMenu }) go.SetActive(false);
		return menu;
	}

	public static MenuHandlerGameplay GameScene(string level, int car = 0)
	{
		// Writes the prefs the scene reads before building it; car defaults to index 0.
		PlayerPrefs.SetString("SelectedLevelGameObjectName", level);
		PlayerPrefs.SetInt("CarIndex", car);
		return GameScene();
	}

	// A car prefab with engine sound and a "Chasis" collider.
	static GameObject GameCar(string name)
	{
		// A prefab, so the spawner makes clones of it; the "Chasis" child carries the only
		// collider.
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
		// The crash arena: level "Arena" selected, a player and one AI car, and every manager on
		// "GameManagers".
		new GameObject("VehicleList", typeof(VehicleList));
		new GameObject("Music", typeof(AudioSource), typeof(Soundtracks));
		var menu = MainMenuScene.Add<MenuHandlerGameplay>("Menu");
		// One clip of a single sample serves all three sounds.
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
		// A 3 s respawn delay, with 5 power-up points and 3 coin points.
		pum.spawnDelay = 3;
		pum.spawnPositions = Points("Spawn", 5);
		pum.coinSpawnPositions = Points("CoinSpawn", 3);
		// The powerUps order is health, boost, strength, bomb, and the tests index into it in that
		// order.
		PowerUp h = Pickup("Health"), b = Pickup("Boost"), s = Pickup("Strength"), x = Pickup("Bomb"), c = Pickup("Coin");
		h.giveHealth = b.giveBoost = s.giveStrenght = x.explode = c.isCoin = true;
		// A coin is worth 25, shown as "$25".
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
		// The AI gets the AI damage and driver components; the player gets VehicleDamage and
		// PlayerHandler.
		var car = new GameObject(n, typeof(Rigidbody), typeof(BoxCollider), ai ? typeof(EVP.VehicleDamageAI) : typeof(EVP.VehicleDamage), ai ? typeof(SAICSmartAICar) : typeof(PlayerHandler));
		car.tag = "Chasis";
		var d = car.AddComponent<DamageManager>();
		d.isAI = ai;
		MainMenuScene.Fill(d);
		// Six parts, children of the car, each with its own collider.
		d.parts = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			d.parts[i] = new GameObject(n + i, typeof(BoxCollider), ai ? typeof(DetachablePartAI) : typeof(DetachablePart));
			d.parts[i].transform.SetParent(car.transform);
		}
		if (!ai) car.layer = LayerMask.NameToLayer("ThePlayer");
		else
		{
			// Each AI part is worth 10, and the AI car carries a health bar child.
			car.GetComponent<SAICSmartAICar>().partValue = 10;
			var bar = new GameObject("HealthBar").AddComponent<HealthBar_AI>();
			bar.transform.SetParent(car.transform);
			bar.isVoxel = false;
			MainMenuScene.Fill(bar);
		}
		return d;
	}

	/// <summary>
	/// All the points stay at the origin; only their parent tells the sets apart.
	/// </summary>
	static Transform Points(string n, int count)
	{
		var t = new GameObject(n).transform;
		for (int i = 0; i < count; i++) new GameObject(n + i).transform.SetParent(t);
		return t;
	}

	static PowerUp Pickup(string n)
	{
		// A trigger collider, and a MeshRenderer that the bomb hides while it explodes.
		var p = new GameObject(n, typeof(BoxCollider), typeof(MeshRenderer)).AddComponent<PowerUp>();
		p.GetComponent<BoxCollider>().isTrigger = true;
		MainMenuScene.Fill(p);
		return p;
	}

	// Main menu
	// The start's build list plus a game scene "Car"; loads the menu.
	public static MenuHandlerMainMenu MainMenu()
	{
		// Loads build index 0 and runs 0.04 s so that the menu has started.
		MainMenuScene.AddBuildList();
		Host.AddScene("Car", PlayerCars);
		Application.LoadLevel(0);
		Host.Run(0.04f);
		return MenuHandlerMainMenu.Instance;
	}

	// The smallest player cars: a crash car (paint and plain material) and a voxel car.
	public static void PlayerCars()
	{
		new GameObject("VehicleList", typeof(VehicleList));
		var car = new GameObject("Car", typeof(Rigidbody), typeof(EVP.VehicleController), typeof(MeshFilter));
		// Two materials: the paint first, then the plain one.
		car.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("3DAutosports/Car Paint")), new Material(Shader.Find("Standard")) };
		car.AddComponent<EVP.VehicleDamage>().meshes = new[] { car.GetComponent<MeshFilter>() };
		var damage = car.AddComponent<DamageManager>();
		damage.parts = new GameObject[0];
		MainMenuScene.Fill(damage);
		var voxelCar = new GameObject("VoxelCar");
		new GameObject("Exploder", typeof(PicaVoxel.Exploder)).transform.SetParent(voxelCar.transform);
		var voxel = voxelCar.AddComponent<VoxelDamageManager>();
		voxel.isPlayer = true;
		MainMenuScene.Fill(voxel);
	}

	// Voxel arena: managers, player (400 HP) at the origin, 8 opponents (200 HP), pool of 4, points at x = 10, 20...
	public static VoxelArenaManager VoxelArena()
	{
		var list = new GameObject("VehicleList").AddComponent<VehicleList>();
		list.playerCars = new[] { VoxelCar("Car", "Player") };
		// Eight opponents against a pool of 4.
		list.opponentCars = new GameObject[8];
		for (int i = 0; i < 8; i++) list.opponentCars[i] = VoxelCar("Opp" + i, "OtherPlayerCar");
		new GameObject("Music", typeof(AudioSource), typeof(Soundtracks));
		var menu = MainMenuScene.Add<MenuHandlerGameplay>("Menu");
		// One sample at 10 Hz, a 0.1 s clip shared by the three sounds.
		menu.blastSFX = menu.coinsSFX = menu.batterySFX = AudioClip.Create("sfx", 1, 1, 10, false);
		menu.gameoverCanvas.SetActive(false);
		var m = new GameObject("GameManagers", typeof(GameManager), typeof(TimeManager), typeof(AdManager), typeof(SimulatorManager), typeof(HighwayManager), typeof(WeaponPowerUpManager));
		m.AddComponent<SimpleLevelManager>().levels = new GameObject[0];
		var pu = m.AddComponent<PowerUpManagerVoxel>();
		// A 1 s respawn delay, with 3 power, 2 health, 4 bomb and 4 coin points.
		pu.spawnDelay = 1;
		pu.useCoins = true;
		pu.powerPositions = VoxelPoints("Power", 3);
		pu.powerUps = new[] { VoxelPickup("Boost") };
		pu.healthPositions = VoxelPoints("Health", 2);
		pu.healths = new[] { VoxelPickup("Health") };
		pu.bombSpawnPositions = VoxelPoints("Bomb", 4);
		pu.bombs = new[] { VoxelPickup("Bomb") };
		pu.coinSpawnPositions = VoxelPoints("Coin", 4);
		pu.coins = new[] { VoxelPickup("Coin") };
		var war = m.GetComponent<WeaponPowerUpManager>();
		// At most 3 weapon pickups, made from a prefab with a trigger collider.
		war.maxWarPickups = 3;
		war.weaponPickup = Host.MakePrefab(new GameObject("Weapon", typeof(WeaponPickup)));
		war.weaponPickup.AddComponent<BoxCollider>().isTrigger = true;
		var vam = m.AddComponent<VoxelArenaManager>();
		MainMenuScene.Fill(vam);
		vam.redTextLabel.AddComponent<UnityEngine.UI.Text>();
		vam.greenTextLabel.AddComponent<UnityEngine.UI.Text>();
		vam.minimap = m.AddComponent<MiniMap>();
		vam.spawnPositionsParent = VoxelPoints("Spawn", 3);
		// inactivePosition is the managers' own transform.
		vam.inactivePosition = m.transform;
		vam.maxPoolSize = 4;
		new GameObject("Spawner", typeof(SceneVehicleSpawner));
		return vam;
	}

	// A car: volume, exploder, "Chasis" collider on layer PlayerBody, two weapons; player's boost or AI driver and bar.
	static GameObject VoxelCar(string name, string tag)
	{
		GameObject car = Host.MakePrefab(new GameObject(name, typeof(Rigidbody)));
		car.tag = tag;
		var vdm = car.AddComponent<VoxelDamageManager>();
		vdm.isPlayer = tag == "Player";
		// isPlayer follows the "Player" tag: 400 HP for the player and 200 for each opponent.
		vdm.totalHP = vdm.isPlayer ? 400 : 200;
		MainMenuScene.Fill(vdm);
		VoxelChild(car, "Exploder").AddComponent<PicaVoxel.Exploder>();
		vdm.voxelVolume = VoxelChild(car, "Volume").AddComponent<PicaVoxel.Volume>();
		GameObject body = VoxelChild(car, "Chasis");
		body.tag = "Chasis";
		body.layer = 9;
		body.AddComponent<BoxCollider>();
		GameObject place = VoxelChild(car, "WeaponPlace");
		// Two guns, both hidden at the start.
		for (int i = 0; i < 2; i++) VoxelChild(place, "Gun" + i).SetActive(false);
		place.AddComponent<VehicleWeaponManager>();
		if (vdm.isPlayer)
		{
			var boost = car.AddComponent<PlayerHandler>();
			MainMenuScene.Fill(boost);
			boost.boostParticles.SetActive(false);
		}
		else
		{
			car.AddComponent<SAICSmartAICar>();
			// An opponent's health bar sits on its hp canvas and reads this damage manager.
			var bar = vdm.hpCanvas.AddComponent<HealthBar_AI>();
			bar.vdm = vdm;
			MainMenuScene.Fill(bar);
		}
		return car;
	}

	static GameObject VoxelPickup(string name)
	{
		GameObject go = Host.MakePrefab(new GameObject(name, typeof(MeshRenderer)));
		go.AddComponent<BoxCollider>().isTrigger = true;
		var p = go.AddComponent<PowerUpVoxel>();
		// The flags follow the name, so "Boost", "Health", "Bomb" and "Coin" each turn on exactly
		// one.
		p.giveBoost = name == "Boost";
		p.giveHealth = name == "Health";
		p.explode = name == "Bomb";
		p.isCoin = name == "Coin";
		// Blast power and radius are both 5.
		p.power = p.radius = 5;
		MainMenuScene.Fill(p);
		p.explodeParticle.SetActive(false);
		return go;
	}

	static Transform VoxelPoints(string name, int n)
	{
		Transform parent = new GameObject(name).transform;
		// For i = 0, 1, 2 this gives x = 10, 20, 30, so no point stands at the origin.
		for (int i = 0; i < n; i++) VoxelChild(parent.gameObject, name + i).transform.position = Vector3.right * (10 * i + 10);
		return parent;
	}

	static GameObject VoxelChild(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}
	// race against AI, online race
	// A game scene on level "Level 1": four checkpoints 50 apart on z, the parking spot at the last, the player's car at the origin and the results in the (hidden) win canvas.
	public static (GameObject level, RaceInfoUI info) RaceScene(bool online)
	{
		var car = Host.MakePrefab(new GameObject("Car"));
		car.AddComponent<Rigidbody>();
		car.AddComponent<EVP.VehicleController>();
		// Only the Chasis child has a collider, which is what PlayerChasis returns.
		new GameObject("Chasis", typeof(BoxCollider)) { tag = "Chasis" }.transform.SetParent(car.transform);
		MainMenuScene.Add<VehicleList>("VehicleList").playerCars = new[] { car };
		MainMenuScene.Add<AudioSource>("Music").gameObject.AddComponent<Soundtracks>();
		var win = MainMenuScene.Add<MenuHandlerGameplay>("Menu").gamewinCanvas;
		win.SetActive(false);
		// The results label sits in the win canvas, which stays hidden until the win.
		var info = new GameObject("RaceInfo", typeof(UnityEngine.UI.Text), typeof(RaceInfoUI)).GetComponent<RaceInfoUI>();
		info.transform.SetParent(win.transform);
		MainMenuScene.Fill(info);
		var gm = new GameObject("GameManagers").AddComponent<GameManager>();
		// Offline, this is a race against AI with multiplayer overridden; online, both flags stay
		// off.
		gm.isRace = gm.overrideMultiplayer = !online;
		new GameObject("TimeManager").AddComponent<TimeManager>();
		var level = new GameObject("Level 1", typeof(PositionManager));
		var cps = level.AddComponent<CheckpointManager>().checkpoints = new Transform[4];
		// Checkpoints at z = 0, 50, 100 and 150.
		for (int i = 0; i < 4; i++) (cps[i] = new GameObject("CP" + i).transform).position = new Vector3(0, 0, 50 * i);
		// Tagged so that Spot() finds it, and set as a trigger.
		new GameObject("Spot", typeof(ParkingSpot), typeof(BoxCollider)) { tag = "ParkingSpot" }.GetComponent<Collider>().isTrigger = true;
		MainMenuScene.Add<SimpleLevelManager>("Levels").levels = new[] { level };
		// Selects the level built above by its name.
		PlayerPrefs.SetString("SelectedLevelGameObjectName", "Level 1");
		new GameObject("SimulatorManager").AddComponent<SimulatorManager>();
		new GameObject("Spawner").AddComponent<SceneVehicleSpawner>();
		return (level, info);
	}

	public static SAICSmartAICar RaceAI(string name)
	{
		// Tagged "OpponentAI", with its own body and collider.
		return new GameObject(name, typeof(Rigidbody), typeof(BoxCollider), typeof(SAICSmartAICar), typeof(OpponentHandlerAI)) { tag = "OpponentAI" }.GetComponent<SAICSmartAICar>();
	}

	/// <summary>
	/// The first collider in the spawned player's tree, which is its "Chasis".
	/// </summary>
	public static Collider PlayerChasis() { return GameManager.I.playerObject.GetComponentInChildren<Collider>(); }

	/// <summary>
	/// Each scene has a single spot, found by its tag.
	/// </summary>
	public static Collider Spot() { return GameObject.FindWithTag("ParkingSpot").GetComponent<Collider>(); }

	// The online race scene: GPGSActions and MP_GameManager on one object, the remote car, controls at rest; silence ends it after 10 s, with a 5 s notice.
	public static MP_GameManager OnlineScene()
	{
		RaceScene(true);
		var go = new GameObject("MP", typeof(GPGSActions), typeof(SteeringWheel), typeof(GearBoxUI));
		var mp = go.AddComponent<MP_GameManager>();
		mp.sw = go.GetComponent<SteeringWheel>();
		mp.gearbox = go.GetComponent<GearBoxUI>();
		// Gas and brake are two separate controllers on the same object.
		mp.gas = go.AddComponent<RCCUIController>();
		mp.brake = go.AddComponent<RCCUIController>();
		mp.otherPlayerCar = new GameObject("Opponent", typeof(Rigidbody), typeof(EVP.VehicleMultiplayerInput), typeof(s_Waypoints_MP));
		mp.opController = mp.otherPlayerCar.GetComponent<s_Waypoints_MP>();
		mp.mpEnabled = true;
		mp.disconnectEndTime = 10;
		mp.disconnectNoticeTime = 5;
		MainMenuScene.Fill(mp);
		// The notice and the timer start hidden.
		mp.disconnectNotice.SetActive(false);
		mp.disconnectTimer.gameObject.SetActive(false);
		return mp;
	}

	/// <summary>
	/// Delivers the message as UTF-8 bytes from the peer "opponent".
	/// </summary>
	public static void Receive(string message) { RealTimeRoom.Receive("opponent", System.Text.Encoding.UTF8.GetBytes(message)); }
	// endless parking and slalom, highway run
	public static GameManager RoadBase()
	{
		MainMenuScene.Add<VehicleList>("VehicleList");
		MainMenuScene.Add<AudioSource>("Music").gameObject.AddComponent<Soundtracks>();
		MainMenuScene.Add<AdManager>("AdManager");
		var menu = MainMenuScene.Add<MenuHandlerGameplay>("Menu");
		// 441 samples at 4410 Hz make a 0.1 s coin sound.
		menu.coinsSFX = AudioClip.Create("coin", 441, 1, 4410, false);
		menu.gameoverCanvas.SetActive(false);
		menu.gamewinCanvas.SetActive(false);
		var m = new GameObject("GameManagers", typeof(SimulatorManager), typeof(TimeManager));
		m.AddComponent<SimpleLevelManager>().levels = new GameObject[0];
		// The player, tagged "Player", has a "Chasis" child on layer 9 and becomes the
		// GameManager's playerObject.
		var p = new GameObject("Player", typeof(Rigidbody), typeof(EVP.VehicleController));
		p.tag = "Player";
		var c = new GameObject("Chasis", typeof(BoxCollider));
		c.tag = "Chasis";
		c.layer = 9;
		c.transform.SetParent(p.transform);
		MainMenuScene.Fill(p.AddComponent<PlayerHandler>());
		var gm = m.AddComponent<GameManager>();
		gm.playerObject = p;
		return gm;
	}

	public static GameObject RoadTrigger(string name, params Type[] types)
	{
		var go = new GameObject(name, types);
		// Adds a trigger BoxCollider on top of the given components.
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	public static EndlessManager EndlessRound(bool pickups)
	{
		var e = RoadBase().gameObject.AddComponent<EndlessManager>();
		e.usePickups = pickups;
		e.timeManager = e.GetComponent<TimeManager>();
		e.availableSpots = new GameObject("Spots").transform;
		// Eight free spots under "Spots".
		for (int i = 0; i < 8; i++)
			new GameObject("Spot" + i).transform.SetParent(e.availableSpots);
		e.carPrefabs = new[] { Host.MakePrefab(new GameObject("Car")) };
		var goals = new GameObject("Goals").transform;
		// The spot and the clock pickup sit under "Goals", with the coin as a child of the clock.
		GameObject spot = RoadTrigger("ParkingSpot", typeof(ParkingSpot));
		spot.tag = "ParkingSpot";
		spot.transform.SetParent(goals);
		e.pickupObject = RoadTrigger("Clock", typeof(ClockPickup));
		e.pickupObject.transform.SetParent(goals);
		RoadTrigger("Coin", typeof(Coin)).transform.SetParent(e.pickupObject.transform);
		e.takenPointsLabel = new GameObject("Label", typeof(UnityEngine.UI.Text));
		return e;
	}

	public static HighwayManager HighwayRun()
	{
		// The road base plus voxel damage on the player (with exploder and volume), the highway
		// manager and a camera with WarpBoost.
		GameManager gm = RoadBase();
		GameObject p = gm.playerObject;
		var d = p.AddComponent<VoxelDamageManager>();
		d.isPlayer = true;
		MainMenuScene.Fill(d);
		new GameObject("Exploder", typeof(PicaVoxel.Exploder)).transform.SetParent(p.transform);
		new GameObject("Body", typeof(PicaVoxel.Volume)).transform.SetParent(p.transform);
		var h = gm.gameObject.AddComponent<HighwayManager>();
		MainMenuScene.Fill(h);
		h.slipperyAlert.SetActive(false);
		h.checkPoint = RoadTrigger("CheckPoint", typeof(CheckPoint)).transform;
		gm.vcc = new GameObject("Camera");
		MainMenuScene.Fill(gm.vcc.AddComponent<WarpBoost>());
		return h;
	}

	public static Collider RoadCar(int lane)
	{
		var car = new GameObject("Traffic", typeof(BoxCollider));
		car.tag = "OtherPlayerCar";
		// Tagged as another car, and placed in a lane through lineIndex.
		car.AddComponent<TrafficCarController>().lineIndex = lane;
		return car.GetComponent<Collider>();
	}

	// Traffic and tanks
	public static TankShell Shell(bool prefab)
	{
		var go = new GameObject("Shell");
		// When prefab is true, the object becomes a prefab before its components are added;
		// otherwise it is a live shell.
		if (prefab) Host.MakePrefab(go);
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>();
		go.AddComponent<TrailRenderer>();
		go.AddComponent<LineRenderer>();
		var s = go.AddComponent<TankShell>();
		// The impact particle starts hidden, as a child of the shell.
		s.impactParticle = new GameObject("Impact", typeof(ParticleSystem));
		s.impactParticle.SetActive(false);
		s.impactParticle.transform.SetParent(go.transform);
		return s;
	}

	public static TankUISetup TankControls()
	{
		new GameObject("VehicleList", typeof(VehicleList));
		var ui = MainMenuScene.Add<TankUISetup>("TankControls");
		// The controls get children "NitroUP" and a "LockTarget" button whose lock-on colour is
		// red.
		new GameObject("NitroUP").transform.SetParent(ui.transform);
		var l = new GameObject("LockTarget", typeof(UnityEngine.UI.Button), typeof(TankLockTarget));
		l.transform.SetParent(ui.transform);
		l.GetComponent<TankLockTarget>().lockOnColor = Color.red;
		return ui;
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
		// A single editor manager is shared by the tap actions and the click actions.
		var tap = MainMenuScene.Add<LeanTapActions>("Main Camera");
		(tap.vca = tap.gameObject.AddComponent<VoxelClickActions>()).vem = tap.vem = vem;
		tap.mainCam = tap.gameObject.AddComponent<Camera>();
		return tap;
	}

	/// <summary>
	/// The editor's car is a prefab with a voxel "Body" child, separate from the arena's
	/// VoxelCar(name, tag).
	/// </summary>
	static GameObject VoxelCar(string n)
	{
		var car = Host.MakePrefab(new GameObject(n));
		GameChild("Body", car.transform, true, typeof(PicaVoxel.Volume));
		return car;
	}
}
