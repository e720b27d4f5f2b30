/// <summary>
/// Where a character holds an item: what is attached here is held by the container above it.
/// </summary>
public class HoldSpot : WorldSurface
{
	public ComponentContainer Owner
	{
		get { return transform.parent != null ? transform.parent.GetComponentInParent<ComponentContainer>() : null; }
	}
}
