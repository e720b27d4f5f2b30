/*
 * Holds the player's purchase state, a currency balance and a list of unlocked product ids, and
 * saves it to PlayerPrefs after every change. Init must run first: it builds the hash salt from
 * the native vendor id, gets the catalog that product ids are checked against, and then loads
 * saved data. The saved data is a JSON envelope whose data part is hashed with the salt, and the
 * hash is stored alongside it. On load, a mismatched hash leaves the in-memory defaults untouched.
 * Currency products are never recorded as purchased.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Modal;
using SimpleJSON;
using DraleTra;
using UnityEngine;

namespace Telvelix
{
	public class IAPProductManager
	{
		//	Constants, statics, enums etc.

		private const string TELVELIX_IAP_SAVE_DATA_KEY = "telvelix_iap_data";
		private const string TELVELIX_IAP_DATA_KEY = "data";
		private const string TELVELIX_IAP_VERSION_KEY = "version";
		private const string TELVELIX_IAP_CURRENCY_BALANCE_KEY = "currencyBalance";
		private const string TELVELIX_IAP_PRODUCTS_KEY = "products";
		private const string TELVELIX_IAP_VERIFICATION_KEY = "ver";
		private const int TELVELIX_IAP_VERSION = 1;

		// Internal fields

		private IAPProductCatalogManager 	_productCatalogManager;
		private int 						_currencyBalance 		= 0;
		private List<string> 				_purchasedProductIDs 	= new List<string>();

		private string 						_salt					= string.Empty;

		//	Member functions.

		public void Init()
		{
			// The salt must exist before LoadData, because verification hashes with it; a
			// different vendor id makes earlier saves fail verification.
			LoadSalt();
			_productCatalogManager = IAPProductCatalogManager.GetSharedInstance();
			LoadData();
		}

		//	Currency.

		public int GetCurrencyBalance()
		{
			return _currencyBalance;
		}
		
		public void SetCurrencyBalance(int currencyBalance)
		{
			_currencyBalance = currencyBalance;
			SaveData();
		}
		
		//	Products.

		public List<string> GetPurchasedProductIDs()
		{
			// Returns the live list; edits made through it are saved only when a later change
			// calls SaveData.
			return _purchasedProductIDs;
		}

		public bool IsProductPurchased(IAPProductData productData)
		{
			if(productData == null)
			{
				return false;
			}
			
			if(productData.type == IAPProductData.Type.AppStoreCurrency)
			{
				return false;
			}

			return _purchasedProductIDs.Contains(productData.id);
		}

		public void UnlockProduct(string productID)
		{
			IAPProductData productData = _productCatalogManager.GetProductForProductID(productID);

			if(productData == null)
			{
				Debug.LogWarning("Could not unlock " + productID + " as is could not be found");
				return;
			}

			// Duplicates are refused, so each id appears at most once in the list.
			if(productData.type == IAPProductData.Type.AppStoreCurrency || _purchasedProductIDs.Contains(productID))
			{
				Debug.LogWarning("Could not unlock " + productID + " of type " + productData.type);
				return;
			}
			
			_purchasedProductIDs.Add(productID);
			SaveData();
		}
		
		public void LockProduct(string productID)
		{
			IAPProductData productData = _productCatalogManager.GetProductForProductID(productID);
			
			if(productData == null)
			{
				Debug.LogWarning("Could not lock " + productID + " as is could not be found");
				return;
			}
			
			if(productData != null)
			{
				if(productData.type == IAPProductData.Type.AppStoreCurrency || !_purchasedProductIDs.Contains(productID))
				{
					Debug.LogWarning("Could not unlock " + productID + " of type " + productData.type);
					return;
				}
			}
			
			_purchasedProductIDs.Remove(productID);
			SaveData();
		}

		//	Data handling.

		private void SaveData()
		{
			JSONClass outerNode = new JSONClass();
			// Envelope layout: version, then data holding currencyBalance and the products array,
			// then ver holding the hash of data's JSON text.
			outerNode.Add(TELVELIX_IAP_VERSION_KEY, new JSONData(TELVELIX_IAP_VERSION));
			
			JSONClass innerNode = new JSONClass();
			outerNode.Add(TELVELIX_IAP_DATA_KEY, innerNode);

			innerNode.Add(TELVELIX_IAP_CURRENCY_BALANCE_KEY, new JSONData(_currencyBalance));
			
			JSONArray productData = new JSONArray();
			innerNode.Add(TELVELIX_IAP_PRODUCTS_KEY, productData);
			
			for (int i = 0; i < _purchasedProductIDs.Count; i++)
			{
				string productID = _purchasedProductIDs[i];
				productData.Add(productID);
			}

			// The hash is taken after the data node is fully filled; anything added to innerNode
			// after this line would make verification fail on load.
			outerNode.Add(TELVELIX_IAP_VERIFICATION_KEY, Hash(innerNode.ToString()));

			string saveString = SillyCrypt(outerNode.ToString());
			PlayerPrefs.SetString(TELVELIX_IAP_SAVE_DATA_KEY, saveString);
		}
		
		private void LoadData()
		{
			// A missing key yields an empty string, so a first run keeps a zero balance and an
			// empty list.
			string saveString = PlayerPrefs.GetString(TELVELIX_IAP_SAVE_DATA_KEY);
			
			if(string.IsNullOrEmpty(saveString))
			{
				return;
			}

			// Text that is not valid Base64 makes Convert.FromBase64String throw, and nothing here
			// catches it.
			string saveJSONString = SillyDecrypt(saveString);
			Debug.Log("reading: " + saveJSONString + "\nrepresentation: " + saveString);
			JSONNode outerNode 	= JSONNode.Parse(saveJSONString);
			
			// Load & make sure we know how to decode.
			int version = outerNode[TELVELIX_IAP_VERSION_KEY].AsInt;
			
			JSONNode innerNode 	= outerNode[TELVELIX_IAP_DATA_KEY];
			string verificationHash = outerNode[TELVELIX_IAP_VERIFICATION_KEY];
			
			// Verification re-serializes the parsed data node and compares without regard to case,
			// so it depends on that node printing the same text it was hashed from.
			if(!verificationHash.Equals(Hash(innerNode.ToString()), StringComparison.OrdinalIgnoreCase))
			{
				Debug.LogError("The telvelix iap data appears to be tampered with, does not verify");
				return;
			}

			_currencyBalance = innerNode[TELVELIX_IAP_CURRENCY_BALANCE_KEY].AsInt;

			// A missing products array keeps the balance just loaded and leaves the current id
			// list as it was.
			JSONArray productListNode = innerNode[TELVELIX_IAP_PRODUCTS_KEY] as JSONArray;
			
			if(productListNode == null)
			{
				return;
			}
			
			List<string> unlockedProducts = new List<string>();
			
			for(int i = 0; i < productListNode.Count; ++i)
			{
				JSONNode productNode = productListNode[i];
				JSONData productIDNode = productNode as JSONData;
				
				if (productIDNode != null)
				{
					unlockedProducts.Add(productIDNode.Value);
				}
			}
			
			_purchasedProductIDs = unlockedProducts;
		}

		private string SillyCrypt(string text)
		{
			// Reversible encoding only: the text's UTF-16 bytes as Base64, undone by SillyDecrypt.
			return Convert.ToBase64String(Encoding.Unicode.GetBytes(text));
		}
		
		private string SillyDecrypt(string text)
		{
			return Encoding.Unicode.GetString(Convert.FromBase64String(text));
		}

		private void LoadSalt()
		{
			_salt = "DraleTra" + MelreDor.Controller.Instance.Native.VendorId;
		}

		private string Hash(string text)
		{
			// The salt goes before the text; for example, salt S and text T are hashed as "ST".
			string saltedText = String.Format("{0}{1}", _salt, text);
			return MD5Utils.GetMd5Hash(saltedText);
		}
	}
}
