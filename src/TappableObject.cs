using System.IO;

/// <summary>
/// Something that is on or off. When Enabled, a release on its touch parser switches it, in
/// the owner's next Update; the owner may also switch it itself.
/// </summary>
[System.Serializable]
public class TappableObject : TelvelixComponent
{
	public enum StateEnum
	{
		Off,
		On
	}

	public delegate void SwitchHandler(bool silently, bool remotely);

	public event SwitchHandler OnTurnedOn;
	public event SwitchHandler OnTurnedOff;

	public bool Enabled = false;
	public StateEnum StartState = StateEnum.Off;

	[System.NonSerialized]
	private bool myEnabled = true;
	[System.NonSerialized]
	private StateEnum? state;
	[System.NonSerialized]
	private TouchInputParser parser;
	[System.NonSerialized]
	private bool switchRequested;

	public bool MyEnabled
	{
		set { myEnabled = value; }
	}

	public bool IsEnabled
	{
		get { return Enabled && myEnabled; }
	}

	public StateEnum State
	{
		get { return state ?? StartState; }
	}

	public void OnEnable(TouchInputParser parser = null)
	{
		this.parser = parser ?? (MyTransform != null ? MyTransform.GetComponent<TouchInputParser>() : null);
		if (this.parser != null)
		{
			this.parser.OnRelease += OnRelease;
		}
	}

	public void OnDisable()
	{
		if (parser != null)
		{
			parser.OnRelease -= OnRelease;
		}
	}

	/// <summary>
	/// Tells the listeners the state it starts in, silently.
	/// </summary>
	public void Start()
	{
		if (State == StateEnum.On)
		{
			TurnOn(true, false);
		}
	}

	private void OnRelease(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		if (IsEnabled && insideTouchArea)
		{
			switchRequested = true;
		}
	}

	public void Update(float deltaTime)
	{
		if (switchRequested)
		{
			switchRequested = false;
			SwitchState(false);
		}
	}

	public void SwitchState(bool silently)
	{
		if (State == StateEnum.Off)
		{
			TurnOn(silently, false);
		}
		else
		{
			TurnOff(silently, false);
		}
	}

	public void TurnOn(bool silently, bool remotely)
	{
		state = StateEnum.On;
		if (OnTurnedOn != null)
		{
			OnTurnedOn(silently, remotely);
		}
	}

	public void TurnOff(bool silently, bool remotely)
	{
		state = StateEnum.Off;
		if (OnTurnedOff != null)
		{
			OnTurnedOff(silently, remotely);
		}
	}

	public class SerializableTappableObject
	{
		public StateEnum State;

		public SerializableTappableObject Clone()
		{
			return new SerializableTappableObject { State = State };
		}

		public void Save(TappableObject tappable)
		{
			State = tappable.State;
		}

		/// <summary>
		/// Puts the tappable in the saved state, silently, so its listeners follow.
		/// </summary>
		public void Load(TappableObject tappable)
		{
			if (State == StateEnum.On)
			{
				tappable.TurnOn(true, false);
			}
			else
			{
				tappable.TurnOff(true, false);
			}
		}

		public void Write()
		{
			LifeSerialization.Instance.WriteInt((int)State);
		}

		public static SerializableTappableObject Read(BinaryReader reader)
		{
			return new SerializableTappableObject { State = (StateEnum)reader.ReadInt32() };
		}
	}
}
