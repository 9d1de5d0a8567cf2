/*
 * Saves the showroom's current car index to PlayerPrefs, shows an interstitial ad, and loads scene
 * index 1 one second later, after the index has been stored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class EditorMenuHelper : MonoBehaviour {

	public void LoadVoxelEditor(){
		SetEditingVehicleIndex();
		StartCoroutine(LoadSceneDelayed());
	}

	IEnumerator LoadSceneDelayed(){
		ALRORIOSingleton<AdManager>.I.DisplayInterstitial();
		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene(1);
	}

	public void SetEditingVehicleIndex(){
		PlayerPrefs.SetInt("editingVehicleIndex", Showroom.Instance.carIndex);
	}
}
