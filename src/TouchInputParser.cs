using UnityEngine;

/// <summary>
/// Turns the touches that TouchParserManager hands to this object into hold, move, release and
/// force-release events. While TouchBusy, or disabled, it ignores them.
/// </summary>
public class TouchInputParser : MonoBehaviour
{
	public delegate void TouchEvent(TouchParserManager.VTouch touch, bool insideTouchArea);

	public event TouchEvent OnHold;
	public event TouchEvent OnMove;
	public event TouchEvent OnRelease;
	public event TouchEvent OnForceRelease;

	public bool TouchBusy { get; set; }

	public void Receive(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		if (TouchBusy || !isActiveAndEnabled)
		{
			return;
		}

		TouchEvent handler;
		switch (touch.Phase)
		{
			case TouchPhase.Began:
				handler = OnHold;
				break;
			case TouchPhase.Ended:
				handler = OnRelease;
				break;
			case TouchPhase.Canceled:
				handler = OnForceRelease;
				break;
			default:
				handler = OnMove;
				break;
		}
		if (handler != null)
		{
			handler(touch, insideTouchArea);
		}
	}
}
