// Starts the game and carries out the moves read from standard input, one a line, until the input
// ends or the game quits. The optional argument is the folder for saved scores and settings.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.Printed += Console.WriteLine;
		Host.Start(args.Length > 0 ? args[0] : Application.persistentDataPath);
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Host.Do(line);
	}
}
