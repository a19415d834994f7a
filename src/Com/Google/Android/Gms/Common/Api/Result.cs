namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Provides access to the result of a transaction.
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// Gets the status associated with this operation. 
		/// </summary>
		Status getStatus();
	}
}
