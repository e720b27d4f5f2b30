/// <summary>
/// A character of the playset. IsOnSideWalk tells that it stands on the sidewalk.
/// </summary>
public class Character : ComponentContainer
{
	public bool IsOnSideWalk;
}
