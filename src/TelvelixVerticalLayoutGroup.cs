using UnityEngine;

/// <summary>
/// Stacks the active child views from the top of this view downwards, spacing apart.
/// </summary>
public class TelvelixVerticalLayoutGroup : MonoBehaviour
{
	public float spacing;

	private void OnTransformChildrenChanged()
	{
		var top = 0f;
		for (var i = 0; i < transform.childCount; i++)
		{
			var child = transform.GetChild(i).GetComponent<TelvelixView>();
			if (child != null && child.gameObject.activeSelf)
			{
				var height = child.rect.GetLocalSize().y;
				child.transform.localPosition = new Vector3(0f, top - height / 2f, child.transform.localPosition.z);
				top -= height + spacing;
			}
		}
	}
}
