/*
 * Offers the same static ad calls as AdMobController, but with empty bodies: each call does
 * nothing, IsFullscreenLoaded always returns false, and Awake only keeps the object across scene
 * loads.
 */
using UnityEngine;

public class HeyZapController : MonoBehaviour
{
    public HeyZapController()
    {
    }

    void Start()
    {

    }

    // Use this for initialization
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public static bool IsFullscreenLoaded()
    {
        return false;
    }

    public static void LoadFullscreen()
    {
    }

    static void OnFullscreenLoaded()
    {
    }

    public static void ShowFullscreen()
    {
    }

    public static void HideBannerAd()
    {
    }

    public static void ShowTopBannerAd()
    {
    }

    public static void ShowBannerAd()
    {
    }
}
