using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each frame shows one player's current-hand score and total; playerIndex runs from 1 to 4.
/// </summary>
public class PlayerScore : MonoBehaviour
{
	public int playerIndex;

	public Text currentStageScore;

	public Text totalScore;

	private void Update()
	{
		this.currentStageScore.text = ScoreManager.GetPlayerScore(this.playerIndex).ToString();
		this.totalScore.text = ScoreManager.GetPlayerTotalScore(this.playerIndex).ToString();
	}
}
