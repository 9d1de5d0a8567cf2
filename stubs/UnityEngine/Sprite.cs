// Stand-in for the Unity engine: Sprite (an image asset; nothing is drawn).
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
