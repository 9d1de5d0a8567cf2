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
}
