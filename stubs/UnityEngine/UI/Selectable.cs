// Stand-in for the Unity engine: UI Selectable (base of Button and Slider).
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public bool interactable = true;
	}
}
