using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The playset's scene: at start it reads the saved world back and loads each thing it finds
/// by scene ID, removing the scene's things that it does not hold; when the application quits
/// it saves the world.
/// </summary>
public class PlaysetScene : MonoBehaviour
{
	public static PlaysetScene CacheScene { get; private set; }

	public string SaveFileName = "playset.sav";

	private string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, SaveFileName); }
	}

	/// <summary>
	/// The saved things placed in the scene, found when it wakes, before anything is spawned.
	/// </summary>
	private SaveState[] sceneThings;

	void Awake()
	{
		CacheScene = this;
		sceneThings = FindObjectsOfType<SaveState>(true);
	}

	void Start()
	{
		if (File.Exists(SavePath))
		{
			LoadWorld();
		}
	}

	void OnApplicationQuit()
	{
		LifeSerialization.Instance.SaveWorld(SavePath);
	}

	private Dictionary<int, ComponentContainer.SerializableInternalCC> activeStates;

	/// <summary>
	/// The saved state of each thing in the world by its ID: what the last load read, and any
	/// active thing not yet in it, saved now.
	/// </summary>
	public Dictionary<int, ComponentContainer.SerializableInternalCC> GetOrPopulateActiveStateDict()
	{
		if (activeStates == null)
		{
			activeStates = new Dictionary<int, ComponentContainer.SerializableInternalCC>();
		}
		foreach (var saveState in FindObjectsOfType<SaveState>())
		{
			if (!activeStates.ContainsKey(saveState.MyID))
			{
				var serializable = saveState.GetComponent<ComponentContainer>().ConstructSerializableObject();
				serializable.MyCC = saveState.GetComponent<ComponentContainer>();
				serializable.Save();
				activeStates[saveState.MyID] = serializable;
			}
		}
		return activeStates;
	}

	public bool RemoveFromActiveDict(int hash)
	{
		return GetOrPopulateActiveStateDict().Remove(hash);
	}

	public SaveState FindBySceneID(string sceneID)
	{
		if (string.IsNullOrEmpty(sceneID))
		{
			return null;
		}
		foreach (var saveState in FindObjectsOfType<SaveState>(true))
		{
			if (saveState.IDComponent.SceneID == sceneID)
			{
				return saveState;
			}
		}
		return null;
	}

	/// <summary>
	/// Each saved object starts with its type's unique ID; the type's static Read reads the rest.
	/// </summary>
	private void LoadWorld()
	{
		var types = new Dictionary<int, Type>();
		foreach (var type in typeof(ComponentContainer.SerializableInternalCC).Assembly.GetTypes())
		{
			if (typeof(ComponentContainer.SerializableInternalCC).IsAssignableFrom(type) && !type.IsAbstract)
			{
				var instance = (ComponentContainer.SerializableInternalCC)Activator.CreateInstance(type);
				types[instance.GetUniqueID()] = type;
			}
		}

		var loaded = new List<ComponentContainer.SerializableInternalCC>();
		using (var reader = new BinaryReader(File.OpenRead(SavePath)))
		{
			int version = reader.ReadInt32();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				var type = types[reader.ReadInt32()];
				var obj = (ComponentContainer.SerializableInternalCC)Activator.CreateInstance(type);
				var read = type.GetMethod("Read", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
				read.Invoke(null, new object[] { obj, reader, this, false, version });
				loaded.Add(obj);
			}
		}

		activeStates = new Dictionary<int, ComponentContainer.SerializableInternalCC>();
		foreach (var obj in loaded)
		{
			activeStates[obj.serializableSaveState.MyID] = obj;
		}
		foreach (var obj in loaded)
		{
			var saveState = FindBySceneID(obj.serializableSaveState.IDComponent.SceneID);
			if (saveState == null)
			{
				continue;
			}
			obj.MyCC = saveState.GetComponent<ComponentContainer>();
			obj.Load();
		}
		// A thing of the scene that the save does not hold was gone when the world was saved.
		foreach (var saveState in sceneThings)
		{
			if (!loaded.Exists(obj => obj.serializableSaveState.IDComponent.SceneID == saveState.IDComponent.SceneID))
			{
				Destroy(saveState.gameObject);
			}
		}
		Debug.Log("Loaded " + loaded.Count + " things from " + SavePath);
	}
}
