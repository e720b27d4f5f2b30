using UnityEngine;

/// <summary>
/// The pose of an item, shown as the frame of its mesh animation.
/// </summary>
public class ItemAnimator : MonoBehaviour
{
	public enum StateEnum
	{
		Idle,
		Held
	}

	public StateEnum State { get; private set; }

	public void SetState(StateEnum state)
	{
		State = state;
		var animator = GetComponentInChildren<SagoEngine.MeshAnimator>();
		if (animator != null)
		{
			animator.Jump((int)state);
		}
	}
}
