// Stand-in for the Google Play services (Com.Google.Android.Gms) types that the interfaces under
// src/Com/Google/Android/Gms/ name and do not declare; nothing calls them
// (SDK stand-in; not Google's code).
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
