// Stand-in for the Unity engine's GameObject, Component, Behaviour and MonoBehaviour:
// plain code written for this project, with the lifecycle that DESIGN.md describes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inPrefab;
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Scene.all.Add(this);
		}

		public Transform transform => (Transform)components[0];

		internal bool IsPrefab => transform.root.gameObject.inPrefab;

		public bool activeInHierarchy => !destroyed && !IsPrefab && activeSelf
			&& (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			// Reset is sent here on every AddComponent outside a prefab, whereas Unity calls Reset
			// only in the editor, never in a built player.
			if (!IsPrefab) Scene.Send(component, "Reset");
			if (activeInHierarchy) Scene.Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t) return t;
			return default;
		}

		/// <summary>
		/// Searches inactive children too, while Unity's GetComponentInChildren without
		/// includeInactive skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			var own = GetComponent<T>();
			if (own != null) return own;
			foreach (var child in transform.children)
			{
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}

		/// <summary>
		/// Gathers from inactive objects as well, which Unity does only when includeInactive is
		/// set.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			foreach (var c in components)
				if (c is T t) found.Add(t);
			foreach (var child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object, private ones too.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			// The options argument is ignored, so nothing is logged when no component has the
			// method, unlike Unity with RequireReceiver.
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour) Scene.Send(c, methodName);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy) Scene.Activate(this);
			else if (wasActive && !activeInHierarchy) Scene.Deactivate(this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		/// <summary>A component's name is its object's, as in Unity.</summary>
		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		internal bool awoken;
		internal bool started;

		/// <summary>What the component shows on the screen stand-in, if anything.</summary>
		internal virtual string Describe() => null;
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Scene.Send(this, "OnEnable");
				else Scene.Disable(this);
			}
		}

		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(routine, this);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.done = true;
			coroutines.Remove(routine);
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines) c.done = true;
			coroutines.Clear();
		}
	}
}
