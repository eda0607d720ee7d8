// Stand-in for the ad network and the phone-side bridge: they log each request and grant nothing.
using UnityEngine;

public static class AdsManager
{
    public static void ShowFullAds()
    {
        Debug.Log("AdsManager.ShowFullAds");
    }

    public static void HideBanner()
    {
        Debug.Log("AdsManager.HideBanner");
    }

    /// <summary>The ad network would pay the reward; nothing is granted here.</summary>
    public static void GetFreeCoins()
    {
        Debug.Log("AdsManager.GetFreeCoins");
    }
}

public class Ads
{
    public static readonly Ads ads = new Ads();

    public void showAdMobInterstitialOnly()
    {
        Debug.Log("Ads.showAdMobInterstitialOnly");
    }
}

public static class U3dCall
{
    public static void RateGame()
    {
        Debug.Log("U3dCall.RateGame");
    }

    public static void ShareOther()
    {
        Debug.Log("U3dCall.ShareOther");
    }

    public static void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        Debug.Log("U3dCall.ShowLeaderboardsRequested " + maxlevel + " " + type);
    }

    public static void ShowAchievementsRequested(int maxlevel)
    {
        Debug.Log("U3dCall.ShowAchievementsRequested " + maxlevel);
    }

    /// <summary>No store install can confirm the package here.</summary>
    public static bool CheckPackage()
    {
        return false;
    }
}
