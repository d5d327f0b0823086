// Replacement for the GoKit tween library (global namespace, as the game uses it): tweens of a
// Transform's position, local position, local rotation and a quadratic path, with easing curves.
// A hidden behaviour kept across scenes advances them each frame; the last step sets the end value.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Go {
	static GoTweenRunner runner;

	public static GoTween to(Transform target, float duration, GoTweenConfig config) {
		if(runner == null) {
			GameObject go = new GameObject("GoKit");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<GoTweenRunner>();
		}
		GoTween tween = new GoTween(target, duration, config);
		runner.tweens.Add(tween);
		return tween;
	}
}

public class GoTweenRunner : MonoBehaviour {
	internal readonly List<GoTween> tweens = new List<GoTween>();

	void Update() {
		foreach(GoTween tween in tweens.ToArray()) {
			if(tween.target == null) {
				tweens.Remove(tween);
			} else if(tween.Tick(Time.deltaTime)) {
				tweens.Remove(tween);
			}
		}
	}
}

public class GoTween {
	internal readonly Transform target;
	readonly float duration;
	readonly GoTweenConfig config;
	float elapsed;
	bool isComplete;

	internal GoTween(Transform target, float duration, GoTweenConfig config) {
		this.target = target;
		this.duration = duration;
		this.config = config;
		foreach(GoTweenConfig.Property property in config.properties) {
			property.Begin(target);
		}
	}

	// Returns true once the tween has reached its end.
	internal bool Tick(float deltaTime) {
		elapsed += deltaTime;
		isComplete = elapsed >= duration - 1e-5f;
		float t = isComplete ? 1f : GoEase.Apply(config.easeType, elapsed / duration);
		foreach(GoTweenConfig.Property property in config.properties) {
			property.Apply(target, t, isComplete);
		}
		return isComplete;
	}

	public IEnumerator waitForCompletion() {
		while(!isComplete && target != null) {
			yield return null;
		}
	}
}

public enum GoLookAtType {
	None
}

public class GoTweenConfig {
	internal abstract class Property {
		internal abstract void Begin(Transform target);
		internal abstract void Apply(Transform target, float t, bool isComplete);
	}

	class VectorProperty : Property {
		readonly Func<Transform, Vector3> get;
		readonly Action<Transform, Vector3> set;
		readonly Vector3 value;
		readonly bool isRelative;
		Vector3 start;
		Vector3 end;

		internal VectorProperty(Func<Transform, Vector3> get, Action<Transform, Vector3> set, Vector3 value, bool isRelative) {
			this.get = get;
			this.set = set;
			this.value = value;
			this.isRelative = isRelative;
		}

		internal override void Begin(Transform target) {
			start = get(target);
			end = isRelative ? start + value : value;
		}

		internal override void Apply(Transform target, float t, bool isComplete) {
			set(target, isComplete ? end : start + (end - start) * t);
		}
	}

	class PathProperty : Property {
		readonly GoSpline spline;
		readonly bool isRelative;
		Vector3 offset;

		internal PathProperty(GoSpline spline, bool isRelative) {
			this.spline = spline;
			this.isRelative = isRelative;
		}

		internal override void Begin(Transform target) {
			offset = isRelative ? target.position : Vector3.zero;
		}

		internal override void Apply(Transform target, float t, bool isComplete) {
			target.position = offset + spline.PointAt(isComplete ? 1f : t);
		}
	}

	internal readonly List<Property> properties = new List<Property>();
	internal GoEaseType easeType = GoEaseType.Linear;

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) {
		properties.Add(new VectorProperty(t => t.localPosition, (t, v) => t.localPosition = v, endValue, isRelative));
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) {
		properties.Add(new VectorProperty(t => t.position, (t, v) => t.position = v, endValue, isRelative));
		return this;
	}

	// Tweens the Euler angles, so a turn of more than 180 degrees goes the way the numbers say.
	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false) {
		properties.Add(new VectorProperty(t => t.localRotation.eulerAngles, (t, v) => t.localRotation = Quaternion.Euler(v), endValue, isRelative));
		return this;
	}

	// The look-at options are taken for the callers' sake: only None is used.
	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null) {
		properties.Add(new PathProperty(path, isRelative));
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType) {
		this.easeType = easeType;
		return this;
	}
}

public static class GoKitTweenExtensions {
	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false) {
		return Go.to(self, duration, new GoTweenConfig().localPosition(endValue, isRelative));
	}
}
