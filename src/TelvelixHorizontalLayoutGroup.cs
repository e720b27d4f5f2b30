using UnityEngine;

/// <summary>
/// Lines the active child views up from the left edge of this view, after paddingLeft, spacing
/// apart.
/// </summary>
public class TelvelixHorizontalLayoutGroup : MonoBehaviour
{
	public float paddingLeft;
	public float paddingRight;
	public float spacing;

	public TelvelixView GetTelvelixView()
	{
		return GetComponent<TelvelixView>();
	}

	private void OnTransformChildrenChanged()
	{
		var left = paddingLeft - GetTelvelixView().rect.GetLocalSize().x / 2f;
		for (var i = 0; i < transform.childCount; i++)
		{
			var child = transform.GetChild(i).GetComponent<TelvelixView>();
			if (child != null && child.gameObject.activeSelf)
			{
				var width = child.rect.GetLocalSize().x;
				child.transform.localPosition = new Vector3(left + width / 2f, 0f, child.transform.localPosition.z);
				left += width + spacing;
			}
		}
	}
}
