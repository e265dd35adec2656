/*
 * Names the control-point modes a Bezier spline can use.
 */
using UnityEngine;

public enum BezierControlPointMode {
		Free,
		Aligned,
		Mirrored
	}
