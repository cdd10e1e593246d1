// Stand-in for the ad plug-in (an ad service, not rebuilt): it only prints that the banner is shown
// or hidden.
using UnityEngine;

public static class AdvertisementHandler
{
    public static void ShowAds() => Debug.Log("ad banner shown");

    public static void HideAds() => Debug.Log("ad banner hidden");
}
