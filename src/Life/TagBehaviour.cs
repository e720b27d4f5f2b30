namespace Life
{
	/// <summary>
	/// The tags of what a character wears.
	/// </summary>
	public class TagBehaviour : UnityEngine.MonoBehaviour
	{
	}
}
