// The host surface of the engine stand-in (not Unity API): plays the Unity player's part. It keeps
// the live objects, builds scenes with the host's builders, and runs frames of 1/30 s: Start for new
// behaviours, Update, coroutines, then a pending scene load.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		const float frameTime = 1f / 30f;

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pending;
		internal static int frameCount;

		// Destroys every object not kept by DontDestroyOnLoad and builds the scene now.
		public static void Load(string name) {
			foreach(GameObject go in objects.ToArray()) {
				if(!IsKept(go)) {
					go.isDestroyed = true;
				}
			}
			Sweep();
			scene = name;
			Console.WriteLine("[scene] " + name);
			scenes[name]();
		}

		static bool IsKept(GameObject go) {
			return go.kept || (go.transform.parent != null && IsKept(go.transform.parent.gameObject));
		}

		static void Sweep() {
			objects.RemoveAll(go => go.isDestroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		public static void Step() {
			frameCount++;
			Time.deltaTime = frameTime;
			Time.now += frameTime;
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(!b.destroyed && !b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(!b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy) {
					Call(b, "Update");
				}
			}
			foreach(Coroutine c in coroutines.ToArray()) {
				if(c.done || c.owner.destroyed) {
					continue;
				}
				if(c.waitingFor is WaitForSeconds ? Time.now >= c.resumeAt - 1e-6
					: c.waitingFor is Coroutine child ? child.done
					: frameCount > c.startFrame) {
					c.Advance();
				}
			}
			Sweep();
			if(pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
			Input.touches.Clear();
			Input.keys.Clear();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / frameTime);
			for(int i = 0; i < frames; i++) {
				Step();
			}
		}

		// Destroys everything and clears input and time, for a fresh start.
		public static void Reset() {
			foreach(GameObject go in objects) {
				go.isDestroyed = true;
			}
			Sweep();
			Input.touches.Clear();
			Input.keys.Clear();
			Time.now = 0;
			frameCount = 0;
			pending = null;
			scene = null;
		}

		// Calls a message such as OnApplicationPause on every live behaviour that has it.
		public static void Send(string message) {
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				Call(b, message);
			}
		}

		static void Call(MonoBehaviour b, string message) {
			MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null) {
				return;
			}
			try {
				method.Invoke(b, null);
			} catch(TargetInvocationException e) {
				LogException(e.InnerException);
			}
		}

		internal static void LogException(Exception e) {
			Console.WriteLine("[error] " + e);
		}
	}
}
