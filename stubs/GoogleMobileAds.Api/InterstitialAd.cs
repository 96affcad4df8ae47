// Stand-in for the Google Mobile Ads service (not rebuilt): an InterstitialAd loads at once
// (OnAdLoaded); Show raises OnAdOpening then OnAdClosed; each step prints `[ads] ...`.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        /// <summary>
        /// Here the load happens at once and never fails, so OnAdFailedToLoad is never raised.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] interstitial loaded " + adUnitId);
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        /// <summary>
        /// Here the ad closes within this call, whereas a real ad closes when the user dismisses
        /// it.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ads] interstitial opening");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Console.WriteLine("[ads] interstitial closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
