/// <summary>
/// Keeps Hearts scores in two static four-slot arrays. IncreaseTurnScore adds trick points to the
/// current hand, and IncreaseStageScore adds the hand to the totals and clears it. The getters take
/// 1-based player indices. The game ends once any total reaches 100, and the leader is the lowest
/// total.
/// </summary>
public static class ScoreManager
{
	public static int[] playerScores = new int[4];

	public static int[] playerTotalScores = new int[4];

	public static void ClearAllScores()
	{
		ScoreManager.ClearCurrentScores();
		ScoreManager.ClearTotalScores();
	}

	public static void ClearCurrentScores()
	{
		for (int i = 0; i < ScoreManager.playerScores.Length; i++)
		{
			ScoreManager.playerScores[i] = 0;
		}
	}

	public static void ClearTotalScores()
	{
		for (int i = 0; i < ScoreManager.playerTotalScores.Length; i++)
		{
			ScoreManager.playerTotalScores[i] = 0;
		}
	}

	public static void IncreaseStageScore()
	{
		for (int i = 0; i < ScoreManager.playerScores.Length; i++)
		{
			int score = ScoreManager.playerScores[i];

			// A hand score of 26 means one player took all the points, so each of the other three
			// gets 26 instead. Break then stops adding the remaining hand scores. Hand {0,26,0,0}:
			// i=0 adds 0, and i=1 adds 26 to players 1, 3 and 4.
			if (score == 26)
			{
				for (int j = 0; j < ScoreManager.playerScores.Length; j++)
				{
					if (i != j)
					{
						ScoreManager.playerTotalScores[j] += 26;
					}
				}
				break;
			}
			ScoreManager.playerTotalScores[i] += ScoreManager.playerScores[i];
		}
		ScoreManager.ClearCurrentScores();
	}

	public static void IncreaseTurnScore(int index, int count)
	{
		ScoreManager.playerScores[index - 1] += count;
	}

	public static int GetPlayerScore(int playerIndex)
	{
		return ScoreManager.playerScores[playerIndex - 1];
	}

	public static int GetPlayerTotalScore(int playerIndex)
	{
		return ScoreManager.playerTotalScores[playerIndex - 1];
	}

	public static bool ShouldContinueGame()
	{
        foreach (int totalScore in ScoreManager.playerTotalScores)
        {
            // The limit includes 100, so totals {30,100,40,20} end the game.
            if (totalScore >= 100)
            {
                return false;
            }
        }
        return true;
    }

    // Return leader player index
	public static int GetLeaderPlayerIndex()
	{
		// Lowest total wins the lookup, as in Hearts; ties go to the lower index. Result is
		// zero-based.
		int leaderIndex = 0;
		for (int i = 1; i < ScoreManager.playerTotalScores.Length; i++)
		{
			if (ScoreManager.playerTotalScores[i] < ScoreManager.playerTotalScores[leaderIndex])
			{
				leaderIndex = i;
			}
		}
		return leaderIndex;
	}

	public static int GetAllScores()
	{
		int sum = 0;
		// PassCard reads this sum to choose the pass direction.
		foreach (int totalScore in ScoreManager.playerTotalScores)
		{
			sum += totalScore;
		}
		return sum;
	}
}
