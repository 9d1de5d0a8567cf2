// Stand-in for the Unity engine: Projector (projects nothing).
namespace UnityEngine
{
	public class Projector : Behaviour
	{
		public Material material;
	}
}
