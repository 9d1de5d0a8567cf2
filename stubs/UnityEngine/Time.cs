// Stand-in for the Unity engine: Time and the yield instructions of coroutines.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
		/// <summary>
		/// Unity smooths this value over recent frames; here it always equals deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Host.levelLoadTime; } }
		internal static int frameCount;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

}
