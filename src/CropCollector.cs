using UnityEngine;

/// <summary>
/// Collects the loose items it is over (within Radius, standing on a surface) into its Storage
/// while it is driven.
/// </summary>
public class CropCollector : MonoBehaviour
{
	public Container Storage;
	public float Radius = 0.75f;

	public void OnHold(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		foreach (var item in FindObjectsOfType<Item>())
		{
			bool loose = item.transform.parent != null && item.transform.parent.GetComponent<WorldSurface>() != null && !(item.transform.parent.GetComponent<WorldSurface>() is Container);
			if (loose && !transform.IsChildOf(item.transform) && Vector2.Distance(item.transform.position, transform.position) <= Radius)
			{
				item.DepthSorting.AttachToParentDepthSorter(Storage.transform);
			}
		}
	}

	public void OnRelease(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		OnHold(touch, insideTouchArea);
	}
}
