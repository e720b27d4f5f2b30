using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thing that can be picked up: moved, it follows the touch and, let go, lands on what is
/// under it; tapped, a wrapped one unwraps. Its first touch tells the dispenser it came from.
/// </summary>
public class Item : ComponentContainer
{
	private const float TAP_TIME = 0.2f;

	public Attachable Attachable = new Attachable();
	public TappableObject Tappable = new TappableObject();
	public TappableObject StatelessTappable = new TappableObject();
	public TappableObject StepTappable = new TappableObject();
	public LiquidHolder LiquidHolder = new LiquidHolder();
	public WrappingTrashCounter TrashCounter = new WrappingTrashCounter();
	public DispensedItem DispensedComponent = new DispensedItem();
	public Wrapping Wrapping = new Wrapping();
	public Clothing ClothingComponent = new Clothing();
	public MassTapper DiggerComponent = new MassTapper();
	public Spawner SpawnerComponent = new Spawner();
	public List<Container> MyContainers = new List<Container>();

	public TouchInputParser TouchParser { get; private set; }

	public SaveState MySaveState
	{
		get { return GetComponent<SaveState>(); }
	}

	public HoldSpot HeldBy
	{
		get { return transform.parent != null ? transform.parent.GetComponent<HoldSpot>() : null; }
	}

	private Vector2 grabOffset;
	private bool pickedUp;
	private bool touched;
	private bool started;

	protected override void Awake()
	{
		MyComponents.Add(Attachable);
		MyComponents.Add(Tappable);
		MyComponents.Add(StatelessTappable);
		MyComponents.Add(StepTappable);
		MyComponents.Add(LiquidHolder);
		MyComponents.Add(TrashCounter);
		MyComponents.Add(DispensedComponent);
		MyComponents.Add(Wrapping);
		MyComponents.Add(ClothingComponent);
		MyComponents.Add(DiggerComponent);
		MyComponents.Add(SpawnerComponent);
		base.Awake();
		TouchParser = GetComponent<TouchInputParser>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		BehaviourUpdater.UpdateBehaviours.Add(this);
		TrashCounter.OnEnable();
		if (TouchParser != null)
		{
			Tappable.OnEnable(TouchParser);
			TouchParser.OnHold += OnHold;
			TouchParser.OnMove += OnMove;
			TouchParser.OnRelease += OnRelease;
			TouchParser.OnForceRelease += OnRelease;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		BehaviourUpdater.UpdateBehaviours.Remove(this);
		TrashCounter.OnDisable();
		if (TouchParser != null)
		{
			Tappable.OnDisable();
			TouchParser.OnHold -= OnHold;
			TouchParser.OnMove -= OnMove;
			TouchParser.OnRelease -= OnRelease;
			TouchParser.OnForceRelease -= OnRelease;
		}
	}

	protected override void Start()
	{
		if (started)
		{
			return;
		}
		started = true;
		base.Start();
		Tappable.Start();
	}

	/// <summary>
	/// Starts the item now, for code that uses it before its first frame.
	/// </summary>
	public void PublicStart()
	{
		Start();
	}

	public override void ManagedUpdate()
	{
		base.ManagedUpdate();
		Tappable.Update(Time.deltaTime);
		Wrapping.Update();
	}

	private void OnHold(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		grabOffset = (Vector2)transform.position - touch.Position;
		if (!touched)
		{
			touched = true;
			DispensedComponent.OnFirstTouch();
			Tappable.MyEnabled = true;
			StatelessTappable.MyEnabled = true;
			StepTappable.MyEnabled = true;
		}
	}

	private void OnMove(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		if (!pickedUp)
		{
			pickedUp = true;
			DepthSorting.DetachFromParentDepthSorter();
		}
		var position = touch.Position + grabOffset;
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}

	private void OnRelease(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		if (pickedUp)
		{
			OnMove(touch, insideTouchArea);
			pickedUp = false;
			BoxCastDown();
		}
		else if (touch.HoldTime < TAP_TIME)
		{
			Wrapping.UnWrap();
		}
	}

	public void SetRendererEnabled(bool enabled)
	{
		foreach (var renderer in GetComponentsInChildren<Renderer>())
		{
			renderer.enabled = enabled;
		}
	}

	/// <summary>
	/// Lands the item on what is under it. A trash bin under it (the highest first) eats it: a
	/// copy flies in and the item is gone. Else an area that holds its position takes it where
	/// it is (the one nearest the camera first), or the highest area below it takes it on top;
	/// the container that owns the area receives it, unless it is disabled or fails the item's
	/// container test. An item with a container that lands in a dispenser's area is filled.
	/// </summary>
	public void BoxCastDown()
	{
		Vector2 position = transform.position;

		var hits = new List<HitTrashSurface>();
		foreach (var trash in Trash.AllTrashSpots)
		{
			var collider = trash.Surface.Collider;
			if (collider != null && collider.enabled && (collider.OverlapPoint(position) || collider.OverlapPoint(position - new Vector2(0, trash.MaxDropDistance))))
			{
				hits.Add(new HitTrashSurface { Collider = collider, Point = trash.transform.position, TrashComponent = trash });
			}
		}
		if (hits.Count > 0)
		{
			hits.Sort();
			var eater = hits[0].TrashComponent;
			TemporaryFlyingObject.ArcCopyToTrash(transform, eater.transform, eater.FlyTime);
			eater.Ate(this, eater.FlyTime);
			Destroy(gameObject);
			return;
		}

		CollisionArea best = null;
		var bestScore = (inside: false, score: float.MinValue);
		foreach (var area in FindObjectsOfType<CollisionArea>())
		{
			if (!area.enabled || area.transform.IsChildOf(transform) || Mathf.Abs(position.x - area.Center.x) > area.HalfSize.x)
			{
				continue;
			}
			var container = area.GetComponentInParent<Container>();
			if (area.GetComponentInParent<ComponentContainer>() == null || (container != null && (!container.IsEnabled || Attachable.FailedContainerTest(container))))
			{
				continue;
			}
			float top = area.Center.y + area.HalfSize.y;
			var score = area.Contains(position) ? (inside: true, score: -area.transform.position.z) : (inside: false, score: top);
			if ((top <= position.y + 1e-4f || score.inside) && score.CompareTo(bestScore) > 0)
			{
				best = area;
				bestScore = score;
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

		foreach (var dispenser in new List<Dispenser>(Dispenser.AllDispensers))
		{
			if (MyContainers.Count > 0 && dispenser.AutoDispenseArea.Contains(transform.position))
			{
				dispenser.DispenseAndRelease(MyContainers[0]);
			}
		}
	}
}
