// Stand-in for the Unity engine's Transform: a hierarchy with local and world position,
// rotation and scale, written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get => _parent;
			set => SetParent(value, true);
		}

		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public bool IsChildOf(Transform ancestor) => this == ancestor || (_parent != null && _parent.IsChildOf(ancestor));
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent) => SetParent(newParent, true);

		/// <summary>
		/// Sends only OnTransformChildrenChanged to the old and new parents, while Unity also sends
		/// OnTransformParentChanged to the moved object and its children, which this stub never
		/// does.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == _parent) return;
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent?.ChildrenChanged();
			_parent = newParent;
			newParent?.children.Add(this);
			newParent?.ChildrenChanged();
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				var parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
			}
			bool isActive = gameObject.activeInHierarchy;
			if (!wasActive && isActive) Scene.Activate(gameObject);
			else if (wasActive && !isActive) Scene.Deactivate(gameObject);
		}

		/// <summary>Sends OnTransformChildrenChanged to the awoken components of an active object, as Unity does.</summary>
		internal void ChildrenChanged()
		{
			if (gameObject.activeInHierarchy)
				foreach (var c in gameObject.components.ToArray())
					if (c.awoken) Scene.Send(c, "OnTransformChildrenChanged");
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			var inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var inParent = _parent == null ? point : _parent.InverseTransformPoint(point);
			var unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Div(unrotated.x, localScale.x), Div(unrotated.y, localScale.y), Div(unrotated.z, localScale.z));
		}
	}
}
