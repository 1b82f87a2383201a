// Stand-in for the Google Mobile Ads types that the game's vendored GoogleMobileAds interfaces
// use (namespace GoogleMobileAds.Api): a plain stand-in for running the game here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
