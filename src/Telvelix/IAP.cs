using System;
using System.Collections.Generic;

namespace Telvelix
{
    /// <summary>
    /// Telvelix IAP class.
    /// </summary>
    /// <remarks>
    /// Contains methods that work independent of platform (such as locking/unlocking products).
    /// Fires all the events where listeners are warned that a initialization succeeded/failed or purchase succeeded/failed,
    /// independent of platform.
    /// </remarks>
    public static class IAP
    {
        /// <summary>
        /// A single service shared by every caller, set by Init or SetService.
        /// </summary>
        private static IIAPService _iapService = null;

        /// <summary>
        /// Initializes the service with the specified iapService.
        /// </summary>
        /// <param name="iapService">IAP service to use.</param>
        /// <remarks>
        /// If no iapService provided, initializes with the mock service for editor testing
        /// </remarks>
        public static void Init(IIAPService iapService)
        {
            // A second Init is ignored with a warning, and the first service is kept.
            if (_iapService != null)
            {
                UnityEngine.Debug.LogWarning("IAP already initialized");
                return;
            }

            if (iapService == null)
            {
                // Null selects the mock service, which is stored here but not initialised.
                iapService = new IAPMockService();
            }
                
            _iapService = iapService;
        }

        // to use when not using TelvelixIAP from global object as done
        public static void SetService(IIAPService iapService)
        {
            // Replaces the service unconditionally. Unlike Init, it gives no warning when a
            // service is already set and no mock fallback for null.
            _iapService = iapService;
        }
        
        /// <summary>
        /// Locks a product.
        /// </summary>
        /// <param name="productID">Unique Product ID.</param>
        public static void LockProduct(string productID)
        {
            VerifyService();
            _iapService.LockProduct(productID);
        }

        /// <summary>
        /// Unlocks a product.
        /// </summary>
        /// <param name="productID">Unique Product ID.</param>
        public static void UnlockProduct(string productID)
        {
            VerifyService();
            _iapService.UnlockProduct(productID);
        }

        /// <summary>
        /// Sets the currency balance for telvelix products.
        /// </summary>
        /// <param name="currencyBalance">The updated balance of telvelix coins.</param>
        /// <remarks>
        /// Telvelix products have their own custom currency, as offered by the IAPService. This method allows
        /// you to set the balance for that currency.
        /// </remarks>
        public static void SetCurrencyBalance(int currencyBalance)
        {
            _iapService.SetCurrencyBalance(currencyBalance);
        }
        
        /// <summary>
        /// Purchases a product.
        /// </summary>
        /// <param name="productID">Unique Product ID.</param>
        public static void PurchaseProduct(string productID)
        {
            VerifyService();
            _iapService.PurchaseProduct(productID);
        }

        /// <summary>
        /// Restores purchases (or loads them from the local cache).
        /// </summary>
        public static void RestorePurchases()
        {
            VerifyService();
            _iapService.RestorePurchases();
        }

        /// <summary>
        /// Gets the unlocked products.
        /// </summary>
        /// <returns>The Unlocked Product Ids.</returns>
        public static List<string> GetUnlockedProducts()
        {
            VerifyService();
            return _iapService.GetUnlockedProducts();
        }

        /// <summary>
        /// Gets the product metadata.
        /// </summary>
        /// <returns>The product metadatas.</returns>
        public static List<IAPProductMetadata> GetProductMetadata()
        {
            VerifyService();
            return _iapService.GetProductMetadata();
        }

        /// <summary>
        /// Get product metadata for the specific productId
        /// </summary>
        /// <param name="id">Unique Product ID.</param>
        /// <returns>product metadata</returns>
        public static IAPProductMetadata GetProductMetaDataForID(string id)
        {
            VerifyService();
            return _iapService.GetProductMetadataForID(id);
        }
        
        /// <summary>
        /// Gets the Telvelix coins balance for the session.
        /// </summary>
        /// <returns>The currency balance.</returns>
        public static int GetCurrencyBalance()
        {
            return _iapService.GetCurrencyBalance();
        }

        /// <summary>
        /// Whether or not the TelvelixIap has been initialized.
        /// </summary>
        /// <returns><c>true</c>, if initialized ok, <c>false</c> otherwise.</returns>
        public static bool IsServiceInitialized()
        {
            VerifyService();
            // Having a service is not the same as being initialized, so after the null check this
            // asks the service itself.
            return _iapService.IsInitialized();
        }

        /// <summary>
        /// Whether or not the user has made their iap purchases enabled in settings
        /// </summary>
        /// <returns></returns>
        public static bool IsEnabledInSettings()
        {
            VerifyService();
            return _iapService.IsEnabledInSettings();
        }

        /// <summary>
        /// Whether or not the user is allowed to make purchases (based on initialization status and options allowed)
        /// </summary>
        /// <returns></returns>
        public static bool CanMakePurchases()
        {
            VerifyService();
            return _iapService.CanMakePurchases();
        }

        /// <summary>
        /// Verifies that the service has been initialized.
        /// </summary>
        private static void VerifyService()
        {
            // Every guarded method throws here, rather than returning a default, until Init or
            // SetService has run.
            if (_iapService == null)
            {
                throw new Exception("IAP not initialized");
            }
        }
    }
}
