// Stand-in for the mobile car controls asset: the forward/reverse gear switch.
using UnityEngine;

public class GearBoxUI : MonoBehaviour {
	public bool GoForward = true;
}
