using System.IO;
using UnityEngine;

/// <summary>
/// Writes the playset's world: first everything is told a save is coming, so machines can come
/// to rest, then each saved container's serializable object is saved and written.
/// </summary>
public class LifeSerialization
{
	public const int VERSION = 1;

	public static event System.Action GoingToSaveWorld;

	public static LifeSerialization Instance { get; } = new LifeSerialization();

	private BinaryWriter writer;

	/// <summary>
	/// The prefab at a path of the content bundle, which the game reads through Resources.
	/// </summary>
	public static GameObject LoadFromBundle(string path)
	{
		return Resources.Load<GameObject>(path);
	}

	public void WriteInt(int value)
	{
		writer.Write(value);
	}

	public void WriteFloat(float value)
	{
		writer.Write(value);
	}

	public void WriteString(string value)
	{
		writer.Write(value ?? string.Empty);
	}

	public void SaveWorld(string path)
	{
		if (GoingToSaveWorld != null)
		{
			GoingToSaveWorld();
		}
		foreach (var cc in Object.FindObjectsOfType<ComponentContainer>())
		{
			cc.gameObject.SendMessage("OnWillSaveWorld", SendMessageOptions.DontRequireReceiver);
		}

		var saveStates = Object.FindObjectsOfType<SaveState>(true);
		using (writer = new BinaryWriter(File.Create(path)))
		{
			writer.Write(VERSION);
			writer.Write(saveStates.Length);
			foreach (var saveState in saveStates)
			{
				var cc = saveState.GetComponent<ComponentContainer>();
				var serializable = cc.ConstructSerializableObject();
				serializable.MyCC = cc;
				serializable.Save();
				serializable.Write();
			}
		}
		writer = null;
		Debug.Log("Saved " + saveStates.Length + " things to " + path);
	}
}
