// Stand-in for the Google Mobile Ads SDK: no ad network is reachable here, so every load fails
// with an AdFailedToLoadEventArgs, and showing or hiding is only logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public void LoadAd() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Banner: no ad network" });
        public void Show() => Debug.Log("Google Mobile Ads: banner shown");
        public void Hide() => Debug.Log("Google Mobile Ads: banner hidden");
    }

    public class InterstitialAd
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public void LoadAd() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Interstitial: no ad network" });
        public bool IsLoaded() => false;
        public void Show() => Debug.Log("Google Mobile Ads: interstitial shown");
    }
}
