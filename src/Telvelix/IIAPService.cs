/*
 * Declares what a store behind the IAP facade must offer: readiness and permission checks, a coin
 * balance that can be read and set, product metadata, the list of unlocked product IDs, locking
 * and unlocking by ID, purchases and restores.
 */
using System.Collections.Generic;

namespace Telvelix
{
    /// <summary>
    /// A store behind the IAP facade: products, unlocks, coins and purchases.
    /// </summary>
    public interface IIAPService
    {
        bool IsInitialized();
        bool IsEnabledInSettings();
        bool CanMakePurchases();
        int GetCurrencyBalance();
        void SetCurrencyBalance(int currencyBalance);
        List<string> GetUnlockedProducts();
        List<IAPProductMetadata> GetProductMetadata();
        IAPProductMetadata GetProductMetadataForID(string id);
        void LockProduct(string productID);
        void UnlockProduct(string productID);
        void PurchaseProduct(string productID);
        void RestorePurchases();
    }
}
