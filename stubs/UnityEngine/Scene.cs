// Stand-in for the Unity engine's player loop: the scene's objects, message calls,
// coroutines, frames and destroys, written for this project (see DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Scene
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Live => all.Where(g => !g.destroyed && !g.IsPrefab).ToList();

		/// <summary>Ends every object as when the player stops: OnDisable, then OnDestroy.</summary>
		internal static void Reset()
		{
			foreach (var g in Live.Where(g => g.transform.parent == null))
			{
				if (g.activeInHierarchy) Deactivate(g);
				DestroyTree(g);
			}
			all.Clear();
			toDestroy.Clear();
		}

		/// <summary>Calls a message method found by name, private ones too, logging what it throws as Unity does.</summary>
		internal static void Send(Component component, string message)
		{
			var type = component.GetType();
			if (!messages.TryGetValue((type, message), out var method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, message)] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(component, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static IEnumerable<GameObject> ActiveHierarchy(GameObject root)
		{
			if (!root.activeSelf) yield break;
			yield return root;
			foreach (var child in root.transform.children.ToList())
				foreach (var g in ActiveHierarchy(child.gameObject))
					yield return g;
		}

		internal static void Wake(Component component)
		{
			if (!component.awoken)
			{
				component.awoken = true;
				Send(component, "Awake");
			}
			if (component is Behaviour b && b.isEnabled && component.gameObject.activeInHierarchy)
				Send(component, "OnEnable");
		}

		internal static void Activate(GameObject root)
		{
			foreach (var g in ActiveHierarchy(root).ToList())
				foreach (var c in g.components.ToList())
					if (g.activeInHierarchy && !c.destroyed) Wake(c);
		}

		internal static void Deactivate(GameObject root)
		{
			foreach (var g in ActiveHierarchy(root).ToList())
				foreach (var c in g.components.ToList())
					if (c is Behaviour b && b.awoken && b.isEnabled) Disable(b);
		}

		internal static void Disable(Behaviour behaviour)
		{
			// The enabled setter also comes here, and stopping coroutines then differs from Unity,
			// which keeps a disabled behaviour's coroutines running and stops them only on
			// deactivation or destruction.
			Send(behaviour, "OnDisable");
			(behaviour as MonoBehaviour)?.StopAllCoroutines();
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static IEnumerable<MonoBehaviour> Running() =>
			Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.isEnabled && b.awoken).ToList();

		static void ForEachRunning(Action<MonoBehaviour> action, Func<MonoBehaviour, bool> filter = null)
		{
			foreach (var b in Running())
				if (!b.destroyed && b.isActiveAndEnabled && (filter == null || filter(b))) action(b);
		}

		internal static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			ForEachRunning(b => { b.started = true; Send(b, "Start"); }, b => !b.started);
			ForEachRunning(b => Send(b, "Update"), b => b.started);
			ForEachRunning(b =>
			{
				foreach (var c in b.coroutines.ToList())
					if (!c.done && c.IsDue && b.isActiveAndEnabled) c.Step();
				b.coroutines.RemoveAll(c => c.done);
			});
			GUI.BeginFrame();
			ForEachRunning(b => Send(b, "OnGUI"), b => b.started);
			GUI.EndFrame();
			DestroyQueued();
		}

		static void DestroyQueued()
		{
			while (toDestroy.Count > 0)
			{
				var obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject g)
				{
					if (g.activeInHierarchy) Deactivate(g);
					DestroyTree(g);
					g.transform.parent?.children.Remove(g.transform);
					g.transform.parent?.ChildrenChanged();
				}
				else if (obj is Component c)
				{
					if (c is Behaviour b && b.awoken && b.isActiveAndEnabled) Disable(b);
					if (c.awoken) Send(c, "OnDestroy");
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				else obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject g)
		{
			foreach (var child in g.transform.children.ToList()) DestroyTree(child.gameObject);
			foreach (var c in g.components)
			{
				if (c.awoken) Send(c, "OnDestroy");
				c.destroyed = true;
			}
			g.destroyed = true;
			all.Remove(g);
		}

		internal static void Quit()
		{
			foreach (var g in Live)
				foreach (var c in g.components.ToList())
					Send(c, "OnApplicationQuit");
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		internal readonly MonoBehaviour owner;
		internal bool done;
		int yieldFrame;
		float resumeTime;
		Coroutine waitingFor;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner)
		{
			this.routine = routine;
			this.owner = owner;
		}

		internal bool IsDue => waitingFor != null ? waitingFor.done : Time.frameCount > yieldFrame && Time.time >= resumeTime;

		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				done = true;
				return;
			}
			yieldFrame = Time.frameCount;
			resumeTime = 0;
			waitingFor = null;
			switch (routine.Current)
			{
				case WaitForSeconds wait:
					resumeTime = Time.time + wait.seconds;
					yieldFrame = -1;
					break;
				case Coroutine other:
					waitingFor = other;
					break;
				case IEnumerator nested:
					waitingFor = owner.StartCoroutine(nested);
					break;
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Always equals time in this stub, since nothing resets it, while Unity counts it from the
		/// last scene load.
		/// </summary>
		public static float timeSinceLevelLoad => time;
	}
}
