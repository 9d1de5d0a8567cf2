using UnityEngine;

/// <summary>
/// Base of the game's scene managers. I finds the scene's T on first use and keeps it; it is null
/// when the scene has none, and is found again once the kept one was destroyed by a scene change.
/// </summary>
public class ALRORIOSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _I;

	public static T I
	{
		get
		{
			if(_I == null)
				_I = GameObject.FindObjectOfType<T>();
			return _I;
		}
	}
}
