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
	// Voxel arena: managers, player (400 HP) at the origin, 8 opponents (200 HP), pool of 4, points at x = 10, 20...
	public static VoxelArenaManager VoxelArena()
	{
		var list = new GameObject("VehicleList").AddComponent<VehicleList>();
		list.playerCars = new[] { VoxelCar("Car", "Player") };
		list.opponentCars = new GameObject[8];
		for (int i = 0; i < 8; i++) list.opponentCars[i] = VoxelCar("Opp" + i, "OtherPlayerCar");
		new GameObject("Music", typeof(AudioSource), typeof(Soundtracks));
		var menu = MainMenuScene.Add<MenuHandlerGameplay>("Menu");
		menu.blastSFX = menu.coinsSFX = menu.batterySFX = AudioClip.Create("sfx", 1, 1, 10, false);
		var m = new GameObject("GameManagers", typeof(GameManager), typeof(TimeManager), typeof(AdManager), typeof(SimulatorManager), typeof(HighwayManager), typeof(WeaponPowerUpManager));
		m.AddComponent<SimpleLevelManager>().levels = new GameObject[0];
		var pu = m.AddComponent<PowerUpManagerVoxel>();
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
		war.maxWarPickups = 3;
		war.weaponPickup = Host.MakePrefab(new GameObject("Weapon", typeof(WeaponPickup)));
		war.weaponPickup.AddComponent<BoxCollider>().isTrigger = true;
		var vam = m.AddComponent<VoxelArenaManager>();
		MainMenuScene.Fill(vam);
		vam.redTextLabel.AddComponent<UnityEngine.UI.Text>();
		vam.greenTextLabel.AddComponent<UnityEngine.UI.Text>();
		vam.minimap = m.AddComponent<MiniMap>();
		vam.spawnPositionsParent = VoxelPoints("Spawn", 3);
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
		vdm.totalHP = vdm.isPlayer ? 400 : 200;
		MainMenuScene.Fill(vdm);
		VoxelChild(car, "Exploder").AddComponent<PicaVoxel.Exploder>();
		vdm.voxelVolume = VoxelChild(car, "Volume").AddComponent<PicaVoxel.Volume>();
		GameObject body = VoxelChild(car, "Chasis");
		body.tag = "Chasis";
		body.layer = 9;
		body.AddComponent<BoxCollider>();
		GameObject place = VoxelChild(car, "WeaponPlace");
		for (int i = 0; i < 2; i++) VoxelChild(place, "Gun" + i).SetActive(false);
		place.AddComponent<VehicleWeaponManager>();
		if (vdm.isPlayer) MainMenuScene.Fill(car.AddComponent<PlayerHandler>());
		else
		{
			car.AddComponent<SAICSmartAICar>();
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
		p.giveBoost = name == "Boost";
		p.giveHealth = name == "Health";
		p.explode = name == "Bomb";
		p.isCoin = name == "Coin";
		p.power = p.radius = 5;
		MainMenuScene.Fill(p);
		return go;
	}

	static Transform VoxelPoints(string name, int n)
	{
		Transform parent = new GameObject(name).transform;
		for (int i = 0; i < n; i++) VoxelChild(parent.gameObject, name + i).transform.position = Vector3.right * (10 * i + 10);
		return parent;
	}

	static GameObject VoxelChild(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}
}
