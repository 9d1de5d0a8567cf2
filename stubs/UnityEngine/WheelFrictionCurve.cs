// Stand-in for the Unity engine: WheelFrictionCurve (only the stiffness the scripts change).
namespace UnityEngine
{
	public struct WheelFrictionCurve
	{
		public float stiffness;
	}
}
