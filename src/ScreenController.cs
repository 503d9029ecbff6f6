using UnityEngine;

/// <summary>
/// Base of every screen and board: keeps the screen's music, the pause time scale and the screen
/// edges in world space, and shows banners and interstitials through AdMobController.
/// </summary>
public class ScreenController : SectionController
{
  public AudioClip musicAudioClip;
  public float mOriginalTimeScale = 1.0f;
  public bool isPaused;

  // Bottom and top edges of the screen in Camera.main's world space, set in Awake.
  public Vector3 bottomPosition;
  public Vector3 topPosition;

  public string promoURL = string.Empty;

  // Sign-up pop-up, drawn as a GUI window scaled from the original GUI size to the screen.
  public GUISkin guiSkin;
  public Vector3 guiScaleVector = Vector3.one;
  public float originalGUIWidth = 1280.0f;
  public float originalGUIHeight = 800.0f;
  public float signupPopupWindowWidth = 400.0f;
  public float signupPopupWindowHeight = 200.0f;
  public bool shouldShowSignupPopUp;
  public bool isSignupPopUpOpen;

  public override void Awake()
  {
    base.Awake();
    if (Camera.main)
    {
      bottomPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
      topPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
    }
  }

  // Initializes the ad SDK and preloads an interstitial so the next ShowInterstitial can show it.
  public virtual void SetupAds()
  {
    Debug.Log("ScreenController::SetupAds");
    AdMobController.Initialize();
    AdMobController.CreateFullscreen();
  }

  // True shows the banner at the bottom of the screen, false at the top.
  public virtual void ShowBannerAd(bool isBottomBanner)
  {
    Debug.Log("ScreenController::ShowBannerAd isBottomBanner=" + isBottomBanner);
    if (isBottomBanner)
    {
      AdMobController.ShowBannerAd();
    }
    else
    {
      AdMobController.ShowTopBannerAd();
    }
  }

  // Parameterless so it can be called through Invoke("ShowInterstitial", delay).
  public virtual void ShowInterstitial()
  {
    ShowInterstitial(false);
  }

  // Shows the loaded interstitial, or requests one when none is pending; with shouldLoadNext a
  // replacement is requested right away so the following call can show it.
  public virtual void ShowInterstitial(bool shouldLoadNext)
  {
    Debug.Log("ScreenController::ShowInterstitial shouldLoadNext=" + shouldLoadNext);
    AdMobController.ShowFullscreen();
    if (shouldLoadNext)
    {
      AdMobController.CreateFullscreen();
    }
  }

  // Called once the promo image for promoURL is loaded; screens with a promo popup override it.
  public virtual void OnPromoImageLoaded(Texture2D texture)
  {
    Debug.Log("ScreenController::OnPromoImageLoaded");
  }

  // Window function of the sign-up pop-up (GUI.Window draws its frame); it stays open until the
  // flags are cleared.
  public virtual void ShowSignupGUI(int windowID)
  {
    Debug.Log("ScreenController::ShowSignupGUI windowID=" + windowID + " isSignupPopUpOpen=" + isSignupPopUpOpen);
  }
}
