/*
 * Loads a ScriptableObject of type T from a Resources path and throws instead of returning null
 * when nothing is found there.
 */
using UnityEngine;

public static class ScriptableObjectUtils
{
    public static T GetScriptableObjectFromResourcePath<T>(string resourcePath) where T : ScriptableObject
    {
        var resource = Resources.Load<T>(resourcePath);
        if (resource == null)
        {
            throw new System.Exception("Failed to load product list at path " + resourcePath);
        }
        return resource;
    }
}
