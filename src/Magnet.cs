/// <summary>
/// A spot that pulls what is attached to it onto itself.
/// </summary>
public class Magnet : ComponentContainer
{
	protected override void OnEnable()
	{
		base.OnEnable();
		DepthSorting.OnAttachPost += PullIn;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		DepthSorting.OnAttachPost -= PullIn;
	}

	private void PullIn(ComponentContainer thing)
	{
		CSTransform.SetX(thing.transform, transform.position.x);
		CSTransform.SetY(thing.transform, transform.position.y);
	}
}
