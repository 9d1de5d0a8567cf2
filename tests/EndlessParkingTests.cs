/*
 * Checks the endless parking mode: spot filling, the goal spot, parking and clock pickups that add
 * time, failure on time-out, and a parking spot outside endless mode. Round builds a round with
 * Scenes.EndlessRound and fixes spawnChance at 100 and maxFreeSlots at 3 so the car count is
 * predictable. It then runs one frame so the setup takes effect before the asserts. Chasis finds
 * the collider the tests use for the player's body, and Cars counts the spots holding a child
 * whose name starts with "Car".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndlessParkingTests : SceneTest
{
	static Collider Chasis { get { return GameObject.Find("Chasis").GetComponent<Collider>(); } }
	static int Cars(EndlessManager e) { return e.spots.Count(s => s.Cast<Transform>().Any(t => t.name.StartsWith("Car"))); }

	EndlessManager Round(bool pickups)
	{
		EndlessManager e = Scenes.EndlessRound(pickups);
		e.spawnChance = 100;
		// Spawn chance 100 fills each spot that is not held free, and the three free slots leave
		// room for the goal and, with pickups, the clock.
		e.maxFreeSlots = 3;
		Host.Frame();
		return e;
	}

	[Fact]
	public void RoundFillsSpotsUpToFreeSlotsAndPutsTheGoalOnAFreeOne()
	{
		EndlessManager e = Round(false);
		Assert.Equal(60f, e.timeManager.timeToComplete);
		// The goal's spot holds exactly one child, the goal itself, so the goal went to a free
		// spot.
		Assert.Equal(5, Cars(e));
		Assert.Same(e.spots[e.lastParkingSpotIndex], e.parkingSpot.transform.parent);
		Assert.Equal(1, e.spots[e.lastParkingSpotIndex].childCount);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ParkingAddsTimeClearsCarsAndReshufflesKeepingUsedSpotEmpty()
	{
		EndlessManager e = Round(false);
		int used = e.lastParkingSpotIndex;
		Transform oldCar = e.spots[0].GetChild(0);
		// Parking adds 10 s to the 60 s limit, destroys the old cars and reshuffles. The spot just
		// used must stay empty, and the goal moves elsewhere and stays enabled.
		Host.BeginContact(Chasis, e.parkingSpot.GetComponent<Collider>());
		Host.Frame();
		Assert.True(e.takenPointsLabel.activeSelf);
		Assert.Equal("+10 sec added!", e.takenPointsLabel.GetComponent<Text>().text);
		Assert.Equal(70f, e.timeManager.timeToComplete);
		Assert.True(oldCar == null);
		Assert.Equal(0, e.spots[used].childCount);
		Assert.NotEqual(used, e.lastParkingSpotIndex);
		Assert.Same(e.spots[e.lastParkingSpotIndex], e.parkingSpot.transform.parent);
		Assert.True(e.parkingSpot.GetComponent<ParkingSpot>().enabled);
		// The "+10 sec added!" label is gone within 0.6 s.
		Host.Run(0.6f);
		Assert.False(e.takenPointsLabel.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ClockPickupAddsTimeAndMovesToAnotherFreeSpot()
	{
		EndlessManager e = Round(true);
		int used = e.lastParkingSpotIndex;
		Assert.Same(e.spots[used], e.pickupObject.transform.parent);
		// The pickup starts on the goal's spot. Right after contact it still has its coin child,
		// and the added time and the move to another free spot show only after the next frame.
		Host.BeginContact(Chasis, e.pickupObject.GetComponent<Collider>());
		Assert.NotNull(e.pickupObject.transform.Find("coin"));
		Host.Frame();
		Assert.Equal(70f, e.timeManager.timeToComplete);
		Assert.NotEqual(used, e.lastParkingSpotIndex);
		Assert.Same(e.spots[e.lastParkingSpotIndex], e.pickupObject.transform.parent);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RoundFailsWhenTheClockReachesTheLimit()
	{
		EndlessManager e = Scenes.EndlessRound(false);
		// The limit is set before any frame has run. The game-over canvas must appear between 0.9
		// and 1.1 s, and the round then leaves inGame.
		e.startingTime = 1;
		Host.Run(0.9f);
		GameObject over = MenuHandlerGameplay.Instance.gameoverCanvas;
		Assert.False(over.activeSelf);
		Host.Run(0.2f);
		Assert.True(over.activeSelf);
		Assert.False(ALRORIOSingleton<GameManager>.I.inGame);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OutsideEndlessOnlyThePlayersChassisWins()
	{
		Scenes.RoadBase();
		ParkingSpot spot = Scenes.RoadTrigger("ParkingSpot", typeof(ParkingSpot)).GetComponent<ParkingSpot>();
		// A second object tagged Chasis touches the spot first without opening the win canvas. The
		// player's chassis then opens it at once.
		GameObject other = Scenes.RoadTrigger("Chasis");
		other.tag = "Chasis";
		Host.Frame();
		Host.BeginContact(other.GetComponent<Collider>(), spot.GetComponent<Collider>());
		GameObject win = MenuHandlerGameplay.Instance.gamewinCanvas;
		Assert.False(win.activeSelf);
		Host.BeginContact(Chasis, spot.GetComponent<Collider>());
		Assert.True(win.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
