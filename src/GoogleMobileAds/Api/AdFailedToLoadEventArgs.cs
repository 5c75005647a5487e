using System;

namespace GoogleMobileAds.Api
{
    // Provides the error message generated while attempting to load an ad.
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        /// <summary>
        /// Message stays null until a caller sets it.
        /// </summary>
        public AdFailedToLoadEventArgs()
        {

        }
        /// Returns the error message associated with an ad request.
        public string Message { get; set; }
    }
}
