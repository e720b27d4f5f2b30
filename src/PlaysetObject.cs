using UnityEngine;

/// <summary>
/// How a thing sits in the playset: SurfaceRotation is its tilt, in degrees, when it stands on a surface.
/// A floating thing tilts by up to FloatRotationMultiplier degrees, timed from BobTime.
/// </summary>
public class PlaysetObject : MonoBehaviour
{
	public float SurfaceRotation;
	public float BobTime;
	public float FloatRotationMultiplier;
}
