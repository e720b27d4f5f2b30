using UnityEngine;

/// <summary>
/// The prefab path for each prefab GUID, from the Data/PrefabPathLookup asset.
/// </summary>
public class PrefabPathLookup : ScriptableObject
{
	[SerializeField]
	private SerializableDictionary<string, string> paths = new SerializableDictionary<string, string>();

	private static PrefabPathLookup instance;

	public static string GetPathForGUID(string guid)
	{
		if (instance == null)
		{
			instance = ScriptableObjectUtils.GetScriptableObjectFromResourcePath<PrefabPathLookup>("Data/PrefabPathLookup");
		}
		string path;
		return instance.paths.TryGetValue(guid, out path) ? path : null;
	}
}
