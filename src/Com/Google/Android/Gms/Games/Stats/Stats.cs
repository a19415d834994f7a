namespace Com.Google.Android.Gms.Games.Stats
{

	using GoogleApiClient = Com.Google.Android.Gms.Common.Api.GoogleApiClient;

	/// <summary>
	/// Pass true to drop cached values and fetch from the server; false may return cached data.
	/// Null-check each stat before use, since a failed load returns null values.
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// Loads the X-day player stats. You can retrieve these stats in the
		/// <seealso cref="LoadPlayerStatsResult"/> with <seealso cref="PlayerStats#getPlayerStats()"/>. If the method
		/// returns successfully, the <seealso cref="LoadPlayerStatsResult"/> includes only the non-null player
		/// stats. In cases where the stats could not be retrieved, the result will return all null
		/// stats values. Callers should check the stats values to make sure they are not null before
		/// using them. </summary>
		/// <param name="forceReload"> If true, this call will clear any locally cached stats values and
		/// will force a fetch from the server. If false, this call will instead return cached data. </param>
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
