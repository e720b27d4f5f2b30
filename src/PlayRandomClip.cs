using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one of its clips, a random one unless an index is given, at its owner; OnDisable stops
/// what it played.
/// </summary>
[System.Serializable]
public class PlayRandomClip : TelvelixComponent
{
	public AudioClip[] Clips = new AudioClip[0];

	[System.NonSerialized]
	private readonly List<AudioParams> played = new List<AudioParams>();

	public void Play(int index = -1)
	{
		if (Clips.Length == 0)
		{
			return;
		}
		var audioParams = AudioParams.Create(Clips[index >= 0 ? index : Random.Range(0, Clips.Length)], MyTransform);
		played.Add(audioParams);
		AudioManager.Play(audioParams);
	}

	public void OnDisable()
	{
		foreach (var audioParams in played)
		{
			AudioManager.Stop(audioParams);
		}
		played.Clear();
	}
}
