/*
 * Turns an accepted remove-ads offer into an ad-free period, stored in "ShowAdsTime_Seconds" as
 * the seconds since DateTime.MinValue when ads return. It also removes the banner and posts
 * "ToggleRemoveAdsButton" whenever availability changes.
 */
using UnityEngine;
using System;

public class RemoveAdsTool : PopUpToolBase
{
    private static bool hasPopUpsRemoveAds = true;

    public static bool ShouldShowAds()
    {
		Debug.Log("[ShouldShowAds] " + DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds + " " + PlayerPrefs.GetFloat("ShowAdsTime_Seconds"));
        return (float)DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds > PlayerPrefs.GetFloat("ShowAdsTime_Seconds");
    }

    public static float DelayToShowAds()
    {
		Debug.Log("[DelayToShowAds] " + (PlayerPrefs.GetFloat("ShowAdsTime_Seconds") - DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds));
        return PlayerPrefs.GetFloat("ShowAdsTime_Seconds") - (float)DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds;
    }

    protected override void Process(PopUp popup)
    {
        base.Process(popup);
        // Credit counts hours: a credit of 2 gives 2 * 60 * 60 = 7200 seconds.
        float adsTimeSeconds = popup.credit * 60 * 60;
        // The end time is replaced only when less than the earned time remains, so a longer
        // running period is never shortened; with 3000 seconds left and 7200 earned, the end
        // becomes now plus 7200.
        if (DelayToShowAds() < adsTimeSeconds)
        {
            PlayerPrefs.SetFloat("ShowAdsTime_Seconds", (float)DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds + adsTimeSeconds);
        }
		admob.Admob.Instance().removeBanner("defaultBanner");
        NotificationCenter.DefaultCenter().PostNotification("ToggleRemoveAdsButton");
    }

    protected override void NoPopUps()
    {
        base.NoPopUps();
        NotificationCenter.DefaultCenter().PostNotification("ToggleRemoveAdsButton");
    }

    public override void SetHasPopUps(bool value)
    {
        hasPopUpsRemoveAds = value;
        NotificationCenter.DefaultCenter().PostNotification("ToggleRemoveAdsButton");
    }

    public override bool GetHasPopUps()
    {
        return hasPopUpsRemoveAds;
    }
}
