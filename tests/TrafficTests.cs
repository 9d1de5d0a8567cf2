/*
 * Checks the traffic pieces on the simulated host: a waypoint spawner feeding cars that the
 * manager drives along a route, a traffic light cycling its lights and its stop collider's tag,
 * and road triggers whose verdicts are read from console text captured by Log.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TrafficTests : SceneTest
{
	/// <summary>
	/// Runs the action with console output redirected and returns the text it wrote.
	/// </summary>
	static string Log(Action a)
	{
		TextWriter o = Console.Out, w = new StringWriter();
		Console.SetOut(w);
		a();
		Console.SetOut(o);
		return w.ToString();
	}

	[Fact]
	public void SpawnerAddsRoutedCarsInARoundAndTheManagerDrivesThemToTheirEnd()
	{
		var gm = new GameObject("GM").AddComponent<GameManager>();
		Transform parent = new GameObject("TrafficParent").transform, route = new GameObject("Route").transform;
		// Two waypoints, W1 at z = 10 and W2 at z = 20, become the route's children in that order.
		for (int i = 1; i < 3; i++)
		{
			var w = new GameObject("W" + i).transform;
			w.SetParent(route);
			w.position = new Vector3(0, 0, 10 * i);
		}
		var car = Host.MakePrefab(new GameObject("Car"));
		car.AddComponent<s_Waypoints>();
		var sp = new GameObject("Spawner").AddComponent<WaypointCarSpawner>();
		sp.startingDelay = sp.spawnDelay = sp.maxCars = 1;
		sp.maxSpeed = 10;
		sp.waypoints = route.gameObject;
		sp.spawnPoint = sp.transform;
		sp.waypointCars = new[] { car };
		new GameObject("WM", typeof(WaypointManager));
		// While the GameManager has no player object, nothing spawns within 1.5 s, even though
		// both delays are 1.
		Host.Run(1.5f);
		Assert.Equal(0, parent.childCount);
		gm.playerObject = new GameObject("Player");
		Host.Run(4);
		// Spawned cars are expected under the object named TrafficParent. Each gets the route's
		// waypoints, the first one as its current target, and the spawner's maxSpeed as its limit.
		var s = parent.GetChild(0).GetComponent<s_Waypoints>();
		Assert.Equal(new[] { route.GetChild(0), route.GetChild(1) }, s.waypoints);
		Assert.True(s.waypoint == route.GetChild(0) && s.destroyAtEnd && s.speedLimit == 10 && s.parentSpawner == sp.transform);
		Assert.Equal(1, parent.childCount);
		Assert.Equal(Vector3.zero, s.transform.position);
		// One second after appearing at the origin the car is about 5 units along z. Two seconds
		// later it has been destroyed at the route's end, and with maxCars 1 a new car stands at
		// the origin.
		Host.Run(1);
		Assert.Equal(5f, s.transform.position.z, 0);
		Host.Run(2);
		Assert.True(s == null);
		Assert.Equal(Vector3.zero, parent.GetChild(0).position);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TrafficLightCyclesLightsAndStopTagAndRedLightPassLogsPenalty()
	{
		var tl = new GameObject("TrafficLight").AddComponent<TrafficLight>();
		tl.lights = new[] { new GameObject("L0"), new GameObject("L1"), new GameObject("L2") };
		// Pauses of 2, 1 and 3 give phases over [0,2), [2,3) and [3,6) seconds before wrapping, so
		// the checks at 2.5, 3.5 and 6.5 s land in phases 1, 2 and 0.
		tl.pauses = new[] { 2, 1, 3 };
		tl.stopCollider = new GameObject("Stop", typeof(BoxCollider), typeof(SemaphoreTriggerCollider));
		var stop = tl.stopCollider.GetComponent<Collider>();
		stop.isTrigger = true;
		var chassis = new GameObject("C", typeof(BoxCollider)) { tag = "Chasis" }.GetComponent<Collider>();
		void Check(string tag, int hidden)
		{
			Assert.Equal(tag, stop.tag);
			for (int i = 0; i < 3; i++) Assert.Equal(i != hidden, tl.lights[i].activeSelf);
			// A Penalty line must be logged exactly when the stop collider is tagged STOP.
			Assert.Equal(tag.EndsWith("STOP"), Log(() => Host.BeginContact(chassis, stop)).Contains("Penalty"));
		}
		Host.Frame();
		Check("SemaphoreColliderGO", 0);
		Host.Run(2.5f);
		Check("SemaphoreColliderSTOP", 1);
		Host.Run(1);
		Check("SemaphoreColliderSTOP", 2);
		Host.Run(3);
		Check("SemaphoreColliderGO", 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RoadTriggersBlockSwitchingAndLogSpeedTurnAndDirection()
	{
		var player = new GameObject("Player", typeof(Rigidbody), typeof(CarTurnHandler)) { tag = "Player" };
		var chassis = new GameObject("Chassis", typeof(BoxCollider)) { tag = "Chasis" }.GetComponent<Collider>();
		chassis.transform.SetParent(player.transform);
		Collider Trigger<T>() where T : Component
		{
			var c = new GameObject(typeof(T).Name, typeof(BoxCollider), typeof(T)).GetComponent<Collider>();
			c.isTrigger = true;
			return c;
		}
		string Stay(Collider t, float speed)
		{
			player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
			return Log(() => Host.StayContact(chassis, t));
		}
		var cross = Trigger<CrossRoadTrigger>();
		var go = new GameObject("Go", typeof(BoxCollider)) { tag = "SemaphoreColliderGO" }.GetComponent<Collider>();
		Host.Frame();
		var cr = cross.GetComponent<CrossRoadTrigger>();
		// A GO-tagged collider entering leaves switching allowed; the chassis entering blocks it
		// until the chassis leaves.
		Host.BeginContact(go, cross);
		Assert.True(cr.canSwitch);
		Host.BeginContact(chassis, cross);
		Assert.False(cr.canSwitch);
		Host.EndContact(chassis, cross);
		Assert.True(cr.canSwitch);

		var limit = Trigger<SpeedLimitTrigger>();
		limit.GetComponent<SpeedLimitTrigger>().SpeedLimit = 50;
		// The logged speeds are the z speed times 3.6: 15 m/s gives 54, over the limit of 50, and
		// 10 m/s gives 36.
		Assert.Contains("Overspeeding: 54", Stay(limit, 15));
		Assert.Contains("Speed limit OK: 36", Stay(limit, 10));
		var turn = Trigger<TurnTrigger>();
		turn.GetComponent<TurnTrigger>().turnDirection = TurnTrigger.TurnDirections.Right;
		player.GetComponent<CarTurnHandler>().turnState = CarTurnHandler.TurnStates.Right;
		// The speed is 0 here, so only the handler's turn state decides whether the turn is
		// correct.
		Assert.Contains("Correct turn: Right", Stay(turn, 0));
		player.GetComponent<CarTurnHandler>().turnState = CarTurnHandler.TurnStates.Off;
		Assert.Contains("Incorrect turn: Off", Stay(turn, 0));
		Assert.Contains("Wrong Direction!!!", Stay(Trigger<WrongDirectionTrigger>(), 0));
		Assert.Empty(Host.Exceptions);
	}
}
