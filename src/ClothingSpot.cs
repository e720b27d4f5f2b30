using UnityEngine;

/// <summary>
/// Where a character wears clothing: the item attached here is what it has on.
/// </summary>
public class ClothingSpot : WorldSurface
{
	public GameObject CurrentClothingObject
	{
		get
		{
			var things = GetAttachedThings();
			return things.Count > 0 ? things[0].gameObject : null;
		}
	}
}
