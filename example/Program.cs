using System;
using UnityEngine;

// Starts the game and takes typed commands, one a line: "click NAME" or "wait SECONDS". After each it
// prints what the screen shows; the end of input closes the game as a player quitting would.
public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Scene.Run(Scene.Frame);
		Console.WriteLine(Scene.Describe());
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] command = line.Trim().Split(' ', 2);
			Console.WriteLine();
			Console.WriteLine("> " + line.Trim());
			if (command[0] == "click" && command.Length == 2)
			{
				if (!Scene.Click(command[1]))
				{
					Console.WriteLine("nothing called " + command[1] + " is on screen");
				}
			}
			else if (command[0] == "wait" && command.Length == 2)
			{
				Scene.Run(float.Parse(command[1], System.Globalization.CultureInfo.InvariantCulture));
			}
			else
			{
				Console.WriteLine("commands: click NAME, wait SECONDS");
				continue;
			}
			Console.WriteLine(Engine.HasQuit ? "the game has quit" : Scene.Describe());
		}
		Engine.Close();
	}
}
