/*
 * Wraps a product with optional mock pricing and resolves its price. A TelvelixProduct is priced
 * in in-game currency from iapCurrencyPrice; for example, 50 gives "50 poops". Any other type uses
 * the mock data when it is present, and otherwise returns an empty string or zero.
 */
using UnityEngine;
using System;

namespace Telvelix
{
	public class IAPProductMetadata
	{
	 	// Various ways of exposing pricing. 
	
	 	public IAPProductData 			productData;
		//	Only set in mock service, all data used to give to Unity IAP is in productData.
		private	IAPMockData 			_mockData;

		public IAPProductMetadata(IAPProductData productData, IAPMockData mockData = null)
		{
			this.productData 	= productData;
			_mockData 			= mockData;
		}

		public string GetLocalizedPriceString()
		{
			if(productData.type == IAPProductData.Type.TelvelixProduct)
			{
				return productData.iapCurrencyPrice + " poops";
			}
			
			if(_mockData != null)
			{
				return _mockData.GetLocalizedPriceString();
			}

			return string.Empty;
		}

		public decimal GetLocalizedPrice()
		{
			if(productData.type == IAPProductData.Type.TelvelixProduct)
			{
				return productData.iapCurrencyPrice;
			}
			
			if(_mockData != null)
			{
				return _mockData.GetLocalizedPrice();
			}

			return new decimal(0);
		}
	}
}
