// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseEventArgs: the purchase handed to
// IStoreListener.ProcessPurchase.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product a_purchasedProduct)
        {
            purchasedProduct = a_purchasedProduct;
        }
    }
}
