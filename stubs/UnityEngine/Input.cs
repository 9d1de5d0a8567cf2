// Stand-in for the Unity engine: keyboard input; the host presses keys for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, G }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}
}
