using UnityEngine;

/// <summary>
/// A part of a ComponentContainer that is not a component of its own: the container lists it
/// in MyComponents and wakes it with itself as the owner.
/// </summary>
[System.Serializable]
public class TelvelixComponent
{
	[System.NonSerialized]
	private ComponentContainer myOwner;

	public Transform MyTransform
	{
		get { return myOwner != null ? myOwner.transform : null; }
	}

	public virtual void Awake(ComponentContainer owner)
	{
		myOwner = owner;
	}
}
