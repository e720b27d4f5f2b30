using UnityEngine;

/// <summary>
/// A thing of the scene that is touched: the touches on its TouchInputParser drag it through
/// Drag, which it updates each frame. holdTime is how long the current or last touch was held.
/// </summary>
public class SceneObject : ComponentContainer
{
	public Draggable Drag = new Draggable();
	public PlayRandomClip OnTapSound = new PlayRandomClip();

	public TouchInputParser TouchParser { get; private set; }

	protected float holdTime;

	protected override void Awake()
	{
		MyComponents.Add(Drag);
		MyComponents.Add(OnTapSound);
		base.Awake();
		TouchParser = GetComponent<TouchInputParser>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		BehaviourUpdater.UpdateBehaviours.Add(this);
		TouchParser.OnHold += OnTouch;
		TouchParser.OnMove += OnTouch;
		TouchParser.OnRelease += OnTouch;
		TouchParser.OnForceRelease += OnTouch;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		BehaviourUpdater.UpdateBehaviours.Remove(this);
		OnTapSound.OnDisable();
		TouchParser.OnHold -= OnTouch;
		TouchParser.OnMove -= OnTouch;
		TouchParser.OnRelease -= OnTouch;
		TouchParser.OnForceRelease -= OnTouch;
	}

	public override void ManagedUpdate()
	{
		base.ManagedUpdate();
		Drag.Update(Time.deltaTime);
	}

	private void OnTouch(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		holdTime = touch.HoldTime;
		Drag.OnTouch(touch);
	}
}
