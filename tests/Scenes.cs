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
	// Main menu
	// The start's build list plus a game scene "Car"; loads the menu.
	public static MenuHandlerMainMenu MainMenu()
	{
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
}
