/*
 * Wraps one Google Mobile Ads interstitial behind a singleton that is created on first use:
 * callers request a load, then show the ad at once or after a delay. Each ad callback from the SDK
 * is logged to analytics through GAUtils and then raised again through this class's own events, so
 * other code subscribes here rather than to the ad object. adsReady tracks whether the latest
 * request has finished loading, and delegateOnCloseAds runs last when an ad closes.
 */
using GoogleMobileAds.Api;
using System;
using System.Threading;

public class AdsUtils
{
    private static AdsUtils singleton; // singleton de cette classe

    public event EventHandler<EventArgs> OnAdLoaded;

    public event EventHandler<EventArgs> OnAdFailedToLoad;

    public event EventHandler<EventArgs> OnAdOpening;

    public event EventHandler<EventArgs> OnAdClosed;

    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public delegate void OnCloseAds();
    /// <summary>
    /// Holds a single callback, so assigning it replaces any earlier one; it runs after the
    /// OnAdClosed subscribers.
    /// </summary>
    public OnCloseAds delegateOnCloseAds;

    InterstitialAd interstitial;

    public bool adsReady = false;

    /// <summary>
    /// The first call creates the instance, and every later call returns that same object.
    /// </summary>
    public static AdsUtils GetInstance()
    {
        //Si la singleton est a null
        if (singleton == null)
        {
            //On la construit
            singleton = new AdsUtils();
        }

        //On revoie la singleton remplie
        return singleton;
    }

    /**
     * Recupere ID de la pub
     */
    private string GetAdUnitId()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        return adUnitId;
    }

    /**
     * Indique si une pub peut etre affichee
     */
    public bool CanShowAds()
    {
        // Returns true whenever GetAdUnitId yields a non-null id.
        bool canShow = GetAdUnitId() != null;
        return canShow;
    }

    /**
     * Demande a chargement d'une pub
     */
    public void RequestInterstitial()
    {
        // Cleared before each load so that adsReady describes only the new ad, until
        // HandleOnAdLoaded sets it again.
        adsReady = false;

        string adUnitId = GetAdUnitId();

        if (adUnitId != null)
        {
            // Initialize an InterstitialAd.
            this.interstitial = new InterstitialAd(adUnitId);
            // Create an empty ad request.
            AdRequest.Builder request = new AdRequest.Builder();
            // adb get-serialno pour chercher les ids des devices
            request.AddTestDevice("SIMULATOR");
            if (Config.DEV_MODE)
            {
                request.AddTestDevice("TEST_DEVICE_ID_1");
                request.AddTestDevice("TEST_DEVICE_ID_2");
                request.AddTestDevice("TEST_DEVICE_ID_3");
            }
            AdRequest adRequest = request.Build();

            // The handlers are attached to each newly created InterstitialAd, so callbacks from
            // this request reach the class events and analytics.
            this.interstitial.OnAdLoaded += HandleOnAdLoaded;

            this.interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;

            this.interstitial.OnAdOpening += HandleOnAdOpening;

            this.interstitial.OnAdClosed += HandleOnAdClosed;

            this.interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

            GAUtils.GetInstance().Event("ad_load");

            // Load the interstitial with the request.
            interstitial.LoadAd(adRequest);
        }
    }

    public void ShowInterstitialAfter(int milliseconds)
    {
        // Declared before it is assigned so the callback can capture the timer and dispose of it;
        // the Infinite period makes the timer fire only once.
        System.Threading.Timer timer = null;
        timer = new System.Threading.Timer((obj) =>
        {
            ShowInterstitial();
            timer.Dispose();
        }, null, milliseconds, System.Threading.Timeout.Infinite);
    }

    public void ShowInterstitial()
    {      
        // Does nothing if no request was made or loading has not finished, so an early call drops
        // that showing.
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }    

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        GAUtils.GetInstance().Event("ad_loaded");
        this.adsReady = true;

        OnAdLoaded?.Invoke(sender, args);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        GAUtils.GetInstance().EventAdFailedToLoad(args.Message);

        OnAdFailedToLoad?.Invoke(sender, args);
    }

    public void HandleOnAdOpening(object sender, EventArgs args)
    {
        GAUtils.GetInstance().Event("ad_opening");
        OnAdOpening?.Invoke(sender, args);
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        GAUtils.GetInstance().Event("ad_closed");
        OnAdClosed?.Invoke(sender, args);
        // Runs only after the analytics event and the OnAdClosed subscribers.
        if (this.delegateOnCloseAds != null)
        {
            this.delegateOnCloseAds();
        }
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        GAUtils.GetInstance().Event("ad_leaving_application");
        OnAdLeavingApplication?.Invoke(sender, args);
    }
}
