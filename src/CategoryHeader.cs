using UnityEngine;

/// <summary>
/// The title line of a category, between a left and a right piece of art.
/// </summary>
public class CategoryHeader : MonoBehaviour
{
	private SvgReference left;
	private SvgReference right;

	public TelvelixView View
	{
		get { return GetComponent<TelvelixView>(); }
	}

	public void SetText(string text)
	{
		GetComponent<TelvelixTextView>().text = text;
	}

	public void SetMeshes(SvgReference left, SvgReference right)
	{
		this.left = left;
		this.right = right;
	}
}
