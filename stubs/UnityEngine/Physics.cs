// Stand-in for the Unity engine's 2D colliders: an axis-aligned box around the object,
// with a point test. Written for this project.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public virtual bool OverlapPoint(Vector2 point) => false;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		public override bool OverlapPoint(Vector2 point)
		{
			var scale = transform.lossyScale;
			Vector2 center = transform.position + Vector3.Scale(offset, scale);
			return System.Math.Abs(point.x - center.x) <= System.Math.Abs(size.x * scale.x) / 2
				&& System.Math.Abs(point.y - center.y) <= System.Math.Abs(size.y * scale.y) / 2;
		}
	}
}
