/*
 * Serialized description of one in-app product; its store SKU and enabled state can be overridden
 * per platform. Init must run before GetSKU or ShouldBeAddedToAppStoreProductList, which otherwise
 * throw. Init caches the first override whose platform equals PlatformUtil.ActivePlatform. With no
 * matching override, the product counts as enabled and uses its own SKU.
 */
using System;
using TelvelixPlatform;
using UnityEngine;

namespace Telvelix
{
	[System.Serializable]
	public class IAPProductData
	{
		//	Constants and statics.
		public enum Type
		{
			/// <summary>
			/// Stored by integer value in assets, so new members belong at the end.
			/// </summary>
			None,
			AppStoreSubscription,
			AppStoreProduct,
			AppStoreCurrency,
			TelvelixProduct,
		}

		// Serialized properties

		public string 						id;
		public Type 						type;

		//	Isolate these to make it easy for content developers to know which properties are for which store.

		[Header("AppStoreTypes")]
		[SerializeField]	private string 	_sku; 										// Used for Apple and GooglePlay.
		
		[Header("AppStoreCurrency")]
		public int 							iapCurrencyAmount;							// For type == iapCurrency.
		
		[Header("TelvelixProduct")]
		public int 							iapCurrencyPrice;
		
		public PlatformOverride[] 			platformOverrides;
		
		
		// Runtime and other stuff.
		private bool						_hasInitialized		= false;
		private PlatformOverride 			_currentOverride;
		//	Member functions.

		public void Init()
		{
			// Repeat calls return early, so the override found on the first call stays fixed even
			// if the active platform later changes.
			if(_hasInitialized)
			{
				return;
			}

			_hasInitialized = true;
			_currentOverride = GetCurrentOverride();
		}

		public bool IsAppStoreType()
		{
			return type == Type.AppStoreSubscription 
			|| type == Type.AppStoreProduct 
			|| type == Type.AppStoreCurrency;
		}

		public bool ShouldBeAddedToAppStoreProductList()
		{
			VerifyInit();
			return IsAppStoreType() && IsEnabled();
		}

		public string GetSKU()
		{
			VerifyInit();
			
			// An override with an empty sku still falls back to the base SKU; for example, an
			// override sku of "" returns _sku.
			if(_currentOverride != null && !string.IsNullOrEmpty(_currentOverride.sku))
			{
				return _currentOverride.sku;
			}

			return _sku;
		}

		public void SetSKU(string sku)
		{
			// Changes only the base SKU; GetSKU still returns the override sku whenever that is
			// non-empty.
			_sku = sku;
		}

		private bool IsEnabled()
		{
			return (_currentOverride == null || _currentOverride.isEnabled);
		}

		private PlatformOverride GetCurrentOverride()
		{
			Platform currentPlatform = PlatformUtil.ActivePlatform;
			
			for(int i = 0; i < platformOverrides.Length; ++i)
			{
				PlatformOverride currentOverride = platformOverrides[i];

				if(platformOverrides[i].platform == currentPlatform)
				{
					return currentOverride;
				}
			}

			return null;
		}

		private void VerifyInit()
		{
			if(!_hasInitialized)
			{
				throw new Exception("Trying to use IAPProductData before init");
			}
		}

		[System.Serializable]
		public class PlatformOverride
		{
			public Platform platform;
			public bool isEnabled;
			public string sku;
		}
	}
}
