// Stand-in for Unity's rendering, audio, logging and storage API (Renderer, Material, AudioClip,
// AudioSource, Debug, ScreenCapture, PlayerPrefs). Nothing is drawn or played: what a player
// would see or hear is printed, one line each.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Material(string name) {
			this.name = name;
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		public void Play() {
			Console.WriteLine("[music] play");
		}

		public void Pause() {
			Console.WriteLine("[music] pause");
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class ScreenCapture {
		public static void CaptureScreenshot(string filename) {
			Console.WriteLine("[screenshot] " + filename);
		}
	}

	// Kept in PlayerPrefs.txt in the working folder, so a second start remembers them.
	public static class PlayerPrefs {
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if(values == null) {
					values = new Dictionary<string, int>();
					if(System.IO.File.Exists(File)) {
						foreach(string line in System.IO.File.ReadAllLines(File)) {
							string[] parts = line.Split('=');
							values[parts[0]] = int.Parse(parts[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key) {
			return Values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
			Save();
		}

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		static void Save() {
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> pair in Values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			System.IO.File.WriteAllLines(File, lines);
		}
	}
}
