// Stand-in for the Unity engine's touch and key input and its camera: the host sets the
// touches and key presses of a frame, and the orthographic main camera maps screen pixels
// to the world. Written for this project.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static List<KeyCode> keysDown = new List<KeyCode>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public class Camera : Behaviour
	{
		/// <summary>Half the screen's height, in world units.</summary>
		public float orthographicSize = 5;

		public static Camera main => Scene.Live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isEnabled);

		float UnitsPerPixel => orthographicSize * 2 / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - p.x) / UnitsPerPixel, Screen.height / 2f + (position.y - p.y) / UnitsPerPixel, position.z - p.z);
		}
	}
}
