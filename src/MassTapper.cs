using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Taps every tappable item it is driven over (within Radius), each once a drive.
/// </summary>
[System.Serializable]
public class MassTapper : TelvelixComponent
{
	public float Radius = 0.5f;

	[System.NonSerialized]
	private readonly List<Item> tapped = new List<Item>();

	public void OnHold(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		foreach (var item in Object.FindObjectsOfType<Item>())
		{
			if (item.Tappable.IsEnabled && !tapped.Contains(item) && !item.transform.IsChildOf(MyTransform.root) && Vector2.Distance(item.transform.position, MyTransform.position) <= Radius)
			{
				tapped.Add(item);
				item.Tappable.SwitchState(false);
			}
		}
	}

	public void OnRelease(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		OnHold(touch, insideTouchArea);
		tapped.Clear();
	}
}
