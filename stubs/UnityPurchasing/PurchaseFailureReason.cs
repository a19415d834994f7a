// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseFailureReason: why a purchase failed.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }
}
