// Stand-in for the mobile car controls asset: the skidmarks renderer (nothing is drawn here).
using UnityEngine;

public class RCCSkidmarks : MonoBehaviour {
}
