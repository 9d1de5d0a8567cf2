/*
 * Feeds typed commands to Program.Main through a redirected console, then checks button presses,
 * menu output and that PlayerPrefs carry over to a second start.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void TypedLinesPressButtonsShowTheMenuAndKeepPrefsForTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		// "SelectCar one" has a non-numeric argument, so a usage line is expected, and it must
		// appear before the options menu opens.
		string output = Run("show\npress MenuHandlerMainMenu SelectCar one\npress MenuHandlerMainMenu SelectCar 1\npress MenuHandlerMainMenu OptionsMenu\nshow\nquit\n");
		Assert.Contains("PlayerPrefs CarIndex = 1", output);
		Assert.Contains("coinsLabel: $0", output);
		Assert.InRange(output.IndexOf("usage: press"), 0, output.IndexOf("open: optionsMenu"));

		// The second start, after a host reset, must still report CarIndex = 1 from the same prefs
		// file.
		UnityEngine.Host.Reset();
		Assert.Contains("PlayerPrefs CarIndex = 1", Run("show\nquit\n"));
		File.Delete(prefs);
	}

	static string Run(string input)
	{
		TextReader oldIn = Console.In;
		TextWriter oldOut = Console.Out;
		var output = new StringWriter();
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		try { Program.Main(); }
		finally { Console.SetIn(oldIn); Console.SetOut(oldOut); }
		return output.ToString();
	}
}
