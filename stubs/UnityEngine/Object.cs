// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): only the members the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		internal virtual bool destroyed {
			get { return false; }
		}

		/// <summary>
		/// Only a GameObject can be passed here; a Component fails the cast, whereas Unity keeps
		/// that component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if(aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object o && this == o;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {
		internal bool isDestroyed;
		internal bool kept;
		bool active = true;
		readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		internal override bool destroyed {
			get { return isDestroyed; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable runs, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		/// <summary>
		/// No Awake or OnEnable runs here, unlike Unity, which calls them inside AddComponent;
		/// Player.Step calls Start later.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour behaviour) {
				Player.behaviours.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components) {
				if(c is T found) {
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Inactive children are searched as well, whereas Unity's overload without includeInactive
		/// skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			if(found != null) {
				return found;
			}
			foreach(Transform child in transform.children) {
				found = child.gameObject.GetComponentInChildren<T>();
				if(found != null) {
					return found;
				}
			}
			return null;
		}

		// Active objects only, in creation order, as Unity returns them.
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach(GameObject go in Player.objects) {
				if(go.tag == tag && go.activeInHierarchy) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		internal override bool destroyed {
			get { return gameObject.isDestroyed; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			Player.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}
	}

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		internal object waitingFor;
		internal double resumeAt;
		internal int startFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		// Runs the routine up to its next yield; a routine waiting on this one resumes as soon as it ends.
		internal void Advance() {
			bool more;
			try {
				more = routine.MoveNext();
			} catch(Exception e) {
				Player.LogException(e);
				more = false;
			}
			if(!more) {
				done = true;
				foreach(Coroutine waiter in Player.coroutines.ToArray()) {
					if(waiter.waitingFor == this && !waiter.done) {
						waiter.waitingFor = null;
						waiter.Advance();
					}
				}
				return;
			}
			waitingFor = routine.Current;
			startFrame = Player.frameCount;
			if(waitingFor is WaitForSeconds wait) {
				resumeAt = Time.now + wait.seconds;
			}
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
