using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// A screen that plays a video through its VideoPlayer, with its light on while it plays. A
/// disc's video stays loaded until Unload; other videos, such as static, are not kept.
/// </summary>
public class TvAnimation : MonoBehaviour
{
	public LightSource LightComponent;

	public string LoadedDisc { get; private set; }

	private VideoPlayer Player
	{
		get { return GetComponent<VideoPlayer>(); }
	}

	public void PlayDisc(string videoFileName, bool isDisc = true)
	{
		if (isDisc)
		{
			LoadedDisc = videoFileName;
		}
		Player.url = videoFileName;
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
		LoadedDisc = null;
		Player.url = null;
		StopDisc();
	}
}
