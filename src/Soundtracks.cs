using UnityEngine;

/// <summary>
/// Marks the music object; its AudioSource is the one that pausing and the options menu leave on.
/// </summary>
public class Soundtracks : MonoBehaviour {
}
