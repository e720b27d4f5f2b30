using System.Collections;
using UnityEngine;

/// <summary>
/// A curtain before stage sets, each with its trigger. A pulled trigger changes the stage to its
/// set: the curtain closes, the backdrops swap, and it opens again, busy meanwhile.
/// </summary>
public class TheatricCurtain : MonoBehaviour
{
	[System.Serializable]
	public class StageSet
	{
		public TheatricCurtainTrigger Trigger;
		public GameObject Backdrop;
	}

	public StageSet[] AllSets = new StageSet[0];
	public int CurStageSet;
	/// <summary>The closed curtain, shown while the set changes.</summary>
	public GameObject Cloth;
	public float ChangeTime = 1f;

	public bool TouchInternalBusy { get; private set; }

	public void OnTrigger(TheatricCurtainTrigger trigger)
	{
		StartCoroutine(ChangeSet(System.Array.FindIndex(AllSets, set => set.Trigger == trigger)));
	}

	private IEnumerator ChangeSet(int index)
	{
		TouchInternalBusy = true;
		Cloth.SetActive(true);
		yield return new WaitForSeconds(ChangeTime);
		AllSets[CurStageSet].Backdrop.SetActive(false);
		AllSets[index].Backdrop.SetActive(true);
		CurStageSet = index;
		Cloth.SetActive(false);
		TouchInternalBusy = false;
	}
}
