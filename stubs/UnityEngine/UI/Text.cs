// Stand-in for the Unity engine: UI Text.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
	}
}
