// Stand-in for the Google Mobile Ads plug-in: no network. A request loads at once; a shown
// interstitial prints a line and is closed straight away.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        public readonly List<string> TestDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public AdRequest Build() { return request; }
        }
    }

    public class BannerView
    {
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public bool Loaded { get; private set; }
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { Loaded = true; }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        readonly string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Interstitial " + adUnitId + " shown and closed");
            // In this stub AdClosed fires inside Show, before it returns; the real plug-in raises
            // it only when the user dismisses the full-screen advert.
            if (AdClosed != null) AdClosed(this, EventArgs.Empty);
        }
    }
}
