namespace Com.Google.Android.Gms.Common.Api
{

	/// <summary>
	/// R must implement Result, so onResult can always read getStatus.
	/// </summary>
	public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		/// Called when the <seealso cref="Result"/> is ready. </summary>
		void onResult(R arg_Result_1);
	}
}
