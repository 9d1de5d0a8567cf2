// Stand-in for the Unity engine: Mesh (no geometry is kept here).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public void RecalculateBounds() { }
	}
}
