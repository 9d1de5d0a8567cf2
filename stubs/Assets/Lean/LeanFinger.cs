// Stand-in for the Lean Touch asset: a finger on the screen.
using UnityEngine;

namespace Lean
{
	public class LeanFinger
	{
		public Vector2 ScreenPosition;
		public bool IsOverGui;

		/// <summary>
		/// The ray from the camera through the finger's screen point.
		/// </summary>
		public Ray GetRay(Camera camera) {
			return camera.ScreenPointToRay(ScreenPosition);
		}
	}
}
