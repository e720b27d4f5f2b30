/*
 * Builds a debug string with one line per dictionary entry, giving the key and then the SceneID of
 * the value's saved ID component; an empty dictionary gives an empty string.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;


public static class DictionaryExtensions
{
    public static string DebugPrint<TKey>(this Dictionary<TKey, ComponentContainer.SerializableInternalCC> dictionary)
    {
        StringBuilder result = new StringBuilder();

        foreach (var keyValuePair in dictionary)
        {
            result.Append(keyValuePair.Key).Append(": ");
            result.Append(keyValuePair.Value.serializableSaveState.IDComponent.SceneID);
            result.Append("\n");

        }

        return result.ToString();
    }
}
