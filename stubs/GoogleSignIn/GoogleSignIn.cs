// Stand-in for the Google Sign-In plugin (namespace Google): a plain stand-in for running the
// game here. Signing in always picks the device's one account, the Play Games local player,
// and its id token comes from GooglePlayGames.PlayGamesPlatform. The status code enum of the
// real plugin lives in the game's own sources (src/Google), so this stand-in has its own
// GoogleSignIn.SignInStatus under another name.
using System;
using System.Threading.Tasks;
using GooglePlayGames;

namespace Google
{
    public class GoogleSignInConfiguration
    {
        public bool RequestEmail { get; set; }

        public string WebClientId { get; set; }

        public bool RequestIdToken { get; set; }
    }

    public class GoogleSignInUser
    {
        public string IdToken { get; set; }
    }

    /// <summary>The state of a sign-in operation that may still be running (src only names the type).</summary>
    public class Future<T>
    {
    }

    public class GoogleSignIn
    {
        private static GoogleSignIn defaultInstance = new GoogleSignIn();

        private readonly object gate = new object();
        private bool signedIn;

        /// <summary>Why a sign-in failed (the game's own GoogleSignInStatusCode has the same names).</summary>
        public enum SignInStatus
        {
            Success = 0,
            SignInRequired = 4,
            DeveloperError = 6,
        }

        public class SignInException : Exception
        {
            public SignInException(SignInStatus status, string message)
                : base(message)
            {
                Status = status;
            }

            public SignInStatus Status { get; }
        }

        public static GoogleSignInConfiguration Configuration { get; set; }

        internal static void Reset() => defaultInstance = new GoogleSignIn();

        public static GoogleSignIn DefaultInstance
        {
            get { return defaultInstance; }
        }

        /// <summary>Signs the device's account in. An id token needs a web client id, as with the real service.</summary>
        public Task<GoogleSignInUser> SignIn()
        {
            GoogleSignInConfiguration config = Configuration ?? new GoogleSignInConfiguration();
            if (config.RequestIdToken && string.IsNullOrEmpty(config.WebClientId))
            {
                return Task.FromException<GoogleSignInUser>(
                    new SignInException(SignInStatus.DeveloperError, "Requires a non-empty serverClientId"));
            }
            lock (gate)
            {
                signedIn = true;
            }
            return Task.FromResult(CurrentUser(config));
        }

        /// <summary>Succeeds only while an earlier SignIn has not been signed out.</summary>
        public Task<GoogleSignInUser> SignInSilently()
        {
            lock (gate)
            {
                if (!signedIn)
                {
                    return Task.FromException<GoogleSignInUser>(
                        new SignInException(SignInStatus.SignInRequired, "Sign in required"));
                }
            }
            return Task.FromResult(CurrentUser(Configuration ?? new GoogleSignInConfiguration()));
        }

        public void SignOut()
        {
            lock (gate)
            {
                signedIn = false;
            }
        }

        private static GoogleSignInUser CurrentUser(GoogleSignInConfiguration config)
        {
            return new GoogleSignInUser
            {
                IdToken = config.RequestIdToken ? PlayGamesPlatform.Instance.GetIdToken() : null,
            };
        }
    }
}
