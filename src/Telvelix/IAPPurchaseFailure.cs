/*
 * Reasons a purchase fails: unknown, already purchased, or payment declined.
 */
namespace Telvelix
{
    public enum IAPPurchaseFailure
    {
        Unknown,
        AlreadyPurchased,
        PaymentDeclined
    }
}
