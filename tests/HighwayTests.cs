/*
 * Covers the highway run: end-of-run scores, near misses, checkpoints, oil, boost pads, the boost
 * meter and nitro, and a run ended by health. The helpers reach the game manager's player and the
 * game-over canvas. EndScreen adds an object carrying Text and the given component under that
 * canvas and wires it through MainMenuScene.Fill, so the end texts can be read back.
 * Scenes.RoadTrigger and Scenes.RoadCar add the objects the contacts need, and Col finds colliders
 * by name, including Chasis and Detector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class HighwayTests : SceneTest
{
	static Collider Col(string name) { return GameObject.Find(name).GetComponent<Collider>(); }
	static GameManager GM { get { return ALRORIOSingleton<GameManager>.I; } }
	static GameObject Player { get { return GM.playerObject; } }
	static GameObject Over { get { return MenuHandlerGameplay.Instance.gameoverCanvas; } }

	static T EndScreen<T>(string name) where T : Component
	{
		var go = new GameObject(name, typeof(Text));
		go.transform.SetParent(Over.transform);
		T c = go.AddComponent<T>();
		MainMenuScene.Fill(c);
		return c;
	}

	[Fact]
	public void RunScoresAddUpOnTheEndScreensWithANewHighScore()
	{
		// With 100 stored as the best, moving the player to z 120.7 scores $120 for distance, the
		// coin adds $50 and one near miss adds $10. The total is 120 + 50 + 10 = 180, which beats
		// 100, so the alert shows and 180 is stored.
		PlayerPrefs.SetInt("BestRoundCash", 100);
		Scenes.HighwayRun();
		Text scores = EndScreen<CarsCrashedUI>("Scores").GetComponent<Text>();
		HighScoreInfo best = EndScreen<HighScoreInfo>("Best");
		var coin = Scenes.RoadTrigger("Coin", typeof(MeshRenderer), typeof(PowerUpVoxel)).GetComponent<PowerUpVoxel>();
		coin.isCoin = true;
		coin.coinValue = 50;
		Collider car = Scenes.RoadCar(2), chasis = Col("Chasis");
		// A total HP of 100 lets this one crash end the run, and the end screens are read 4.2 s
		// after it.
		Player.GetComponent<VoxelDamageManager>().totalHP = 100;
		Host.Frame();
		Player.transform.position = new Vector3(0, 0, 120.7f);
		Host.Frame();
		Host.BeginContact(chasis, Col("Coin"));
		Host.BeginContact(Col("Detector"), car);
		Host.Run(1);
		// The crash comes a full second after the near miss, so the $10 still counts, unlike the
		// crash one frame later in the next test.
		Host.BeginContact(chasis, car);
		Host.Run(4.2f);
		Assert.Equal("Distance score: $120\n\rCoins score: $50\n\rNear miss score: $10", scores.text);
		Assert.Equal("TOTAL: $180", best.GetComponent<Text>().text);
		Assert.True(best.highScoreAlert.gameObject.activeSelf);
		Assert.Equal(180, PlayerPrefs.GetInt("BestRoundCash"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NearMissCountsUnlessACrashFollowsAndLanes0To1DoubleInType1()
	{
		// In game type 1 the car made with 1 counts 20 within 0.1 s, double the 10 the car made
		// with 2 gives.
		PlayerPrefs.SetInt("_GameType", 1);
		HighwayManager h = Scenes.HighwayRun();
		Collider fast = Scenes.RoadCar(1), slow = Scenes.RoadCar(2);
		Host.Frame();
		Host.BeginContact(Col("Detector"), fast);
		Host.Run(0.1f);
		Assert.Equal(20, h.nearMissScore);
		// The slow car's first pass leaves the score at 20 after 0.6 s, and its second pass brings
		// it to 30 after another 0.7 s.
		Host.BeginContact(Col("Detector"), slow);
		Host.Run(0.6f);
		Assert.Equal(20, h.nearMissScore);
		Host.BeginContact(Col("Detector"), slow);
		Host.Run(0.7f);
		Assert.Equal(30, h.nearMissScore);
		// A pass followed by a crash on the next frame adds nothing, so the score stays 30.
		Host.BeginContact(Col("Detector"), fast);
		Host.Frame();
		Host.BeginContact(Col("Chasis"), fast);
		Host.Run(1);
		Assert.Equal(30, h.nearMissScore);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CheckpointEntryPlaysTheSoundAndMovesItOncePer3Seconds()
	{
		HighwayManager h = Scenes.HighwayRun();
		Host.Frame();
		// The chassis entry moves the checkpoint from its start to z 500, and the Detector entry
		// right after does not move it again.
		Host.BeginContact(Col("Chasis"), Col("CheckPoint"));
		Host.BeginContact(Col("Detector"), Col("CheckPoint"));
		Assert.Equal(500f, h.checkPoint.position.z);
		Assert.Equal(2, h.checkPoint.childCount);
		Host.Run(3);
		Host.BeginContact(Col("Chasis"), Col("CheckPoint"));
		Assert.Equal(1000f, h.checkPoint.position.z);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OilSlipsAndSpinsThePlayerThenRestoresDefaultFrictionAndAlert()
	{
		HighwayManager h = Scenes.HighwayRun();
		// 0.8 is the friction to restore later. A Detector contact leaves friction at 1.
		h.defaultTireFric = 0.8f;
		Scenes.RoadTrigger("Oil", typeof(Oil));
		Scenes.RoadTrigger("Oil2", typeof(Oil));
		var vc = Player.GetComponent<EVP.VehicleController>();
		var ph = Player.GetComponent<PlayerHandler>();
		Host.Frame();
		Host.BeginContact(Col("Detector"), Col("Oil"));
		Assert.Equal(1f, vc.tireFriction);
		// Chassis contact with two slicks in a row gives 0.25, not a lower value. It also raises
		// the alert, marks the player as sliding and spins the body at 30 about y, of either sign.
		// 3 s later friction is back at 0.8 and the alert and sliding are off.
		Host.BeginContact(Col("Chasis"), Col("Oil"));
		Host.BeginContact(Col("Chasis"), Col("Oil2"));
		Assert.Equal(0.25f, vc.tireFriction);
		Assert.True(h.slipperyAlert.activeSelf);
		Assert.True(ph.playerSliding);
		Assert.Equal(30f, Mathf.Abs(Player.GetComponent<Rigidbody>().angularVelocity.y));
		Host.Run(3);
		Assert.Equal(0.8f, vc.tireFriction);
		Assert.False(h.slipperyAlert.activeSelf);
		Assert.False(ph.playerSliding);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoostPadSlowsTimeAndHoldsNitroAndBoostFor2ScaledSeconds()
	{
		Scenes.HighwayRun();
		// The pad sets the Nitro axis to 1, the time scale to 0.667 and turns on the warp effect.
		Scenes.RoadTrigger("Pad", typeof(BoostPlatform));
		var ph = Player.GetComponent<PlayerHandler>();
		GameObject warp = GM.vcc.GetComponent<WarpBoost>().warpParticle;
		Host.Frame();
		Host.BeginContact(Col("Chasis"), Col("Pad"));
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Nitro"));
		Assert.Equal(0.667f, Time.timeScale);
		Assert.True(warp.activeSelf);
		// Run's 2.9 and 3.1 s bracket the 2 scaled seconds at scale 0.667: 2.9 × 0.667 ≈ 1.93 and
		// 3.1 × 0.667 ≈ 2.07. The boost is held at 100 before that and everything is undone after.
		Host.Run(2.9f);
		Assert.Equal(100f, ph.currentBoost);
		Host.Run(0.2f);
		Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Nitro"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(warp.activeSelf);
		// Once the pad's effect has ended, a boost of 0 stays 0 over a frame, so nothing refills
		// it any more.
		ph.currentBoost = 0;
		Host.Frame();
		Assert.Equal(0f, ph.currentBoost);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoostMeterFollowsBoostAndNitroWorksOnlyInARound()
	{
		Scenes.HighwayRun();
		var ph = Player.GetComponent<PlayerHandler>();
		// The meter's value follows the player's boost. At 50 the fill turns gray, and at 60 it
		// returns to its starting colour.
		ph.currentBoost = 80;
		var meter = new GameObject("Meter", typeof(Slider), typeof(BoostMeter)).GetComponent<Slider>();
		meter.fillRect = new GameObject("Fill", typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>();
		Image fill = meter.fillRect.GetComponent<Image>();
		Color main = fill.color;
		var nitro = new GameObject("Nitro").AddComponent<NitroUp>();
		Host.Run(0.8f);
		Assert.Equal(80f, meter.value);
		ph.currentBoost = 50;
		Host.Frame();
		Assert.Equal(50f, meter.value);
		Assert.Equal(Color.gray, fill.color);
		// Super boost spends all of the 50 boost as a forward speed of 50 on z and shows the boost
		// particles.
		nitro.DoSuperBoost();
		Assert.Equal(50f, Player.GetComponent<Rigidbody>().velocity.z);
		Assert.Equal(0f, ph.currentBoost);
		Assert.True(ph.boostParticles.activeSelf);
		ph.currentBoost = 60;
		Host.Frame();
		Assert.Equal(main, fill.color);
		// After the round ends, super boost leaves a boost of 60 untouched.
		GM.EndGame("Fail");
		nitro.DoSuperBoost();
		Assert.Equal(60f, ph.currentBoost);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ForwardTravelCountsUpgradedHPEndsRunLowTotalKeepsBest()
	{
		// With ResistValue_0 at 50, a health report of 1000 keeps the run going and 50 ends it.
		PlayerPrefs.SetFloat("ResistValue_0", 50);
		PlayerPrefs.SetInt("BestRoundCash", 500);
		HighwayManager h = Scenes.HighwayRun();
		HighScoreInfo best = EndScreen<HighScoreInfo>("Best");
		Host.Frame();
		Player.transform.position = new Vector3(0, 0, -10);
		Host.Frame();
		// The player went back from z 0 to -10. A distance of 0 afterwards shows that backward
		// travel scores nothing.
		h.SendMessage("UpdatePlayerHealthHighway", 1000);
		Assert.True(GM.inGame);
		h.SendMessage("UpdatePlayerHealthHighway", 50);
		Assert.False(GM.inGame);
		// The game-over canvas appears between 2.9 and 3.1 s after the end. The total of $0 is
		// below the stored 500, so no alert shows and the best is kept.
		Player.transform.position = Vector3.zero;
		Host.Run(2.9f);
		Assert.Equal(0f, h.distancePassed);
		Assert.False(Over.activeSelf);
		Host.Run(0.2f);
		Assert.Equal("TOTAL: $0\n\rBest so far: $500", best.GetComponent<Text>().text);
		Assert.False(best.highScoreAlert.gameObject.activeSelf);
		Assert.Equal(500, PlayerPrefs.GetInt("BestRoundCash"));
		Assert.Empty(Host.Exceptions);
	}
}
