/*
 * Carries every setting for one playback of a clip; Create fills all of them in one call.
 */
using UnityEngine;

/// <summary>
/// How a clip is played: where, how loud, whether it loops, and the rest of its settings.
/// </summary>
public class AudioParams
{
	public enum AudioImportance
	{
		None
	}

	public AudioClip Clip;
	public Transform FollowTransform;
	public float Volume;
	public bool Spatial;
	public bool Loop;
	public float PitchVariation;
	public float Pitch;
	public Vector2 Offset;
	public float MaxDistance;
	public float MinDistance;
	public float Delay;
	public float FadeIn;
	public float Priority;
	public string Group;
	public string Tag;
	public AudioImportance Importance;

	/// <summary>
	/// Only the clip and follow transform are required. The rest default to full volume, spatial,
	/// no loop, pitch 1, distances 3 to 60, priority 113, no delay or fade, and empty group and
	/// tag.
	/// </summary>
	public static AudioParams Create(AudioClip clip, Transform followTransform, float volume = 1, bool spatial = true, bool loop = false, float pitchVariation = 0, float pitch = 1, Vector2 offset = default(Vector2), float maxDistance = 60, float minDistance = 3, float delay = 0, float fadeIn = 0, float priority = 113, string group = "", string tag = "", AudioImportance importance = AudioImportance.None)
	{
		return new AudioParams
		{
			Clip = clip, FollowTransform = followTransform, Volume = volume, Spatial = spatial, Loop = loop,
			PitchVariation = pitchVariation, Pitch = pitch, Offset = offset, MaxDistance = maxDistance, MinDistance = minDistance,
			Delay = delay, FadeIn = fadeIn, Priority = priority, Group = group, Tag = tag, Importance = importance
		};
	}

	/// <summary>
	/// Lets callers test an instance in a condition: false only for a null reference, true for any
	/// instance whatever its fields.
	/// </summary>
	public static implicit operator bool(AudioParams audioParams)
	{
		return audioParams != null;
	}
}
