/*
 * Lazily built singleton that loads a product catalog asset from Resources and answers lookups
 * against it. GetSharedInstance creates the instance and loads the fixed catalog path only once.
 * Loading calls Init on every product, which must happen before GetSKU can be used. Lookups scan
 * the products array in order with ordinal, case-insensitive matching and return the first hit, so
 * a duplicate id or SKU hides every later entry.
 */
using UnityEngine;
using System;

namespace Telvelix
{
    public class IAPProductCatalogManager
    {
		IAPProductCatalog 				_currentCatalog 	= null;

		//	Member functions.
		
		public bool ContainsProductID(string productID)
		{
			return GetProductForProductID(productID) != null;
		}

		public IAPProductData GetProductForProductID(string productID)
		{
			// A null or empty key is rejected with a warning before any scan and returns null.
			if(string.IsNullOrEmpty(productID))
			{
				Debug.LogWarning("Asking for product for empty productID");
				return null;
			}
			
			for(int i = 0; i < _currentCatalog.products.Length; ++i)
			{
				if(_currentCatalog.products[i].id.Equals(productID, StringComparison.OrdinalIgnoreCase))
				{
					return _currentCatalog.products[i];
				}
			}

			return null;
		}

		public bool ContainsSKU(string sku)
		{
			return GetProductForSKU(sku) != null;
		}

		public IAPProductData GetProductForSKU(string sku)
		{
			if(string.IsNullOrEmpty(sku))
			{
				Debug.LogWarning("Asking for product for empty sku");
				return null;
			}
			
			for(int i = 0; i < _currentCatalog.products.Length; ++i)
			{
				if(_currentCatalog.products[i].GetSKU().Equals(sku, StringComparison.OrdinalIgnoreCase))
				{
					return _currentCatalog.products[i];
				}
			}

			return null;
		}

		public IAPProductData[] GetProducts()
		{
			  // Returns the catalog's own array, so callers who change it change the loaded
			  // catalog.
			  return _currentCatalog.products;
		}

		//	Data handling.

		public void LoadProductCatalogAtPath(string resourcePath)
		{
			IAPProductCatalog productCatalog 	= Utils.GetScriptableObjectFromResourcePath<IAPProductCatalog>(resourcePath);
			_currentCatalog 				= productCatalog;
			
			for(int i = 0; i < _currentCatalog.products.Length; ++i)
			{
				_currentCatalog.products[i].Init();
			}
		}
		
		//	Singleton.
		
		private static IAPProductCatalogManager _instance = null;
		
		public static IAPProductCatalogManager GetSharedInstance()
		{
			if (_instance == null)
			{
				_instance = new IAPProductCatalogManager();

				string resourcePath = "Data/TelvelixIAP/productcatalog";
				_instance.LoadProductCatalogAtPath(resourcePath);
			}
			
			return _instance;
		}
	}
}
