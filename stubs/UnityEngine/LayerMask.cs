// Stand-in for the Unity engine: LayerMask, with the project's layers (Unity's built-in ones and the user layers 8 and 9).
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "ThePlayer", "PlayerBody" };

		public int value;

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(layers, layerName); }

		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
	}
}
