using Com.Google.Android.Gms.Common.Api;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// API for accessing player stats.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        ///     <p>Retrieves the Player stats for the signed in account. If the forceReload
        /// option is set to <code>True</code>, the data will be loaded directly from the
        /// game server. Otherwise, cached player stats will be returned.</p>
        /// </summary>
        /// <param name="sourceGoogleApiClient">The API client to attach the result to.</param>
        /// <param name="forceReload"> If True, this method should
        /// fetch the player stats from the server. false Otherwise.</param>
        /// <returns>
        /// A PendingResult which returns the
        /// player stats. Player stats cannot be null if STATUS is SUCCESS; it may be
        /// null if STATUS is an error.
        /// </returns>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient sourceGoogleApiClient, bool forceReload);
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Result delivered when player stats have been loaded.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult
        : Result
    {
        /// <summary>
        /// As loadPlayerStats states, this may be null when the result status is an error. Check
        /// getStatus() before reading the stats.
        /// </summary>
        PlayerStats getPlayerStats();
    }
}
