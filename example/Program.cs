using System;
using UnityEngine;

/// <summary>
/// Starts the game and feeds it the player's commands from standard input, one a line; at the end
/// of input, or on quit, the game quits as Unity does. The first argument is the save folder.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Game.Start(args.Length > 0 ? args[0] : "save");
		Engine.Frame(Game.FrameTime);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Game.Run(line)) break;
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e.Message);
			}
		}
		Engine.ApplicationQuit();
		return 0;
	}
}
