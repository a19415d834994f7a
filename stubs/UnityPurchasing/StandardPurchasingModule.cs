// Stand-in for Unity IAP's UnityEngine.Purchasing.StandardPurchasingModule: the module of the
// platform stores; here it brings the unpaid stand-in store (StoreStandIn).
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return s_instance;
        }
    }
}
