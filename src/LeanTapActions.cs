/*
 * Turns screen taps into voxel placement: a tap that is not over the GUI casts a ray from mainCam
 * and passes it, with the editor's active click action, to VoxelClickActions. After each
 * placement, Update runs a cooldown of minTapDelay seconds, and taps during it are ignored.
 * SetTapBool switches tapping on or off after a 0.33-second delay, and taps also need Prefab to be
 * assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lean;

public class LeanTapActions : MonoBehaviour {

	public GameObject Prefab;
	public LayerMask LayerMask = -5;
	public Vector3 tapPos;
	public VoxelClickActions vca;
	public VoxelEditorManager vem;
	public Camera mainCam;
	public bool canTap;

	public float minTapDelay = 0.66f;
	private float currentTapTime;
	private bool isTapCooling;

	// Use this for initialization
	void Start () {
		isTapCooling = false;
		currentTapTime = 0.0f;
	}

	void Update () {
		if(isTapCooling){
			currentTapTime += Time.deltaTime;
			if(currentTapTime >= minTapDelay){
				isTapCooling = false;
				currentTapTime = 0f;
			}
		}
	}

	protected virtual void OnEnable()
	{
		// Hook into the events we need
		LeanTouch.OnFingerTap += OnFingerTap;
	}
	
	protected virtual void OnDisable()
	{
		// Unhook the events
		LeanTouch.OnFingerTap -= OnFingerTap;
	}

	public void OnFingerTap(LeanFinger finger){
		// Was the finger used for GUI?
		if (Prefab != null && canTap && finger.IsOverGui == false && isTapCooling == false)
		{
			vca.AddVoxelToPosition(finger.GetRay(mainCam), (int)vem.activeClickAction);
			isTapCooling = true;
		}
	}

	public void SetTapBool(bool state){
		StartCoroutine(SetTapStateDelayed(state));
	}

	IEnumerator SetTapStateDelayed(bool state){
		yield return new WaitForSeconds(0.33f);
		canTap = state;
	}
}
