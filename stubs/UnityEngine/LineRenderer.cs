// Stand-in for the Unity engine: LineRenderer.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
	}
}
