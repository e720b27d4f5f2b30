// Stand-in for the Unity player's host side: what the example (and the tests) call to
// build a scene, run frames, feed input and read the screen. Not a Unity API.
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Empties the scene and the clock, as a fresh start of the player.</summary>
		public static void Reset()
		{
			Scene.Reset();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			GUI.Reset();
			Input.touches.Clear();
			Input.keysDown.Clear();
		}

		/// <summary>Keeps the object and its children out of the scene, as a prefab asset.</summary>
		public static GameObject MakePrefab(GameObject gameObject)
		{
			gameObject.inPrefab = true;
			return gameObject;
		}

		/// <summary>Puts a prefab in the Resources folder stand-in, so Resources.Load finds it by path.</summary>
		public static void AddPrefabAsset(string path, GameObject prefab) => Resources.loaded[(path, typeof(GameObject))] = MakePrefab(prefab);

		public static void RunFrames(int count, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < count; i++) Scene.RunFrame(deltaTime);
		}

		/// <summary>Clicks the GUI button with this label (or, failing that, the first whose label starts with it) in the next frame.</summary>
		public static bool Click(string label)
		{
			GUI.pendingClick = label;
			Scene.RunFrame(Time.deltaTime > 0 ? Time.deltaTime : 1f / 30f);
			return GUI.clicked != null;
		}

		/// <summary>Runs one frame with this one touch on the screen.</summary>
		public static void TouchFrame(Vector2 screenPosition, TouchPhase phase, Vector2 delta = default)
		{
			Input.touches.Add(new Touch { fingerId = 0, position = screenPosition, deltaPosition = delta, phase = phase });
			RunFrames(1);
			Input.touches.Clear();
		}

		/// <summary>Where an object stands on the screen, through the main camera.</summary>
		public static Vector2 ScreenPointOf(GameObject gameObject) => Camera.main.WorldToScreenPoint(gameObject.transform.position);

		/// <summary>The first active object with this name, or with this path's end ("Slot/Acorn").</summary>
		public static GameObject Find(string name) => Scene.Live.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || PathOf(g.transform).EndsWith("/" + name)));

		static string PathOf(Transform t) => (t.parent == null ? "" : PathOf(t.parent)) + "/" + t.gameObject.name;

		/// <summary>A quick tap: the finger goes down on the object in one frame and up in the next.</summary>
		public static void Tap(GameObject gameObject)
		{
			var p = ScreenPointOf(gameObject);
			TouchFrame(p, TouchPhase.Began);
			TouchFrame(p, TouchPhase.Ended);
		}

		/// <summary>Holds the object, moves the finger to the world point over some frames, and lets go.</summary>
		public static void Drag(GameObject gameObject, Vector2 worldTarget, int moveFrames = 10)
		{
			var from = ScreenPointOf(gameObject);
			Vector2 to = Camera.main.WorldToScreenPoint(worldTarget);
			TouchFrame(from, TouchPhase.Began);
			var last = from;
			for (int i = 1; i <= moveFrames; i++)
			{
				var p = from + (to - from) * ((float)i / moveFrames);
				TouchFrame(p, TouchPhase.Moved, p - last);
				last = p;
			}
			TouchFrame(to, TouchPhase.Ended);
		}

		/// <summary>Presses a key for one frame.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.keysDown.Add(key);
			RunFrames(1);
			Input.keysDown.Clear();
		}

		/// <summary>Sends OnApplicationQuit, as Unity does when the application quits.</summary>
		public static void Quit() => Scene.Quit();

		/// <summary>The renderer stand-in: a text listing of the scene, or of the named objects.</summary>
		public static string DescribeScene(string name = null)
		{
			var text = new StringBuilder();
			foreach (var g in Scene.Live.Where(g => g.transform.parent == null || name != null))
				if (name == null || g.name == name) Describe(g, 0, text);
			if (name == null && GUI.drawn.Count > 0)
			{
				text.AppendLine("GUI:");
				foreach (var label in GUI.drawn) text.AppendLine("  [" + label + "]");
			}
			return text.ToString();
		}

		static void Describe(GameObject g, int depth, StringBuilder text)
		{
			var t = g.transform;
			text.Append(' ', depth * 2).Append(g.name).Append(g.activeSelf ? "" : " (inactive)")
				.Append(" pos ").Append(t.position).Append(" rot ").Append(t.eulerAngles).Append(" scale ").Append(t.lossyScale);
			foreach (var c in g.components)
			{
				var shows = c.Describe();
				if (shows != null) text.Append(" | ").Append(shows);
			}
			text.AppendLine();
			foreach (var child in t.children) Describe(child.gameObject, depth + 1, text);
		}
	}
}
