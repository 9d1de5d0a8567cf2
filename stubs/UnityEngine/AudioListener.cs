// Stand-in for the Unity engine: AudioListener (the global volume).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;

		internal static void ResetForHost() { volume = 1f; }
	}
}
