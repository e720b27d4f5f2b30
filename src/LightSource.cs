using UnityEngine;

/// <summary>
/// A light that is on or off: its renderer shows while it is on.
/// </summary>
public class LightSource : MonoBehaviour
{
	public bool IsOn { get; private set; }

	public void TurnOn(bool silently, bool remotely)
	{
		IsOn = true;
		Show();
	}

	public void TurnOff(bool silently, bool remotely)
	{
		IsOn = false;
		Show();
	}

	private void Show()
	{
		var renderer = GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.enabled = IsOn;
		}
	}
}
