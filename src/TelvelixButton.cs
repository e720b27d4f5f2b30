using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A view that is tapped: a touch that begins inside its rect and ends there without moving calls
/// each listener's ButtonTapped.
/// </summary>
public class TelvelixButton : TelvelixView
{
	private List<ITelvelixButtonListener> listeners = new List<ITelvelixButtonListener>();
	private bool pressed;

	public void AddListener(ITelvelixButtonListener listener)
	{
		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}

	private void Update()
	{
		for (var i = 0; i < Input.touchCount; i++)
		{
			var touch = Input.GetTouch(i);
			var inside = rect.ContainsWorldPoint(Camera.main.ScreenToWorldPoint(touch.position));
			if (touch.phase == TouchPhase.Began)
			{
				pressed = inside;
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				pressed = false;
			}
			else if (touch.phase == TouchPhase.Ended && pressed)
			{
				pressed = false;
				if (inside)
				{
					for (var j = 0; j < listeners.Count; j++)
					{
						listeners[j].ButtonTapped(this);
					}
				}
			}
		}
	}
}
