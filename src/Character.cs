/// <summary>
/// A character of the playset. IsOnSideWalk tells that it stands on the sidewalk.
/// </summary>
public class Character : Item
{
	public bool IsOnSideWalk;

	public ClothingSpot MyClothingSpot
	{
		get { return GetComponentInChildren<ClothingSpot>(); }
	}
}
