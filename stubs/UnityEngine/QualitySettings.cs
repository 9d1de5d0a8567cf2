// Stand-in for the Unity engine: QualitySettings (only the current level; nothing is rendered).
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }

		internal static void ResetForHost() { level = 0; }
	}
}
