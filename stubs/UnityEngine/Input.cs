// Stand-in for Unity's device and timing API (Input, Touch, KeyCode, Time, Screen,
// Application): the host fills each frame's touches and keys, the player loop advances time.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase {
		Began,
		Moved,
		Ended
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode {
		Space
	}

	public static class Input {
		// Filled by the host for one frame and cleared after it.
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly List<KeyCode> keys = new List<KeyCode>();

		public static int touchCount {
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		// On a phone Unity simulates the mouse from the first touch.
		public static Vector3 mousePosition {
			get { return touches.Count > 0 ? (Vector3)touches[0].position : Vector3.zero; }
		}

		public static bool GetMouseButtonDown(int button) {
			return touches.Count > 0 && touches[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButton(int button) {
			return touches.Count > 0 && touches[0].phase != TouchPhase.Ended;
		}

		public static bool GetMouseButtonUp(int button) {
			return touches.Count > 0 && touches[0].phase == TouchPhase.Ended;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key);
		}
	}

	public static class Time {
		internal static double now;

		public static float time {
			get { return (float)now; }
		}

		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
		public static float dpi = 400f;
	}

	public enum RuntimePlatform {
		Android,
		IPhonePlayer
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void OpenURL(string url) {
			Console.WriteLine("[url] " + url);
		}
	}
}
