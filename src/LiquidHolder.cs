/// <summary>
/// Marks an item that can hold a liquid; an unfillable one takes none.
/// </summary>
[System.Serializable]
public class LiquidHolder : TelvelixComponent
{
	public bool Enabled = false;

	public bool Unfillable { get; set; }
}
