// Replacement for GoKit's easing: the ease types the game names, each as its usual curve over 0..1.
using System;

public enum GoEaseType {
	Linear,
	SineIn,
	SineOut,
	QuadIn,
	CubicIn,
	CubicOut,
	ExpoEaseIn,
	BackEaseIn,
	BackEaseOut,
	BackInOut,
	BounceOut
}

static class GoEase {
	const float Overshoot = 1.70158f;

	internal static float Apply(GoEaseType type, float t) {
		switch(type) {
			case GoEaseType.SineIn:
				return 1f - (float)Math.Cos(t * Math.PI / 2);
			case GoEaseType.SineOut:
				return (float)Math.Sin(t * Math.PI / 2);
			case GoEaseType.QuadIn:
				return t * t;
			case GoEaseType.CubicIn:
				return t * t * t;
			case GoEaseType.CubicOut:
				return (t - 1f) * (t - 1f) * (t - 1f) + 1f;
			case GoEaseType.ExpoEaseIn:
				return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
			case GoEaseType.BackEaseIn:
				return t * t * ((Overshoot + 1f) * t - Overshoot);
			case GoEaseType.BackEaseOut:
				return 1f - Apply(GoEaseType.BackEaseIn, 1f - t);
			case GoEaseType.BackInOut:
				float s = Overshoot * 1.525f;
				if(t < 0.5f) {
					float a = 2f * t;
					return a * a * ((s + 1f) * a - s) / 2f;
				}
				float b = 2f * t - 2f;
				return (b * b * ((s + 1f) * b + s) + 2f) / 2f;
			case GoEaseType.BounceOut:
				if(t < 1f / 2.75f) {
					return 7.5625f * t * t;
				} else if(t < 2f / 2.75f) {
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				} else if(t < 2.5f / 2.75f) {
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t;
		}
	}
}
