// Stand-in for Unity IAP's UnityEngine.Purchasing.StandardPurchasingModule: the module of the
// platform stores; here it brings the unpaid stand-in store (StoreStandIn).
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}
