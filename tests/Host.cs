// Runs the game through the example host's scenes and commands, and returns what it printed.
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host {
	static Host() {
		Scenes.Register();
	}

	// A new player (or a returning one, who has seen the tutorial) at a phone's screen.
	public static void NewGame(bool returning = false) {
		Player.Reset();
		PlayerPrefs.DeleteAll();
		if(returning) {
			PlayerPrefs.SetInt("hasTutted", 1);
		}
		Screen.width = 1920;
		Screen.height = 1080;
		Screen.dpi = 400f;
		MobileAds.noFill = false;
		UnityEngine.Random.InitState(1);
	}

	public static string Run(params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach(string command in commands) {
				Commands.Run(command);
			}
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Find<T>() where T : MonoBehaviour {
		return Player.behaviours.OfType<T>().First();
	}

	public static GameObject Named(string name) {
		return Player.objects.First(go => go.name == name);
	}
}
