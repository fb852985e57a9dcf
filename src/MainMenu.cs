/*
 * Wires the main menu's buttons in Awake. New game and continue load the same scene "2" and differ
 * only in the GameTypeManager.isNewGame flag they set first. The other buttons post a
 * notification, load another scene or open an external page.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	[SerializeField]
	private Button newGameButton;

	[SerializeField]
	private Button continueButton;

	[SerializeField]
	private Button moreEnergyButton;

	[SerializeField]
	private Button rulesButton;

	[SerializeField]
	private Button optionsButton;

	[SerializeField]
	private Button moreGames;

	private void Awake()
	{
		newGameButton.onClick.AddListener(delegate
		{
			// The new game starts only when StartNewGame returns true; otherwise the click does
			// nothing here.
			if (Energy.instance.StartNewGame())
			{
				GameTypeManager.isNewGame = true;
				SceneLoader.SLoadScene("2");
			}
		});
		continueButton.onClick.AddListener(delegate
		{
			GameTypeManager.isNewGame = false;
			SceneLoader.SLoadScene("2");
		});
		moreEnergyButton.onClick.AddListener(delegate
		{
			NotificationCenter.DefaultCenter().PostNotification("MoreEnergy");
		});
		rulesButton.onClick.AddListener(delegate
		{
			SceneLoader.SLoadScene("3");
		});
		optionsButton.onClick.AddListener(delegate
		{
			SceneLoader.SLoadScene("4");
		});
		moreGames.onClick.AddListener(delegate
		{
			MoreGames.Show();
		});
	}
}
