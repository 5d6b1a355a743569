namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Arguments passed in a failed to load ad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// The message describing why an ad failed to load.
        /// </summary>
        public string Message { get; set; }
    }
}
