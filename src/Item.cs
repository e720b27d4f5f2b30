using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thing that can be picked up: held, it follows the touch; let go, it lands on what is
/// under it.
/// </summary>
public class Item : ComponentContainer
{
	public Attachable Attachable = new Attachable();
	public List<Container> MyContainers = new List<Container>();

	public TouchInputParser TouchParser { get; private set; }

	private Vector2 grabOffset;

	protected override void Awake()
	{
		MyComponents.Add(Attachable);
		base.Awake();
		TouchParser = GetComponent<TouchInputParser>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (TouchParser != null)
		{
			TouchParser.OnHold += OnHold;
			TouchParser.OnMove += OnMove;
			TouchParser.OnRelease += OnRelease;
			TouchParser.OnForceRelease += OnRelease;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (TouchParser != null)
		{
			TouchParser.OnHold -= OnHold;
			TouchParser.OnMove -= OnMove;
			TouchParser.OnRelease -= OnRelease;
			TouchParser.OnForceRelease -= OnRelease;
		}
	}

	private void OnHold(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		grabOffset = (Vector2)transform.position - touch.Position;
		DepthSorting.DetachFromParentDepthSorter();
	}

	private void OnMove(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		var position = touch.Position + grabOffset;
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}

	private void OnRelease(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		OnMove(touch, insideTouchArea);
		BoxCastDown();
	}

	public void SetRendererEnabled(bool enabled)
	{
		foreach (var renderer in GetComponentsInChildren<Renderer>())
		{
			renderer.enabled = enabled;
		}
	}

	/// <summary>
	/// Lands the item on what is under it: an area that holds its position takes it where it
	/// is (the one nearest the camera first), else the highest area below it takes it on top.
	/// The container that owns the area receives it; a disabled container takes nothing.
	/// </summary>
	public void BoxCastDown()
	{
		Vector2 position = transform.position;
		CollisionArea best = null;
		float bestScore = float.MinValue;
		foreach (var area in FindObjectsOfType<CollisionArea>())
		{
			if (!area.enabled || area.transform.IsChildOf(transform) || Mathf.Abs(position.x - area.Center.x) > area.HalfSize.x)
			{
				continue;
			}
			var container = area.GetComponentInParent<Container>();
			if (area.GetComponentInParent<ComponentContainer>() == null || (container != null && !container.IsEnabled))
			{
				continue;
			}
			float top = area.Center.y + area.HalfSize.y;
			float score = area.Contains(position) ? 1e6f - area.transform.position.z : top;
			if (top <= position.y + 1e-4f || area.Contains(position))
			{
				if (score > bestScore)
				{
					best = area;
					bestScore = score;
				}
			}
		}
		if (best == null)
		{
			return;
		}
		if (!best.Contains(position))
		{
			CSTransform.SetY(transform, best.Center.y + best.HalfSize.y);
		}
		DepthSorting.AttachToParentDepthSorter(best.GetComponentInParent<ComponentContainer>().transform);
	}
}
