/*
 * RequestProductDefinitions returns nothing; the product array arrives through
 * OnProductDefinitionsReceived, so handlers attach to that event.
 */
using UnityEngine.Purchasing;


namespace PriraRen.Skeleton
{
    public delegate void ProductDefinitionDelegate( DefinedProduct[] a_definedProducts );

	public interface IProductDefinitionProvider 
    {        
		event ProductDefinitionDelegate OnProductDefinitionsReceived;
		void RequestProductDefinitions();	

	}
}
