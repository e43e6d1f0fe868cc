/*
 * Requests and shows interstitial ads through static methods, and the methods that request or show
 * an ad return early once PreferenceManager.AdsRemoved is set. The Google Mobile Ads path keeps
 * one static InterstitialAd, builds a new one on each request and requests another after one
 * closes. The MoPub path alternates between a video unit and an interstitial unit by a counter
 * kept in PlayerPrefs. LoadMopub raises AD_COUNT and loads the unit it picks, and ShowMopub
 * applies the same rule to the same count, so it shows the kind that was loaded. Both MoPub units
 * share MoPubManager.INTERSTITIAL_AD_STATE, and MP_REQUESTED_UNIT records which unit that state
 * belongs to.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdManager
{
    public const string AD_COUNT_PREFERENCE = "AD_COUNT_PREFERENCE";
    public static int AD_COUNT_SESSION = 0;

    /// <summary>
    /// Each access reads or writes PlayerPrefs, so the count survives restarts and AD_COUNT++ is a
    /// read followed by a write. An absent key reads as 0.
    /// </summary>
    public static int AD_COUNT {
        get {
            return PlayerPrefs.GetInt(AD_COUNT_PREFERENCE,0);
        }
        set {
            PlayerPrefs.SetInt(AD_COUNT_PREFERENCE,value);
        }
    }

    public static bool TAPJOY_INIT = false;
    public const int SKIP_AD_TILL = 0;

    public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";

    public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";

    public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";

    public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
    public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
    

    public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    /// <summary>
    /// These are static, so every caller shares one banner and one interstitial.
    /// </summary>
    public static BannerView bannerView;
    public static InterstitialAd interstitial;

    public const string PH_GAMELAUNCH = "game_launch";

    public const string PH_LEVEL_SELECT = "level_select";
    public const string PH_GAMERESUME = "game_resume";
    public const string PH_LEVELCOMPLETE = "level_complete";
    public const string PH_STOREOPEN = "store_open";
    public const string PH_MAINMENU = "main_menu";
    public const string PH_INAPPOPEN = "iap_open";

    public static void RequestAdMobInterstitial(){

        if (PreferenceManager.AdsRemoved)
            return;

        // Each request builds a new InterstitialAd and replaces the static reference, so an
        // earlier instance can no longer be reached through interstitial.
        interstitial = new InterstitialAd(AdMob_AllInterstitial);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        Debug.Log("RequestAdMobInterstitial");
    }

    public static void ShowAdmobInterstitial()
    {

        if (PreferenceManager.AdsRemoved)
            return;

        // Only an ad that has finished loading is shown. Otherwise a load starts, so a later call
        // can find an ad ready.
        if(interstitial != null && interstitial.IsLoaded())
        {
            // Once the ad closes, a fresh one is requested, which puts a new instance in
            // interstitial for the next show.
            interstitial.AdClosed += (object sender, EventArgs e) => { RequestAdMobInterstitial(); };
            interstitial.Show();
            Debug.Log("ShowAdmonInterstitial");
        }
        else
        {
            RequestAdMobInterstitial();
        }

    }

    /// <summary>
    /// The Handle methods below only write log lines and change no state of this class.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
                          
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");        
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication event received");
    }

    /// <summary>
    /// The tagged object is searched for on every read and the result is never cached.
    /// </summary>
    public static UpsightAdmanager upSightAdmanager {
        get { return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();}
    }

    public static void ShowPHContent(string tag)
    {

        if (!PreferenceManager.AdsRemoved)
        {
  
        }
    }

    static void LoadMopubInterstitial() {
        Debug.Log("AD_LOG: ADManager.LoadMopubInterstitial");


            if(!PreferenceManager.AdsRemoved){
                // Both MoPub loaders share one state field, so a video load in progress blocks an
                // interstitial load and the other way round. A loaded video does not block it:
                // MP_REQUESTED_UNIT tells which unit the state is about.
                if((MoPubManager.INTERSTITIAL_AD_STATE !=  MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS || MP_REQUESTED_UNIT != MP_AllInterstitial)
                    && MoPubManager.INTERSTITIAL_AD_STATE !=  MoPubManager.INTERSTITIAL_STATES.LOAD_IN_PROGRESS ){
                    Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubManager.INTERSTITIAL_AD_STATE);
                    // The unit and LOAD_IN_PROGRESS are set right after the request, so a second
                    // call made before the result arrives takes the else branch. This class never
                    // sets LOAD_SUCCESS itself.
                    MoPub.requestInterstitialAd(MP_AllInterstitial,"");
                    MP_REQUESTED_UNIT = MP_AllInterstitial;
                    MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_IN_PROGRESS;

                }else {
                    Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubManager.INTERSTITIAL_AD_STATE);

                }

            }

    }

    public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
    public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
    public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
    // The unit of the last MoPub request, the one INTERSTITIAL_AD_STATE tells of.
    static string MP_REQUESTED_UNIT;
    public const int P_ANDROID = 0;
    public const int P_AMAZON = 1;
    public const int PLATFORM = P_ANDROID;

    /// <summary>
    /// This follows the same rule as LoadMopubInterstitial for the video unit. With LOAD_SUCCESS
    /// and MP_REQUESTED_UNIT equal to MP_VIDEO it skips. With LOAD_SUCCESS for the interstitial
    /// unit, it requests the video and takes over the shared state.
    /// </summary>
    public static void LoadMopubVideo() {
        Debug.Log("AD_LOG: ADManager.LoadMopubVideo");


        if(!PreferenceManager.AdsRemoved){
            if((MoPubManager.INTERSTITIAL_AD_STATE !=  MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS || MP_REQUESTED_UNIT != MP_VIDEO)
                && MoPubManager.INTERSTITIAL_AD_STATE !=  MoPubManager.INTERSTITIAL_STATES.LOAD_IN_PROGRESS ){
                Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubManager.INTERSTITIAL_AD_STATE);
                MoPub.requestInterstitialAd(MP_VIDEO,"");
                MP_REQUESTED_UNIT = MP_VIDEO;
                MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_IN_PROGRESS;

            }else {
                Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubManager.INTERSTITIAL_AD_STATE);

            }

        }

    }

    static void ShowMopubINTERSTITIAL() {
        Debug.Log("AD_LOG: ADManager.ShowMopubContent");

        if(!PreferenceManager.AdsRemoved){
            Debug.Log("AD_LOG: Mopub full show");
            if(MoPubManager.INTERSTITIAL_AD_STATE ==  MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS){
                MoPub.showInterstitialAd(MP_AllInterstitial);
                // SHOW_IN_PROGRESS blocks neither loader, so a new load can be requested while
                // this ad is on screen.
                MoPubManager.INTERSTITIAL_AD_STATE =  MoPubManager.INTERSTITIAL_STATES.SHOW_IN_PROGRESS;
            }else{
                Debug.Log("AD_LOG: Ad is not ready. Ad State: "+MoPubManager.INTERSTITIAL_AD_STATE);
            }
               
            
        }

    }

    public static void ShowMopubVideo() {
        Debug.Log("AD_LOG: ADManager.ShowMopubContent");

        if(!PreferenceManager.AdsRemoved){
            Debug.Log("AD_LOG: Mopub video show");
            if(MoPubManager.INTERSTITIAL_AD_STATE ==  MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS){
                MoPub.showInterstitialAd(MP_VIDEO);
                MoPubManager.INTERSTITIAL_AD_STATE =  MoPubManager.INTERSTITIAL_STATES.SHOW_IN_PROGRESS;
            }else{
                Debug.Log("AD_LOG: Ad is not ready. Ad State: "+MoPubManager.INTERSTITIAL_AD_STATE);
            }


        }

    }

    /// <summary>
    /// The count is used without raising it, so after LoadMopub this picks the same unit that was
    /// loaded. A count of 0 or less shows nothing.
    /// </summary>
    public static void ShowMopub(){
        if(AD_COUNT > 0)
        {
        if (AD_COUNT == 1 || AD_COUNT % 3 == 0) {
            Debug.Log ("AD_LOG: ADManager.ShowMopubVideo");
            ShowMopubVideo ();
        } else {
            Debug.Log ("AD_LOG: ADManager.ShowMopubInterstitial");
            ShowMopubINTERSTITIAL ();
        }
        }
    }

    public static void LoadMopub(){
        Debug.Log ("AD_LOG: ADManager.LoadMopub");

        // The count is raised before the choice, so the first call ever sees 1 and loads the
        // video. Counts 1, 3, 6 and 9 pick the video, and 2, 4, 5, 7 and 8 pick the interstitial
        // unit.
        AD_COUNT++;


        // This guard fails only if the stored count is negative, for example after the increment
        // wraps past int.MaxValue.
        if(AD_COUNT > 0){
            if(AD_COUNT == 1 || AD_COUNT % 3 == 0){
            Debug.Log ("AD_LOG: ADManager.LoadMopub -> LoadMopubVideo");
            LoadMopubVideo();
        }else{
            Debug.Log ("AD_LOG: ADManager.LoadMopub -> LoadMopubInterstitial");
            LoadMopubInterstitial();
        }

        }


    }

}
