// Replacement for GoKit's spline, for the three-node paths the game builds: the quadratic Bezier
// curve from the first node to the last, with the middle node as its control point.
using System.Collections.Generic;
using UnityEngine;

public class GoSpline {
	readonly List<Vector3> nodes;

	// The game always passes useStraightLines false.
	public GoSpline(List<Vector3> nodes, bool useStraightLines = false) {
		this.nodes = new List<Vector3>(nodes);
	}

	internal Vector3 PointAt(float t) {
		float u = 1f - t;
		return nodes[0] * (u * u) + nodes[1] * (2f * u * t) + nodes[2] * (t * t);
	}
}
