using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// A generic interface which describes objects which can supply status from an API invokation or action.
    /// </summary>
    public interface Result
    {
        /**
     * Returns the status of the request that produced this {@link com.google.android.gms.common.api.Result}.
     *
     * @return The {@link com.google.android.gms.common.api.Status} of the operation that produced this result.
     */
        Status getStatus();
    }
}
