/*
 * Runs pop-up offers tied to one PopUpScreen: it keeps downloaded pop-ups for that screen and, on
 * the screen's notification, shows the first whose link is not yet a PlayerPrefs key. Confirming
 * opens the link; returning after more than 60 seconds calls Process, which stores the link so the
 * next pop-up becomes active. Subclasses add the reward and may keep their own has-pop-ups flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(NativePopUp))]
public class PopUpToolBase : MonoBehaviour
{
    // Inspector //
    [SerializeField] private PopUpScreen screen;
    [SerializeField] protected List<PopUp> popups;

    // Properties //
	protected NativePopUp nativePopUp;
	protected bool isRequestConfirmed;
	protected DateTime startTime;
    private static bool hasPopUpsBase = true;
    private PopUpTool.PopUpsLoaded onPopUpsLoaded;

	private void Awake()
	{
		onPopUpsLoaded = delegate(List<PopUp> _popups) {
			foreach (PopUp popup in _popups)
			{
				if (string.Equals(popup.screen, screen.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					popups.Add(popup);
				}
			}

            // Recomputed after each load so listeners know whether an unused pop-up remains.
            SetHasPopUps(GetActivePopUp() != null);
		};
		PopUpTool.OnPopUpsLoaded += onPopUpsLoaded;

		nativePopUp = GetComponent<NativePopUp>();
		// The screen's name is the notification that triggers Activate.
		NotificationCenter.DefaultCenter().AddObserver(this, screen.ToString(), "Activate");
	}

	// The static event outlives the scene, so a destroyed tool is taken off it.
	private void OnDestroy()
	{
		PopUpTool.OnPopUpsLoaded -= onPopUpsLoaded;
	}

	public void Activate()
	{
		PopUp popup = GetActivePopUp();

        SetHasPopUps(popup != null);

        if (GetHasPopUps())
		{
			// Process later re-reads GetActivePopUp, which still returns this pop-up because its
			// link is stored only when the reward is given.
			nativePopUp.onSuccess = delegate() {
                isRequestConfirmed = true;
                startTime = DateTime.Now;
                Application.OpenURL(popup.link);
            };

            nativePopUp.Show(popup.title, popup.description, popup.linkButton, popup.closeButton);
        }
        else
        {
            NoPopUps();
        }
	}


    public virtual void SetHasPopUps(bool value)
    {
        hasPopUpsBase = value;
    }

    public virtual bool GetHasPopUps()
    {
        return hasPopUpsBase;
    }

    protected virtual void NoPopUps ()
    {
        Debug.Log("No pop ups");
    }

    protected virtual void Process(PopUp popup)
	{
		// Key and value are both the link; only the key's presence matters to GetActivePopUp.
		PlayerPrefs.SetString(popup.link, popup.link);
	}

	private void OnApplicationPause(bool isPause)
	{
		if (!isPause && isRequestConfirmed)
		{
			isRequestConfirmed = false;
			if (DateTime.Now.Subtract(startTime).TotalSeconds > 60)
			{
				Process(GetActivePopUp());
			}
		}
	}

	public PopUp GetActivePopUp()
	{
		for (int i = 0; i < popups.Count; i++)
		{
			if (!PlayerPrefs.HasKey(popups[i].link))
			{
				return popups[i];
			}
		}

		return null;
	}
}
