using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// <p> Represents the player-specific game statistics for a given player.
    /// </summary>
    public interface PlayerStats
    {
        /// <summary>
        /// Returns the average length of all of the player's sessions in seconds.
        /// </summary>
        float getAverageSessionLength();

        /// <summary>
        /// Returns the probability from 0.0 to 1.0 of the player not playing for 30 days.
        /// </summary>
        float getChurnProbability();

        /// <summary>
        /// Returns the number of days since the last session.
        /// </summary>
        int getDaysSinceLastPlayed();

        ///<summary>
        /// Returns the number of total In-app Purchases that the player has made.
        /// </summary>
        int getNumberOfPurchases();

        ///<summary>
        ///Returns the total number of sessions that the player has initiated.
        /// </summary>
        int getNumberOfSessions();

        ///<summary>
        /// Returns the session percentile of the player versus all players.
        /// </summary>
        float getSessionPercentile();

        ///<summary>
        /// Returns the spend percentile of the player.
        /// </summary>
        float getSpendPercentile();

        ///<summary>
        /// Returns the probability from 0.0 to 1.0 that the player will spend any amount of money in the next 28 days.
        /// </summary>
        float getSpendProbability();

        ///<summary>
        /// Returns the probability from 0.0 to 1.0 of the player being a ``high-spender'' (as defined by Google).
        /// </summary>
        float getHighSpenderProbability();

        ///<summary>
        /// Returns a prediction of the total amount of money the player will spend in the next 28 days.
        /// </summary>
        float getTotalSpendNext28Days();
    }
}
