using UnityEngine;

/// <summary>
/// An area that takes what is let go over it: a box of Size around the object, moved by Offset.
/// </summary>
public class CollisionArea : MonoBehaviour
{
	public Vector2 Size = new Vector2(1, 1);
	public Vector2 Offset;

	public Vector2 Center
	{
		get { return transform.position + Vector3.Scale(Offset, transform.lossyScale); }
	}

	public Vector2 HalfSize
	{
		get { return new Vector2(Mathf.Abs(Size.x * transform.lossyScale.x) / 2, Mathf.Abs(Size.y * transform.lossyScale.y) / 2); }
	}

	public bool Contains(Vector2 point)
	{
		return Mathf.Abs(point.x - Center.x) <= HalfSize.x && Mathf.Abs(point.y - Center.y) <= HalfSize.y;
	}
}
