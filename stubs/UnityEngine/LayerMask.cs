// Stand-in for the Unity engine: LayerMask, with the project's layers (Unity's built-in ones and the user layers 8 and 9).
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "ThePlayer", "PlayerBody" };

		public int value;

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(layers, layerName); }
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
				if (NameToLayer(n) >= 0)
					mask |= 1 << NameToLayer(n);
			return mask;
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
	}
}
