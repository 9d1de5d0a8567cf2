// Stand-in for the Unity engine: ParticleSystem (emits nothing; only whether it plays).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}
