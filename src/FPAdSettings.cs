/*
 * Holds the ad app and unit ids as static strings that AdMobController reads on each request; only
 * the Android ids are read there, and the empty rewarded id makes rewarded requests return before
 * loading.
 */
using UnityEngine;

public class FPAdSettings
{
    public static string AdMobAndroidAppId = "YOUR_ADMOB_ANDROID_APP_ID";
    public static string AdMobIOSAppId = "YOUR_ADMOB_IOS_APP_ID";

    public static string AdMobAndroidBannerId = "YOUR_ADMOB_ANDROID_BANNER_ID";
    public static string AdMobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public static string AdMobAndroidRewardedId = string.Empty;

    public static string AdMobIOSBannerId = "YOUR_ADMOB_IOS_BANNER_ID";
    public static string AdMobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    public static string AdMobIOSRewardedId = string.Empty;
}
