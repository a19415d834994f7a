/*
 * Validate returns nothing, so its outcome reaches OnValidationResponse handlers as a validity
 * flag, the purchased product, an info message and a validation state string.
 */
using UnityEngine.Purchasing;


namespace PriraRen.Skeleton
{
    public delegate void ReceiptValidationResponseDelegate( bool   a_isValid, 
                                                            Product a_purchasedProduct, 
                                                            string  a_infoMsg,
                                                            string a_receiptValidationState);

	public interface IReceiptValidator 
    {        
		event ReceiptValidationResponseDelegate OnValidationResponse;
		void Validate( PurchaseEventArgs a_args );	

	}

}
