using UnityEngine;

/// <summary>
/// The ground a thing covers: its touch box, or its position where it has none.
/// </summary>
public class SortArea
{
	private readonly Transform owner;

	public SortArea(Transform owner)
	{
		this.owner = owner;
	}

	public Vector2 GetBottomWorldPoint()
	{
		var box = owner.GetComponent<BoxCollider2D>();
		if (box == null)
		{
			return owner.position;
		}
		var scale = owner.lossyScale;
		return new Vector2(owner.position.x + box.offset.x * scale.x, owner.position.y + (box.offset.y - box.size.y / 2) * scale.y);
	}
}
