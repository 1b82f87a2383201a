namespace Google
{
    /// <summary>
    /// Interface that exposes APIs required to interact with Google services (e.g. `logging in`, `login for access token`, `login with federated backend services`).
    /// </summary>
    internal interface ISignInImpl
    {
        /// <summary> Signs in. </summary>
        /// <returns>A <see cref="Future{GoogleSignInUser}"/> object which can perform operations/actions at the resultants.</returns>
        Future<GoogleSignInUser> SignIn();

        /// <summary> Signs in silently. </summary>
        /// <returns>A <see cref="Future{GoogleSignInUser}"/> object which can perform operations/actions at the resultants.</returns>
        Future<GoogleSignInUser> SignInSilently();

        /// <summary>Set whether the underlying wrapped api logs verbosily.</summary>
        /// <param name="flag">A <see cref="bool"/> value. A value of <c>true</c> will enable api logs, otherwise, it will be <c>false</c>.</param>
        void EnableDebugLogging(bool flag);

        /// <summary> Sign out from Google Identity provider.</summary>
        void SignOut();

        /// <summary> Disconnect from Google Identity provider.</summary>
        void Disconnect();
    }

}
