using UnityEngine;

/// <summary>
/// Shows its text through the TextMesh beside it.
/// </summary>
public class TelvelixTextView : MonoBehaviour
{
	public string text
	{
		set { GetComponent<TextMesh>().text = value; }
	}
}
