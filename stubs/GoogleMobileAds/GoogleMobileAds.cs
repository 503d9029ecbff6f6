// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad service; a request loads at once,
// showing prints what is shown and raises the opened and closed events.
using System;
using UnityEngine;

// Loads never fail and no ad leaves the app here, so some events are subscribed to but never raised.
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
    /// <summary>The SDK entry point; nothing to start here.</summary>
    public class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>What an ad is asked for with; the stand-in loads any request the same way.</summary>
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }

            public Builder AddExtra(string key, string value) { return this; }

            public AdRequest Build() { return new AdRequest(); }
        }
    }

    /// <summary>A banner at the top or bottom of the screen; it shows once loaded, like the SDK's.</summary>
    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;
        bool visible;
        bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            Show();
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (destroyed || visible) return;
            visible = true;
            Host.Print("[ad] banner shown (" + adUnitId + ", " + position + ")");
        }

        public void Hide()
        {
            if (!visible) return;
            visible = false;
            Host.Print("[ad] banner hidden (" + adUnitId + ")");
        }

        public void Destroy()
        {
            Hide();
            destroyed = true;
        }
    }

    /// <summary>What the full-screen ads share: a load that succeeds at once, shown once per load.</summary>
    public abstract class FullScreenAd
    {
        protected string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Uses up the loaded ad: prints it and raises opened; false when none is loaded.</summary>
        protected bool Open(string kind)
        {
            if (!loaded) return false;
            loaded = false;
            Host.Print("[ad] " + kind + " shown (" + adUnitId + ")");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected void Unload()
        {
            loaded = false;
        }
    }

    /// <summary>A full-screen ad: opened then closed at once.</summary>
    public class InterstitialAd : FullScreenAd
    {
        bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (!destroyed) Load();
        }

        public void Show()
        {
            if (Open("interstitial")) Close();
        }

        public void Destroy()
        {
            Unload();
            destroyed = true;
        }
    }

    /// <summary>The SDK's single rewarded-video instance: a shown video plays to its end and rewards.</summary>
    public class RewardBasedVideoAd : FullScreenAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Open("rewarded video")) return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }
    }
}
