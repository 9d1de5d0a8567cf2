// Stand-in for the Unity standard assets' cross-platform input: virtual axes by name.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void SetAxis(string name, float value) {
			axes[name] = value;
		}

		/// <summary>
		/// An axis never set reads 0.
		/// </summary>
		public static float GetAxis(string name) {
			float value;
			axes.TryGetValue(name, out value);
			return value;
		}
	}
}
