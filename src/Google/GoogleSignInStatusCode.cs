namespace Google
{
    /// <summary>
    /// Google status codes represent failures which can be encountered when attempting to connect and load google servie API
    /// </summary>
    public enum GoogleSignInStatusCode
    {
        // Note: we separated this with -1 to work with java status code that starts with 0.

        ///<Summary>
        /// Description: Sign in was successful because no user interaction was required.
        //</Summary>
        SuccessCached = -1,

        ///<Summary>
        /// Description: Sign in was successful.
        //</Summary>
        Success = 0,

        ///<Summary>
        /// Description: Error which indicates that this API wasn't connected (didn't invoke connect) when accessing a restricted API (i.e. GamesMetadata.LoadGames())
        //</Summary>
        ApiNotConnected = 1,
        
        ///<Summary>
        /// Description: Sign in attempt was explicitly canceled by the user.
        //</Summary>
        Canceled = 2,
        
        ///<Summary>
        /// Description: The internal task running the connect method was interrupted while being executed.
        //</Summary>
        Interrupted = 3,
        
        ///<Summary>
        /// Description: Serviceconnection to the service could not be estabilished because an invalid account were used.
        //</Summary>
        InvalidAccount = 4,
        
        ///<Summary>
        /// Description: Serviceconnection to the service could not be estabilished because the connection timedout.
        //</Summary>
        Timeout = 5,

        ///<Summary>
        /// Description: Serviceconnection to the service could not be estabilished because the client isn't yet set up correctly (missing resources or configuration).
        //</Summary>
        DeveloperError = 6,

        ///<Summary>
        /// Description: Serviceconnection to the service could not be estabilished because the a internal error has occured.
        //</Summary>
        InternalError = 7,

        ///<Summary>
        /// Description: Serviceconnection to the service could not be estabilished because we failed to connect to dependent API(s).
        //</Summary>
        NetworkError = 8,
        
        ///<Summary>
        /// Description: General error occurred
        //</Summary>
        Error = 9,
    }
}
