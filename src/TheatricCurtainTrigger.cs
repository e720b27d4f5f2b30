/*
 * Each enabled trigger joins a shared static list and listens for touch releases. A quick tap, or
 * a drop low enough, pulls the trigger; any other drop retracts it, as does any drop while another
 * trigger holds the shared pulling slot or the curtain reports itself busy. Pulling claims the
 * slot, retracts every other trigger, waits for the drag lerp to finish and then notifies the
 * curtain. Touch input is marked busy while these lerps run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheatricCurtainTrigger : SceneObject
{
	[SerializeField] private TheatricCurtain ConnectedCurtain;
	[SerializeField] private float PullTriggerThreshold;

	private static List<TheatricCurtainTrigger> AllTriggers = new List<TheatricCurtainTrigger>();
	private static TheatricCurtainTrigger curTrigger;

	protected override void OnEnable()
	{
		base.OnEnable();

		AllTriggers.Add(this);

		TouchParser.OnRelease += OnDropped;
		TouchParser.OnForceRelease += OnDropped;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		AllTriggers.Remove(this);

		TouchParser.OnRelease -= OnDropped;
		TouchParser.OnForceRelease -= OnDropped;
	}

	protected override void Start()
	{
		base.Start();

		Drag.LerpSpeed = 5f;
		Drag.LerpTarget = new Vector2(0, 5.8f);
		// When this trigger belongs to the curtain's current stage set, it lerps to the pulled-out
		// target at start, with input marked busy.
		if (ConnectedCurtain.AllSets[ConnectedCurtain.CurStageSet].Trigger == this)
		{
			Drag.LerpTo(true, Drag.LerpTarget);
			TouchParser.TouchBusy = true;
		}
	}

	private void OnDropped(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		if (touch == null || touch.Phase == TouchPhase.Canceled)
		{
			return;
		}

		//trigger already pulling or connected curtain trigger busy, go back
		if (curTrigger != null && curTrigger != this || ConnectedCurtain.TouchInternalBusy)
		{
			StartCountedCoroutine(Retract());

			return;
		}

		// A hold under 0.2 seconds counts as a tap and pulls, whatever the drop height.
		if (holdTime < 0.2f)
		{
			OnTapSound.Play(-1);
			StartCountedCoroutine(Pull());

			return;
		}

		//dropped close enough to target
		if (transform.position.y - (Drag.StartPosition.y - Drag.MinY) < PullTriggerThreshold)
		{
			StartCountedCoroutine(Pull());
		}
		else
        {
        	StartCountedCoroutine(Retract());
		}
	}

	// Retract
	public IEnumerator Retract()
	{
		var retractedPosition = new Vector2(Drag.StartPosition.x, 6.87f);

		Drag.LerpTo(true, retractedPosition);
		TouchParser.TouchBusy = true;

		while (!Drag.HasLerpedToTarget(Draggable.Axis.Y, retractedPosition))
		{
			yield return new WaitForSeconds(0.1f);
		}

		TouchParser.TouchBusy = false;

		//stop managing by icu
		if (curTrigger == this)
		{
			curTrigger = null;
		}
	}

	// Pull this the trigger
	private IEnumerator Pull()
	{
		if (curTrigger != null)
		{
			Debug.LogError("A CurtainTrigger is trying to pull, but another one is already pulling!");
		}

		curTrigger = this;

		//retract all other triggers
		for (int i = 0; i < AllTriggers.Count; i++)
		{
			if (AllTriggers[i] == this)
			{
				continue;
			}

			StartCountedCoroutine(AllTriggers[i].Retract());
		}

		Drag.LerpTo(true, default(Vector2));
		TouchParser.TouchBusy = true;
		while (!Drag.HasLerpedToTarget(Draggable.Axis.Y, Drag.LerpTarget))
		{
			yield return new WaitForSeconds(0.1f);
		}

		ConnectedCurtain.OnTrigger(this);
		curTrigger = null;
	}
}
