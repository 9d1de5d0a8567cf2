using UnityEngine;

public class CarTurnHandler : MonoBehaviour {

	[Header("Debug")]
	public TurnStates turnState;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Left, Right or Off. Nothing in this class changes turnState. It is shown under the Debug
	/// header.
	/// </summary>
	public enum TurnStates {
		Left,
		Right,
		Off
	}
}
