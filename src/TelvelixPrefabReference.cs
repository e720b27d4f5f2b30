/*
 * Resolves a serialized GUID to a prefab lazily. The path is looked up by GUID the first time it
 * is needed, and the prefab is loaded from a bundle on first request. Both results are cached in
 * private fields. An empty GUID means no reference, and the getters then return whatever is
 * cached, which starts as null.
 */
using System;
using UnityEngine;

/// <summary>
/// Telvelix prefab reference.
/// guid and path must match.  See TelvelixPrefabEditor.
/// </summary>
[Serializable]
public class TelvelixPrefabReference
{
	public const string GUID_ATTRIBUTE_NAME = "TelvelixPrefabGUID";
	[ReadOnly]
	public string TelvelixPrefabGUID;
	private string prefabPath;
	private GameObject prefab = null;


	public string GetPath()
	{
		if (string.IsNullOrEmpty(prefabPath) && HasReference())
		{
			prefabPath = PrefabPathLookup.GetPathForGUID (TelvelixPrefabGUID);
		}
		return prefabPath;
	}

	public GameObject GetPrefab()
	{
		if( prefab == null && HasReference() )
		{
			string path = GetPath ();
			// An unresolved path logs an error and returns null without caching anything, so each
			// later call retries the lookup.
			if( string.IsNullOrEmpty(path) )
			{
				Debug.LogError ("prefab reference " + TelvelixPrefabGUID + " could not be found");
				return null;
			}
			prefab = LifeSerialization.LoadFromBundle (GetPath ());
		}
		return prefab;
	}

	public bool HasReference()
	{
		return !string.IsNullOrEmpty(TelvelixPrefabGUID);
	}
}
