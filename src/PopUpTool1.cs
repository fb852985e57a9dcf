/*
 * Offers "more energy" pop-ups from a list fetched at start, showing the entry at the index stored
 * as "UsedMoreGames". Confirming opens its link; returning to the app more than 60 seconds later
 * grants its credit as energy and advances the index. With no list, or every entry used, an
 * interstitial is requested instead. It also holds the same ad-free time checks as RemoveAdsTool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.UI;
using System.Runtime.InteropServices;



public class PopUpTool1 : MonoBehaviour
{
    #region IOS

    [DllImport("__Internal")]
    private static extern void ShowAlert(string title, string message, string btn1, string btn2);

    [DllImport("__Internal")]
    private static extern void SetupCallback(string gameObject, string callback);

    #endregion

    private IList listAds;
    bool isRequestConfirmed;
    DateTime startTime;

    IEnumerator Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "MoreEnergy");
        WWW www = new WWW("http://203.0.113.10/api/v1/hearts/popups/moreenergy");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            // The list is kept only on success; after an error listAds stays null and MoreEnergy
            // falls back to ads.
            listAds = (Json.Deserialize(www.text) as IDictionary) ["popups"] as IList;
        }      
    }

    private void AlertViewClicked(string msg)
    {
        if (int.Parse(msg) == 1)
        {
            isRequestConfirmed = true;
            startTime = DateTime.Now;
            // Reads the same stored index as MoreEnergy, so the link opened belongs to the entry
            // shown.
            var popup = listAds [PlayerPrefs.GetInt ("UsedMoreGames")] as IDictionary;
            Application.OpenURL(popup["button_link"].ToString());
        }

        Debug.Log(msg);
    }

    public void MoreEnergy()
    {
        var count = PlayerPrefs.GetInt("UsedMoreGames");
        // Example: with 3 entries and "UsedMoreGames" at 3, no entry is left and the interstitial
        // path runs.
        if (listAds != null && listAds.Count > count)
        {
            var popup = listAds[count] as IDictionary;

            DialogManager.Instance.SetLabel(popup["link_button_text"].ToString(), popup["close_button_text"].ToString(), "");
            DialogManager.Instance.ShowSelectDialog(popup["title"].ToString(), popup["description"].ToString(), delegate (bool result)
                {
                    if (result)
                    {
                        isRequestConfirmed = true;
                        startTime = DateTime.Now;
                        Application.OpenURL(popup["button_link"].ToString());
                    }
                });               
        } 
        else
        {
            NotificationCenter.DefaultCenter().PostNotification("ShowInterstitial");
            Debug.Log("ShowAds");
        }
    }

    public static bool ShouldShowAds()
    {
        Debug.Log("ShouldShowAds " + DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds + " " + PlayerPrefs.GetFloat("ShowAdsTime_Seconds"));
        // Seconds since DateTime.MinValue are compared with the stored end of the ad-free period;
        // an unset key reads 0, so ads show.
        return (float)DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds > PlayerPrefs.GetFloat("ShowAdsTime_Seconds");
    }

    public static float DelayToShowAds()
    {
        Debug.Log("DelayToShowAds " + (PlayerPrefs.GetFloat("ShowAdsTime_Seconds") - DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds));
        return PlayerPrefs.GetFloat("ShowAdsTime_Seconds") - (float)DateTime.Now.Subtract(DateTime.MinValue).TotalSeconds;
    }

    private void OnApplicationPause(bool isPause)
    {
        // Any return from the opened link clears the pending request; only an absence longer than
        // 60 seconds earns the reward.
        if (!isPause && isRequestConfirmed)
        {
            isRequestConfirmed = false;
            if (DateTime.Now.Subtract(startTime).TotalSeconds > 60)
            {
                var popup = listAds [PlayerPrefs.GetInt ("UsedMoreGames")] as IDictionary;
                Energy.instance.AddEnergy(int.Parse(popup["credit"].ToString()));
                PlayerPrefs.SetInt("UsedMoreGames", PlayerPrefs.GetInt("UsedMoreGames") + 1);
            }
        }
    }
}
