// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductDefinition: a product's id, as the game
// declares it.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }

        internal ProductDefinition(string a_id)
        {
            id = a_id;
        }
    }
}
