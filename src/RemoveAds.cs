/*
 * Shows the remove-ads button only while unused remove-ads pop-ups exist and the ad-free period is
 * over; clicking posts the RemoveAds screen notification. During an ad-free period it removes the
 * banner and waits for the period to end before showing the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RemoveAds : MonoBehaviour
{
	[SerializeField] private Button button;

    void Awake()
    {
		ToggleRemoveAdsButton();
        NotificationCenter.DefaultCenter().AddObserver(this, "ToggleRemoveAdsButton");
		button.onClick.AddListener(delegate() {
			NotificationCenter.DefaultCenter().PostNotification(PopUpScreen.RemoveAds.ToString());
		});

		if (!RemoveAdsTool.ShouldShowAds())
		{
			admob.Admob.Instance().removeBanner("defaultBanner");
			StartCoroutine(ShowAfterDelay());
		}
    }

	void ToggleRemoveAdsButton()
	{
		button.gameObject.SetActive(new RemoveAdsTool().GetHasPopUps() && RemoveAdsTool.ShouldShowAds());
	}

	IEnumerator ShowAfterDelay()
	{
		while (!RemoveAdsTool.ShouldShowAds())
		{
			yield return new WaitForSeconds(RemoveAdsTool.DelayToShowAds());
		}

		button.gameObject.SetActive(true);
	}
}
