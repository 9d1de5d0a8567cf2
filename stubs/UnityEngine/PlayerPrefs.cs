// Stand-in for the Unity engine: PlayerPrefs (in memory; Save writes them to the plain text file FilePath, Load reads it back).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values stay in memory until Save is called; Unity also writes them to disk when the
		/// application quits.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string FilePath;
		public static IReadOnlyDictionary<string, object> All { get { return prefs; } }

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }

		// One line a key: type letter (i, f, s), key and value, separated by tabs.
		public static void Save()
		{
			if (FilePath == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				lines.Add(type + "\t" + p.Key + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", p.Value));
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static void Load()
		{
			prefs.Clear();
			if (FilePath == null || !File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split(new[] { '\t' }, 3);
				if (f[0] == "i")
					prefs[f[1]] = int.Parse(f[2], CultureInfo.InvariantCulture);
				else if (f[0] == "f")
					prefs[f[1]] = float.Parse(f[2], CultureInfo.InvariantCulture);
				else
					prefs[f[1]] = f[2];
			}
		}
	}
}
