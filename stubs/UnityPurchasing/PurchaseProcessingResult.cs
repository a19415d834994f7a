// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseProcessingResult: whether the game has
// finished with a purchase or still works on it.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}
