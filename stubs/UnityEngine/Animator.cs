// Stand-in for the Unity engine: Animator (the scripts only hold a reference to one).
namespace UnityEngine
{
	public class Animator : Behaviour
	{
	}
}
