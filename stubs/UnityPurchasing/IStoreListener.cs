// Stand-in for Unity IAP's UnityEngine.Purchasing.IStoreListener: the game's side of the store,
// told when the store starts and how each purchase ends.
namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController a_controller, IExtensionProvider a_extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs a_args);
        void OnPurchaseFailed(Product a_product, PurchaseFailureReason a_reason);
    }
}
