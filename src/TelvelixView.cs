using UnityEngine;

/// <summary>
/// A rectangle of the shop's UI. Its UI position is its local position in its parent view;
/// the parent's layout group places it.
/// </summary>
public class TelvelixView : MonoBehaviour
{
	public TelvelixRect rect = new TelvelixRect();

	private void Awake()
	{
		rect.transform = transform;
	}

	public Vector2 GetUIPosition()
	{
		return transform.localPosition;
	}

	public void SetUIPosition(Vector2 position)
	{
		transform.localPosition = new Vector3(position.x, position.y, transform.localPosition.z);
	}

	public void SetParentView(TelvelixView parent)
	{
		transform.SetParent(parent.transform, false);
	}
}
