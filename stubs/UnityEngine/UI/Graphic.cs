// Stand-in for the Unity engine: UI Graphic (draws nothing; its colour).
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}
}
