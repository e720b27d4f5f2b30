/// <summary>
/// Marks an item that came out of a dispenser: its first touch dispenses the next one, unless
/// DispenseNewOnFirstTouch was turned off.
/// </summary>
[System.Serializable]
public class DispensedItem : TelvelixComponent
{
	[System.NonSerialized]
	private Dispenser dispensedFrom;
	[System.NonSerialized]
	private bool dispenseNewOnFirstTouch = true;

	public Dispenser DispensedFrom
	{
		set { dispensedFrom = value; }
	}

	public bool DispenseNewOnFirstTouch
	{
		set { dispenseNewOnFirstTouch = value; }
	}

	public void OnFirstTouch()
	{
		if (dispensedFrom != null && dispenseNewOnFirstTouch)
		{
			dispensedFrom.Dispense();
		}
		dispensedFrom = null;
	}
}
