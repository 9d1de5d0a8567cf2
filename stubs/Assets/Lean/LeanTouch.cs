// Stand-in for the Lean Touch asset: the finger tap event; the host raises taps with Tap.
using System;
using UnityEngine;

namespace Lean
{
	public static class LeanTouch
	{
		public static event Action<LeanFinger> OnFingerTap;

		/// <summary>
		/// Host: a finger taps the screen at screenPosition (pixels), over the UI or not.
		/// </summary>
		public static void Tap(Vector2 screenPosition, bool overGui) {
			if(OnFingerTap != null) {
				OnFingerTap(new LeanFinger { ScreenPosition = screenPosition, IsOverGui = overGui });
			}
		}
	}
}
