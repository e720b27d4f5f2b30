using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A thing in the playset: it wakes its TelvelixComponents, sorts in depth with what it stands
/// on, and is saved and loaded through its serializable object.
/// </summary>
public class ComponentContainer : CountedMonoBehaviour
{
	public List<TelvelixComponent> MyComponents { get; } = new List<TelvelixComponent>();

	public DepthSorter DepthSorting { get; } = new DepthSorter();

	protected virtual void Awake()
	{
		DepthSorting.Awake(this);
		for (int i = 0; i < MyComponents.Count; i++)
		{
			if (MyComponents[i] != null)
			{
				MyComponents[i].Awake(this);
			}
		}
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void Start()
	{
	}

	public virtual void ManagedUpdate()
	{
	}

	public virtual SerializableInternalCC ConstructSerializableObject()
	{
		return new SerializableInternalCC();
	}

	/// <summary>
	/// What is saved of a container: its save state, the container it stands on, its local
	/// position and whether it is active. Subclasses write their own data first.
	/// </summary>
	public class SerializableInternalCC
	{
		public SerializableSaveState serializableSaveState = new SerializableSaveState();
		public string ParentSceneID = string.Empty;
		public Vector3 LocalPosition;
		public bool Active = true;

		public ComponentContainer MyCC { get; set; }

		public static T GetObjAsType<T>(SerializableInternalCC obj) where T : SerializableInternalCC, new()
		{
			return obj as T ?? new T();
		}

		public virtual SerializableInternalCC Clone(SerializableInternalCC clone = null)
		{
			clone = clone ?? new SerializableInternalCC();
			clone.serializableSaveState = serializableSaveState.Clone();
			clone.ParentSceneID = ParentSceneID;
			clone.LocalPosition = LocalPosition;
			clone.Active = Active;
			clone.MyCC = MyCC;
			return clone;
		}

		/// <summary>
		/// Writes the type's ID only when T is the object's own type, so each object's ID is
		/// written once, by the most derived Write.
		/// </summary>
		public void TryWriteType<T>()
		{
			if (GetType() == typeof(T))
			{
				LifeSerialization.Instance.WriteInt(GetUniqueID());
			}
		}

		public virtual void Write()
		{
			TryWriteType<SerializableInternalCC>();
			var writer = LifeSerialization.Instance;
			writer.WriteString(serializableSaveState.IDComponent.SceneID);
			writer.WriteInt(serializableSaveState.MyID);
			writer.WriteString(ParentSceneID);
			writer.WriteFloat(LocalPosition.x);
			writer.WriteFloat(LocalPosition.y);
			writer.WriteFloat(LocalPosition.z);
			writer.WriteInt(Active ? 1 : 0);
		}

		public static void Read(SerializableInternalCC obj, BinaryReader reader, PlaysetScene scene, bool originalState, int version)
		{
			obj.serializableSaveState.IDComponent.SceneID = reader.ReadString();
			obj.serializableSaveState.MyID = reader.ReadInt32();
			obj.ParentSceneID = reader.ReadString();
			obj.LocalPosition = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			obj.Active = reader.ReadInt32() != 0;
		}

		public virtual void Save()
		{
			var saveState = MyCC.GetComponent<SaveState>();
			serializableSaveState.IDComponent.SceneID = saveState.IDComponent.SceneID;
			serializableSaveState.MyID = saveState.MyID;
			var parent = MyCC.transform.parent == null ? null : MyCC.transform.parent.GetComponentInParent<SaveState>();
			ParentSceneID = parent == null ? string.Empty : parent.IDComponent.SceneID;
			LocalPosition = MyCC.transform.localPosition;
			Active = MyCC.gameObject.activeSelf;
		}

		/// <summary>
		/// Puts the container back on what it stood on, where it stood.
		/// </summary>
		public virtual void Load()
		{
			var parent = PlaysetScene.CacheScene.FindBySceneID(ParentSceneID);
			var currentParent = MyCC.transform.parent == null ? null : MyCC.transform.parent.GetComponentInParent<SaveState>();
			if (parent != currentParent)
			{
				MyCC.DepthSorting.Awake(MyCC);
				if (parent != null)
				{
					MyCC.DepthSorting.AttachToParentDepthSorter(parent.transform);
				}
				else
				{
					MyCC.DepthSorting.DetachFromParentDepthSorter();
				}
			}
			MyCC.transform.localPosition = LocalPosition;
			MyCC.gameObject.SetActive(Active);
		}

		public virtual int GetUniqueID() { return 0; }
	}
}
