// Stand-in for the ad network: always prepared; every rewarded ad finishes with success; banners are only logged.
using System;
using UnityEngine;

public static class AdService
{
    public static bool IsPrepared()
    {
        return true;
    }

    public static void ShowRewarded(Action<bool> onFinished)
    {
        Debug.Log("AD: rewarded ad shown, finished");
        if (null != onFinished)
            onFinished(true);
    }

    public static void ShowBanner()
    {
        Debug.Log("AD: banner shown");
    }

    public static void HideBanner()
    {
        Debug.Log("AD: banner hidden");
    }
}
