// Turns the host's typed commands into frames, touches, button clicks and key presses.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands {
	public static void Run(string line) {
		// Runs of spaces count as one separator, so a blank or all-space line has no words and
		// returns before anything is echoed.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) {
			return;
		}
		Console.WriteLine("> " + line.Trim());
		// Missing words (tap with one number), numbers that don't parse, and a click with no
		// argument for a one-parameter method all end here as one bad-command line instead of
		// stopping the host.
		try {
			switch(words[0]) {
				case "wait":
					Player.Run(Number(words[1]));
					break;
				case "tap":
					Vector2 at = OnScreen(words[1], words[2]);
					Frame(TouchPhase.Began, at);
					Frame(TouchPhase.Ended, at);
					break;
				case "swipe":
					Vector2 from = OnScreen(words[1], words[2]);
					Frame(TouchPhase.Began, from);
					// There is no Moved frame: the finger lifts a quarter of the screen height
					// above where it landed, e.g. 270 pixels higher at height 1080.
					Frame(TouchPhase.Ended, new Vector2(from.x, from.y + Screen.height / 4f));
					break;
				case "drag":
					Vector2 start = OnScreen(words[1], words[2]);
					Vector2 end = OnScreen(words[3], words[4]);
					Frame(TouchPhase.Began, start);
					Frame(TouchPhase.Moved, end);
					Frame(TouchPhase.Ended, end);
					break;
				case "tilt":
					Tilt(Number(words[1]));
					break;
				case "click":
					Click(words[1], words.Length > 2 ? words[2] : null);
					Player.Step();
					break;
				case "key":
					// Any further words are ignored; Space is the only key sent.
					Input.keys.Add(KeyCode.Space);
					Player.Step();
					break;
				case "pause":
					Player.Send("OnApplicationPause");
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		} catch(Exception e) when(e is IndexOutOfRangeException || e is FormatException || e is ArgumentNullException) {
			Console.WriteLine("bad command: " + line.Trim());
		}
	}

	static float Number(string word) {
		// Invariant culture, so 1.5 parses the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The screen point over board coordinates x z.
	static Vector2 OnScreen(string x, string z) {
		// The point is taken on the plane y = 0 and projected through Camera.main of the current
		// scene.
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(Number(x), 0f, Number(z)));
		return new Vector2(p.x, p.y);
	}

	static Touch Finger(TouchPhase phase, Vector2 position) {
		Touch touch = new Touch();
		touch.phase = phase;
		touch.position = position;
		return touch;
	}

	static void Frame(TouchPhase phase, Vector2 position) {
		// Each call is one frame holding a single touch, so tap is two frames and drag three.
		Input.touches.Add(Finger(phase, position));
		Player.Step();
	}

	// Two fingers; the first moves dy pixels up the screen.
	static void Tilt(float dy) {
		// With a 1920 by 1080 screen and dy 100: first (960, 540), second (1200, 540), moved (960,
		// 640); the moving finger is added first each frame and the second holds still.
		Vector2 first = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 second = new Vector2(first.x + Screen.width / 8f, first.y);
		Vector2 moved = new Vector2(first.x, first.y + dy);
		Input.touches.Add(Finger(TouchPhase.Began, first));
		Input.touches.Add(Finger(TouchPhase.Began, second));
		Player.Step();
		Input.touches.Add(Finger(TouchPhase.Moved, moved));
		Input.touches.Add(Finger(TouchPhase.Moved, second));
		Player.Step();
		Input.touches.Add(Finger(TouchPhase.Ended, moved));
		Input.touches.Add(Finger(TouchPhase.Ended, second));
		Player.Step();
	}

	// As a UI button: calls the public method on the first live, active behaviour that has it.
	static void Click(string method, string argument) {
		// A copy is walked, so a called method that adds or removes behaviours doesn't disturb the
		// loop.
		foreach(MonoBehaviour b in Player.behaviours.ToArray()) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
			if(m == null || !b.gameObject.activeInHierarchy) {
				continue;
			}
			object[] args = null;
			if(m.GetParameters().Length == 1) {
				// A bool parameter parses the argument as true or false, any other type as an
				// integer; a method with no parameters gets null arguments.
				args = new object[] { m.GetParameters()[0].ParameterType == typeof(bool) ? bool.Parse(argument) : (object)int.Parse(argument) };
			}
			try {
				m.Invoke(b, args);
			} catch(TargetInvocationException e) {
				Console.WriteLine("[error] " + e.InnerException);
			}
			// Only the first match is called, even when it threw.
			return;
		}
		Console.WriteLine("no button: " + method);
	}

	static void Show() {
		foreach(GameObject go in Player.objects) {
			if(!go.activeInHierarchy) {
				continue;
			}
			string line = go.name + " " + go.transform.position;
			Vector3 turned = go.transform.rotation.eulerAngles;
			if(turned.x != 0f || turned.y != 0f || turned.z != 0f) {
				line += " turned " + turned;
			}
			Text text = go.GetComponent<Text>();
			if(text != null && text.enabled && !string.IsNullOrEmpty(text.text)) {
				// Newlines are escaped so each object stays on one output line.
				line += " \"" + text.text.Replace("\n", "\\n") + "\"";
			}
			Console.WriteLine(line);
		}
	}
}
