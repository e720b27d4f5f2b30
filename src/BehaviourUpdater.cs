using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls ManagedUpdate on every registered container once a frame, from one Update in the scene.
/// </summary>
public class BehaviourUpdater : MonoBehaviour
{
	public static List<ComponentContainer> UpdateBehaviours = new List<ComponentContainer>();

	void Update()
	{
		// A copy, since a container may register or leave while the frame runs.
		var behaviours = new List<ComponentContainer>(UpdateBehaviours);
		for (int i = 0; i < behaviours.Count; i++)
		{
			if (behaviours[i] != null)
			{
				behaviours[i].ManagedUpdate();
			}
		}
	}
}
