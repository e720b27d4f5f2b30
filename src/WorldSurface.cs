using System.Collections.Generic;

/// <summary>
/// A surface things stand on: what is attached to it are its children.
/// </summary>
public class WorldSurface : ComponentContainer
{
	public List<ComponentContainer> GetAttachedThings()
	{
		var things = new List<ComponentContainer>();
		for (int i = 0; i < transform.childCount; i++)
		{
			var thing = transform.GetChild(i).GetComponent<ComponentContainer>();
			if (thing != null)
			{
				things.Add(thing);
			}
		}
		return things;
	}
}
