using UnityEngine;

public static class UnityExtensions
{
	/// <summary>
	/// True for null and for a destroyed engine object, which compares equal to null only
	/// through the engine's own operator.
	/// </summary>
	public static bool IsNull(this object o)
	{
		return o == null || (o is Object unityObject && unityObject == null);
	}

	/// <summary>
	/// A new copy of the prefab with a scene ID of its own, made from the prefab's GUID (or its
	/// name), so that it is saved apart from every other copy.
	/// </summary>
	public static Object SpawnUnique(this Component c, GameObject prefab, Vector3 position, Quaternion rotation, string guid)
	{
		GameObject spawned = Object.Instantiate(prefab, position, rotation);
		var saveState = spawned.GetComponent<SaveState>();
		if (saveState != null)
		{
			saveState.IDComponent.SceneID = (guid ?? prefab.name) + "/" + System.Guid.NewGuid().ToString("N");
		}
		return spawned;
	}

	/// <summary>
	/// The component of type T on the same object; a missing one is logged as an error.
	/// </summary>
	public static T GetSafeComponent<T>(this Component c)
	{
		T component = c.GetComponent<T>();
		if (component.IsNull())
		{
			Debug.LogError(c.name + " is missing its " + typeof(T).Name);
		}
		return component;
	}
}
