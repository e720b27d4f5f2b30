using System;
using UnityEngine;

/// <summary>
/// Drags its owner along y, in its parent's space, between StartPosition (where it stood when
/// woken) and MinY below it, and lerps it to a target at LerpSpeed.
/// </summary>
[Serializable]
public class Draggable : TelvelixComponent
{
	public enum Axis
	{
		X,
		Y
	}

	private const float ARRIVED = 0.01f;

	public float MinY;
	public float LerpSpeed;
	/// <summary>Where LerpTo goes when it is given no target.</summary>
	public Vector2 LerpTarget;

	public Vector2 StartPosition { get; private set; }

	[NonSerialized]
	private bool lerping;
	[NonSerialized]
	private bool yOnly;
	[NonSerialized]
	private Vector2 target;
	[NonSerialized]
	private float grabOffsetY;

	public override void Awake(ComponentContainer owner)
	{
		base.Awake(owner);
		StartPosition = MyTransform.localPosition;
	}

	/// <summary>
	/// Lerps to target, or to LerpTarget when target is default; with yOnly, x stays where it is.
	/// </summary>
	public void LerpTo(bool yOnly, Vector2 target)
	{
		this.yOnly = yOnly;
		this.target = target.Equals(default(Vector2)) ? LerpTarget : target;
		lerping = true;
	}

	public bool HasLerpedToTarget(Axis axis, Vector2 target)
	{
		Vector2 position = MyTransform.localPosition;
		return Mathf.Abs(axis == Axis.X ? position.x - target.x : position.y - target.y) < ARRIVED;
	}

	public void Update(float deltaTime)
	{
		if (!lerping)
		{
			return;
		}
		Vector3 position = MyTransform.localPosition;
		float t = LerpSpeed * deltaTime;
		position.x = yOnly ? position.x : Mathf.Lerp(position.x, target.x, t);
		position.y = Mathf.Lerp(position.y, target.y, t);
		if (Mathf.Abs(position.y - target.y) < ARRIVED && (yOnly || Mathf.Abs(position.x - target.x) < ARRIVED))
		{
			position.x = yOnly ? position.x : target.x;
			position.y = target.y;
			lerping = false;
		}
		MyTransform.localPosition = position;
	}

	/// <summary>
	/// A touch that begins stops the lerp and grabs the owner; a moving one drags it on y.
	/// </summary>
	public void OnTouch(TouchParserManager.VTouch touch)
	{
		Transform parent = MyTransform.parent;
		float touchY = parent == null ? touch.Position.y : parent.InverseTransformPoint(touch.Position).y;
		if (touch.Phase == TouchPhase.Began)
		{
			lerping = false;
			grabOffsetY = MyTransform.localPosition.y - touchY;
			return;
		}
		CSTransform.SetLocalY(MyTransform, Math.Clamp(touchY + grabOffsetY, StartPosition.y - MinY, StartPosition.y));
	}
}
