using System.Collections.Generic;

/// <summary>
/// A surface things stand on: what is attached to it are its children.
/// </summary>
public class WorldSurface : ComponentContainer
{
	public event DepthSorter.AttachHandler OnAttachPost
	{
		add { DepthSorting.OnAttachPost += value; }
		remove { DepthSorting.OnAttachPost -= value; }
	}

	public event DepthSorter.AttachHandler OnDetachPost
	{
		add { DepthSorting.OnDetachPost += value; }
		remove { DepthSorting.OnDetachPost -= value; }
	}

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
