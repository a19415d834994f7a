// Stand-in for Unity IAP's UnityEngine.Purchasing.InitializationFailureReason: why the store could
// not start.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }
}
