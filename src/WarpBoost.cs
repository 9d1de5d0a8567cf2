using UnityEngine;

/// <summary>
/// Holds references only; it has no behaviour.
/// </summary>
public class WarpBoost : MonoBehaviour {

	public GameObject warpParticle;
	public Camera mainCam;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
