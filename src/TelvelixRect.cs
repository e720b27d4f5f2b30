/*
 * Keeps a view's local width and height. World-space checks scale them by the transform's lossy
 * scale around its position, so transform must be set first.
 */
using UnityEngine;

/// <summary>
/// The size of a TelvelixView, centred on its transform.
/// </summary>
[System.Serializable]
public class TelvelixRect
{
	public float width;
	public float height;

	[System.NonSerialized]
	public Transform transform;

	public Vector2 GetLocalSize()
	{
		return new Vector2(width, height);
	}

	public float GetWorldHeight()
	{
		return height * transform.lossyScale.y;
	}

	public bool ContainsWorldPoint(Vector2 point)
	{
		var center = transform.position;
		var scale = transform.lossyScale;
		// For width 2 at x scale 1.5 centred at x 0, x from -1.5 to 1.5 counts as inside, edges
		// included.
		return Mathf.Abs(point.x - center.x) <= width * scale.x / 2f && Mathf.Abs(point.y - center.y) <= height * scale.y / 2f;
	}
}
