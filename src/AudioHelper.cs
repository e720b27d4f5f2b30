using UnityEngine;

/// <summary>
/// Finds what AudioManager plays.
/// </summary>
public static class AudioHelper
{
	/// <summary>
	/// The settings of the clip playing at the transform, or null when it doesn't play there.
	/// </summary>
	public static AudioParams GetParametersForClip(AudioClip clip, Transform t)
	{
		return AudioManager.Playing.Find(p => p.Clip == clip && p.FollowTransform == t);
	}
}
