/*
 * Loads a ScriptableObject of the given type from Resources and throws instead of returning null
 * when nothing is found at that path.
 */
using System;
using UnityEngine;

namespace Telvelix
{
    public static class Utils
    {
       

        public static T GetScriptableObjectFromResourcePath<T>(string resourcePath) where T : ScriptableObject
        {
            T obj = Resources.Load<T>(resourcePath);

            if (obj == null)
            {
                throw new Exception("Failed to load asset at path " + resourcePath);
            }
            return obj;
        } 
    }
}
