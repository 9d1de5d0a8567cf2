// Stand-in for the device's share sheet plugin: it keeps each text it was given to share.
using System.Collections.Generic;

public static class ShareSheet {
	public static List<string> shared = new List<string>();

	public static void Share(string text) {
		shared.Add(text);
	}
}
