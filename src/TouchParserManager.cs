using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands each touch to the object under it: the topmost enabled collider whose object (or a
/// parent) has an enabled TouchInputParser takes the touch until it ends.
/// </summary>
public class TouchParserManager : MonoBehaviour
{
	public class VTouch
	{
		public int FingerId;
		public TouchPhase Phase;
		public Vector2 StartPosition;
		public Vector2 Position;
		public float HoldTime;
	}

	private class HeldTouch
	{
		public VTouch Touch;
		public TouchInputParser Parser;
		public Collider2D Area;
	}

	private readonly Dictionary<int, HeldTouch> heldTouches = new Dictionary<int, HeldTouch>();

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			var touch = Input.GetTouch(i);
			Vector2 position = Camera.main.ScreenToWorldPoint(touch.position);

			if (touch.phase == TouchPhase.Began)
			{
				var held = new HeldTouch { Touch = new VTouch { FingerId = touch.fingerId, StartPosition = position } };
				held.Area = HitArea(position, out held.Parser);
				heldTouches[touch.fingerId] = held;
			}

			HeldTouch current;
			if (!heldTouches.TryGetValue(touch.fingerId, out current))
			{
				continue;
			}
			current.Touch.Phase = touch.phase;
			current.Touch.Position = position;
			if (touch.phase != TouchPhase.Began)
			{
				current.Touch.HoldTime += Time.deltaTime;
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				heldTouches.Remove(touch.fingerId);
			}
			if (current.Parser != null)
			{
				current.Parser.Receive(current.Touch, current.Area.OverlapPoint(position));
			}
		}
	}

	/// <summary>
	/// The collider nearest the camera (lowest z) that holds the point and leads to an enabled
	/// parser; a disabled parser lets the touch through to what lies behind.
	/// </summary>
	private static Collider2D HitArea(Vector2 point, out TouchInputParser parser)
	{
		Collider2D best = null;
		parser = null;
		foreach (var area in FindObjectsOfType<Collider2D>())
		{
			if (!area.enabled || !area.OverlapPoint(point))
			{
				continue;
			}
			var areaParser = area.GetComponentInParent<TouchInputParser>();
			if (areaParser == null || !areaParser.isActiveAndEnabled)
			{
				continue;
			}
			if (best == null || area.transform.position.z <= best.transform.position.z)
			{
				best = area;
				parser = areaParser;
			}
		}
		return best;
	}
}
