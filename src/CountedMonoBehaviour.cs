using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that keeps count of the coroutines it starts through StartCountedCoroutine,
/// so that StopCountedCoroutines stops those and leaves any other coroutine running.
/// </summary>
public class CountedMonoBehaviour : MonoBehaviour
{
	private readonly List<Coroutine> countedCoroutines = new List<Coroutine>();

	public Coroutine StartCountedCoroutine(IEnumerator routine)
	{
		var coroutine = StartCoroutine(routine);
		countedCoroutines.Add(coroutine);
		return coroutine;
	}

	public void StopCountedCoroutines()
	{
		for (int i = 0; i < countedCoroutines.Count; i++)
		{
			StopCoroutine(countedCoroutines[i]);
		}
		countedCoroutines.Clear();
	}
}
