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
