/*
 * While a chassis stays in the trigger, compares the Player-tagged car's CarTurnHandler turnState
 * with this trigger's required direction and logs a correct or incorrect turn.
 */
using UnityEngine;

public class TurnTrigger : MonoBehaviour {
	[Header("Current Turn")]
	public TurnDirections turnDirection;
	
	private GameObject playerCar;
	private CarTurnHandler turnHandler; 
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnTriggerStay(Collider col){
		if (col.gameObject.tag == "Chasis") {
			
			playerCar = GameObject.FindGameObjectWithTag("Player");
			turnHandler = playerCar.GetComponent<CarTurnHandler>();
			
			// Both sides are compared as ints, so the handler's state must use 0 for left and 1
			// for right.
			if((int)turnHandler.turnState == (int)turnDirection){
				Debug.Log ("Correct turn: " + turnHandler.turnState);
			}
			else{
				Debug.Log ("Incorrect turn: " + turnHandler.turnState);
			}
		}
	}
	
	public enum TurnDirections { 
		Left = 0, 
		Right = 1
	};
}
