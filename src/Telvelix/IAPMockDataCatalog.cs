/*
 * A Unity asset holding mock product entries, looked up by exact, case-sensitive product ID and
 * loaded from Resources through Utils, which throws if the asset is missing.
 */
using System;
using UnityEngine;

namespace Telvelix
{
    [CreateAssetMenu(menuName = "IAP/IAPMockDatatCatalog")]
    public class IAPMockDataCatalog : ScriptableObject
    {
        public IAPMockData[] mockData = new IAPMockData[] { };

        public IAPMockData GetMockDataForProductID(string productID)
        {
            if (string.IsNullOrEmpty(productID))
            {
                Debug.LogWarning("Asking for mockdata for empty productID");
                return null;
            }
            
            // Linear scan; the first entry whose ID matches ordinally wins, and null means no
            // entry has that ID.
            for (int i = 0; i < mockData.Length; i++)
            {
                if (mockData[i].id.Equals(productID, StringComparison.Ordinal))
                {
                    return mockData[i];
                }
            }

            return null;
        }

        public IAPMockData[] GetMockData()
        {
            return mockData;
        }
        
        public static IAPMockDataCatalog LoadMockDataCatalogAtPath(string resourcePath)
        {
            return Utils.GetScriptableObjectFromResourcePath<IAPMockDataCatalog>(resourcePath);
        }
    }
}
