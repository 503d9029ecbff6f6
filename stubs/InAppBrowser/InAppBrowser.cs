// Stand-in for the in-app browser plug-in: opening a page prints its address.
using UnityEngine;

/// <summary>Opens a web page inside the app; here the address is printed.</summary>
public class InAppBrowser
{
    public static void OpenURL(string url)
    {
        Host.Print("[browser] " + url);
    }
}
