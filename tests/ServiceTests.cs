/*
 * Checks the leaderboard and share service end to end: sign-in state, submitted scores read back
 * from the console log, the order in which board screens were opened, and the URL passed on for
 * sharing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : SceneTest
{
	static GPGSActions Service()
	{
		var service = MainMenuScene.Add<GPGSActions>("GPGSActions");
		// SubmitLeaderboardScore takes no board id, so the test expects it to post to this default
		// board, which is read back below as "board: local 120".
		service.lead_ID = "board";
		return service;
	}

	[Fact]
	public void SignInGoesThroughTheServiceAndIsSignedInFollowsIt()
	{
		var service = Service();
		Assert.False(service.IsSignedIn());
		service.AuthUser();
		Assert.True(Social.localUser.authenticated && service.IsSignedIn());
	}

	[Fact]
	public void SubmittedScoresReachTheirBoardsAndTheBoardUIOpens()
	{
		var service = Service();
		service.AuthUser();
		service.SubmitLeaderboardScore(120);
		service.SubmitScoreForLeaderboard("endless", 300);
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		service.LoadScoresForLeaderboard("board");
		service.LoadScoresForLeaderboard("endless");
		Console.SetOut(console);
		Assert.Contains("board: local 120", log.ToString());
		Assert.Contains("endless: local 300", log.ToString());
		service.ShowLeaderboard("board");
		service.ShowLeaderboards();
		service.gameObject.AddComponent<MP_GameManager>().ShowLeaderboardForEndless("endless");
		// ShowLeaderboards is expected to record an empty id, between the two single-board calls.
		Assert.Equal(new[] { "board", "", "endless" }, Social.LeaderboardUIShown);
	}

	[Fact]
	public void ShareHandsTheUrlToTheShareSheet()
	{
		Service().ShowShare("https://example.org/race");
		Assert.Equal("https://example.org/race", ShareSheet.shared.Last());
	}
}
