using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Tapping moves it between OPEN_Y and CLOSED_Y. Closing (TurnOn) ends in a shake, and opening
/// (TurnOff) sparkles the contents first. Tappable state Off means open.
/// </summary>
public class DishWasher : ComponentContainer
{
	TouchInputParser touchParser;
	public TappableObject Tappable;
	// The objects inside the dishwasher.
	public WorldSurface Contents;
	// The amount of time it takes for the dish washer to open and close.
	public float CloseTime;
	// The sparkles that play on the dishwasher's objects when it closes.
	public ParticleSystem ItemShimmerParticles;

	// Wiggle wiggle wiggle
	bool shaking;
	float shakeTime = 0;
	private const float SHAKE_INTERVAL = 0.05f;
	Vector3 shakeStartPos;
	Vector3 goalPos;
	float startAng;
	float goalAng;

	public PlayRandomClip ShimmerSound;

	// Position of the dishwasher when opened
	const float OPEN_Y = 2.44f;
	// Position of the dishwasher when closed
	const float CLOSED_Y = 0.18f;


	protected override void OnEnable ()
	{
		base.OnEnable ();
		BehaviourUpdater.UpdateBehaviours.Add(this);

		touchParser = this.GetSafeComponent<TouchInputParser>();

		touchParser.OnRelease += OnRelease;

		Tappable.OnEnable(touchParser);
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		BehaviourUpdater.UpdateBehaviours.Remove(this);

		touchParser.OnRelease -= OnRelease;
		Tappable.OnDisable();
	}
	
	protected override void Awake ()
	{
		MyComponents.Add(Tappable);
		MyComponents.Add(ShimmerSound);
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		startAng = transform.localEulerAngles.z;
		Tappable.Start();
	}

	/// <summary>
	/// Stops any move or shake before a save so the saved transform and flags describe a resting
	/// state. The busy and shaking flags are cleared last.
	/// </summary>
	void OnWillSaveWorld()
	{
		StopCountedCoroutines();

		if (touchParser.TouchBusy || shaking)
		{
			// If it was in the middle of being opened or closed, set its position
			// to a resting state.
			transform.SetLocalY(OPEN_Y);
			transform.SetLocalEulerAngleZ(startAng);
		}
		if (Tappable.State == TappableObject.StateEnum.On) // Set to open state properly if it was closed.
		{
			Tappable.SwitchState(false);
			Contents.gameObject.SetActive(true);
		}
		touchParser.TouchBusy = false;
		shaking = false;
	}

	public override void ManagedUpdate()
	{
		base.ManagedUpdate();
		Tappable.Update(Time.deltaTime);

		if (!shaking)
		{
			return;
		}

		shakeTime += Time.deltaTime;
		// One long frame can span several intervals, and each one picks new goals. For example,
		// 0.12s of accumulated time gives two goal changes and leaves 0.02, so t = 0.4.
		while (shakeTime >= SHAKE_INTERVAL)
		{
			shakeTime -= SHAKE_INTERVAL;
			SetNewGoals();
		}

		// Lerp from the shake's start position to its goal position
		float t = Mathf.Min(shakeTime / SHAKE_INTERVAL, 1);
		
		Vector3 newPos = Vector3.Lerp(shakeStartPos, goalPos, t);
		float newAng = Mathf.Lerp(startAng, goalAng, t);
		
		transform.SetLocalX(newPos.x);
		transform.SetLocalY(newPos.y);
		transform.SetLocalEulerAngleZ(newAng);
	}

	// Used for shaking
	void SetNewGoals()
	{
		// Pick a new goal around the shake start-point.
		goalPos = shakeStartPos + (Vector3)Random.insideUnitCircle * SHAKE_INTERVAL;
		// The angle wobbles ±2.5 degrees around the rest angle. The position offset reuses
		// SHAKE_INTERVAL as its radius, which is 0.05 units.
		goalAng = startAng + Random.Range(-2.5f, 2.5f);
	}

	void OnRelease(TouchParserManager.VTouch touch, bool insidetoucharea)
	{
		// Any state other than Off opens the dishwasher and sparkles the contents. Off closes it
		// and then shakes.
		StartCountedCoroutine(Tappable.State != TappableObject.StateEnum.Off ? TurnOff() : TurnOn());
	}

	IEnumerator TurnOff()
	{
		shaking = false;

		List<ComponentContainer> attachedThings = Contents.GetAttachedThings();
		foreach (ComponentContainer cc in attachedThings)
		{
			SpawnShimmerParticles(cc);

			Item item = cc as Item;
			if(item == null) { continue; }
			SpawnShimmerParticlesInHierarchy(item);
		}

		ShimmerSound.Play(); // Play a fun noise

		yield return StartCoroutine(MoveIt(OPEN_Y));
	}

	void SpawnShimmerParticlesInHierarchy(Item item)
	{
		// Recurses through each item's containers so items nested at any depth also sparkle.
		for (int i = 0; i < item.MyContainers.Count; i++)
		{
			List<Item> items = item.MyContainers[i].GetContent();
			for(int j = 0; j < items.Count; j++)
			{
				Item childItem = items[j];
				SpawnShimmerParticlesInHierarchy(childItem);
				SpawnShimmerParticles(childItem);
			}
		}
	}

	void SpawnShimmerParticles(ComponentContainer containedItem)
	{
		ParticleSystem particle = Instantiate(ItemShimmerParticles, containedItem.transform.position, Quaternion.Euler(-90f, 0f, 0f));
		particle.transform.SetParent(containedItem.transform);
		particle.transform.SetLocalZ(-2f);
		particle.transform.localScale = Vector3.one;
	}

	IEnumerator TurnOn()
	{
		yield return StartCoroutine(MoveIt(CLOSED_Y));

		// Turning on:
		// Prepare for the shake
		shakeStartPos = this.transform.localPosition;
		SetNewGoals();
		shaking = true;
	}

	IEnumerator MoveIt(float moveTo)
	{
		// Taps are blocked for the whole move. The tappable state flips at the start, so it
		// already shows the destination while moving.
		touchParser.TouchBusy = true;

		Tappable.SwitchState(false);

		Vector3 destination = this.transform.localPosition;
		destination.y = moveTo;
		yield return StartCoroutine(LerpLocalPosition(destination));

		touchParser.TouchBusy = false;
	}

	IEnumerator LerpLocalPosition(Vector3 point)
	{
		float currentLerpTime = 0;
		var startPos = transform.localPosition;

		// With CloseTime of zero or less the loop never runs and the position is unchanged.
		// Clamping makes the last frame land exactly on the target Y.
		while (currentLerpTime < CloseTime)
		{
			currentLerpTime += Time.deltaTime;
			if (currentLerpTime > CloseTime)
			{
				currentLerpTime = CloseTime;
			}
			var currentPos = Vector3.Lerp(startPos, point, currentLerpTime / CloseTime);
			transform.SetLocalY(currentPos.y);

			yield return null;
		}
	}
}
