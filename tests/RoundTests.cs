using UnityEngine;
using Xunit;

public class RoundTests : SceneTest
{
	[Fact]
	public void RoundStartsChosenLevelAndCarThenFailsWhenTheLevelTimeRunsOut()
	{
		MenuHandlerGameplay menu = Scenes.GameScene("Level 2", 1);
		LevelTime limit = GameObject.Find("Level 2").GetComponent<LevelTime>();
		limit.isEnabled = true;
		// A 2 s limit: still running at 1.5 s, failed at 2 s.
		limit.timeToComplete = 2f;
		Host.Frame();
		GameManager gm = GameManager.I;
		Assert.Null(GameObject.Find("Level 1"));
		Assert.Equal("Level 2", SimulatorManager.I.currentActiveLevel.name);
		Assert.Equal("Car1(Clone)", GameObject.FindGameObjectWithTag("Player").name);
		// The spawner stands at (5,0,5).
		Assert.Equal(new Vector3(5, 0, 5), gm.playerObject.transform.position);
		Assert.True(gm.inGame && gm.playerReady && gm.firedStartOnce);

		Host.Run(1.5f);
		Assert.InRange(TimeManager.I.timer, 1.4f, 1.6f);
		Assert.False(menu.gameoverCanvas.activeSelf);
		Host.Run(0.5f);
		Assert.False(gm.inGame);
		// The recorded time may be off by about a frame.
		Assert.InRange(gm.playerTime, 1.99f, 2.03f);
		Assert.True(menu.gameoverCanvas.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AStaleLevelNameLeavesNoLevelActiveAndNothingToCombine()
	{
		Scenes.GameScene("Level 9");
		SimulatorManager.I.staticCombine = true;
		// "Level 9" matches no level; with no active level, the static combine must still not
		// throw.
		SimulatorManager.I.currentActiveLevel = null;
		Host.Frame();
		Assert.False(GameObject.Find("Level 1") || GameObject.Find("Level 2"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WinShowsTheWinCanvasRevealingFourGroupsASecondApartAndEndsTheRoundOnce()
	{
		MenuHandlerGameplay menu = Scenes.GameScene("Level 1");
		Host.Run(1f);
		GameManager.I.EndGame("Win");
		// Only the first end counts, so the later "Fail" must not show the game-over canvas.
		GameManager.I.EndGame("Fail");
		Host.Frame();
		Assert.True(menu.gamewinCanvas.activeSelf);
		Assert.False(menu.gameoverCanvas.activeSelf);
		EndGameHelper end = menu.gamewinCanvas.GetComponent<EndGameHelper>();
		GameObject[][] groups = { end.stepOne, end.stepTwo, end.stepThree, end.buttons };
		// Each second one more group shows, in order, until all four are visible.
		for (int shown = 0; shown <= 4; shown++)
		{
			for (int g = 0; g < 4; g++) Assert.Equal(g < shown, groups[g][0].activeSelf);
			Host.Run(1f);
		}
		// The timer stopped at the win, so after the reveal it still equals the recorded time.
		Assert.Equal(GameManager.I.playerTime, TimeManager.I.timer);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DeathColliderRespawnsThePlayerStoppedAndHoldsRespawningForOneBroadcast()
	{
		Scenes.GameScene("Level 1");
		Host.Frame();
		GameObject player = GameManager.I.playerObject;
		player.transform.position = Vector3.down;
		Rigidbody body = player.GetComponent<Rigidbody>();
		body.velocity = Vector3.one;
		var death = new GameObject("Death", typeof(DeathCollider)).AddComponent<BoxCollider>();
		death.isTrigger = true;
		Host.BeginContact(player.GetComponentInChildren<BoxCollider>(), death);
		Assert.Equal(new Vector3(5, 0, 5), player.transform.position);
		Assert.Equal(Vector3.zero, body.velocity);
		Host.Run(0.1f);
		// The respawning flag is still set 0.1 s after the death and cleared by 0.2 s.
		Assert.True(GameManager.I.playerRespawning);
		Host.Run(0.1f);
		Assert.False(GameManager.I.playerRespawning);
		Host.Run(5f);
		// A death does not end the round.
		Assert.True(GameManager.I.inGame);
		Assert.Empty(Host.Exceptions);
	}
}
