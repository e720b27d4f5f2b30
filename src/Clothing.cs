/// <summary>
/// Makes an item something to wear, of a kind told by its tag.
/// </summary>
[System.Serializable]
public class Clothing : TelvelixComponent
{
	public enum ClothesTagEnum
	{
		None,
		Pregnant
	}

	public ClothesTagEnum ClothesTag = ClothesTagEnum.None;
}
