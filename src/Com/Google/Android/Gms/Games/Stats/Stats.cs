/*
 * Interfaces for per-player statistics. PlayerStats exposes float and integer getters.
 * Stats.loadPlayerStats takes a GoogleApiClient and a flag and returns a PendingResult of
 * Stats_LoadPlayerStatsResultObject. Stats_LoadPlayerStatsResult is a Result that carries the
 * PlayerStats.
 */
using System;

namespace Com.Google.Android.Gms.Games.Stats
{
    using Com.Google.Android.Gms.Common.Api;

    public interface PlayerStats
    {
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

    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
