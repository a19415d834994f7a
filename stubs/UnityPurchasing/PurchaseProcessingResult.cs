// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseProcessingResult: whether the game has
// finished with a purchase.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete
    }
}
