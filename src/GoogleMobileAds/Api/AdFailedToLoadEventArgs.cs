/*
 * EventArgs subclass holding one settable Message string.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public String Message { get; set; }
    }
}
