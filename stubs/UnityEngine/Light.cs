// Stand-in for the Unity engine: Light (nothing is lit).
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
	}
}
