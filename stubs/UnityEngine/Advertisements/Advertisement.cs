// Stand-in for the Unity engine: the ad network service (an ad is always ready; what is shown is recorded and printed).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static readonly List<string> Shown = new List<string>();

		public static bool IsReady() { return true; }
		public static void Show()
		{
			Shown.Add("video");
			Console.WriteLine("[ads] showing video");
		}

		public static class Banner
		{
			public static bool Showing { get; private set; }

			public static void Show(string placementId)
			{
				Showing = true;
				Console.WriteLine("[ads] banner " + placementId);
			}
			public static void Hide() { Showing = false; }
		}

		internal static void ResetForHost()
		{
			Shown.Clear();
			Banner.Hide();
		}
	}
}
