using UnityEngine;

public class WrongDirectionTrigger : MonoBehaviour {
	
	private GameObject playerCar;
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// Logs every physics step while the chassis is inside.
	/// </summary>
	void OnTriggerStay(Collider col){
		if (col.gameObject.tag == "Chasis") {
			Debug.Log ("Wrong Direction!!!");
		}
	}
}
