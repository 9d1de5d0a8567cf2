// The start: does the engine's part for the MainMenu scene and reads typed lines from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up PlayerPrefs, registers the scenes, loads level 0 and runs two frames before reading
/// commands. It then runs one command per input line until a quit or the end of input, and saves
/// PlayerPrefs afterwards. The press and key commands each advance one frame after acting.
/// </summary>
public static class Program
{
	public static void Main()
	{
		PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		PlayerPrefs.Load();
		MainMenuScene.AddBuildList();
		Application.LoadLevel(0);
		Host.Frame();
		Host.Frame();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// A limit of four words keeps any spaces inside the fourth, so the rest of the line
			// becomes press's single argument.
			string[] words = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
				case "press": Press(words); Host.Frame(); break;
				// Uses the invariant culture, so "0.5" parses the same in every locale.
				case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				// The key name must match a KeyCode member, for example "key Escape".
				case "key": Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Host.Frame(); break;
				case "show": Show(); break;
				case "quit": Host.QuitRequested = true; break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		PlayerPrefs.Save();
	}

	// A button's On Click: the named public method on the object's components, with an int, float, bool or string argument,
	// or a GameObject: the pressed component's field of that name, as the button's inspector hands it.
	static void Press(string[] words)
	{
		// Needs an object and a method. Find only returns active objects.
		GameObject go = words.Length > 2 ? GameObject.Find(words[1]) : null;
		if (go == null) { Console.WriteLine("usage: press OBJECT METHOD [ARG], with OBJECT an active object"); return; }
		foreach (Component c in go.GetComponents<Component>())
		{
			// Matches on name and parameter count only; among overloads with the same count, the
			// first one returned wins.
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == words[2] && x.GetParameters().Length == (words.Length > 3 ? 1 : 0));
			if (m == null) continue;
			object[] args = null;
			if (words.Length > 3)
			{
				Type type = m.GetParameters()[0].ParameterType;
				try { args = new[] { Argument(c, type, words[3]) }; }
				catch (Exception) { Console.WriteLine("usage: press OBJECT METHOD [ARG]: '" + words[3] + "' is no " + type.Name + " argument of " + words[2]); return; }
			}
			// Exceptions thrown inside the method are printed. The first matching component is the
			// only one called.
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
			return;
		}
		Console.WriteLine("no method " + words[2] + " on " + words[1]);
	}

	static object Argument(Component c, Type type, string word)
	{
		// For example, "1.5" becomes a float and "true" a bool.
		if (type != typeof(GameObject)) return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
		// For example, "press MenuHandlerMainMenu EnableMenu entranceMenu" passes that component's
		// entranceMenu object.
		FieldInfo field = c.GetType().GetField(word);
		// Press catches this exception and prints the usage line.
		if (field == null) throw new FormatException();
		return field.GetValue(c);
	}

	static void Show()
	{
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			Console.WriteLine(t.gameObject.name + ": " + t.text);
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.GetComponents<Component>().Length == 1) Console.WriteLine("open: " + go.name);
		foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key))
			Console.WriteLine("PlayerPrefs " + p.Key + " = " + p.Value);
	}
}
