/*
 * Each time the object is enabled, fills its Text with the four names and their total scores. When
 * ScoreManager says the game should stop, a winner line is added on top.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelScore : MonoBehaviour
{
	private Text text;

	/// <summary>
	/// Slots 0 to 2 show players 1 to 3; slot 3 holds player 4 and is refilled with the stored
	/// player name on enable.
	/// </summary>
	private string[] playersNames = new string[]
	{
		"Ivo Kestrel",
		"Lena Marsh",
		"Otto Finch",
		string.Empty
	};

	private void OnEnable()
	{
		this.playersNames[3] = PlayerName.GetPlayerName();
		this.text = GetComponent<Text>();
		if (!ScoreManager.ShouldContinueGame())
		{
			// GetLeaderPlayerIndex is zero-based, so it indexes playersNames directly, while the
			// score getters take 1 to 4.
			this.text.text = this.playersNames[ScoreManager.GetLeaderPlayerIndex()] + " win!!!\n\n"
				+ this.playersNames[0] + "\t" + ScoreManager.GetPlayerTotalScore(1) + "\n"
				+ this.playersNames[1] + "\t" + ScoreManager.GetPlayerTotalScore(2) + "\n"
				+ this.playersNames[2] + "\t" + ScoreManager.GetPlayerTotalScore(3) + "\n"
				+ this.playersNames[3] + "\t" + ScoreManager.GetPlayerTotalScore(4) + "\n";
		}
		else
		{
			this.text.text = this.playersNames[0] + "\t" + ScoreManager.GetPlayerTotalScore(1) + "\n"
				+ this.playersNames[1] + "\t" + ScoreManager.GetPlayerTotalScore(2) + "\n"
				+ this.playersNames[2] + "\t" + ScoreManager.GetPlayerTotalScore(3) + "\n"
				+ this.playersNames[3] + "\t" + ScoreManager.GetPlayerTotalScore(4) + "\n";
		}
	}
}
