/// <summary>
/// What an item brings to what it is attached to, such as the video of a disc.
/// </summary>
[System.Serializable]
public class Attachable : TelvelixComponent
{
	public string VideoFileName = string.Empty;

	/// <summary>
	/// Puts the item in a pose, such as held by what it is attached to.
	/// </summary>
	public void Magnimate(ItemAnimator.StateEnum state)
	{
		var animator = MyTransform.GetComponent<ItemAnimator>();
		if (animator != null)
		{
			animator.SetState(state);
		}
	}

	/// <summary>
	/// True when the container can't take this item: it is full, or it is part of the item.
	/// </summary>
	public bool FailedContainerTest(Container container)
	{
		return (container.MaxContent > 0 && container.GetContent().Count >= container.MaxContent)
			|| (MyTransform != null && container.transform.IsChildOf(MyTransform));
	}
}
