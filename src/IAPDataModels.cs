/*
 * Serializable data classes that hold receipt-validation responses for Android and iOS purchases,
 * plus a store receipt record made of a store name, a transaction id and a payload. Each platform
 * response wraps a message, a success flag, a numeric code and a platform receipt, and the iOS
 * receipt carries an array of in-app purchase entries. The classes have no behavior, and their
 * public fields fit field-based serializers.
 */
using System;

#region Android Reciept
[Serializable]
public class AndroidServerReciept
{
	public string message;
	public AndroidReceipt receipt;
	public bool response;
	public int responseCode;
}
[Serializable]
public class AndroidReceipt
{
	public string packageName;
	public string productId;
	public int purchaseTime;
	public int purchaseState;
	public string purchaseToken;
	public int status;
	public string service;
}
#endregion

#region IOS Reciept
[Serializable]
public class IOSServerReciept
{
	public string message;
	public IosReceipt receipt;
	public bool response;
	public int responseCode;
}
[Serializable]
public class IosReceipt
{
	public string receipt_type;
	public int adam_id;
	public int app_item_id;
	public string bundle_id;
	public string application_version;
	public int download_id;
	public int version_external_identifier;
	public string receipt_creation_date;
	/// <summary>
	/// iOS dates are kept as strings, including the millisecond variants, so any arithmetic on them
	/// needs parsing first.
	/// </summary>
	public string receipt_creation_date_ms;
	public string receipt_creation_date_pst;
	public string request_date;
	public string request_date_ms;
	public string request_date_pst;
	public string original_purchase_date;
	public string original_purchase_date_ms;
	public string original_purchase_date_pst;
	public string original_application_version;
	/// <summary>
	/// One entry per in-app purchase listed in the iOS receipt.
	/// </summary>
	public InApp[] in_app;
}

[Serializable]
public class InApp
{
	public string quantity;
	public string product_id;
	public string transaction_id;
	public string original_transaction_id;
	public string purchase_date;
	public string purchase_date_ms;
	public string purchase_date_pst;
	public string original_purchase_date;
	public string original_purchase_date_ms;
	public string original_purchase_date_pst;
	/// <summary>
	/// Held as a string rather than a bool, so callers compare text.
	/// </summary>
	public string is_trial_period;
}
#endregion


#region Unity Api Model
[Serializable]
public class UnityReceipt
{
	public string Store;
	public string TransactionID;
	public string Payload;
}
#endregion
