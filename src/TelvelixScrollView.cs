/*
 * Each frame, every touch in the Moved phase shifts the content by how far it moved in world
 * space, with the off-axis part zeroed.
 */
using UnityEngine;

/// <summary>
/// Scrolls its content view with a moving touch, along scrollDirection only.
/// </summary>
public class TelvelixScrollView : MonoBehaviour
{
	public enum ScrollDirection
	{
		Horizontal,
		Vertical,
	}

	public ScrollDirection scrollDirection;

	[SerializeField]
	TelvelixView content;

	private void Update()
	{
		for (var i = 0; i < Input.touchCount; i++)
		{
			var touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Moved)
			{
				var camera = Camera.main;
				// Both the current and the previous position go through the main camera, so the
				// delta is in world units; several moving touches add up within one frame.
				Vector2 delta = camera.ScreenToWorldPoint(touch.position) - camera.ScreenToWorldPoint(touch.position - touch.deltaPosition);
				if (scrollDirection == ScrollDirection.Vertical)
				{
					delta.x = 0f;
				}
				else
				{
					delta.y = 0f;
				}
				content.SetUIPosition(content.GetUIPosition() + delta);
			}
		}
	}
}
