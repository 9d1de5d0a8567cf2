// Stand-in for the Unity engine: Application and SceneManager; levels come from the host's build list.
namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
		/// <summary>
		/// Only a flag is set here; Unity quits the player.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; }
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Host.RequestLoad(sceneBuildIndex); }
	}
}
