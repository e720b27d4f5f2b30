namespace Telvelix
{
    /// <summary>
    /// Hears how purchases and restores went.
    /// </summary>
    public interface IIAPServiceListener
    {
        void PurchaseSucceeded(string productID);
        void PurchaseFailed(IAPProductMetadata product, IAPPurchaseFailure reason);
        void PurchaseRestoreComplete(bool success);
    }
}
