using UnityEngine;

/// <summary>
/// Sows: while it is driven it drops a copy of Prefab each Spacing it travels, DropDepth below
/// its bottom, onto what is under it there.
/// </summary>
[System.Serializable]
public class Spawner : TelvelixComponent
{
	public GameObject Prefab;
	public float Spacing = 1f;
	public float DropDepth = 0.5f;

	[System.NonSerialized]
	private Vector2? lastSown;

	public void OnTouching(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		Vector2 position = MyTransform.position;
		if (Prefab == null || (lastSown.HasValue && Vector2.Distance(lastSown.Value, position) < Spacing))
		{
			return;
		}
		lastSown = position;
		var tool = MyTransform.GetComponent<Item>();
		var drop = tool.DepthSorting.SortArea.GetBottomWorldPoint() - new Vector2(0, DropDepth);
		var sown = tool.SpawnUnique(Prefab, drop, Quaternion.identity, null) as GameObject;
		sown.GetComponent<Item>().BoxCastDown();
	}

	public void OnRelease(TouchParserManager.VTouch touch, bool insideTouchArea)
	{
		lastSown = null;
	}
}
