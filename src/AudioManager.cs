using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: each one played is kept in Playing, with its settings, until it is
/// stopped.
/// </summary>
public static class AudioManager
{
	public static readonly List<AudioParams> Playing = new List<AudioParams>();

	/// <summary>
	/// An exclusive sound is not started again while the same clip plays on the same transform.
	/// </summary>
	public static void Play(AudioParams p, bool exclusive = false)
	{
		if (p == null || p.Clip == null)
		{
			return;
		}
		if (exclusive && Playing.Exists(playing => playing.Clip == p.Clip && playing.FollowTransform == p.FollowTransform))
		{
			return;
		}
		Playing.Add(p);
		Debug.Log("Playing sound " + p.Clip.name);
	}

	public static void Stop(AudioParams p)
	{
		Playing.Remove(p);
	}
}
