// Stand-in for the Unity engine: UI Button (the example presses its On Click methods directly).
namespace UnityEngine.UI
{
	public class Button : Selectable
	{
	}
}
