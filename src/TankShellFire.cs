/*
 * Fires a projectile from the launcher when G is pressed and the gun is ready. Firing plays the
 * smoke effect and its sound and launches the clone with an impulse along its forward axis. The
 * reload is counted in frames, not seconds.
 */
using UnityEngine;

public class TankShellFire : MonoBehaviour {
	
	public	GameObject	Projectile;
	public	Transform	Launcher;
	public	double		ReloadTime = 1;
	private bool		Ready;
	private double		ReloadTimed;
	public	float 		shellForce = 10000;

	// Effects
	[Header("Effects")]
	public	GameObject 	smokeEffect;

	void Start () {
		// Ready starts false, so the first shot also waits out a reload.
		ReloadTimed = 0;
	}
	
	void Update () {
		
		CheckReload ();
		
		// The key fires only once reloaded, and firing starts the next reload.
		if (Input.GetKeyDown (KeyCode.G) && Ready) {
			FireProjectile();
			Ready = false;
		}
		
		// Adds 0.1 per frame, so with the default ReloadTime of 1 the reload takes about eleven
		// frames, however long those frames are.
		if(!Ready)
		{ ReloadTimed += .1; }
		
	}

	public void FireProjectile()
	{
		smokeEffect.GetComponent<ParticleSystem>().Play ();
		smokeEffect.GetComponent<AudioSource> ().PlayOneShot (smokeEffect.GetComponent<AudioSource> ().clip);

		GameObject clone = Instantiate(Projectile, Launcher.transform.position, Launcher.transform.rotation) as GameObject;
		// The impulse is applied along the clone's own forward axis, which matches the launcher's
		// rotation at spawn.
		clone.GetComponent<Rigidbody>().AddForce(clone.transform.forward * shellForce, ForceMode.Impulse);
	}
	
	void CheckReload()
	{
		if(ReloadTimed > ReloadTime)
		{
			ReloadTimed = 0;
			Ready = true;
		}
	}
}
