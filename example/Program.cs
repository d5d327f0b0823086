// The example host: plays the Unity player's part. It builds the first scene, then reads one
// command a line from standard input until it ends. Optional arguments: screen width, height, dpi.
using System;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		if(args.Length == 3) {
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
			Screen.dpi = float.Parse(args[2]);
		}
		Scenes.Register();
		Player.Load("start");
		string line;
		while((line = Console.ReadLine()) != null) {
			Commands.Run(line);
		}
	}
}
