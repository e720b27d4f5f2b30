using UnityEngine;

/// <summary>
/// The collider of a surface, with what kind of surface it is.
/// </summary>
[System.Serializable]
public class SurfaceCollider : TelvelixComponent
{
	public enum SurfaceType
	{
		Ground,
		Trash
	}

	public Collider2D Collider;

	public SurfaceType Type { get; set; }
}
