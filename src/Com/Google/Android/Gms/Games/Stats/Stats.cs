using System;

namespace Com.Google.Android.Gms.Games.Stats
{
    using Com.Google.Android.Gms.Common.Api;

    public interface PlayerStats
    {
        /// <summary>
        /// Single and Int32 are the System names for float and int.
        /// </summary>
        Single getAverageSessionLength();

        Single getChurnProbability();

        Int32 getDaysSinceLastPlayed();

        Int32 getNumberOfPurchases();

        Int32 getNumberOfSessions();

        Single getSessionPercentile();

        Single getSpendPercentile();

        Single getSpendProbability();

        Single getHighSpenderProbability();

        Single getTotalSpendNext28Days();
    }

    public interface Stats
    {
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, Boolean arg_bool_2);
    }

    /// <summary>
    /// This extends Result, so a loaded stats result also reports its status.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
