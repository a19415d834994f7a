// Stand-in for Unity IAP's UnityEngine.Purchasing.UnityPurchasing: starts the store. The listener
// hears OnInitialized on the next frame, with the stand-in store (StoreStandIn).
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener a_listener, ConfigurationBuilder a_builder)
        {
            StoreStandIn temp_store = new StoreStandIn(a_listener, a_builder.m_products);
            Engine.RunNextFrame(delegate
            {
                a_listener.OnInitialized(temp_store, temp_store);
            });
        }
    }
}
