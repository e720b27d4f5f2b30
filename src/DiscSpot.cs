/*
 * Holds at most one disc Item and plays its video on a linked screen while its TappableObject is
 * on. OnEnable subscribes to the tappable's on/off events and to the DepthSorting attach and
 * detach events, and OnDisable unsubscribes from them. When an item is attached, ReceiveDvd ejects
 * any disc already held to EjectSpot, stores the new one, hides it, blocks its touches and plays
 * its video. LoseDisc and OnTurnedOff make the held disc visible and touchable again. The nested
 * serializable class saves and restores the tappable state, and on load it sets the screen's light
 * to match.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DiscSpot : ComponentContainer
{
	public TappableObject TappableObject;
	public CollisionArea DiscArea;
	public Transform EjectSpot;
	public TvAnimation Screen;
	public Sprite[] StaticAnimationFrames;

	/// <summary>
	/// Every enabled DiscSpot is in this list: it is added in OnEnable and removed in OnDisable.
	/// </summary>
	public static List<DiscSpot> AllDiscSpots = new List<DiscSpot>();

	Item containedDvd;
	/// <summary>
	/// Frame in which ReceiveDvd last ran. LoseDisc compares it with the current frame so that a
	/// detach in the same frame as an attach is ignored.
	/// </summary>
	int recievedDvdFrame = 0;
	/// <summary>
	/// Played through Screen.PlayDisc when the spot is turned on with no disc inside.
	/// </summary>
	const string STATIC_VIDEO = "TvAnimations/static/static.mp4";

	[SerializeField]
	private TouchInputParser extraTouchParser;

	protected override void OnEnable()
	{
		base.OnEnable();
		AllDiscSpots.Add(this);

		BehaviourUpdater.UpdateBehaviours.Add(this);
		TappableObject.OnEnable();
		TappableObject.OnTurnedOn += OnTurnedOn;
		TappableObject.OnTurnedOff += OnTurnedOff;

		DepthSorting.OnAttachPost += ReceiveDvd;
		DepthSorting.OnDetachPost += LoseDisc;

		if(extraTouchParser != null)
		{
			// The optional extra parser toggles the tappable on release, with the same
			// SwitchState(false) call used by SwitchState below.
			extraTouchParser.OnRelease += SwitchState;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		AllDiscSpots.Remove(this);

		BehaviourUpdater.UpdateBehaviours.Remove(this);
		TappableObject.OnDisable();
		TappableObject.OnTurnedOn -= OnTurnedOn;
		TappableObject.OnTurnedOff -= OnTurnedOff;

		DepthSorting.OnAttachPost -= ReceiveDvd;
		DepthSorting.OnDetachPost -= LoseDisc;

		if(extraTouchParser != null)
		{
			extraTouchParser.OnRelease -= SwitchState;
		}
	}

	protected override void Awake()
	{
		MyComponents.Add(TappableObject);
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		if (DiscArea == null) { Debug.LogError(transform.name + " is missing it's disc area!"); }
		if (EjectSpot == null) { Debug.LogError(transform.name + " is missing it's eject transform!"); }
		if (Screen == null) { Debug.LogError(transform.name + " is missing it's screen!"); }

		TappableObject.Start();
	}

	void SwitchState(TouchParserManager.VTouch touch, bool insidetoucharea)
	{
		TappableObject.SwitchState(false);
	}

	public override void ManagedUpdate()
	{
		base.ManagedUpdate();
		TappableObject.Update(Time.deltaTime);
	}

	public void ReceiveDvd(ComponentContainer newObject)
	{
		Item dvd = (newObject as Item);

		dvd.transform.SetX(transform.position.x);
		dvd.transform.SetY(transform.position.y);

		// A disc that is already held is moved to EjectSpot, made visible and touchable again, and
		// detached before the new disc takes its place.
		if (containedDvd != null)
		{
			containedDvd.transform.SetX(EjectSpot.position.x);
			containedDvd.transform.SetY(EjectSpot.position.y);

			containedDvd.SetRendererEnabled(true);
			containedDvd.TouchParser.enabled = true;
			containedDvd.TouchParser.TouchBusy = false;
			containedDvd.DepthSorting.DetachFromParentDepthSorter();
			containedDvd = null;
		}

		containedDvd = dvd;
		// Recording the frame here is what lets LoseDisc skip the detach fired by the eject above.
		// In the first 0.5 seconds after a level load, a spot that is Off returns straight after
		// this line, so the disc stays visible and touchable and no video starts.
		recievedDvdFrame = Time.frameCount;

		//if loading in, don't switch state
		if (Time.timeSinceLevelLoad < .5f && TappableObject.State == TappableObject.StateEnum.Off) { return; }

		//switch state
		if (TappableObject.State == TappableObject.StateEnum.Off)
		{
			TappableObject.SwitchState(false);
		}

		// Turn rendering off
		containedDvd.SetRendererEnabled(false);

		//Disable the parser
		containedDvd.TouchParser.enabled = false;
		// The parser is disabled and marked busy, so the hidden disc takes no touches while it is
		// inside.
		containedDvd.TouchParser.TouchBusy = true;
		
		if (Screen != null)
		{
			Screen.PlayDisc(dvd.Attachable.VideoFileName);
		}
	}

	public void LoseDisc(ComponentContainer newObject)
	{
		//ignore case where new disc gets sucked in
		if (recievedDvdFrame == Time.frameCount) { return; }

		// After the same-frame guard, the held disc gets its rendering and touch back, the
		// reference is cleared and the screen is unloaded.
		if (containedDvd != null)
		{
			//Turn rendering backOn
			containedDvd.SetRendererEnabled(true);

			containedDvd.TouchParser.enabled = true;
			containedDvd.TouchParser.TouchBusy = false;
		}
		containedDvd = null;
		Screen.Unload();
	}

	/// <summary>
	/// When a disc is held, it is hidden and its video plays. Otherwise the static video plays,
	/// with false as PlayDisc's second argument.
	/// </summary>
	void OnTurnedOn(bool silently, bool remotely)
	{
		if (containedDvd != null)
		{
			//Turn rendering off
			containedDvd.SetRendererEnabled(false);

			//disable touch collision
			containedDvd.TouchParser.enabled = false;
			containedDvd.TouchParser.TouchBusy = true;

			if (Screen != null)
			{
				Screen.PlayDisc(containedDvd.Attachable.VideoFileName);
			}
		}

		// If no DVD, play a static animation
		else
		{
			if (Screen != null) {
				Screen.PlayDisc(STATIC_VIDEO, false);
			}
		}
	}

	/// <summary>
	/// Reverses OnTurnedOn: a held disc becomes visible and touchable again, and any screen
	/// playback stops.
	/// </summary>
	void OnTurnedOff(bool silently, bool remotely)
	{
		if (containedDvd != null)
		{
			//Turn rendering back on
			containedDvd.SetRendererEnabled(true);

			//enable touch collision
			containedDvd.TouchParser.enabled = true;
			containedDvd.TouchParser.TouchBusy = false;
		}

		if (Screen != null)
		{
			Screen.StopDisc();
		}
	}

	public override SerializableInternalCC ConstructSerializableObject()
	{
		return new SerializableDiscSpot();
	}


	#region SerializedVersion

	public class SerializableDiscSpot : SerializableInternalCC
	{
		TappableObject.SerializableTappableObject serializableTappableObject = new TappableObject.SerializableTappableObject();

		public SerializableDiscSpot()
		{}

		public override SerializableInternalCC Clone (SerializableInternalCC clone = null)
		{
			SerializableDiscSpot cloneObj = GetObjAsType<SerializableDiscSpot>(clone);
			cloneObj.serializableTappableObject = serializableTappableObject.Clone();
			return base.Clone (cloneObj);
		}

		public static void Read(SerializableInternalCC obj, BinaryReader reader, PlaysetScene scene, bool originalState, int version)
		{
			SerializableDiscSpot sObj = GetObjAsType<SerializableDiscSpot>(obj);
			// Read takes the tappable data first and then the base data. Write below uses the same
			// order, and the two must stay in step.
			sObj.serializableTappableObject = TappableObject.SerializableTappableObject.Read(reader);

			SerializableInternalCC.Read(sObj, reader, scene, originalState, version);
		}

		public override void Write()
		{
			TryWriteType<SerializableDiscSpot>();
			serializableTappableObject.Write();
			base.Write();
		}

		public override void Save()
		{
			serializableTappableObject.Save((MyCC as DiscSpot).TappableObject);
			base.Save();
		}

		public override void Load()
		{
			DiscSpot discSpot = MyCC as DiscSpot;
			serializableTappableObject.Load(discSpot.TappableObject);

			// Load restores the tappable state first, so this check sees the loaded value: Off
			// turns the screen's light off, and any other state turns it on.
			LightSource lightSource = discSpot.Screen.LightComponent;
			if (discSpot.TappableObject.State == TappableObject.StateEnum.Off)
			{
				lightSource.TurnOff(true, false);
			}
			else
			{
				lightSource.TurnOn(true, false);
			}

			base.Load();
		}

		public override int GetUniqueID() { return 15; }
	}
	#endregion
}
