// Stand-in for the Unity engine's Object, ScriptableObject and Instantiate: plain code
// written for this project, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		public HideFlags hideFlags { get; set; }
		internal bool destroyed;

		static bool IsDead(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object x, Object y)
		{
			bool xDead = IsDead(x), yDead = IsDead(y);
			if (xDead || yDead) return xDead && yDead;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public static implicit operator bool(Object exists) => !IsDead(exists);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsDead(this);

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		/// <summary>
		/// Returns the bare name, while Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() => name;

		/// <summary>Destroyed at the end of the frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsDead(obj)) Scene.QueueDestroy(obj);
		}

		/// <summary>The live objects of this type in the scene: the active ones, or all.</summary>
		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
			System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<T>(System.Linq.Enumerable.SelectMany(Scene.Live, g => includeInactive || g.activeInHierarchy ? g.components : new List<Component>())));

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject go)
				return (T)(Object)Cloner.CloneHierarchy(go, out _);
			if (original is Component component)
			{
				Cloner.CloneHierarchy(component.gameObject, out var map);
				return (T)map[component];
			}
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			Cloner.CopySerializedFields(original, copy, new Dictionary<Object, Object>());
			copy.name = original.name + "(Clone)";
			return (T)copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The clone is awoken and enabled before its position and rotation are set, so its
			// Awake and OnEnable see the original's values, whereas Unity places the object first.
			var copy = Instantiate(original);
			var t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	/// <summary>Copies what Unity's serializer keeps (public and [SerializeField] fields), pointing references inside the hierarchy at the clones.</summary>
	static class Cloner
	{
		internal static GameObject CloneHierarchy(GameObject original, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>();
			var pairs = new List<(GameObject from, GameObject to)>();
			var root = CreateShells(original, null, map, pairs);
			foreach (var (from, to) in pairs)
				for (int i = 1; i < from.components.Count; i++)
					CopySerializedFields(from.components[i], to.components[i], map);
			root.name = original.name + "(Clone)";
			root.activeSelf = false;
			root.inPrefab = false;
			root.SetActive(original.activeSelf);
			return root;
		}

		static GameObject CreateShells(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(GameObject, GameObject)> pairs)
		{
			var to = new GameObject(from.name);
			to.activeSelf = false;
			to.inPrefab = parent == null; // no lifecycle until the whole hierarchy is filled
			map[from] = to;
			map[from.transform] = to.transform;
			to.transform.parent = parent;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (var c in from.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = to;
				if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
				to.components.Add(copy);
				map[c] = copy;
			}
			pairs.Add((from, to));
			foreach (var child in from.transform.children)
				CreateShells(child.gameObject, to.transform, map, pairs);
			to.activeSelf = from.activeSelf;
			return to;
		}

		internal static void CopySerializedFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) break;
				bool engineType = type.Assembly == typeof(Object).Assembly;
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !IsSerialized(field)) continue;
					field.SetValue(to, CloneValue(field.GetValue(from), map));
				}
			}
		}

		static bool IsSerialized(FieldInfo field) =>
			!field.IsNotSerialized && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType)
			&& (field.IsPublic || field.IsDefined(typeof(SerializeField)));

		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _:
					return value;
				case Array array:
					var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++) newArray.SetValue(CloneValue(array.GetValue(i), map), i);
					return newArray;
				case IList list when value.GetType().IsGenericType:
					var newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list) newList.Add(CloneValue(item, map));
					return newList;
			}
			var type = value.GetType();
			if (type.IsClass && type.IsSerializable)
			{
				var copy = Activator.CreateInstance(type, true);
				CopySerializedFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
