/*
 * Asset, created from the IAP/IAPProductCatalog menu, that holds the product list; the list starts
 * empty.
 */
using UnityEngine;

namespace Telvelix
{
	[CreateAssetMenu(menuName="IAP/IAPProductCatalog")]
	public class IAPProductCatalog : ScriptableObject
	{
		public IAPProductData[] products 	= new IAPProductData[]{};
	}
}
