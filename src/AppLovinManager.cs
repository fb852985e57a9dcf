/*
 * Sets up AppLovin at start, preloads an interstitial, and shows it on a "ShowInterstitial"
 * notification unless the ad-free period is active. SDK events arrive as strings in
 * onAppLovinEventReceived, which grants energy for approved rewards and freezes time and audio
 * while an ad is on screen.
 */
using UnityEngine;

public class AppLovinManager : MonoBehaviour {
    
    void Start()
    {
        AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk ();
        NotificationCenter.DefaultCenter ().AddObserver (this, "ShowInterstitial");
        AppLovin.PreloadInterstitial ();
        // Events are delivered to the GameObject with this name, so onAppLovinEventReceived must
        // sit on the same object.
        AppLovin.SetUnityAdListener (this.gameObject.name);
    }

    void ShowInterstitial()
    {
        if(!RemoveAdsTool.ShouldShowAds())
            return;
		
        if (AppLovin.HasPreloadedInterstitial ()) 
        {
            Debug.Log("[AppLovin] ShowInterstitial");
            AppLovin.ShowInterstitial ();    
        }
        else
        {
            // With nothing cached, this request only readies the next call; the current call shows
            // no ad.
            AppLovin.PreloadInterstitial ();
            Debug.Log("[AppLovin] Doesn't have preloaded interstitial");
        }
    }

    void onAppLovinEventReceived(string ev)
    {
        Debug.Log("[AppLovin] onAppLovinEventReceived");
        Debug.Log(ev);
        // Reward events carry pipe-separated fields: for "REWARDAPPROVEDINFO|5|coins", info[1] is
        // 5 and info[2] is "coins", yet the grant is one energy regardless of amount.
        if (ev.Contains ("REWARDAPPROVEDINFO")) {
            char[] delimiterChars = {'|'};
            string[] info = ev.Split(delimiterChars);
            double amount = double.Parse (info [1]);
            string currency = info[2]; //You can check here if you want in your app!

            Energy.instance.AddEnergy (1);
        }

        if (string.Equals (ev, "DISPLAYEDINTER") || string.Equals (ev, "VIDEOBEGAN")) {
            // A time scale of 0 freezes gameplay until a hidden or stopped event sets both back.
            Time.timeScale = 0.0f;
            AudioListener.pause = true;
        }

        if (string.Equals (ev, "HIDDENINTER") || string.Equals (ev, "VIDEOSTOPPED")) {
            Time.timeScale = 1.0f;
            AudioListener.pause = false;
        }
        if (string.Equals (ev, "LOADEDINTER")) {
        }
        if (string.Equals (ev, "LOADFAILED")) {
        }

    }
}
