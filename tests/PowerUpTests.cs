using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests : SceneTest
{
	ArenaEndlessManager aem;
	DamageManager ai, pl;
	PowerUpManager pum;
	/// <summary>
	/// Every manager sits on the one "GameManagers" object, so the power-up manager is read from
	/// the arena manager's object.
	/// </summary>
	public PowerUpTests() { (aem, ai, pl) = Scenes.Arena(); pum = aem.GetComponent<PowerUpManager>(); }

	GameObject Touch(Component car, GameObject g) { Host.BeginContact(car.GetComponent<Collider>(), g.GetComponent<Collider>()); return g; }
	string Label => pum.powerUpLabel.GetComponent<Text>().text;

	[Fact]
	public void PowerUpsAndCoinsGoToTheirSpawnPoints()
	{
		Host.Frame();
		// Each item is placed under a spawn point, so the spawn-point parent is two levels up.
		foreach (GameObject g in pum.powerUps) Assert.Equal(pum.spawnPositions, g.transform.parent.parent);
		Assert.Equal(pum.coinSpawnPositions, pum.coins[0].transform.parent.parent);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HealthIsOffInSurvivalAndARoundWithoutCoinsPlacesNone()
	{
		PlayerPrefs.SetString("isSurvival", "Yes");
		// A round with no coins and no coin points must still place the power-ups without
		// throwing.
		pum.coins = new GameObject[0];
		pum.coinSpawnPositions = null;
		Host.Frame();
		// In survival the health pickup (index 0) stays inactive and unparented, while the others
		// are still placed.
		Assert.Null(pum.powerUps[0].transform.parent);
		Assert.False(pum.powerUps[0].activeSelf);
		Assert.NotNull(pum.powerUps[1].transform.parent);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RespawnsReachEverySpawnPoint()
	{
		Host.Frame();
		var points = new System.Collections.Generic.HashSet<Transform>();
		// With the seed fixed at 1, twenty respawns reach all 5 power-up points and 3 coin points,
		// 8 in all.
		for (int i = 0; i < 20; i++)
		{
			pum.SendPowerUpToRespawn(pum.powerUps[0]);
			pum.SendCoinToRespawn(pum.coins[0]);
			points.UnionWith(new[] { pum.powerUps[0].transform.parent, pum.coins[0].transform.parent });
		}
		Assert.Equal(8, points.Count);
	}

	[Fact]
	public void PlayersChassisPicksUpCoinsRepairBoostStrength()
	{
		Host.Frame();
		var damage = pl.GetComponent<EVP.VehicleDamage>();
		damage.damage = 50;
		GameObject coin = Touch(pl, pum.coins[0]), h = Touch(pl, pum.powerUps[0]);
		// The coin is worth 25, and health takes the damage from 50 to 0.
		Assert.Equal(("Coins collected: 1", "Cash Earned: $25", "Repairing...", 0), (aem.oppCounterLabel.text, aem.dmgCounterLabel.text, Label, damage.damage));
		Host.Run(0.9f);
		Assert.False(coin.activeSelf);
		Host.Run(1.2f);
		Assert.True(coin.activeSelf && !h.activeSelf);
		Touch(pl, pum.powerUps[1]);
		Assert.Equal(100, pl.GetComponent<PlayerHandler>().currentBoost);
		GameObject s = Touch(pl, pum.powerUps[2]);
		Assert.Equal("Invincible...", Label);
		// With spawnDelay 3, strength taken 2.9 s ago is still away and is back 0.2 s later.
		Host.Run(2.9f);
		Assert.True(h.activeSelf && !s.activeSelf);
		Host.Run(0.2f);
		Assert.True(s.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnlyThePlayersChassisPicksUp()
	{
		Host.Frame();
		Touch(ai, pum.coins[0]);
		// A detached part is not the chassis, so it picks up nothing.
		Touch(pl.parts[0].transform, pum.powerUps[1]);
		Assert.Equal((0, 0f), (aem.coinsCollectedCount, pl.GetComponent<PlayerHandler>().currentBoost));
	}

	[Fact]
	public void AnyChassisSetsOffTheBombWhichComesBack()
	{
		Host.Frame();
		GameObject bomb = pum.powerUps[3];
		// Standing on the bomb, the car is thrown upwards.
		ai.transform.position = bomb.transform.position;
		Touch(ai, bomb);
		Assert.True(ai.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.False(bomb.GetComponent<MeshRenderer>().enabled);
		Host.Run(1.1f);
		Assert.True(pum.powerUpLabel.activeSelf && !bomb.activeSelf);
		Assert.Equal("BOOOM!!!", Label);
		Host.Run(1);
		Assert.True(bomb.GetComponent<MeshRenderer>().enabled && !pum.powerUpLabel.activeSelf);
		Host.Run(1.8f);
		Assert.False(bomb.activeSelf);
		Host.Run(0.2f);
		Assert.True(bomb.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
