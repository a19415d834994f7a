namespace Com.Google.Android.Gms.Games.Stats
{

	/// <summary>
	/// Every getter uses -1 for a stat not calculated, so check for it before averaging or
	/// comparing. For the 0 to 1 values, anything below 0 means missing. Spend is in USD micros:
	/// 1,000,000 micros are one dollar, so 2500000 means 2.50 USD.
	/// </summary>
	public interface PlayerStats
	{

		/// <summary>
		/// Returns the average number of minutes played per day in the past 28 days.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		float getAverageSessionLength();

		/// <summary>
		/// Returns the player's current churn probability, ranging from 0 to 1.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		float getChurnProbability();

		/// <summary>
		/// Returns the number of days since the player last played the game.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		int getDaysSinceLastPlayed();

		/// <summary>
		/// Returns the player's total number of purchases.
		/// <para> This only counts the number of in-app purchases (IAP) done in the Google Play Games
		/// enabled game. Purchases done outside of Google Play Games, or before the player enabled
		/// Google Play Games for the game will not be counted.
		/// </para>
		/// <para> Returns -1 if the stat was not calculated.
		/// </para>
		/// </summary>
		int getNumberOfPurchases();

		/// <summary>
		/// Returns the total number of sessions for the player in the last 28 days.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		int getNumberOfSessions();

		/// <summary>
		/// Returns the average number of sessions the player has per day in the past 28 days.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		float getSessionPercentile();

		/// <summary>
		/// Returns the player's spend percentile from 0 to 1 compared to other players.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		float getSpendPercentile();

		/// <summary>
		/// Returns the player's spend probability ranging from 0 to 1.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		float getSpendProbability();

		/// <summary>
		/// Returns the player's high spender probability.
		/// <para> Returns -1 if the stat was not calculated. </para>
		/// </summary>
		float getHighSpenderProbability();

		/// <summary>
		/// Returns the player's predicted expenditure for the next 28 days, in USD micros.
		/// <para> Returns -1 (USD micros) if the stat was not calculated.
		/// </para>
		/// </summary>
		float getTotalSpendNext28Days();
	}
}
