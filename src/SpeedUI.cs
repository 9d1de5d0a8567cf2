using UnityEngine;

using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SpeedUI : MonoBehaviour {
EVP.VehicleController vc;
public Text speedLabel;



	void Start () {
	vc = ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<EVP.VehicleController>();
	}
	
	// Update is called once per frame
	void Update () {
	// The factor 3.6 gives km/h; 10 m/s shows as 36.
	speedLabel.text = "Speed: "  + Mathf.FloorToInt(Mathf.Abs(vc.speed * 3.6f)).ToString() + " km/h";
	}
}
