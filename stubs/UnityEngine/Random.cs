// Stand-in for the Unity engine: Random (Range excludes max).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
	}
}
