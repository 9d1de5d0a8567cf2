// Stand-in for the spline asset: a node of a spline path.
using UnityEngine;

public class SplineNode : MonoBehaviour {
}
