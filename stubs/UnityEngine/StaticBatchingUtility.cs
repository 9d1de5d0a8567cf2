// Stand-in for the Unity engine: StaticBatchingUtility (a renderer optimisation: nothing to do here).
namespace UnityEngine
{
	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
	}
}
