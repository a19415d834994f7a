// Stand-in for the platform store behind Unity IAP (Google Play, App Store). It answers unpaid:
// every purchase fails with PaymentDeclined, on the next frame. Only a test's own call to
// Stub_PayNextPurchaseForTest makes the next purchase go through.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StoreStandIn : IStoreController, IExtensionProvider
    {
        private static bool s_payNextPurchase;

        private readonly IStoreListener m_listener;

        public ProductCollection products { get; private set; }

        internal StoreStandIn(IStoreListener a_listener, List<ProductDefinition> a_definitions)
        {
            m_listener = a_listener;
            products = new ProductCollection(a_definitions.ConvertAll(temp_definition => new Product(temp_definition)).ToArray());
        }

        /// <summary>
        /// Test-only: the next purchase is paid and handed to ProcessPurchase with a receipt.
        /// Nothing in the game or the host may call this.
        /// </summary>
        public static void Stub_PayNextPurchaseForTest()
        {
            s_payNextPurchase = true;
        }

        public void InitiatePurchase(Product a_product)
        {
            bool temp_paid = s_payNextPurchase;
            s_payNextPurchase = false;
            Engine.RunNextFrame(delegate
            {
                if (!temp_paid)
                {
                    m_listener.OnPurchaseFailed(a_product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    a_product.hasReceipt = true;
                    m_listener.ProcessPurchase(new PurchaseEventArgs(a_product));
                }
            });
        }
    }
}
