using UnityEngine;

/// <summary>
/// How a thing sits in the playset: SurfaceRotation is its tilt, in degrees, when it stands on a surface.
/// </summary>
public class PlaysetObject : MonoBehaviour
{
	public float SurfaceRotation;
}
