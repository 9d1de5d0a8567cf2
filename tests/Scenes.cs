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
	// endless parking and slalom, highway run
	public static GameManager RoadBase()
	{
		MainMenuScene.Add<VehicleList>("VehicleList");
		MainMenuScene.Add<AudioSource>("Music").gameObject.AddComponent<Soundtracks>();
		MainMenuScene.Add<AdManager>("AdManager");
		var menu = MainMenuScene.Add<MenuHandlerGameplay>("Menu");
		menu.coinsSFX = AudioClip.Create("coin", 441, 1, 4410, false);
		menu.gameoverCanvas.SetActive(false);
		menu.gamewinCanvas.SetActive(false);
		var m = new GameObject("GameManagers", typeof(SimulatorManager), typeof(TimeManager));
		m.AddComponent<SimpleLevelManager>().levels = new GameObject[0];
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
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	public static EndlessManager EndlessRound(bool pickups)
	{
		var e = RoadBase().gameObject.AddComponent<EndlessManager>();
		e.usePickups = pickups;
		e.timeManager = e.GetComponent<TimeManager>();
		e.availableSpots = new GameObject("Spots").transform;
		for (int i = 0; i < 8; i++)
			new GameObject("Spot" + i).transform.SetParent(e.availableSpots);
		e.carPrefabs = new[] { Host.MakePrefab(new GameObject("Car")) };
		var goals = new GameObject("Goals").transform;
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
		car.AddComponent<TrafficCarController>().lineIndex = lane;
		return car.GetComponent<Collider>();
	}
}
