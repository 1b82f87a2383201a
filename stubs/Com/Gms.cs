// Stand-in for the Google Play services (com.google.android.gms) types that the game's vendored
// Com.Google.Android.Gms interfaces refer to but do not define: a plain stand-in for running the
// game here. Nothing in the game calls into them; they only have to exist.

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    /// <summary>A result still to come. Unconstrained: the game's Result interface is in the other assembly.</summary>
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
