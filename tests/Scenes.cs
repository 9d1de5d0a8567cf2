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
	// race against AI, online race
	// A game scene on level "Level 1": four checkpoints 50 apart on z, the parking spot at the last, the player's car at the origin and the results in the (hidden) win canvas.
	public static (GameObject level, RaceInfoUI info) RaceScene(bool online)
	{
		var car = Host.MakePrefab(new GameObject("Car"));
		car.AddComponent<Rigidbody>();
		car.AddComponent<EVP.VehicleController>();
		new GameObject("Chasis", typeof(BoxCollider)) { tag = "Chasis" }.transform.SetParent(car.transform);
		MainMenuScene.Add<VehicleList>("VehicleList").playerCars = new[] { car };
		MainMenuScene.Add<AudioSource>("Music").gameObject.AddComponent<Soundtracks>();
		var win = MainMenuScene.Add<MenuHandlerGameplay>("Menu").gamewinCanvas;
		win.SetActive(false);
		var info = new GameObject("RaceInfo", typeof(UnityEngine.UI.Text), typeof(RaceInfoUI)).GetComponent<RaceInfoUI>();
		info.transform.SetParent(win.transform);
		MainMenuScene.Fill(info);
		var gm = new GameObject("GameManagers").AddComponent<GameManager>();
		gm.isRace = gm.overrideMultiplayer = !online;
		new GameObject("TimeManager").AddComponent<TimeManager>();
		var level = new GameObject("Level 1", typeof(PositionManager));
		var cps = level.AddComponent<CheckpointManager>().checkpoints = new Transform[4];
		for (int i = 0; i < 4; i++) (cps[i] = new GameObject("CP" + i).transform).position = new Vector3(0, 0, 50 * i);
		new GameObject("Spot", typeof(ParkingSpot), typeof(BoxCollider)) { tag = "ParkingSpot" }.GetComponent<Collider>().isTrigger = true;
		MainMenuScene.Add<SimpleLevelManager>("Levels").levels = new[] { level };
		PlayerPrefs.SetString("SelectedLevelGameObjectName", "Level 1");
		new GameObject("SimulatorManager").AddComponent<SimulatorManager>();
		new GameObject("Spawner").AddComponent<SceneVehicleSpawner>();
		return (level, info);
	}

	public static SAICSmartAICar RaceAI(string name)
	{
		return new GameObject(name, typeof(Rigidbody), typeof(BoxCollider), typeof(SAICSmartAICar), typeof(OpponentHandlerAI)) { tag = "OpponentAI" }.GetComponent<SAICSmartAICar>();
	}

	public static Collider PlayerChasis() { return GameManager.I.playerObject.GetComponentInChildren<Collider>(); }

	public static Collider Spot() { return GameObject.FindWithTag("ParkingSpot").GetComponent<Collider>(); }

	// The online race scene: GPGSActions and MP_GameManager on one object, the remote car, controls at rest; silence ends it after 10 s, with a 5 s notice.
	public static MP_GameManager OnlineScene()
	{
		RaceScene(true);
		var go = new GameObject("MP", typeof(GPGSActions), typeof(SteeringWheel), typeof(GearBoxUI));
		var mp = go.AddComponent<MP_GameManager>();
		mp.sw = go.GetComponent<SteeringWheel>();
		mp.gearbox = go.GetComponent<GearBoxUI>();
		mp.gas = go.AddComponent<RCCUIController>();
		mp.brake = go.AddComponent<RCCUIController>();
		mp.otherPlayerCar = new GameObject("Opponent", typeof(Rigidbody), typeof(EVP.VehicleMultiplayerInput), typeof(s_Waypoints_MP));
		mp.opController = mp.otherPlayerCar.GetComponent<s_Waypoints_MP>();
		mp.mpEnabled = true;
		mp.disconnectEndTime = 10;
		mp.disconnectNoticeTime = 5;
		MainMenuScene.Fill(mp);
		mp.disconnectNotice.SetActive(false);
		mp.disconnectTimer.gameObject.SetActive(false);
		return mp;
	}

	public static void Receive(string message) { RealTimeRoom.Receive("opponent", System.Text.Encoding.UTF8.GetBytes(message)); }
}
