/// <summary>
/// What an item brings to what it is attached to, such as the video of a disc.
/// </summary>
[System.Serializable]
public class Attachable : TelvelixComponent
{
	public string VideoFileName = string.Empty;
}
