using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// Starts the game: options, the scene, then typed commands until input ends or the game quits.
string data = "data";
for (int i = 0; i < args.Length; i++)
{
	if (args[i] == "--data") data = args[++i];
	else if (args[i] == "--touch") Application.isEditor = false;
	else if (args[i] == "--screen")
	{
		Screen.width = int.Parse(args[++i]);
		Screen.height = int.Parse(args[++i]);
		Screen.dpi = float.Parse(args[++i], CultureInfo.InvariantCulture);
	}
}
Application.persistentDataPath = Path.GetFullPath(data);
Scene.Build();
var commands = new Commands();
commands.Frame();
string line;
while ((line = Console.ReadLine()) != null && commands.Run(line)) { }
