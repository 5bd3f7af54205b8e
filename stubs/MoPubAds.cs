// Stand-in for the MoPub ads plug-in: each call is recorded and printed as one line; no ad is shown.
using UnityEngine;

public static class MoPubAds
{
    public const string _interstitialOnSelectionId = "interstitial-on-selection";
    public const string _interstitialOnGpEndId = "interstitial-on-gp-end";

    public static void loadAd(string adUnitId) { Engine.Print("ad loadAd " + adUnitId); }
    public static void showAd(string adUnitId) { Engine.Print("ad showAd " + adUnitId); }
    public static void showBanner() { Engine.Print("ad showBanner"); }
    public static void hideBanner() { Engine.Print("ad hideBanner"); }
}
