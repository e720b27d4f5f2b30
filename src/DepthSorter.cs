using UnityEngine;

/// <summary>
/// Keeps a container's place among the things it stands on: attaching puts it under a parent
/// and tells the receiving container, detaching tells the one it leaves.
/// </summary>
public class DepthSorter
{
	public delegate void AttachHandler(ComponentContainer thing);

	public event AttachHandler OnAttachPost;
	public event AttachHandler OnDetachPost;

	private ComponentContainer owner;

	public void Awake(ComponentContainer owner)
	{
		this.owner = owner;
	}

	private static ComponentContainer ReceiverOf(Transform parent)
	{
		return parent == null ? null : parent.GetComponentInParent<ComponentContainer>();
	}

	public void AttachToParentDepthSorter(Transform parent)
	{
		if (owner.transform.parent != parent)
		{
			DetachFromParentDepthSorter();
		}
		owner.transform.SetParent(parent);
		CSTransform.SetLocalZ(owner.transform, -0.01f);

		var receiver = ReceiverOf(parent);
		if (receiver != null && receiver.DepthSorting.OnAttachPost != null)
		{
			receiver.DepthSorting.OnAttachPost(owner);
		}
	}

	public void DetachFromParentDepthSorter()
	{
		var receiver = ReceiverOf(owner.transform.parent);
		if (receiver == null)
		{
			return;
		}
		owner.transform.SetParent(null);
		if (receiver.DepthSorting.OnDetachPost != null)
		{
			receiver.DepthSorting.OnDetachPost(owner);
		}
	}

	public SortArea SortArea
	{
		get { return new SortArea(owner.transform); }
	}

	/// <summary>
	/// Sorts the thing with the world's base, standing on nothing.
	/// </summary>
	public void OverrideAddToBaseDepthHandlers()
	{
		DetachFromParentDepthSorter();
		owner.transform.SetParent(null);
	}

	/// <summary>
	/// Puts the things attached on top of this one in front of it again, each a step nearer
	/// the camera than what it stands on.
	/// </summary>
	public void CalculateBaseThickness()
	{
		var t = owner.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			CSTransform.SetLocalZ(t.GetChild(i), -0.01f * (i + 1));
		}
	}
}
