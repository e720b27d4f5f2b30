using UnityEngine;

/// <summary>
/// A light that is on or off: its renderer shows while it is on.
/// </summary>
public class LightSource : MonoBehaviour
{
	public void TurnOn(bool silently, bool remotely)
	{
		Show(true);
	}

	public void TurnOff(bool silently, bool remotely)
	{
		Show(false);
	}

	private void Show(bool on)
	{
		var renderer = GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.enabled = on;
		}
	}
}
