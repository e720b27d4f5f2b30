using UnityEngine;

/// <summary>
/// Plays one of its clips, a random one unless an index is given, through the owner's AudioSource.
/// </summary>
[System.Serializable]
public class PlayRandomClip : TelvelixComponent
{
	public AudioClip[] Clips = new AudioClip[0];

	private AudioSource Source
	{
		get { return MyTransform != null ? MyTransform.GetComponent<AudioSource>() : null; }
	}

	public void Play(int index = -1)
	{
		if (Clips.Length == 0 || Source == null)
		{
			return;
		}
		Source.clip = Clips[index >= 0 ? index : Random.Range(0, Clips.Length)];
		Source.Play();
	}

	public void OnDisable()
	{
		if (Source != null)
		{
			Source.Stop();
		}
	}
}
