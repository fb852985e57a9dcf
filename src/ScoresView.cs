/*
 * Fills one ScoreText per player name with that player's total, using 1-based player numbers (x +
 * 1).
 */
using UnityEngine;

public class ScoresView : MonoBehaviour {

	// Inspector //
	[SerializeField] private ScoreText[] scoreTexts;

	public void Show (string[] players)
	{
		for (int x = 0; x < players.Length; x++) {
			scoreTexts[x].Show(players[x], ScoreManager.GetPlayerTotalScore(x + 1).ToString());
		}
	}
}
