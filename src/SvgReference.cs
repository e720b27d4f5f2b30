/// <summary>
/// A reference to a piece of vector art. The art is missing here, so each reference is a blank
/// placeholder.
/// </summary>
[System.Serializable]
public class SvgReference
{
}
