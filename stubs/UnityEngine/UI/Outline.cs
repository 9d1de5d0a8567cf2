// Stand-in for the Unity engine: UI Outline effect (only switched on and off).
namespace UnityEngine.UI
{
	public class Outline : MonoBehaviour
	{
	}
}
