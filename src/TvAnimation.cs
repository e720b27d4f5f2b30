using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// A screen that plays a video through its VideoPlayer, looping unless told not to, with its
/// light on while it plays. Unload also takes the video off the screen.
/// </summary>
public class TvAnimation : MonoBehaviour
{
	public LightSource LightComponent;

	private VideoPlayer Player
	{
		get { return GetComponent<VideoPlayer>(); }
	}

	public void PlayDisc(string videoFileName, bool loop = true)
	{
		Player.url = videoFileName;
		Player.isLooping = loop;
		Player.Play();
		LightComponent.TurnOn(true, false);
	}

	public void StopDisc()
	{
		Player.Stop();
		LightComponent.TurnOff(true, false);
	}

	public void Unload()
	{
		Player.url = null;
		StopDisc();
	}
}
