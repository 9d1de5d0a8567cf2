using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
	[Fact]
	public void OpponentAimsAtCheckpointOneAfterAWaitThenMovesOnOneAtATimeToTheLast()
	{
		var cps = Scenes.RaceScene(false).level.GetComponent<CheckpointManager>().checkpoints;
		var ai = Scenes.RaceAI("AI 1");
		Host.Run(0.3f);
		// After 0.3 s the opponent has no target yet; one frame later it has one.
		Assert.Null(ai.waypoint);
		Host.Frame();
		ai.transform.position = cps[2].position;
		Host.Frame();
		// Even standing at the third checkpoint, it first aims at checkpoint one.
		Assert.Same(cps[1], ai.waypoint);
		// Reaching each target moves it on by one, and at the last it stays.
		foreach (int i in new[] { 2, 3, 3 })
		{
			ai.transform.position = ai.waypoint.position;
			Host.Frame();
			Assert.Same(cps[i], ai.waypoint);
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FinishersTakeTheFirstFreeSlotsAndAPlayerBehindLoses()
	{
		var (level, info) = Scenes.RaceScene(false);
		var ai = Scenes.RaceAI("AI 1");
		Scenes.RaceAI("AI 2");
		// The opponent finishes at 61.5 s, read as 01:01; the player finishes a second later, at
		// 01:02.
		Host.Run(61.5f);
		Host.BeginContact(ai.GetComponent<Collider>(), Scenes.Spot());
		Host.Run(1);
		Host.BeginContact(Scenes.PlayerChasis(), Scenes.Spot());
		// A second contact with the spot must not list the player twice.
		Host.BeginContact(Scenes.PlayerChasis(), Scenes.Spot());
		Host.Frame();
		var pm = level.GetComponent<PositionManager>();
		Assert.True(ai.brakeOnEnd);
		// The opponent that never finished keeps "NaN" and 00:00 and is shown as "Opponent 3".
		Assert.Equal(new[] { "AI 1", "Player", "NaN" }, pm.names);
		Assert.Equal(new[] { "01:01", "01:02", "00:00" }, pm.times);
		Assert.Equal(1, pm.opponentsFinished);
		Assert.Equal("1. AI 1 \t\t01:01\n\r2. Player \t\t\t\t\t01:02\n\r3. Opponent 3 \t\t00:00\n\r", info.GetComponent<Text>().text);
		Assert.Equal("You lost. Better luck next time :(", info.unlockedYeah.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PlayerFirstWinsAndSeesTheUnlockLabel()
	{
		var info = Scenes.RaceScene(false).info;
		Scenes.RaceAI("AI 1");
		// Set and hidden beforehand, so the win has to show the label without rewriting it.
		info.unlockedYeah.text = "Unlocked";
		info.unlockedYeah.gameObject.SetActive(false);
		Host.Frame();
		Host.BeginContact(Scenes.PlayerChasis(), Scenes.Spot());
		Host.Frame();
		Assert.True(MenuHandlerGameplay.Instance.gamewinCanvas.activeSelf);
		Assert.False(GameManager.I.inGame);
		Assert.Equal("1. Player \t\t\t\t\t00:00\n\r2. Opponent 2 \t\t00:00\n\r", info.GetComponent<Text>().text);
		Assert.True(info.unlockedYeah.gameObject.activeSelf);
		Assert.Equal("Unlocked", info.unlockedYeah.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OutsideARaceResultsShowTheTimesOrTheSpeedParkingStars()
	{
		var gm = new GameObject("GM").AddComponent<GameManager>();
		new GameObject("TM").AddComponent<TimeManager>().timer = 125.7f;
		gm.playerTime = 12.5f;
		gm.opponentTime = 20;
		gm.newStarsForThisLevel = 3;
		Assert.Equal("Your time: 12.50 sec\nOpponent time: 20.00 sec", Info());
		gm.overrideMultiplayer = true;
		Assert.Equal("Your time: 12.50 sec", Info());
		gm.isSpeedParking = true;
		// 125.7 s is shown in whole minutes and seconds, 02:05.
		Assert.Equal("Time played: 02:05\n\nYou got 3 stars.", Info());
	}

	static string Info()
	{
		// A new label each call, so it is filled from the flags as they stand now.
		var text = new GameObject("Info", typeof(Text), typeof(RaceInfoUI)).GetComponent<Text>();
		Host.Frame();
		return text.text;
	}
}
