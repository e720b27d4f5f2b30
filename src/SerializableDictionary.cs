/*
 * Lets Unity serialize a Dictionary by copying its pairs into two parallel lists before
 * serialization and rebuilding the dictionary from those lists afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SerializableDictionary<TKey, TValue> :
	Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField]
	private List<TKey> keys = new List<TKey>();
	[SerializeField]
	private List<TValue> values = new List<TValue>();

	// save the dictionary to lists
	public void OnBeforeSerialize()
	{
		keys.Clear();
		values.Clear();
		foreach (var pair in this)
		{
			keys.Add(pair.Key);
			values.Add(pair.Value);
		}
	}

	// load dictionary from lists
	public void OnAfterDeserialize()
	{
		this.Clear();

		// Mismatched counts mean one of the two types did not serialize; Add below also throws on
		// a duplicate key.
		if (keys.Count != values.Count)
			throw new Exception(string.Format("there are {0} keys and {1} values after deserialization. Make sure that both key and value types are serializable.", keys.Count, values.Count));

		for (int i = 0; i < keys.Count; i++)
			this.Add(keys[i], values[i]);

		// The lists are emptied after loading so they don't hold a second copy of the data.
		keys.Clear();
		values.Clear();
	}
}
