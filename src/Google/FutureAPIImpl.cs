namespace Google
{
    /// <summary>
    /// This generic API returns the result of a pending operation.
    /// </summary>
    /// <typeparam name="T">A generic type of data.</typeparam>
    internal interface FutureAPIImpl<T>
    {
        /// <summary>
        /// Gets a value indicating whether the result is pending.
        /// </summary>
        /// <value><c>true</c> if the result is pending; otherwise, <c>false</c>.</value>
        bool Pending { get; }

        /// <summary>
        /// Gets a status code.
        /// </summary>
        /// <value>A status code.</value>
        GoogleSignInStatusCode Status { get; }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        T Result { get; }
    }
}
