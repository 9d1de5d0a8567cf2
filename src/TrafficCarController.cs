using UnityEngine;

/// <summary>
/// Marks a highway traffic car and the lane it drives in; lanes 0 and 1 score near misses double
/// in highway type 1.
/// </summary>
public class TrafficCarController : MonoBehaviour {

	public int lineIndex;
}
