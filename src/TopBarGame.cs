/*
 * Wires the game screen's top bar: the left button loads scene "1", and the right button, when
 * Energy allows, asks for confirmation before starting a new game in scene "2". AlertViewClicked
 * performs the same new-game start when passed the string "1".
 */
using System.Runtime.InteropServices;
using UnityEngine;

[RequireComponent(typeof(TopBar))]
public class TopBarGame : MonoBehaviour
{
	[DllImport("__Internal")]
	private static extern void ShowAlert(string title, string message, string btn1, string btn2);
	[DllImport("__Internal")]
	private static extern void SetupCallback(string gameObject, string callback);
    
	void Start()
	{
		TopBar topBar = GetComponent<TopBar>();
        
		topBar.leftButton.onClick.AddListener(() =>
		{
			SceneLoader.SLoadScene("1");
		});
        
		topBar.rightButton.onClick.AddListener(() =>
		{
			// Without enough energy the tap does nothing and no dialog is shown.
			if (Energy.instance.IsEnoughEnergy())
			{
				// Sets the labels "Yes" and "No", with an empty third label.
				DialogManager.Instance.SetLabel("Yes", "No", string.Empty);
				DialogManager.Instance.ShowSelectDialog("New Game", "Are you sure you want to end your current game and start a new game?", result =>
				{
					if (result)
					{
						// If StartNewGame returns false, the flag is left unset and no scene
						// loads.
						if (Energy.instance.StartNewGame())
						{
							GameTypeManager.isNewGame = true;
							SceneLoader.SLoadScene("2");
							// Observers registered under "ShowInterstitial" are notified right
							// after the scene load is requested.
							NotificationCenter.DefaultCenter().PostNotification("ShowInterstitial");
						}
					}
				});
			}
		});
	}

	private void AlertViewClicked(string msg)
	{				
		// int.Parse throws FormatException on non-numeric text; any value other than 1 does
		// nothing.
		if (int.Parse(msg) == 1)
		{
			if (Energy.instance.StartNewGame())
			{
				GameTypeManager.isNewGame = true;
				SceneLoader.SLoadScene("2");
			}
		}
	}
}
