// Stand-in for Google Play Games' Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject:
// the Java-side result of loading player stats. The game names the type only.
namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
