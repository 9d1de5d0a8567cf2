/*
 * Handles the player passing a checkpoint: every entry plays the coin sound, while a three-second
 * latch limits HighwayManager's RepositionCheckpoint call to one per three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckPoint : MonoBehaviour {

	public Transform spawnPoint;
	bool enteredCheckPoint;

	void OnTriggerEnter(Collider col) {
		if (col.transform.root.tag != "Player") {
			return;
		}

		SoundEffects (MenuHandlerGameplay.Instance.coinsSFX);

		if (ALRORIOSingleton<HighwayManager>.I != null && !enteredCheckPoint) {
			enteredCheckPoint = true;
			StartCoroutine(ReEnableCheckpoint());

			ALRORIOSingleton<HighwayManager>.I.RepositionCheckpoint ();
		}
	}

	IEnumerator ReEnableCheckpoint() {
		yield return new WaitForSeconds (3.0f);
		enteredCheckPoint = false;
	}

	/// <summary>
	/// Builds a throwaway 2D AudioSource under this checkpoint and destroys it after the clip's
	/// length, so sounds can overlap without a shared source.
	/// </summary>
	void SoundEffects(AudioClip sfxClip) {
		GameObject sfx = new GameObject (sfxClip.name);
		sfx.AddComponent<AudioSource> ();
		sfx.transform.parent = transform;
		sfx.transform.localPosition = Vector3.zero;
		sfx.GetComponent<AudioSource> ().spatialBlend = 0;
		sfx.GetComponent<AudioSource> ().volume = 0.25f;
		sfx.GetComponent<AudioSource> ().clip = sfxClip;
		sfx.GetComponent<AudioSource> ().Play ();

		Destroy (sfx, sfxClip.length);
	}
}
