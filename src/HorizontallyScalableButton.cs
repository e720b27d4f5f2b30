using UnityEngine;

/// <summary>
/// A button whose centre piece stretches to fit its text, between a left and a right end.
/// </summary>
public class HorizontallyScalableButton : MonoBehaviour
{
	private const float CharacterWidth = 0.3f;

	private SvgReference left;
	private SvgReference center;
	private SvgReference right;

	public TelvelixButton Button
	{
		get { return GetComponent<TelvelixButton>(); }
	}

	public void SetText(string text)
	{
		GetComponent<TelvelixTextView>().text = text;
		// Room for the text and one character's width at each end.
		Button.rect.width = (text.Length + 2) * CharacterWidth;
		gameObject.name = text;
	}

	public void SetMeshes(SvgReference left, SvgReference center, SvgReference right)
	{
		this.left = left;
		this.center = center;
		this.right = right;
	}
}
