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
	// Traffic and tanks
	public static TankShell Shell(bool prefab)
	{
		var go = new GameObject("Shell");
		if (prefab) Host.MakePrefab(go);
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>();
		go.AddComponent<TrailRenderer>();
		go.AddComponent<LineRenderer>();
		var s = go.AddComponent<TankShell>();
		s.impactParticle = new GameObject("Impact", typeof(ParticleSystem));
		s.impactParticle.SetActive(false);
		s.impactParticle.transform.SetParent(go.transform);
		return s;
	}

	public static TankUISetup TankControls()
	{
		new GameObject("VehicleList", typeof(VehicleList));
		var ui = MainMenuScene.Add<TankUISetup>("TankControls");
		new GameObject("NitroUP").transform.SetParent(ui.transform);
		var l = new GameObject("LockTarget", typeof(UnityEngine.UI.Button), typeof(TankLockTarget));
		l.transform.SetParent(ui.transform);
		l.GetComponent<TankLockTarget>().lockOnColor = Color.red;
		return ui;
	}
}
