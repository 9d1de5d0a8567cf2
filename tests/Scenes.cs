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
}
