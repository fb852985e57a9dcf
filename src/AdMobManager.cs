/*
 * Shows an AdMob banner at the bottom of the screen when the scene starts, unless the ad-free
 * period kept by RemoveAdsTool is still running. The banner is named "defaultBanner" so other code
 * can remove it by that name.
 */
using UnityEngine;
using admob;

public class AdMobManager : MonoBehaviour {
    
	void Start () {
		
		// While ads are off (RemoveAdsTool) no banner is shown.
		if (RemoveAdsTool.ShouldShowAds())
			ShowBanner ();

    }

    void ShowBanner()
	{
        Debug.Log("ShowAdmobBanner");

        // Only Android and iOS players get a banner; on any other platform nothing is shown.
        if (Application.platform == RuntimePlatform.Android)
            // Android
        {
            Admob.Instance().initAdmob ("YOUR_ANDROID_ADMOB_BANNER_ID", "admob interstitial id");
            Admob.Instance().showBannerRelative (admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
		}
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            // iOs
        {
            Admob.Instance().initAdmob ("YOUR_IOS_ADMOB_BANNER_ID", "admob interstitial id");
            Admob.Instance().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
		}
	}
}
