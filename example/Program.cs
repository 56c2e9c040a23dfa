// The example program: it plays the engine's part for the game. It launches into Home, reads the
// player's actions from standard input, one a line (see Player.Do), and prints after each what the
// player sees. End of input or the game's quit ends it.
// Usage: dotnet run --project example [name of the player signed in]
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Player.Launch(args.Length > 0 ? args[0] : null);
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
	}
}
