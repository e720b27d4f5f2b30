/*
 * Simulates a store for testing: purchases are checked and applied against a local product manager
 * and product catalog, and listeners are told of success or failure. Init must run first, with at
 * least one listener added before or during it; it wires up the shared catalog, a new product
 * manager and a mock data catalog. Product metadata pairs each catalog entry with its mock data,
 * and an optional fake wallet can decline store-priced purchases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Telvelix
{
    public class IAPMockService : IIAPService
    {
        private IAPProductCatalogManager _productCatalogManager = null;
        private IAPProductManager _productManager = null;
        private IAPMockDataCatalog _mockDataCatalog = null;

        /// <summary>
        /// Every purchase and restore result goes to each listener in the order they were added.
        /// </summary>
        private List<IIAPServiceListener> _listeners = new List<IIAPServiceListener>();
        
        /// <summary>
        /// Below zero the mock wallet is off and store-priced purchases are not charged; at zero or
        /// above each such purchase subtracts its localized price.
        /// </summary>
        public decimal fakeMoney = -1;

        private const string TELVELIX_IAP_ENABLED_KEY = "telvelix_iap_enabled"; // key that's used to store whether iap is enabled/disabled in PlayerPrefs

        // -------------------------------------------------
        #region Initialize
        
        public void Init (IIAPServiceListener listener = null)
        {
            if (listener != null)
            {
                _listeners.Add(listener);
            }

            // A listener added earlier through AddListener satisfies this check, so Init(null)
            // works after AddListener.
            if (_listeners.Count == 0)
            {
                throw new Exception("Add listeners before initializing.");
            }
            
            _productCatalogManager = IAPProductCatalogManager.GetSharedInstance();
            _productManager = new IAPProductManager();
            _productManager.Init();
            _mockDataCatalog = IAPMockDataCatalog.LoadMockDataCatalogAtPath("Data/TelvelixIAP/mockdatacatalog");
        }
        
        public void AddListener(IIAPServiceListener listener)
        {
            _listeners.Add(listener);
        }
        
        public bool IsInitialized()
        {
            // Only the product manager is checked, so this turns true once Init has created it.
            return _productManager != null;
        }

        #endregion
        #region Listener notifications
        
        public void NotifyPurchaseSuccess(string productID)
        {
            for (int i = 0; i < _listeners.Count; i++)
            {
                _listeners[i].PurchaseSucceeded(productID);
            }
        }
        
        public void NotifyPurchaseFailure (IAPProductData product, IAPPurchaseFailure failure)
        {
            var metadata = GetMetadataForProduct(product);

            for (int i = 0; i < _listeners.Count; i++)
            {
                _listeners[i].PurchaseFailed(metadata, failure);
            }
        }
        
        #endregion

        // -------------------------------------------------
        #region Getters & setters (mostly just passes values from ProductManager)
        
        public int GetCurrencyBalance()
        {
            return _productManager.GetCurrencyBalance();
        }
        
        public List<string> GetUnlockedProducts()
        {
            return _productManager.GetPurchasedProductIDs();
        }
        
        public List<IAPProductMetadata> GetProductMetadata()
        {
            var metadatas = new List<IAPProductMetadata>();
            // Builds a fresh list on every call, one entry per catalog product, each paired with
            // the mock entry for its ID, which is null when the mock catalog has none.
            foreach (var productData in _productCatalogManager.GetProducts())
            {
                metadatas.Add(GetMetadataForProduct(productData));
            }

            return metadatas;
        }
        
        public IAPProductMetadata GetProductMetadataForID(string id)
        {
            // Rebuilds the full metadata list and returns the first entry whose product ID equals
            // id, or null.
            var metadatas = GetProductMetadata();

            for (int i = 0; i < metadatas.Count; i++)
            {
                var metadata = metadatas[i];
                if (metadata.productData.id == id)
                {
                    return metadata;
                }
            }

            return null;
        }

        private IAPProductMetadata GetMetadataForProduct(IAPProductData localProductData)
        {
            var mockDataForProduct = _mockDataCatalog.GetMockDataForProductID(localProductData.id);
            var metadata = new IAPProductMetadata(localProductData, mockDataForProduct);
            return metadata;
        } 
        
        #endregion
        #region Purchasing
        
        public bool CanMakePurchases()
        {
            return IsInitialized() && IsEnabledInSettings();
        }
        
        public bool IsEnabledInSettings()
        {
            // A missing key defaults to 1, so purchases stay enabled unless 0 is stored under this
            // key.
            return PlayerPrefs.GetInt(TELVELIX_IAP_ENABLED_KEY, 1) != 0;
        }
        
        public void PurchaseProduct(string productId)
        {
            // Checks run in a fixed order: settings and initialization, already owned, fake
            // wallet, then coin balance; the first that fails sends one failure to listeners and
            // ends the purchase.
            var productData = _productCatalogManager.GetProductForProductID(productId);

            // stop iap process if it's not allowed
            if (!CanMakePurchases())
            {
                NotifyPurchaseFailure(productData, IAPPurchaseFailure.Unknown); // Don't have a good reason for this failure
                return;
            }
            
            // Stop process in case of product already purchased (except for AppStoreCurrency purchases, where multiple purchases are allowed)
            if (productData.type != IAPProductData.Type.AppStoreCurrency && _productManager.IsProductPurchased(productData))
            {
                NotifyPurchaseFailure(productData, IAPPurchaseFailure.AlreadyPurchased);
                return;
            }


            // "Mock charge" the user, if fake money is set
            if (fakeMoney >= 0 && productData.type != IAPProductData.Type.TelvelixProduct)
            {
                // Only store-priced products are charged here, since Telvelix products are paid in
                // coins below. For example, fakeMoney 5.00 and a price of 0.99 leave 4.01.
                var metadata = GetMetadataForProduct(productData);
                // A price equal to the remaining fake money is allowed and leaves exactly zero.
                if (fakeMoney < metadata.GetLocalizedPrice())
                {
                    NotifyPurchaseFailure(productData, IAPPurchaseFailure.PaymentDeclined);
                    return;
                }

                fakeMoney -= metadata.GetLocalizedPrice();
            }



            // Check if the product is Telvelix currency, appstore currency or a regular (unlockable) product... 
            // and make changes or check constraints depending on which is it
            var playerCurrencyBalance = _productManager.GetCurrencyBalance();
            switch (productData.type)
            {
                case IAPProductData.Type.AppStoreCurrency:
                    // Store-bought currency only adds coins, e.g. a balance of 100 and an amount
                    // of 500 gives 600; nothing is unlocked.
                    _productManager.SetCurrencyBalance(playerCurrencyBalance + productData.iapCurrencyAmount);
                    break;
                case IAPProductData.Type.TelvelixProduct:
                    // verify that there are enough Telvelix coins for the purchase
                    if (playerCurrencyBalance < productData.iapCurrencyPrice)
                    {
                        NotifyPurchaseFailure(productData, IAPPurchaseFailure.PaymentDeclined);
                        return;
                    }
                    // Coins are taken before unlocking: with 100 coins and a price of 80 the
                    // balance becomes 20, while a price of 150 was declined above and changed
                    // nothing.
                    _productManager.SetCurrencyBalance(playerCurrencyBalance - productData.iapCurrencyPrice);
                    UnlockProduct(productId);
                    break;
                default:
                    UnlockProduct(productId);
                    break;
            }
            
            // Reached only when no check returned early, so listeners get exactly one success or
            // one failure per call.
            NotifyPurchaseSuccess(productId);
        }

        public void RestorePurchases()
        {
            // just notify success for all listeners
            for (int i = 0; i < _listeners.Count; i++)
            {
                // Changes no product state; each listener is simply told the restore succeeded.
                _listeners[i].PurchaseRestoreComplete(true);
            }
        }
        
        #endregion
        #region IIAPService passthrough methods (called by SELIAP interface)
        
        public void LockProduct (string productID)
        {
            _productManager.LockProduct(productID);
        }
        
        public void UnlockProduct (string productID)
        {
            _productManager.UnlockProduct(productID);
        }
        
        public void SetCurrencyBalance (int currencyBalance)
        {
            _productManager.SetCurrencyBalance(currencyBalance);
        }

        #endregion
    }
}
