using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Client callback to call when <see cref="PendingResult"/> completes.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Callback function invoked once <see cref="PendingResult"/> has populated a valid
        /// <see cref="Result"/> object.
        /// </summary>
        /// <param name="result">The result object for this PendingResult.</param>
        void onResult(R result);
    }
}
