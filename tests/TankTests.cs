/*
 * Exercises the tank weapons and their UI on the simulated host: shell firing and the button
 * cooldown, hit counting, slow motion and shell lifetimes, turret aiming, track texture scrolling
 * and the special-mode lock button. Each test builds its objects directly and advances time with
 * Host.Run or Host.Frame, and most finish by asserting that Host.Exceptions is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TankTests : SceneTest
{
	[Fact]
	public void GOrShootFiresAShellWithSmokeAndTheButtonCoolsDown()
	{
		var smoke = new GameObject("Smoke", typeof(ParticleSystem), typeof(AudioSource));
		smoke.GetComponent<AudioSource>().clip = AudioClip.Create("Boom", 100, 1, 100, false);
		var fire = new GameObject("Tank").AddComponent<TankShellFire>();
		fire.Projectile = Scenes.Shell(true).gameObject;
		fire.Launcher = new GameObject("Launcher").transform;
		// Turning the launcher 90 degrees about y points its forward along +x, so the shell's
		// speed is checked on velocity.x.
		fire.Launcher.rotation = Quaternion.Euler(0, 90, 0);
		fire.smokeEffect = smoke;
		var shoot = new GameObject("Shoot", typeof(Image), typeof(Button)).AddComponent<ShootUITimeout>();
		Host.Run(0.3f);
		Host.Press(KeyCode.G);
		Host.Frame();
		// Given the count of 2 after FireProjectile, the two G presses on separate frames must
		// have produced exactly one shell.
		Host.Press(KeyCode.G);
		Host.Frame();
		var shell = Object.FindObjectOfType<TankShell>();
		Assert.Equal(10000f, shell.GetComponent<Rigidbody>().velocity.x, 1);
		Assert.True(smoke.GetComponent<ParticleSystem>().isPlaying && smoke.GetComponent<AudioSource>().isPlaying);
		fire.FireProjectile();
		shoot.Cooldown();
		Assert.Equal(2, Object.FindObjectsOfType<TankShell>().Length);
		Assert.False(shoot.GetComponent<Button>().enabled);
		// Cooldown fades the button: half a second in, the alpha reads 0.5, and by 1.02 s the
		// button is enabled again.
		Host.Run(0.5f);
		Assert.Equal(0.5f, shoot.GetComponent<Image>().color.a, 2);
		Host.Run(0.52f);
		Assert.True(shoot.GetComponent<Button>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShellHitCountsOncePerSpellPushesShowsImpactAndShellsExpire()
	{
		var gm = new GameObject("GM").AddComponent<GameManager>();
		var foe = new GameObject("Foe", typeof(Rigidbody), typeof(BoxCollider)) { tag = "OtherPlayerCar" };
		var shell = Scenes.Shell(false);
		var unhit = Scenes.Shell(false);
		unhit.destroyTime = 2;
		foe.transform.position = shell.transform.position = new Vector3(0, 0, 9);
		Collider a = shell.GetComponent<Collider>(), b = foe.GetComponent<Collider>();
		Host.Frame();
		// Two contacts at the same moment count as one hit, and a third contact after 1.9 s counts
		// again.
		Host.BeginContact(a, b);
		Host.BeginContact(a, b);
		Assert.Equal(1, gm.tankHits);
		Assert.True(foe.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.False(shell.GetComponent<TrailRenderer>().enabled || shell.GetComponent<LineRenderer>().enabled);
		Assert.True(shell.impactParticle.activeSelf && shell.impactParticle.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(foe.transform.position, shell.impactParticle.transform.position);
		// unhit has destroyTime 2, so it still exists at about 1.9 s and is gone at 2.1 s; shell
		// keeps its own lifetime and disappears between 2.1 and 5.1 s.
		Host.Run(1.9f);
		Host.BeginContact(a, b);
		Assert.Equal(2, gm.tankHits);
		Assert.True(unhit != null);
		Host.Run(0.2f);
		Assert.True(unhit == null && shell != null);
		Host.Run(3);
		Assert.True(shell == null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OneHitInThreeSendsSloMoForHalfAScaledSecond()
	{
		var gm = new GameObject("GM").AddComponent<GameManager>();
		var foe = new GameObject("Foe", typeof(Rigidbody), typeof(BoxCollider)) { tag = "OtherPlayerCar" };
		int sloMos = 0;
		// Each round resets globalTimeScale to 1, so any value below 1 afterwards marks one
		// slow-motion trigger; one hit in three over 300 hits would be 100, hence the 75 to 125
		// window.
		for (int i = 0; i < 300; i++)
		{
			gm.globalTimeScale = 1;
			Host.BeginContact(Scenes.Shell(false).GetComponent<Collider>(), foe.GetComponent<Collider>());
			if (gm.globalTimeScale < 1) sloMos++;
		}
		Assert.InRange(sloMos, 75, 125);
		// Half a second of scaled time at timeScale 0.3 is about 1.67 real seconds, so slow motion
		// is still on at 1.6 s and off by 1.7 s.
		Host.Run(1.6f);
		Assert.Equal(0.3f, Time.timeScale);
		Host.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TurretTurnsToATargetInRangeAtAimSpeedElseStays()
	{
		var t = new GameObject("Turret").AddComponent<TankTurret>();
		t.turret = new GameObject("Top");
		t.target = new GameObject("Target").transform;
		t.target.position = new Vector3(10, 0, 10);
		Host.Frame();
		// The target sits at a 45 degree bearing: the first frame turns the turret 5 degrees, and
		// one more second brings it to 45.
		Assert.Equal(5f, t.turret.transform.eulerAngles.y, 1);
		Host.Run(1);
		Assert.Equal(45f, t.turret.transform.eulerAngles.y, 1);
		// At (-15, 0, -15) the target is about 21 units away, beyond the range this test relies
		// on, so the turret stays at 45 degrees.
		t.target.position = new Vector3(-15, 0, -15);
		Host.Run(1);
		Assert.Equal(45f, t.turret.transform.eulerAngles.y, 1);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TracksScrollWithSpeedSignAndHoldBelowHalfOrHidden()
	{
		var tank = new GameObject("Tank", typeof(Rigidbody), typeof(MeshRenderer));
		var r = tank.GetComponent<MeshRenderer>();
		r.sharedMaterials = new[] { new Material((Shader)null) };
		tank.AddComponent<TankTracks>().vc = tank.AddComponent<EVP.VehicleController>();
		float Offset(float speed)
		{
			tank.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
			Host.Run(1);
			return r.materials[0].GetTextureOffset("_MainTex").x;
		}
		// A forward speed of 3 scrolls the offset to 0.1 in one second. At -0.5, which is below
		// half a unit, the offset holds. At -3 it scrolls back to 0, and with the renderer hidden
		// it holds again.
		Assert.Equal(0.1f, Offset(3), 3);
		Assert.Equal(0.1f, Offset(-0.5f), 3);
		Assert.Equal(0f, Offset(-3), 3);
		r.enabled = false;
		Assert.Equal(0f, Offset(3), 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SpecialModeShowsShootAndLockWhichFindsTurretAndFlipsSeeking()
	{
		new GameObject("GM", typeof(GameManager));
		var turret = new GameObject("Tank", typeof(Turret_CS)) { tag = "Turret" }.GetComponent<Turret_CS>();
		PlayerPrefs.SetString("isSpecial", "Yes");
		var ui = Scenes.TankControls();
		// With isSpecial set to Yes, by 2.9 s the shoot and lock panels are shown and both nitro
		// panels are hidden.
		Host.Run(2.9f);
		Assert.True(ui.shootUI.activeSelf && ui.lockUI.activeSelf && !ui.nitroUI.activeSelf && !ui.nitroUpUI.activeSelf);
		var lk = ui.lockUI.GetComponent<TankLockTarget>();
		// The first toggle leaves tcs null, turns seeking off and makes the button red; the
		// second, 0.2 s later, turns seeking on both on the button and on the tagged turret.
		lk.LockToggleOnClick();
		Assert.True(!lk.canSeek && lk.tcs == null);
		Assert.Equal(Color.red, lk.GetComponent<Button>().colors.normalColor);
		Host.Run(0.2f);
		lk.LockToggleOnClick();
		Assert.True(lk.canSeek && turret.canSeek);
		Assert.Equal(lk.lockOffColor, lk.GetComponent<Button>().colors.normalColor);
		Assert.Empty(Host.Exceptions);

		// After the reset this test does not set the special pref again, so one frame is enough to
		// show nitro and hide lock.
		Host.Reset();
		ui = Scenes.TankControls();
		Host.Frame();
		Assert.True(ui.nitroUI.activeSelf && !ui.lockUI.activeSelf);
	}
}
