using UnityEngine;

/// <summary>
/// Sets one axis of a transform's position or rotation, keeping the others.
/// </summary>
public static class CSTransform
{
	public static void SetX(this Transform t, float x)
	{
		var p = t.position;
		p.x = x;
		t.position = p;
	}

	public static void SetY(this Transform t, float y)
	{
		var p = t.position;
		p.y = y;
		t.position = p;
	}

	public static void SetLocalX(this Transform t, float x)
	{
		var p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}

	public static void SetLocalY(this Transform t, float y)
	{
		var p = t.localPosition;
		p.y = y;
		t.localPosition = p;
	}

	public static void SetLocalZ(this Transform t, float z)
	{
		var p = t.localPosition;
		p.z = z;
		t.localPosition = p;
	}

	public static void SetLocalEulerAngleZ(this Transform t, float z)
	{
		var e = t.localEulerAngles;
		e.z = z;
		t.localEulerAngles = e;
	}
}
