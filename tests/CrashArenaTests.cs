/*
 * Drives the crash-arena scene from Scenes.Arena with simulated contacts and time, and checks part
 * break-off, deform damage, tuning overrides, combo slow motion and special mode. xUnit builds a
 * new class instance for each test, so each test gets a fresh arena and its AI and player
 * DamageManagers from the constructor. Hit makes the player's collider strike an AI part or the AI
 * body through Host.BeginContact. Time moves only through Host.Run and Host.Frame, so every
 * asserted delay is in those simulated seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrashArenaTests : SceneTest
{
	ArenaEndlessManager aem;
	DamageManager ai, pl;
	public CrashArenaTests() { (aem, ai, pl) = Scenes.Arena(); }

	/// <summary>
	/// A negative part index strikes the AI's root collider instead of a part; the speed is the
	/// relative velocity along +x.
	/// </summary>
	void Hit(int part, float speed) { Host.BeginContact((part < 0 ? ai.gameObject : ai.parts[part]).GetComponent<Collider>(), pl.GetComponent<Collider>(), Vector3.right * speed, Vector3.zero); }

	[Fact]
	public void PartsBreakOffForCashSmokeAndTheLastKillsTheAI()
	{
		var bar = ai.GetComponentInChildren<HealthBar_AI>();
		// Six parts are hit in turn. Before each hit the bar must read 6 - i (6, 5, ... 1), so it
		// counts the parts still attached, and smoke is expected only at i = 5, with one part
		// left.
		for (int i = 0; i < 6; i++)
		{
			Host.Run(2.1f);
			Assert.Equal(6 - i, bar.aislider.value);
			Assert.Equal(i >= 5, ai.smokeParticle.activeSelf);
			Hit(i, 10);
		}
		// The sixth break takes the last part and is expected to kill the AI at once, with no
		// frame in between.
		Assert.Equal("Cash Earned: $50", aem.dmgCounterLabel.text);
		Assert.True(ai.isDead && ai.explodeParticle.activeSelf);
		// The death is staged: at 4.9 s the opponent counter has ticked and the bar is hidden
		// while the body is still non-kinematic, by 5.1 s the rigidbody is kinematic, and 5 s
		// later the AI compares equal to null once destroyed.
		Host.Run(4.9f);
		Assert.Equal("Opponents crushed: 1", aem.oppCounterLabel.text);
		Assert.False(bar.gameObject.activeSelf || ai.GetComponent<Rigidbody>().isKinematic);
		Host.Run(0.2f);
		Assert.True(ai.GetComponent<Rigidbody>().isKinematic);
		Host.Run(5);
		Assert.True(ai == null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DeformDamageTakesModifiersAndStopsTheAIAtMaxDamage()
	{
		// With a max of 100 and an AI modifier of 2, one body hit at speed 20 should leave the AI
		// at 40 and the player at 60, and the bar at 100 - 40 = 60.
		ai.useDeform = true;
		ai.maxDamage = 100;
		ai.damageModifierAI = 2;
		var car = ai.GetComponent<SAICSmartAICar>();
		car.waypoint = pl.transform;
		Host.Run(1);
		Hit(-1, 20);
		Host.Frame();
		Assert.Equal((40, 60), (ai.currentDamage, pl.currentDamage));
		Assert.Equal(60, ai.GetComponentInChildren<HealthBar_AI>().aislider.value);
		// The speed-30 hit takes the AI past its max, and the car is expected to stop, lose its
		// waypoint and turn kinematic without a frame.
		Hit(-1, 30);
		Assert.True(ai.isDead && !car.canControl && car.waypoint == null && car.brakeOnEnd && ai.GetComponent<Rigidbody>().isKinematic && ai.explodeParticle.activeSelf);
		// Destruction comes between 9.9 and 10.1 s after death.
		Host.Run(9.9f);
		Assert.False(ai == null);
		Host.Run(0.2f);
		Assert.True(ai == null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OverridesAddToTheDamageTuning()
	{
		// After the frame, the override values of 2, 1 and 3 become 3, 2 and 8 on the AI and 3, 2
		// and 9 on the player.
		PlayerPrefs.SetFloat("ResistValue_0", 4);
		foreach (var d in new[] { ai, pl }) { d.overrideDamageValues = true; d.minVelocity = 2; d.looseForce = 1; d.breakForce = 3; }
		Host.Frame();
		DetachablePart a = ai.parts[0].GetComponent<DetachablePart>(), p = pl.parts[0].GetComponent<DetachablePart>();
		EVP.VehicleDamage va = ai.GetComponent<EVP.VehicleDamage>(), vp = pl.GetComponent<EVP.VehicleDamage>();
		var car = ai.GetComponent<SAICSmartAICar>();
		Assert.Equal((1, 3f, 2f, 8f, 3f, 2f, 9f), (aem.totalOpponents, va.minVelocity, a.looseForce, a.breakForce, vp.minVelocity, p.looseForce, p.breakForce));
		// Trace of the expected sums: each 1 passed is added to the current tuning, so the player
		// goes 3, 2, 9 to 4, 3, 10 and the AI goes 3, 2, 8 to 4, 3, 9. The AI call's last two
		// arguments set engine torque to 50 and anti-roll to 10.
		pl.OverridePlayerValues(1, 1, 1);
		ai.OverrideAIValues(1, 1, 1, 50, 10);
		Assert.Equal((4f, 3f, 9f, 50f, 10f, 4f, 3f, 10f), (va.minVelocity, a.looseForce, a.breakForce, car.engineTorque, car.antiRoll, vp.minVelocity, p.looseForce, p.breakForce));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ChainedHitsRunSlowMotionAndTheRoundEndStoresTheBest()
	{
		// A lone hit shows "+ $10" and leaves time at scale 1.
		var combo = aem.GetComponent<ComboManager>();
		var label = MenuHandlerGameplay.Instance.lostPointsLabel;
		Host.Run(2.1f);
		Hit(0, 10);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("+ $10", label.GetComponent<Text>().text);
		Host.Run(0.5f);
		Assert.True(label.activeSelf);
		// The second hit lands 0.5 s after the first, while the label is still up. 1.5 s later
		// time runs at half speed with the slow-motion camera on, and another second ends both.
		Hit(1, 10);
		Host.Run(1.5f);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(combo.crashSloMoCam.activeSelf);
		Host.Run(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(combo.crashSloMoCam.activeSelf || label.activeSelf);
		// The chain is recorded as one $40 combo. The label turns green when no stored best is
		// above it, and ending the round with a win stores 40 as the best.
		Assert.Equal(new[] { 40f }, combo.comboDamages);
		Assert.Equal("Max Combo Damage: $40", combo.maxDamageLabel.GetComponent<Text>().text);
		Assert.Equal(Color.green, combo.maxDamageLabel.GetComponent<Image>().color);
		ALRORIOSingleton<GameManager>.I.EndGame("Win");
		Host.Frame();
		Assert.Equal(40, PlayerPrefs.GetInt("_bestComboScore"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ALoneHitAddsNothingAndCombosBelowTheLevelBestAppendButStoreNothing()
	{
		// With 100 stored as the best, three groups are played: a lone hit adds no combo, two hits
		// add 40 and three add 60. Neither beats 100, so the label is red and the best stays 100.
		PlayerPrefs.SetInt("_bestComboScore", 100);
		var combo = aem.GetComponent<ComboManager>();
		foreach (int[] parts in new[] { new[] { 5 }, new[] { 0, 1 }, new[] { 2, 3, 4 } })
		{
			Host.Run(2.1f);
			// Hits in a group are 0.5 s apart, and the extra 3 s plus the next 2.1 s keep the
			// groups from chaining into one another.
			foreach (int p in parts) { Hit(p, 10); Host.Run(0.5f); }
			Host.Run(3);
		}
		Assert.Equal(new[] { 40f, 60f }, combo.comboDamages);
		Assert.Equal(Color.red, combo.maxDamageLabel.GetComponent<Image>().color);
		ALRORIOSingleton<GameManager>.I.EndGame("Win");
		Host.Frame();
		Assert.Equal(100, PlayerPrefs.GetInt("_bestComboScore"));
	}

	[Fact]
	public void SpecialModeSparesAIsAndNoPartCashThereOrAfterTheRound()
	{
		// Special mode is read from the stored string during the frame. In that mode a body hit at
		// 20 against a max of 10 still leaves the AI alive.
		PlayerPrefs.SetString("isSpecial", "Yes");
		ai.maxDamage = 10;
		Host.Frame();
		Hit(0, 10);
		Hit(-1, 20);
		Assert.False(ai.isDead);
		// A part hit after a failed round also earns no coin cash, so the total stays 0 across
		// both hits.
		aem.specialMode = false;
		ALRORIOSingleton<GameManager>.I.EndGame("Fail");
		Hit(1, 10);
		Assert.Equal(0, aem.coinCashCollected);
	}
}
