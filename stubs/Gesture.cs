// Stand-in for the touch-gesture plug-in: the one helper that the scripts call.
using System;
using UnityEngine;

public class Gesture {
	// The direction's angle in degrees, counter-clockwise from the x axis.
	public static float VectorToAngle(Vector2 direction) {
		return (float)(Math.Atan2(direction.y, direction.x) * 180.0 / Math.PI);
	}
}
