/*
 * Opens the privacy policy page, the ads and GDPR page, or the app's store listing for rating,
 * through static methods. The instance methods only log and delegate to those statics, so each
 * link can also be reached through an object. HandleButtonClick picks the link by matching
 * substrings in the clicked button's name.
 */
using UnityEngine;

public class PolicyLink : IButtonHandler
{
    public PolicyLink() { }

    public static void OpenLink()
    {
        Debug.Log("PolicyLink :OpenLink");
        InAppBrowser.OpenURL("https://studio.example/links/policy.html");
    }

    public static void OpenGDPRLink()
    {
        Debug.Log("PolicyLink :OpenGDPRLink");

        InAppBrowser.OpenURL("https://studio.example/links/ads.html");
    }

    public override void HandleButtonClick(GenericButton button)
    {
        Debug.Log("PolicyLink :::HandleButtonClick " + button.name);

        // If we are showing GDPR dialog, ignore the click
        if (GDPRDialogController.isVisible)
        {
            return;
        }

        // The two checks are independent, so a name containing both "Privacy" and "Rate" opens
        // both links.
        if (button.name.Contains("Privacy"))
        {
            OpenLink();
        }
        if (button.name.Contains("Rate"))
        {
            OpenRateLink();
        }
    }

    public void NonStaticOpenGDPRLink()
    {
        Debug.Log("PolicyLink :NonStaticOpenGDPRLink");
        OpenGDPRLink();
    }

    public void OnGDPRLearnMoreClicked()
    {
        Debug.Log("PolicyLink::OnGDPRLearnMoreClicked");
        OpenGDPRLink();
    }

    public void NonStaticOpenPrivacyPolicyLink()
    {
        Debug.Log("PolicyLink :NonStaticOpenPrivacyPolicyLink");
        OpenLink();
    }

    // Rate dialog
    public static void OpenRateLink()
    {
        Debug.Log("PolicyLink::OpenRateLink() Application.productName=" + Application.productName + " Application.identifier=" + Application.identifier);
        // The rated flag is saved as soon as the store is opened, whatever the player then does
        // there.
        PlayerPrefs.SetString("rate_dialog_player_has_rated", "yes");

        // The store address is built from the app's identifier, so it points at this app's own
        // listing.
        Application.OpenURL("market://details?id=" + Application.identifier);    
    }


    public void NonStaticOpenRateLink()
    {
        Debug.Log("PolicyLink::NonStaticOpenPrivacyPolicyLinkOnRateYes() Application.productName=" + Application.productName + " Application.identifier=" + Application.identifier);
        OpenRateLink();    
    }


}
