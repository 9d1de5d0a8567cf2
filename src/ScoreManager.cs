using UnityEngine;

/// <summary>
/// Only holds currentScore; Start and Update do nothing.
/// </summary>
public class ScoreManager : MonoBehaviour {

	public float 		currentScore;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
