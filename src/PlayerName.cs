/*
 * Keeps the player name in PlayerPrefs and shows it on this object's Text on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerName : MonoBehaviour
{
	private Text username;

	private void Awake()
	{
		this.username = GetComponent<Text>();
		this.username.text = PlayerName.GetPlayerName();
	}

	public static string GetPlayerName()
	{
		// An empty stored name is replaced by "You" before it is returned.
		if (PlayerPrefs.GetString("PlayerName") == string.Empty)
		{
			PlayerPrefs.SetString("PlayerName", "You");
		}
		return PlayerPrefs.GetString("PlayerName");
	}

	public static void SetPlayerName(string name)
	{
		PlayerPrefs.SetString("PlayerName", name);
	}
}
