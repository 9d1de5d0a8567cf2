/*
 * Runs the voxel arena scene on the simulated host: opponent waves from a pool of four, voxel
 * damage from collisions with scoring and crushing, player health and the death path, each kind of
 * pickup and its cap, war-mode weapons, and falling off the map. The static helpers fetch the
 * player, a car's Chasis collider and pickups, fake a wall hit at a given z offset from a car, and
 * count inactive voxels or occupied spawn points.
 */
using System.Linq;
using PicaVoxel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VoxelArenaTests : SceneTest
{
	static VoxelDamageManager Player() => ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<VoxelDamageManager>();
	static Collider Body(Component car) => car.transform.FindChild("Chasis").GetComponent<Collider>();
	/// <summary>
	/// The contact point is placed z units ahead of the car's position, so a test can aim a hit at
	/// the front, centre or rear.
	/// </summary>
	static void Hit(Component car, float z) => Host.BeginContact(Body(car), new GameObject("Wall", typeof(BoxCollider)).GetComponent<Collider>(), Vector3.zero, car.transform.position + Vector3.forward * z);
	static Collider Pick(Transform points) => points.GetComponentInChildren<PowerUpVoxel>().GetComponent<Collider>();
	static int Lost(Component car) => car.GetComponentInChildren<Volume>().Voxels.Count(v => v.State == VoxelState.Inactive);
	static int Taken(Transform points) => points.Cast<Transform>().Count(t => t.childCount > 0);

	[Fact]
	public void WavesActivatePooledOpponentsOnSpawnPointsAtTheStoredDelayUpToTheStoredCap()
	{
		PlayerPrefs.SetInt("_spawnDelayCar", 2);
		PlayerPrefs.SetInt("_maxOpponentsCar", 2);
		var vam = Scenes.VoxelArena();
		// With a stored delay of 2, the first opponent appears between 4.9 and 5.1 s and the
		// second by 7.1 s; four more seconds leave the count at the cap of two.
		Host.Run(4.9f);
		Assert.Equal(0, vam.currentOpponentCount);
		Host.Run(0.2f);
		Transform opp = vam.activeAiTransforms[0];
		Assert.Contains(opp.position, vam.spawnPositions.Select(t => t.position));
		Assert.Equal(new[] { opp.gameObject }, vam.minimap.blips);
		Assert.Equal("Opponent ready!", vam.greenTextLabel.GetComponent<Text>().text);
		Host.Run(2f);
		Assert.Equal(2, vam.activeAiTransforms.Length);
		Host.Run(4f);
		Assert.Equal(2, vam.minimap.blips.Count);
		Assert.All(vam.allAiTransforms, t => Assert.Matches("^Opp[0-3]", t.name));
		// Two opponents touching each other are expected to lose no voxels.
		Host.BeginContact(Body(opp), Body(vam.activeAiTransforms[1]));
		Assert.Equal(0, Lost(opp) + Lost(vam.activeAiTransforms[1]));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CollisionsExplodeVoxelsCountChunksOnBothCarsScoreAndCrushTheOpponentBackIntoThePool()
	{
		PlayerPrefs.SetInt("_spawnDelayCar", 100);
		var vam = Scenes.VoxelArena();
		Host.Run(6.1f);
		var opp = vam.activeAiTransforms[0].GetComponent<VoxelDamageManager>();
		Vector3 at = opp.transform.position;
		Hit(opp, -3.3f);
		int n = Lost(opp);
		Hit(opp, 0);
		// After hits at -3.3 and at the centre, destroyedChunks reads twice the first hit's loss
		// n, and the score is n/3 rounded up; for example, 10 voxels give $4.
		Assert.Equal(2 * n, opp.destroyedChunks);
		Assert.Equal("Total Damage: $" + Mathf.CeilToInt(n / 3f), vam.scoreLabel.text);
		Assert.True(opp.smokeParticle.activeSelf);

		Host.Run(0.7f);
		var player = Player();
		player.transform.position = at + Vector3.forward * 5.5f;
		Host.BeginContact(Body(player), Body(opp), Vector3.zero, at + Vector3.forward * 2);
		// In a player-opponent crash, the player's counter gains the voxels newly lost by both
		// cars, while the opponent's counter rises only by its own new loss.
		Assert.Equal(Lost(player) + Lost(opp) - n, player.destroyedChunks);
		Assert.Equal(n + Lost(opp), opp.destroyedChunks);
		Host.Frame();
		Assert.Equal("Opponent crushed!", vam.redTextLabel.GetComponent<Text>().text);
		Assert.Equal("Opponents crushed: 1", vam.oppCounterLabel.text);
		// The crushed car stays where it is for 16.4 s, and by 16.6 s it is back at the inactive
		// position with its damage and the opponent count cleared.
		Host.Run(16.4f);
		Assert.Equal(at, opp.transform.position);
		Host.Run(0.2f);
		Assert.Equal(vam.inactivePosition.position, opp.transform.position);
		Assert.Equal(0, opp.destroyedChunks + Lost(opp) + vam.currentOpponentCount);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SpecialExplosionDentsOnlyTheOpponentItselfAndScoresASixth()
	{
		PlayerPrefs.SetString("isSpecial", "Yes");
		var vam = Scenes.VoxelArena();
		Host.Run(5.1f);
		Transform opp = vam.activeAiTransforms[0];
		Player().transform.position = opp.position + Vector3.forward * 3;
		// In special mode the player, three units ahead of the hit, keeps every voxel, and the
		// score uses a sixth of the opponent's loss.
		Hit(opp, 2);
		Assert.Equal(0, Lost(Player()));
		Assert.Equal("Total Damage: $" + Mathf.CeilToInt(Lost(opp) / 6f), vam.scoreLabel.text);
	}

	[Fact]
	public void PlayerHealthFollowsLostChunksAndAtZeroEndsTheRoundThroughTheDeathPath()
	{
		PlayerPrefs.SetFloat("ResistValue_0", 50f);
		var vam = Scenes.VoxelArena();
		Host.Run(1.1f);
		var player = Player();
		// A ResistValue_0 of 50 is expected to give a health maximum of 450, and each lost voxel
		// lowers the slider by one.
		Assert.Equal(450f, vam.playerSlider.maxValue);
		Hit(player, 3.5f);
		Host.Frame();
		Assert.Equal(450f - Lost(player), vam.playerSlider.value);
		Host.Run(0.7f);
		Hit(player, 0);
		Host.Frame();
		Assert.Equal(0f, vam.playerSlider.value);
		var ads = vam.GetComponent<AdManager>();
		// Once health reaches zero, the native ad is still not ready at 2.9 s but is ready by 3.1
		// s, when the game-over canvas is also shown.
		Host.Run(2.9f);
		Assert.False(ads.isNativeReady);
		Host.Run(0.2f);
		Assert.True(ads.isNativeReady);
		Assert.True(MenuHandlerGameplay.Instance.gameoverCanvas.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PickupsSpawnUpToTheirCapsAndBoostRepairBlastOrCountDownWhenTaken()
	{
		var pu = Scenes.VoxelArena().GetComponent<PowerUpManagerVoxel>();
		Host.Run(11f);
		// After 11 s the points hold 2 power, 1 health, 3 bomb and 3 coin pickups; taking one of
		// each brings the live counts to 1, 0, 2 and 2.
		Assert.Equal(new[] { 2, 1, 3, 3 }, new[] { pu.powerPositions, pu.healthPositions, pu.bombSpawnPositions, pu.coinSpawnPositions }.Select(Taken));
		var player = Player();
		var boost = player.GetComponent<PlayerHandler>();
		Collider body = Body(player), bomb = Pick(pu.bombSpawnPositions);
		Hit(player, 3.5f);
		Assert.NotEqual(0, Lost(player));
		// The repair kit restores every lost voxel and clears the counter.
		Host.BeginContact(Pick(pu.healthPositions), body);
		Assert.Equal(0, player.destroyedChunks + Lost(player));
		Host.BeginContact(Pick(pu.powerPositions), body);
		Assert.Equal(50f, boost.currentBoost);
		Assert.True(boost.boostParticles.activeSelf);
		Host.BeginContact(Pick(pu.coinSpawnPositions), body);
		// Moving the player onto the bomb puts it at the centre of the blast, which must leave it
		// with a nonzero velocity.
		player.transform.position = bomb.transform.position;
		Host.BeginContact(bomb, body);
		Assert.True(bomb.GetComponent<PowerUpVoxel>().explodeParticle.activeSelf);
		Assert.NotEqual(Vector3.zero, player.GetComponent<Rigidbody>().velocity);
		Assert.Equal(new[] { 1, 0, 2, 2 }, new[] { pu.currentPowerups, pu.currentHealth, pu.currentBombs, pu.currentCoins });
		Host.Run(0.5f);
		Assert.True(bomb == null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TakenRepairKitsComeBackOnEitherPoint()
	{
		var pu = Scenes.VoxelArena().GetComponent<PowerUpManagerVoxel>();
		var used = new System.Collections.Generic.HashSet<Transform>();
		Host.Run(4.1f);
		// Ten pick-ups one second apart should use both health points.
		for (int i = 0; i < 10; i++)
		{
			Host.Run(1);
			Collider kit = Pick(pu.healthPositions);
			used.Add(kit.transform.parent);
			Host.BeginContact(kit, Body(Player()));
		}
		Assert.Equal(2, used.Count);
	}

	[Fact]
	public void AStoredCapAboveThePoolActivatesTheWholePoolAndNoMore()
	{
		PlayerPrefs.SetInt("_spawnDelayCar", 1);
		PlayerPrefs.SetInt("_maxOpponentsCar", 6);
		var vam = Scenes.VoxelArena();
		Host.Run(11);
		// A stored cap of 6 still stops at 4, the size of the pool.
		Assert.Equal(4, vam.activeAiTransforms.Length);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WarModeSpawnsWeaponPickupsOnBombPointsThatArmTheTouchingCar()
	{
		PlayerPrefs.SetInt("WarMode", 1);
		var vam = Scenes.VoxelArena();
		var pu = vam.GetComponent<PowerUpManagerVoxel>();
		Host.Run(6.1f);
		// The one occupied bomb point beyond currentBombs holds the weapon pickup. Touching it
		// activates exactly one weapon under WeaponPlace, and the pickup is gone within 0.1 s.
		Assert.Equal(1, Taken(pu.bombSpawnPositions) - pu.currentBombs);
		Host.BeginContact(pu.bombSpawnPositions.GetComponentInChildren<WeaponPickup>().GetComponent<Collider>(), Body(Player()));
		Assert.Single(Player().transform.FindChild("WeaponPlace").Cast<Transform>(), t => t.gameObject.activeSelf);
		Host.Run(0.1f);
		Assert.Equal(0, Taken(pu.bombSpawnPositions) + vam.GetComponent<WeaponPowerUpManager>().currentWarPickups);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FallingOffRespawnsThePlayerAtTheSpawnPointAndMovesAnAiCarToAnArenaSpawnPoint()
	{
		var vam = Scenes.VoxelArena();
		Host.Run(5.1f);
		var death = new GameObject("Death", typeof(BoxCollider), typeof(DeathCollider)).GetComponent<Collider>();
		death.isTrigger = true;
		Transform opp = vam.activeAiTransforms[0];
		opp.position = Player().transform.position = Vector3.down * 30;
		Host.BeginContact(death, Body(Player()));
		Host.BeginContact(death, Body(opp));
		// The player returns to the origin, while the opponent is placed on one of the arena's
		// spawn positions.
		Assert.Equal(Vector3.zero, Player().transform.position);
		Assert.Contains(opp.position, vam.spawnPositions.Select(t => t.position));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ASpawnTickWhileTakenPickupsStillSitOnTheirPointsSpawnsOnTheFreePoint()
	{
		var pu = Scenes.VoxelArena().GetComponent<PowerUpManagerVoxel>();
		Host.Run(7.8f);
		// At 7.8 s one power point is still free; after the other pickups are touched, the next
		// tick within 0.3 s must fill that free point.
		Transform free = pu.powerPositions.Cast<Transform>().Single(t => t.childCount == 0);
		foreach (var p in pu.powerPositions.GetComponentsInChildren<PowerUpVoxel>()) Host.BeginContact(p.GetComponent<Collider>(), Body(Player()));
		Host.Run(0.3f);
		Assert.Empty(Host.Exceptions);
		Assert.NotNull(free.GetComponentInChildren<PowerUpVoxel>());
	}
}
