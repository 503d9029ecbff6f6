/*
 * Wraps the Google Mobile Ads plugin in static calls for one banner, one interstitial and the
 * plugin's shared rewarded-video instance. All state lives in static fields, so any script can
 * call these methods without a reference. Each Request method first runs Initialize, which starts
 * the SDK once and reloads the stored consent choice, then builds or reuses an ad object, wires
 * its events and loads it with createAdRequest. Load and close callbacks set the static flags that
 * the Show and Is methods read, and reward callbacks notify every active RewardAdListener. Start
 * must run before rewarded videos can be requested, because it fetches the rewarded-video
 * instance.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobController : MonoBehaviour
{
    /// <summary>
    /// Starts true, so the first ShowFullscreen call goes to CreateFullscreen and requests an ad.
    /// It turns false when an interstitial is requested or loads, and true again when
    /// ShowFullscreen uses it or DisposeInterstitial runs.
    /// </summary>
    private static bool hasShownTheCurrentlyLoadedInterstitial = true;

    /// <summary>
    /// Counts interstitial requests inside the current throttle window. CreateFullscreen stops
    /// requesting at 5 and resets the count after 180 seconds without a request.
    /// </summary>
    static int numOfTimesFullscreenIsLoaded = 0;
    static string outputMessage = string.Empty;
    /// <summary>
    /// Holds "1" or "0". createAdRequest adds the npa extra only while it is "1", which is both the
    /// starting value and the result of the default stored consent.
    /// </summary>
    private static string npa = "1";

    /// <summary>
    /// Set on load and cleared on close, but the readiness checks ask the plugin directly instead
    /// of reading this flag.
    /// </summary>
    private static bool isRewardVideoLoaded = false;
    private static bool isRewardVideoShown = false;
    /// <summary>
    /// Time.time of the last interstitial request. A value of 0 means no request since startup or
    /// since the last DisposeInterstitial, and it lets CreateFullscreen request whatever the count
    /// is.
    /// </summary>
    private static float lastInterstitialTimestamp = 0;
    public static bool isInitialized = false;
    /// <summary>
    /// Time.time of the last banner request, shared by both banner positions to allow at most one
    /// re-request per 60 seconds while a banner is still loading.
    /// </summary>
    private static float lastBannerTimestamp = 0;
    
    private static BannerView bannerView;
    private static InterstitialAd interstitial;
    /// <summary>
    /// Set by ShowInterstitial just before Show and cleared by HandleInterstitialClosed.
    /// </summary>
    public static bool isInterstitialOpen = false;
    /// <summary>
    /// False from the start of each RequestBanner until HandleAdLoaded fires for the new view.
    /// </summary>
    public static bool isBannerLoaded = false;
    
    /// <summary>
    /// Assigned in Start from the plugin's shared instance. Until then it is null and IsRewardReady
    /// returns false.
    /// </summary>
    static RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Records that the app asked for a banner. HideBannerAd does nothing unless it is true.
    /// </summary>
    public static bool isBannerSetToVisibleByApp = false;
    public static bool isRewardVideoCompleted = false;
    
    //the GDPR consets is definded by Google with "npa" ( non-personal ads) or "pa" (personalized ad)
    public static void SetConsent(string consent)
    {
        // Only the exact string "npa" selects non-personalized ads. Any other value, including
        // null, sets "0".
        if (consent == "npa")
        {
            npa = "1";
        }
        else
        {
            //consent pa (personalized ad)
            npa = "0";
        }

    }

    /// <summary>
    /// Can be called repeatedly. The SDK starts only on the first successful call, and every call
    /// reloads consent from PlayerPrefs, so each Request method that calls it sends the latest
    /// stored choice.
    /// </summary>
    public static void Initialize()
    {
        string appId = FPAdSettings.AdMobAndroidAppId;
        try
        {
            if (!isInitialized)
            {
                GoogleMobileAds.Api.MobileAds.Initialize(appId);
            }
            // Reached only when the SDK call did not throw, so a failed start is retried on the
            // next call.
            isInitialized = true;
        }
        catch (Exception ex)
        {
            Debug.Log("AdMobController ERROR in Initialize() " + ex.ToString());
        }

        // With no stored value, the default "npa" makes npa "1".
        SetConsent(PlayerPrefs.GetString("GDPR_npa", "npa"));
    }

    // Use this for initialization
    void Start()
    {
        print("AdMobController Started");
        // Keeps this object when scenes change. The ad state itself is static and does not depend
        // on this object.
        DontDestroyOnLoad(gameObject);

        // Must run before RequestRewardBasedVideo; before that, the event wiring there throws on
        // the null field, the catch swallows the exception and no video loads.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
    }

    public void Awake()
    {
    }

    /// <summary>
    /// The banner is disposed first so it is hidden through HideBannerAd before its view is
    /// destroyed. The rewarded step only marks the video as shown, because the shared instance is
    /// kept.
    /// </summary>
    public static void DisposeAllAds()
    {
        AdMobController.DisposeBannerAd();
        AdMobController.DisposeRewardBasedVideo();
        AdMobController.DisposeInterstitial();
    }

   public static void DisposeInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = null;
        // Together with the zeroed timestamp below, this makes the next CreateFullscreen request a
        // new ad at once, regardless of the count.
        hasShownTheCurrentlyLoadedInterstitial = true;
        lastInterstitialTimestamp = 0;
    }

    public static void DisposeBannerAd()
    {
        // Runs while isBannerSetToVisibleByApp may still be true, so a banner the app showed is
        // hidden before its view is destroyed; it also initializes the SDK if needed.
        HideBannerAd();
        isBannerLoaded = false;
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = null;
    }

    public static void ShowBannerAd()
    {
        // Set before the load check, so a banner that is still loading is also recorded as wanted
        // by the app.
        isBannerSetToVisibleByApp = true;

        try
        {
            Debug.Log("AdMobController::ShowBannerAd isBannerLoaded=" + isBannerLoaded);
            if (isBannerLoaded)
            {
                ShowBannerView();
            }
            else //not loaded yet
            {
                // Throttles re-requests while a banner loads. After a request at Time.time 10, a
                // call at 40 (30 seconds later) returns here, while a call at 75 (65 seconds
                // later) requests again. A null view or a zero timestamp always allows the
                // request.
                if ((bannerView != null) && (lastBannerTimestamp != 0) && (Time.time - lastBannerTimestamp < 60))
                {
                    return;
                }

                lastBannerTimestamp = Time.time;

                // Requests a bottom banner. HandleAdLoaded then sets isBannerLoaded, and the next
                // call takes the ShowBannerView branch.
                RequestBanner(false);
            }
            Debug.Log("AdMobController::ShowBannerAd END");
        }
        catch (Exception ex)
        {
        }

    }

    /// <summary>
    /// Same flow as ShowBannerAd and shares its view, flags and 60-second throttle, so a pending
    /// bottom request blocks a top one. An already loaded banner is shown at the position it was
    /// created with.
    /// </summary>
    public static void ShowTopBannerAd()
    {
        isBannerSetToVisibleByApp = true;

        try
        {
            Debug.Log("AdMobController::ShowTopBannerAd isBannerLoaded=" + isBannerLoaded);
            if (isBannerLoaded)
            {
                ShowBannerView();
            }
            else //not loaded yet
            {
                if ((bannerView != null) && (lastBannerTimestamp != 0) && (Time.time - lastBannerTimestamp < 60))
                {
                    return;
                }

                lastBannerTimestamp = Time.time;

                RequestBanner(true);
            }
            Debug.Log("AdMobController::ShowTopBannerAd END");
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Only logs; it changes no banner state.
    /// </summary>
    public static void HandleDidReceiveAd()
    {
        Debug.Log("AdMobController::HandleDidReceiveAd");
        Debug.Log("AdMobController::HandleDidReceiveAd calling dMobPlugin.ShowBannerView ");
    }

    public static void HideBannerAd()
    {
        Debug.Log("AdMobController::HideBannerAd  legacy");
        // Returns at once unless the app asked for a banner, so a second call in a row does
        // nothing.
        if (!isBannerSetToVisibleByApp) return;

        isBannerSetToVisibleByApp = false;
        if (!isInitialized)
        {
            Initialize();
        }
        {
            try
            {
                // HideBannerView skips a null view, so hiding before any banner request only
                // initializes the SDK.
                HideBannerView();
            }
            catch (Exception ex)
            {
            }
        }

        Debug.Log("AdMobController::HideBannerAd  legacy DONE");
    }

    public static void CreateRewardBasedVideo()
    {
        Debug.Log("AdMobController::CreateRewardBasedVideo");
        // RequestRewardBasedVideo returns early while a video is loaded, so repeated calls do not
        // replace a ready video.
        RequestRewardBasedVideo();
    }

    public static void CreateFullscreen()
    {
        Debug.Log("AdMobController::CreateFullScreen  legacy");
        // Each request moves the timestamp, so the count resets only once more than 180 seconds
        // pass after the latest request.
        if (Time.time - lastInterstitialTimestamp > 60 * 3)
        {
            numOfTimesFullscreenIsLoaded = 0;
        }

        {
            // Requests when fewer than 5 requests fall in the window and the last ad was used, or
            // when no request has been made. Example: with requests at 10, 40, 70, 100 and 130, a
            // call at 200 is refused (70 seconds since 130), while a call at 311 (181 seconds)
            // resets the count and requests.
            if ((numOfTimesFullscreenIsLoaded < 5 && hasShownTheCurrentlyLoadedInterstitial) || lastInterstitialTimestamp == 0)
            {
                RequestInterstitial();
                // Cleared at request time, before the ad loads, so a ShowFullscreen call in
                // between tries to show it and finds it not loaded.
                hasShownTheCurrentlyLoadedInterstitial = false;
                lastInterstitialTimestamp = Time.time;
                numOfTimesFullscreenIsLoaded += 1;
            }
        }
        Debug.Log("AdMobController::CreateFullScreen  legacy");
    }

    public static void ShowFullscreen()
    {
        try
        {
            Debug.Log("AdMobController ShowFullscreen hasShownTheCurrentlyLoadedInterstitial=" + hasShownTheCurrentlyLoadedInterstitial);
            // The ad is marked used before ShowInterstitial even when it has not loaded, so the
            // next call goes to CreateFullscreen, which requests only if the throttle allows.
            if (!hasShownTheCurrentlyLoadedInterstitial)
            {
                hasShownTheCurrentlyLoadedInterstitial = true;
                ShowInterstitial();
            }
            else
            {
                CreateFullscreen();
            }
        }
        catch(Exception ex)
        {

        }
    }
    public static bool IsInterstitialOpen()
    {
        return isInterstitialOpen;
    }

    public static bool IsFullscreenLoaded()
    {

        Debug.Log("AdMobController::IsFullscreenLoaded interstitial=" + interstitial);
        try
        {
            if (interstitial != null)
            {
                Debug.Log("AdMobController::IsFullscreenLoaded interstitial.IsLoaded()=" + interstitial.IsLoaded());
            }
            // False when nothing was requested, while the ad is still loading, or when the check
            // throws.
            return (interstitial != null && interstitial.IsLoaded());
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    void OnEnable()
    {
        // Only logs. Ad events are wired per ad object in the Request methods, not here.
        print("Registering for AdMob Events");

      
    }

    void OnDisable()
    {
        print("Unregistering for AdMob Events");
      

    }

    private static void HideBannerView()
    {
        try
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("AdMobController::HideBannerView ERROR " + ex.ToString());
        }
    }

    public static void ShowRewardVideo()
    {
        Debug.Log("AdMobController::ShowRewardVideo");
        // Calls Show only when the shared instance exists and the plugin reports a loaded video;
        // otherwise the call does nothing.
        if (IsRewardReady())
        {
            // Set before Show; the opened and started callbacks set it again.
            isRewardVideoShown = true;
            rewardBasedVideo.Show();
        }
        else
        {
        }
    }

    private static void ShowBannerView()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public static bool IsRewardReady()
    {

        // Asks the plugin on each call rather than reading isRewardVideoLoaded.
        if (rewardBasedVideo != null)
        {
            Debug.Log("AdMobController::IsRewardReady() = " + rewardBasedVideo.IsLoaded());

            return rewardBasedVideo.IsLoaded();
        }
        else
        {
            Debug.Log("AdMobController::IsRewardReady() returning false");
            return false;
        }
    }

    public static bool IsFullscreenReady()
    {
        // Same result as IsFullscreenLoaded.
        return IsFullscreenLoaded();
    }

  

    #region BannerView events

    public void HandleReceivedAd()
    {
        Debug.Log("AdMobController HandleReceivedAd event received");
    }

    public void HandleFailedToReceiveAd(string message)
    {
        Debug.Log("AdMobController HandleFailedToReceiveAd event received with message:");
        Debug.Log(message);
    }

    public static void HandleShowingOverlay()
    {
        Debug.Log("AdMobController HandleShowingOverlay event received");
    }

    public static void HandleDismissedOverlay()
    {
        Debug.Log("AdMobController HandleDismissedOverlay event received");
    }

    public void HandleLeavingApplication()
    {
        Debug.Log("AdMobController HandleLeavingApplication event received");
    }

    #endregion

    static void RequestBanner(bool isTopBanner)
    {
       
        // Also reloads consent, so this request carries the current stored choice.
        Initialize();
        try
        {
            string adUnitId = FPAdSettings.AdMobAndroidBannerId;

            // Cleared before the new load, so show calls take the re-request path until the new
            // view reports loaded.
            isBannerLoaded = false;
            Debug.Log("AdMobController RequestBanner");

            Debug.Log("AdMobController::AndroidBannerId" + adUnitId);
            // The previous native banner is destroyed before the field is replaced, so it does not
            // remain next to the new one.
            if (bannerView != null)
            {
                bannerView.Destroy();
            }

            if (isTopBanner)
            {
                bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
            }
            else
            {
                bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
            }

            // Register for ad events.
            bannerView.OnAdLoaded -= HandleAdLoaded;
            // Removing before adding keeps each handler attached once; on a freshly built view the
            // removal changes nothing.
            bannerView.OnAdLoaded += HandleAdLoaded;
            bannerView.OnAdFailedToLoad -= HandleAdFailedToLoad;
            bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
            bannerView.OnAdOpening -= HandleAdOpened;
            bannerView.OnAdOpening += HandleAdOpened;
            bannerView.OnAdClosed -= HandleAdClosed;
            bannerView.OnAdClosed += HandleAdClosed;
            bannerView.OnAdLeavingApplication -= HandleAdLeftApplication;
            bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

            bannerView.LoadAd(createAdRequest());

        }
        catch (Exception ex)
        {
        }
    }

    public static void DisposeRewardBasedVideo()
    {
        Debug.Log("AdMobController::DisposeRewardBasedVideo");
        // Does not destroy the shared instance; it only marks the current video as shown.
        isRewardVideoShown = true;
    }

    static void RequestRewardBasedVideo()
    {
        Debug.Log("AdMobController::RequestRewardBasedVideo");
        Initialize();
        try
        {
            string adUnitId = FPAdSettings.AdMobAndroidRewardedId;

            Debug.Log("AdMobController::RequestRewardBasedVideo IsRewardReady() = " + IsRewardReady());
            // An empty unit id skips event wiring and loading entirely.
            if (adUnitId == string.Empty)
            {
                return;
            }

            // A loaded video is kept, so calls from CreateRewardBasedVideo or the close handler do
            // not discard it.
            if (IsRewardReady())
            {
                return;
            }

            // The plugin's shared instance is reused on every request, so removing each handler
            // before adding it stops handlers, and the listener notifications they send, from
            // stacking up.
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

            rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
        }
        catch (Exception ex)
        {
        }
    }

    static void RequestInterstitial()
    {
        Initialize();
        try
        {
            string adUnitId = FPAdSettings.AdMobAndroidInterstitialId;

            Debug.Log("AdMobController::RequestInterstitial  legacy adUnitId=" + adUnitId);
            // Each request discards the previous interstitial, loaded or not, and builds a new
            // one.
            if (interstitial != null)
            {
                interstitial.Destroy();
            }

            // Create an interstitial.
            interstitial = new InterstitialAd(adUnitId);

            // Register for ad events.
            interstitial.OnAdLoaded -= HandleInterstitialLoaded;
            interstitial.OnAdLoaded += HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
            interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening -= HandleInterstitialOpened;
            interstitial.OnAdOpening += HandleInterstitialOpened;
            interstitial.OnAdClosed -= HandleInterstitialClosed;
            interstitial.OnAdClosed += HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication -= HandleInterstitialLeftApplication;
            interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

            // Load an interstitial ad.
            Debug.Log("AdMobController::RequestInterstitial  before calling createAdRequest");
            interstitial.LoadAd(createAdRequest());
        }
        catch (Exception ex)
        {
        }
    }

    static AdRequest createAdRequest()
    {
        Debug.Log("AdMobController::createAdRequest  npa= "+ npa);
        // Both branches send the same test-device list and the content-rating extra "T"; the "1"
        // branch also sends npa=1, which marks the request as non-personalized.
        if (npa == "1")
        {
            // Create an empty ad request.
            return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("603b4ee1772e94ccc98e45e1c52724b5")
            .AddTestDevice("7c0d038a647bbd8b52e7536857dfc75c")
            .AddTestDevice("59fd6640bb6ac8e91408258638ee2e21")
            .AddTestDevice("59fd6640bb6ac8e91408258638ee2e21")
            .AddTestDevice("D726F0D692CCFA2AD174314767EA55D6")
            .AddTestDevice("69809DAB31F1815F0D79561DB5AB4631")

            .AddTestDevice("5B03D3155E11D0B44FD2BC6646748FC6")
            .AddTestDevice("8ECACA6177FFDE7FE08AC41446208DA8")
            .AddTestDevice("3BF7FA1DC191D984C7B28AD0804774A5")
            .AddTestDevice("C3AC70D2AF3510AE9D5683A5714AE671")
            .AddTestDevice("E2092B20B96C83BA514A98AA7C91049D")

            .AddTestDevice("F218FA1791C5EBFA03F554A94969B1FA")
            .AddTestDevice("5B03D3155E11D0B44FD2BC6646748FC6")
            .AddTestDevice("8E4076A2B057714F79F8DE73C54D21CE")

            .AddTestDevice("8C0579E4770D35F338444C9194CB1950")
            .AddTestDevice("EE6E5F89E3182286FFC59FD389720B98")
            .AddTestDevice("706F3CBAC4456956A3297355BD0D4681")
            .AddTestDevice("6D56880733ED182C85E4CD7BB7CC6436")
            .AddTestDevice("835E8FB068FE35B9E2FCBC359D3DBD5E")


            .AddTestDevice("0CFF80111346E95B060F28DA20E27733")
            .AddTestDevice("DB5B17DECA05A84B13A9E7BE98B48554")

            .AddTestDevice("b29232ad43084e88959b772a38c65c30")
            .AddTestDevice("4B5682EF94E032AC5DEAF167B1BB47AD")

            .AddTestDevice("b29232ad43084e88959b772a38c65c30")
            .AddTestDevice("4B5682EF94E032AC5DEAF167B1BB47AD")



            .AddTestDevice("59A63FF22D7BE9CBF89D3963B9122844")
            .AddTestDevice("4002A743A00B63E0F378A4C98F955483")
            .AddTestDevice("E2973AE9DA9BDF849BBC3C933293F699")


            .AddExtra("npa", npa)
            .AddExtra("max_ad_content_rating", "T")
            .Build();
        }
        else
        {
            // Create an empty ad request.
            return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("603b4ee1772e94ccc98e45e1c52724b5")
            .AddTestDevice("7c0d038a647bbd8b52e7536857dfc75c")
            .AddTestDevice("59fd6640bb6ac8e91408258638ee2e21")
            .AddTestDevice("59fd6640bb6ac8e91408258638ee2e21")
            .AddTestDevice("D726F0D692CCFA2AD174314767EA55D6")
            .AddTestDevice("69809DAB31F1815F0D79561DB5AB4631")

            .AddTestDevice("5B03D3155E11D0B44FD2BC6646748FC6")
            .AddTestDevice("8ECACA6177FFDE7FE08AC41446208DA8")
            .AddTestDevice("3BF7FA1DC191D984C7B28AD0804774A5")
            .AddTestDevice("C3AC70D2AF3510AE9D5683A5714AE671")
            .AddTestDevice("E2092B20B96C83BA514A98AA7C91049D")

            .AddTestDevice("F218FA1791C5EBFA03F554A94969B1FA")
            .AddTestDevice("5B03D3155E11D0B44FD2BC6646748FC6")
            .AddTestDevice("8E4076A2B057714F79F8DE73C54D21CE")

            .AddTestDevice("8C0579E4770D35F338444C9194CB1950")
            .AddTestDevice("EE6E5F89E3182286FFC59FD389720B98")
            .AddTestDevice("706F3CBAC4456956A3297355BD0D4681")
            .AddTestDevice("6D56880733ED182C85E4CD7BB7CC6436")
            .AddTestDevice("835E8FB068FE35B9E2FCBC359D3DBD5E")


            .AddTestDevice("0CFF80111346E95B060F28DA20E27733")
            .AddTestDevice("DB5B17DECA05A84B13A9E7BE98B48554")

            .AddTestDevice("b29232ad43084e88959b772a38c65c30")
            .AddTestDevice("4B5682EF94E032AC5DEAF167B1BB47AD")

            .AddTestDevice("b29232ad43084e88959b772a38c65c30")
            .AddTestDevice("4B5682EF94E032AC5DEAF167B1BB47AD")



            .AddTestDevice("59A63FF22D7BE9CBF89D3963B9122844")
            .AddTestDevice("4002A743A00B63E0F378A4C98F955483")
            .AddTestDevice("E2973AE9DA9BDF849BBC3C933293F699")


            .AddExtra("max_ad_content_rating", "T")
            .Build();
        }
    }

    static void ShowInterstitial()
    {
        try
        {
            Debug.Log("AdMobController::ShowInterstitial  interstitial=" + interstitial);
            if (interstitial != null)
            {
                Debug.Log("AdMobController::ShowInterstitial  interstitial.IsLoaded()=" + interstitial.IsLoaded());
            }
            if (interstitial != null && interstitial.IsLoaded())
            {
                // Set before Show so IsInterstitialOpen reports true while the ad is on screen.
                isInterstitialOpen = true;
                interstitial.Show();
            }
            else
            {
                Debug.Log("Interstitial is not ready yet.");
            }
        }
        catch (Exception ex)
        {

        }
    }

    #region Banner callback handlers

    public static void HandleAdLoaded(object sender, EventArgs args)
    {
        // Lets the next ShowBannerAd or ShowTopBannerAd call show this view instead of requesting
        // again.
        isBannerLoaded = true;
        print("AdMobController::HandleAdLoaded event received. ");
    }

    public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("AdMobController::HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public static void HandleAdOpened(object sender, EventArgs args)
    {
        print("AdMobController::HandleAdOpened event received");
    }

    static void HandleAdClosing(object sender, EventArgs args)
    {
        print("AdMobController::HandleAdClosing event received");
    }

    public static void HandleAdClosed(object sender, EventArgs args)
    {
        print("AdMobController::HandleAdClosed event received");
    }

    public static void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("AdMobController::HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers
    public static void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        // Cleared again on load, so if ShowFullscreen marked the ad used while it was still
        // loading, the next ShowFullscreen shows the now-loaded ad instead of requesting another.
        hasShownTheCurrentlyLoadedInterstitial = false;

        MonoBehaviour.print("AdMobController::HandleInterstitialLoaded event received.");
    }

    public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("AdMobController::HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public static void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("AdMobController::HandleInterstitialOpened event received");
    }

    static void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");

        CreateFullscreen();
    }

    public static void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("AdMobController::HandleInterstitialClosed event received");
        // No new interstitial is requested here; the next ShowFullscreen call does that through
        // CreateFullscreen.
        isInterstitialOpen = false;
    }

    public static void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("AdMobController::HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public static void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        // A fresh load resets the shown and completed flags for the new video.
        isRewardVideoLoaded = true;
        isRewardVideoShown = false;
        isRewardVideoCompleted = false;
        Debug.Log("AdMobController::HandleRewardBasedVideoLoaded event received");
    }

    public static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdMobController::HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public static void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        // Both the opened and started callbacks mark the video shown, so either event is enough.
        isRewardVideoShown = true;
        Debug.Log("AdMobController::HandleRewardBasedVideoOpened event received");
    }

    public static void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        isRewardVideoShown = true;
        Debug.Log("AdMobController::HandleRewardBasedVideoStarted event received");
    }

    public static void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("AdMobController::HandleRewardBasedVideoClosed event received");

        // Listeners are notified and a replacement is requested whether or not the reward was
        // earned, so a video closed early does not end rewarded ads for the session.
        // FindObjectsOfType finds only active objects present at this moment.
        RewardAdListener[] listeners = FindObjectsOfType<RewardAdListener>();
        foreach (RewardAdListener listener in listeners)
        {
            listener.OnRewardVideoClosed();
        }

        // Cleared before the replacement request, which returns early if the plugin still reports
        // a loaded video.
        isRewardVideoLoaded = false;
        RequestRewardBasedVideo();
    }

    public static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        // Stays true until the next video loads, so it can still be read after the video closes.
        isRewardVideoCompleted = true;
        Debug.Log("AdMobController::HandleRewardBasedVideoRewarded event received for "+amount.ToString()+" "+type);
        // Listeners receive OnRewardVideoCompleted here, and OnRewardVideoClosed again when the
        // video closes.
        RewardAdListener[] listeners = FindObjectsOfType<RewardAdListener>();
        foreach (RewardAdListener listener in listeners)
        {
            listener.OnRewardVideoCompleted();
        }
    }

    public static void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("AdMobController::HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion

}
