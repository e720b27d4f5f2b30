/*
 * Evaluates a cubic Bezier in power form, giving s at t = 0 and e at t = 1, with st and et as
 * control points.
 */
using UnityEngine;

public class Bezier : MonoBehaviour {

	public static Vector3 Bezier3D(
		Vector3 s, Vector3 st, Vector3 et, Vector3 e, float t
	)
	{
		return
			(-s + 3 * (st -et) + e) * t * t * t +
			(3*(s + et) - 6*st) * t * t +
			3*(st - s) * t + s;
	}
}
