// The example program: it plays the engine's part for the game. It launches into Home, reads the
// player's actions from standard input, one a line (see Player.Do), and prints after each what the
// player sees. End of input or the game's quit ends it. The PlayerPrefs are kept between runs in
// playerprefs.txt in the current directory, as the device keeps them; without it, a new install.
// Usage: dotnet run --project example [name of the player signed in]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string PrefsFile = "playerprefs.txt";

	public static void Main(string[] args)
	{
		LoadPrefs();
		Player.Launch(args.Length > 0 ? args[0] : null, keepPrefs: true);
		Console.WriteLine(Player.Screen());
		string line;
		while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "")
				continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Player.Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Console.WriteLine(EngineHost.HasQuit ? "(the game quit)" : Player.Screen());
		}
		SavePrefs();
	}

	// One key a line: its type, its name and its value, separated by tabs.
	static void LoadPrefs()
	{
		if (!File.Exists(PrefsFile))
			return;
		foreach (string[] entry in File.ReadAllLines(PrefsFile).Select(l => l.Split('\t', 3)).Where(e => e.Length == 3))
		{
			if (entry[0] == "int")
				EngineHost.Prefs[entry[1]] = int.Parse(entry[2], CultureInfo.InvariantCulture);
			else if (entry[0] == "float")
				EngineHost.Prefs[entry[1]] = float.Parse(entry[2], CultureInfo.InvariantCulture);
			else
				EngineHost.Prefs[entry[1]] = entry[2];
		}
	}

	static void SavePrefs()
	{
		File.WriteAllLines(PrefsFile, EngineHost.Prefs.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string")
			+ "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
	}
}
