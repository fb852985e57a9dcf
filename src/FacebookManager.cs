/*
 * Initializes or activates the Facebook SDK on wake and logs a "Game Won" app event when the
 * leader index plus one equals the human player index.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour {

    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "OnGameWon");

        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(delegate
            {
                FB.ActivateApp();
            });
        }
    }

    void OnGameWon()
    {
		if (ScoreManager.GetLeaderPlayerIndex () + 1 == GameController.humanPlayerIndex && FB.IsInitialized) {
			FB.LogAppEvent("Game Won", 1.0f, null);
		}
    }
}
