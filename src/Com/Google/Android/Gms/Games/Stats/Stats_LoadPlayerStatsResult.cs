namespace Com.Google.Android.Gms.Games.Stats
{

	using Result = Com.Google.Android.Gms.Common.Api.Result;

	/// <summary>
	/// Check getStatus first; getPlayerStats is null unless the status is OK.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Result
	{
		/// <returns> The <seealso cref="PlayerStats"/> object associated with this result, or null if the status
		///         code is not <seealso cref="GamesStatusCodes#STATUS_OK"/>. </returns>
		PlayerStats getPlayerStats();
	}
}
